// Stand-in for the Unity engine's built-in components and assets (renderer, material, texture,
// sound, text, camera, light, rigidbody, colliders, particles): plain holders of the values the
// game's scripts set and read. Nothing is drawn, heard or simulated; played sounds are recorded
// for the host to print.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		internal override Component CloneFor(GameObject owner)
		{
			Renderer copy = (Renderer)base.CloneFor(owner);
			copy.material = new Material { mainTexture = material.mainTexture };
			return copy;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioSource : Component
	{
		public float volume = 1;

		public void Play() => Engine.played.Add(name + ": play");

		public void PlayOneShot(AudioClip clip) => Engine.played.Add(name + ": " + (clip ? clip.name : "none"));
	}

	public class Camera : Component
	{
		public float orthographicSize = 5;

		/// <summary>Orthographic: the screen's height spans twice orthographicSize around the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 at = transform.position;
			return new Vector3(
				at.x + (screen.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				at.y + (screen.y / Screen.height - 0.5f) * 2 * orthographicSize,
				at.z + screen.z);
		}
	}

	public class Light : Component
	{
		public float intensity = 1;
	}

	/// <summary>Keeps the velocity it is given; there is no physics simulation.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play() => isPlaying = true;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}
}
