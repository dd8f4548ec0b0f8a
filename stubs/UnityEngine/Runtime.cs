// Stand-in for the Unity engine's runtime services (Time, PlayerPrefs, Screen, SleepTimeout,
// QualitySettings, Application, Input, Event, WaitForSeconds): the values the game's scripts read
// are set by the host, and what they ask of the device (loading a level, opening an address) is
// recorded for the host to act on and print.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The host's fixed step.</summary>
		public static float deltaTime => Engine.step;
	}

	/// <summary>Typed store in memory: an int key read as a float, or the reverse, gives the default.</summary>
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(System.StringComparer.Ordinal);

		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static void DeleteAll() => values.Clear();
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
		public static int width => 800;
		public static int height => 480;
	}

	public static class QualitySettings
	{
		static int level;

		public static void SetQualityLevel(int index) => level = index;
		public static int GetQualityLevel() => level;
	}

	public static class Application
	{
		/// <summary>The host loads the level at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.PendingLevel = name;

		/// <summary>Only records the address; nothing is opened or fetched.</summary>
		public static void OpenURL(string url) => Engine.urls.Add(url);
	}

	public static class Input
	{
		internal static readonly HashSet<string> keys = new HashSet<string>();

		public static bool GetKey(string name) => keys.Contains(name);
		public static string inputString { get; set; } = "";
		public static Vector3 acceleration { get; set; }
	}

	public enum EventType { KeyDown, KeyUp }

	public sealed class Event
	{
		public EventType type;

		/// <summary>Set by the host while OnGUI runs.</summary>
		public static Event current { get; set; }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
