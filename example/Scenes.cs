// The host's layout of each scene: the objects that the scripts look up by name or get through
// their public fields. Art and sound are blank placeholders named after their field and slot
// (LocalTextures[1] is LocalTextures1); a script's audio sources are objects named after its fields.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	static readonly Dictionary<string, Action> layouts = new Dictionary<string, Action>
	{
		["scene_menu"] = () => { },
		["scene_credits"] = Credits,
	};

	public static bool Has(string name) => layouts.ContainsKey(name);

	public static void Build(string name) => layouts[name]();

	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>An object with a renderer, as buttons and labels drawn from a texture are.</summary>
	static GameObject Button(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
	{
		GameObject go = Obj(name, x, y, z, parent);
		go.AddComponent<Renderer>();
		return go;
	}

	static TextMesh Text(string name, string text = "", GameObject parent = null)
	{
		TextMesh mesh = Obj(name, parent: parent).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static AudioSource Source(string field) => Obj(field).AddComponent<AudioSource>();

	static Texture[] Textures(string field, int count) =>
		Enumerable.Range(0, count).Select(i => new Texture(field + i)).ToArray();

	static AudioClip[] Clips(string field, int count) =>
		Enumerable.Range(0, count).Select(i => new AudioClip(field + i)).ToArray();

	/// <summary>The screens' orthographic camera: world x -40..40 across the screen's width.</summary>
	static Camera MainCamera()
	{
		Camera camera = Obj("Main Camera").AddComponent<Camera>();
		camera.orthographicSize = 24;
		return camera;
	}

	static void Credits()
	{
		Camera camera = MainCamera();
		credits script = camera.gameObject.AddComponent<credits>();
		script.GO_CameraCam = camera;
		script.LocalTextures = Textures("LocalTextures", 2);
		script.effectSound = Source("effectSound");
		script.effectMusic = Source("effectMusic");
		script.effetsSon = Clips("effetsSon", 1);
		Text("creditsText");
		Button("Credits");
		Button("Quit");
		Button("facebook");
		Button("twitter");
	}
}
