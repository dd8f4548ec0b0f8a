// Stand-in for the Unity engine's math types (Vector2, Vector3, Quaternion, Mathf, Random), with the
// members the game's scripts call. Euler angles follow the engine's order: z, then x, then y.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unity's Vector3.Lerp clamps t to 0..1, but this stub does not, so a t below 0 or above 1
	/// gives a point beyond a or b.
	/// </summary>
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 right => new Vector3(1, 0, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Quaternion Euler(float x, float y, float z)
		{
			static Quaternion Axis(float degrees, int axis)
			{
				double half = degrees * Math.PI / 360;
				float s = (float)Math.Sin(half), c = (float)Math.Cos(half);
				return new Quaternion(axis == 0 ? s : 0, axis == 1 ? s : 0, axis == 2 ? s : 0, c);
			}
			return Axis(y, 1) * Axis(x, 0) * Axis(z, 2);
		}

		/// <summary>Degrees in 0..360, the inverse of Euler.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);
				double sinX = Math.Clamp(-2 * (y * z - w * x), -1, 1);
				return new Vector3(
					Degrees(Math.Asin(sinX)),
					Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
					Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			}
		}

		public Quaternion normalized
		{
			get
			{
				float length = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
				return length == 0 ? identity : new Quaternion(x / length, y / length, z / length, w / length);
			}
		}
	}

	public static class Mathf
	{
		public static float Floor(float f) => (float)Math.Floor(f);
	}

	/// <summary>The host may seed it with InitState.</summary>
	public static class Random
	{
		/// <summary>
		/// A seed passed to InitState gives a different sequence of numbers here than Unity's own
		/// generator gives for that seed.
		/// </summary>
		static System.Random generator = new System.Random();

		public static void InitState(int seed) => generator = new System.Random(seed);

		/// <summary>In [0, 1].</summary>
		public static float value => (float)generator.NextDouble();

		/// <summary>Excludes the upper bound.</summary>
		public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;
	}
}
