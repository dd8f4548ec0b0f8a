// Stand-in for the Unity engine's player loop: the part of the engine that the host drives. Each
// Frame calls Start once before a script's first Update, then Update, resumes the coroutines whose
// wait is over, lets the plug-ins step, sends OnGUI when the host has set an event, and ends with
// the destroys asked for during the frame, which send OnDestroy to the scripts that started; a scene
// unload destroys every object. Script messages are found by reflection, public or not, and a
// message that returns IEnumerator runs as a coroutine. An exception in a script is reported and
// the frame goes on, as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const float step = 1f / 60;
		internal static double time;
		internal static int frameCount;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		/// <summary>Sounds played since the host last printed them: "SOURCE: CLIP" or "SOURCE: play".</summary>
		public static readonly List<string> played = new List<string>();
		/// <summary>Addresses that Application.OpenURL was given.</summary>
		public static readonly List<string> urls = new List<string>();
		/// <summary>Exceptions thrown by scripts, in the order they happened.</summary>
		public static readonly List<string> errors = new List<string>();

		/// <summary>The level that Application.LoadLevel asked for; the host loads it and clears it.</summary>
		public static string PendingLevel { get; set; }

		/// <summary>Runs once a frame after the coroutines; the plug-ins step their work here.</summary>
		public static event Action AfterUpdate;

		public static IReadOnlyDictionary<string, object> Prefs => PlayerPrefs.values;

		static Engine()
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}

		/// <summary>An object outside the scene: Find and FindObjectsOfType never return it or its children.</summary>
		public static GameObject Prefab(string name) => new GameObject(name) { isPrefab = true };

		/// <summary>Input.GetKey(name) is true during the next frame.</summary>
		public static void PressKey(string name) => Input.keys.Add(name);

		/// <summary>Active objects of the scene, in the order they were made.</summary>
		internal static IEnumerable<GameObject> SceneObjects() => objects.Where(go => go.inScene && go.activeInHierarchy);

		/// <summary>Unloads the scene at once: every object, coroutine and pending request goes.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) DestroyNow(go);
			objects.Clear();
			routines.Clear();
			pendingDestroy.Clear();
			Input.keys.Clear();
			Event.current = null;
			PendingLevel = null;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}

		public static void Frame()
		{
			frameCount++;
			time += step;
			for (bool any = true; any;)
			{
				any = false;
				foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
				{
					behaviour.started = any = true;
					Invoke(behaviour, "Start", null);
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours())
				if (behaviour.started && behaviour.gameObject.activeInHierarchy) Invoke(behaviour, "Update", null);
			foreach (Coroutine routine in routines.ToList())
			{
				if (!routine.owner || !routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
				else if (routine.resumeFrame <= frameCount && routine.resumeTime <= time + 1e-6) Advance(routine);
			}
			AfterUpdate?.Invoke();
			if (Event.current != null)
			{
				foreach (MonoBehaviour behaviour in Behaviours()) Invoke(behaviour, "OnGUI", null);
				Event.current = null;
			}
			foreach (Object obj in pendingDestroy.ToList()) DestroyNow(obj);
			pendingDestroy.Clear();
			Input.keys.Clear();
		}

		static List<MonoBehaviour> Behaviours() =>
			SceneObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed).ToList();

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			obj.destroyed = true;
			if (obj is GameObject go)
			{
				foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().Where(b => b.started)) Invoke(behaviour, "OnDestroy", null);
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component component in go.components) component.destroyed = true;
				go.transform.parent?.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
			}
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
			if (Advance(coroutine)) routines.Add(coroutine);
			return coroutine;
		}

		static bool Advance(Coroutine coroutine)
		{
			bool more;
			try { more = coroutine.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more)
			{
				routines.Remove(coroutine);
				return false;
			}
			coroutine.resumeFrame = frameCount + 1;
			coroutine.resumeTime = coroutine.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
			return true;
		}

		/// <summary>Calls a script's method by name, with the value when it takes one; an IEnumerator result runs as a coroutine.</summary>
		internal static void Invoke(MonoBehaviour behaviour, string name, object value)
		{
			MethodInfo method = Method(behaviour.GetType(), name, value != null);
			if (method == null) return;
			object result = null;
			try { result = method.Invoke(behaviour, method.GetParameters().Length == 1 ? new[] { value } : null); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
			if (result is IEnumerator routine) Start(behaviour, routine);
		}

		static MethodInfo Method(Type type, string name, bool withValue)
		{
			if (methods.TryGetValue((type, name, withValue), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				found = candidates.FirstOrDefault(m => m.GetParameters().Length == (withValue ? 1 : 0)) ?? candidates.FirstOrDefault();
			}
			return methods[(type, name, withValue)] = found;
		}

		static void Report(Exception e)
		{
			errors.Add(e.ToString());
			Console.Error.WriteLine("error: " + e);
		}
	}
}
