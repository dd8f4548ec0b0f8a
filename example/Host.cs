// The host's part of the engine: loads a scene, runs the steps of the command line through the
// frame loop and prints what is on screen.
//   dotnet run --project example -- SCENE [STEP ...]
// Steps: set:KEY=VALUE wait:SECONDS tap:NAME down:NAME up:NAME drag:NAME:X:Y dragend:NAME
//        key:NAME type:C tilt:X touch:NAME touch:A:B show:NAME
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// The writer for the "level", "object" and final screen lines. Run sets it, so Load, RunFrame,
	/// Show and PrintScreen work only after Run has been called.
	/// </summary>
	static TextWriter output;
	/// <summary>
	/// The name of the last scene loaded. After a level change it names the new scene, and
	/// PrintScreen reports it.
	/// </summary>
	static string scene;

	public static int Main(string[] args)
	{
		if (args.Length == 0)
		{
			Console.Error.WriteLine("usage: SCENE [STEP ...]");
			return 2;
		}
		return Run(args, Console.Out);
	}

	/// <summary>Runs one command line from a fresh save and prints the screen to the writer.</summary>
	public static int Run(string[] args, TextWriter writer)
	{
		output = writer;
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Engine.played.Clear();
		Engine.urls.Clear();
		Engine.errors.Clear();
		Input.acceleration = Vector3.zero;
		// Each run starts from the same state: the scene is unloaded, prefs, recorded sounds,
		// URLs, errors and tilt are cleared, and the random seed is fixed at 1 so that random
		// outcomes repeat.
		UnityEngine.Random.InitState(1);
		int next = 1;
		// Only the set: steps right after the scene name are applied before loading, so the
		// scene's first Start already reads them. A later set: step goes through Step and runs a
		// frame.
		for (; next < args.Length && args[next].StartsWith("set:"); next++) SetPref(args[next].Substring(4));
		if (!Scenes.Has(args[0]))
		{
			Console.Error.WriteLine("unknown scene " + args[0]);
			return 2;
		}
		Load(args[0]);
		// The first unknown step ends the run with code 2 and no screen print, though lines
		// written by earlier steps stay written.
		for (; next < args.Length; next++)
		{
			if (!Step(args[next]))
			{
				Console.Error.WriteLine("unknown step " + args[next]);
				return 2;
			}
		}
		PrintScreen();
		return 0;
	}

	static void Load(string name)
	{
		scene = name;
		Engine.Reset();
		Scenes.Build(name);
		RunFrame();
	}

	/// <summary>
	/// Runs one engine frame, then follows a level request: it prints "level NAME" and loads the
	/// level if it is known. Load runs its own frame, so a scene that asks for another level in its
	/// first frame is followed in turn. For an unknown level only the line is printed and the
	/// current scene stays.
	/// </summary>
	static void RunFrame()
	{
		Engine.Frame();
		string level = Engine.PendingLevel;
		if (level == null) return;
		Engine.PendingLevel = null;
		output.WriteLine("level " + level);
		if (Scenes.Has(level)) Load(level);
	}

	static bool Step(string step)
	{
		string[] parts = step.Split(':');
		string name = parts.Length > 1 ? parts[1] : "";
		switch (parts[0])
		{
			case "set":
				SetPref(step.Substring(4));
				break;
			case "wait":
				// The frame count is seconds / deltaTime rounded up, at least 1. The 1e-4 stops
				// float error from adding a frame on exact multiples. With a deltaTime of 1/60,
				// wait:0.5 gives ceil(29.9999) = 30: 29 frames here and the one after the switch.
				int frames = Math.Max(1, (int)Math.Ceiling(Number(name) / Time.deltaTime - 1e-4));
				for (int i = 1; i < frames; i++) RunFrame();
				break;
			// Gestures are raised at screen (0,0). If Find returns null, only the receiver set
			// with SetOtherReceiverObject gets the message.
			case "tap": EasyTouch.Raise("On_SimpleTap", GameObject.Find(name), new Vector2(0, 0)); break;
			case "down": EasyTouch.Raise("On_TouchDown", GameObject.Find(name), new Vector2(0, 0)); break;
			case "up": EasyTouch.Raise("On_TouchUp", GameObject.Find(name), new Vector2(0, 0)); break;
			case "dragend": EasyTouch.Raise("On_DragEnd", GameObject.Find(name), new Vector2(0, 0)); break;
			// A drag needs exactly four fields, with X and Y in screen pixels. Any other count
			// falls to default and the step is unknown.
			case "drag" when parts.Length == 4:
				EasyTouch.Raise("On_Drag", GameObject.Find(name), new Vector2(Number(parts[2]), Number(parts[3])));
				break;
			case "key":
				Engine.PressKey(name);
				break;
			case "type":
				// The text exists for one frame only. A KeyDown event makes that frame send OnGUI;
				// then the text is cleared and a KeyUp event makes the frame after the switch send
				// OnGUI again.
				Input.inputString = name;
				Event.current = new Event { type = EventType.KeyDown };
				RunFrame();
				Input.inputString = "";
				Event.current = new Event { type = EventType.KeyUp };
				break;
			case "tilt":
				Input.acceleration = new Vector3(Number(name), 0, 0);
				break;
			case "touch":
				// With one name, the first object holding a car script meets that contact. With
				// two names, the first contact meets the second. If no car exists, Touch does
				// nothing.
				GameObject playerCar = ((car[])UnityEngine.Object.FindObjectsOfType(typeof(car))).Select(c => c.gameObject).FirstOrDefault();
				Touch(parts.Length > 2 ? Contact(name) : playerCar, Contact(parts.Length > 2 ? parts[2] : name));
				break;
			case "show":
				Show(name);
				break;
			default:
				return false;
		}
		RunFrame();
		return true;
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same way in every locale.
	/// </summary>
	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	static void SetPref(string assignment)
	{
		// Splits at the first '=' only. A value with a '.' is stored as a float, any other as an
		// int: "x=2" stores int 2, "x=2.0" stores float 2.
		string[] pair = assignment.Split('=', 2);
		if (pair[1].Contains('.')) PlayerPrefs.SetFloat(pair[0], Number(pair[1]));
		else PlayerPrefs.SetInt(pair[0], int.Parse(pair[1], CultureInfo.InvariantCulture));
	}

	/// <summary>The active object of that name, or one made for the contact, with a collider.</summary>
	static GameObject Contact(string name)
	{
		GameObject found = GameObject.Find(name) ?? new GameObject(name);
		if (found.GetComponent<Collider>() == null) found.AddComponent<Collider>();
		return found;
	}

	/// <summary>
	/// Each side gets OnTriggerEnter with the other's collider. b always has one because it comes
	/// from Contact.
	/// </summary>
	static void Touch(GameObject a, GameObject b)
	{
		if (!a) return;
		a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
		b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
	}

	static string F(float value)
	{
		// Rounds to three decimals and turns -0 into 0: -0.0004 prints "0", and 1.23456 prints
		// "1.235".
		double rounded = Math.Round(value, 3);
		return (rounded == 0 ? 0 : rounded).ToString("0.###", CultureInfo.InvariantCulture);
	}

	static string V(Vector3 v) => "(" + F(v.x) + "," + F(v.y) + "," + F(v.z) + ")";

	static void Show(string name)
	{
		GameObject go = GameObject.Find(name);
		if (!go)
		{
			output.WriteLine("object " + name + " not found");
			return;
		}
		Transform t = go.transform;
		Quaternion r = t.rotation;
		// Shows the renderer's own enabled flag when the object has a renderer, otherwise whether
		// the object is active. The texture is "none" if there is no renderer or no texture.
		Renderer renderer = go.renderer;
		string line = "object " + name + " pos=" + V(t.position) + " scale=" + V(t.localScale)
			+ " rot=(" + F(r.x) + "," + F(r.y) + "," + F(r.z) + "," + F(r.w) + ")"
			+ " enabled=" + (renderer ? renderer.enabled : go.activeInHierarchy).ToString().ToLowerInvariant()
			+ " texture=" + (renderer && renderer.material.mainTexture ? renderer.material.mainTexture.name : "none");
		if (go.audio) line += " volume=" + F(go.audio.volume);
		if (go.light) line += " intensity=" + F(go.light.intensity);
		output.WriteLine(line);
	}

	static void PrintScreen()
	{
		output.WriteLine("scene " + scene);
		// Newlines are escaped as \n so each text stays on one output line. Sounds are cleared
		// after printing.
		foreach (TextMesh text in (TextMesh[])UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
			output.WriteLine("text " + text.name + ": " + text.text.Replace("\r\n", "\\n").Replace("\n", "\\n"));
		foreach (var pref in Engine.Prefs)
			output.WriteLine("pref " + pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
		foreach (string sound in Engine.played) output.WriteLine("sound " + sound);
		Engine.played.Clear();
		foreach (string url in Engine.urls) output.WriteLine("url " + url);
	}
}
