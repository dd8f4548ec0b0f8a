// The host's layout of each scene: the objects that the scripts look up by name or get through
// their public fields. Art and sound are blank placeholders named after their field and slot
// (LocalTextures[1] is LocalTextures1); a script's audio sources are objects named after its fields.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static readonly Dictionary<string, Action> layouts = new Dictionary<string, Action>
	{
		["scene_menu"] = () => { },
		["scene_credits"] = Credits,
		["scene_splashscreen"] = Splashscreen,
		["scene_stats"] = Stats,
		["scene_achievments"] = Achievements,
		["scene_unlock"] = Unlock,
		["scene_boutique"] = Boutique,
		["scene_options"] = Options,
		["scene_mainRun"] = MainRun,
		["scene_gameOver"] = () => Results(Screen<loose>(2, 3)),
		["scene_youWin"] = () => Results(Screen<win>(6, 3)),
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

	/// <summary>
	/// A screen's script on the camera, with the fields that every screen has where the script has
	/// them: the camera, the two sound sources and the placeholder textures and clips.
	/// </summary>
	static T Screen<T>(int textures, int clips) where T : MonoBehaviour, new()
	{
		Camera camera = MainCamera();
		T script = camera.gameObject.AddComponent<T>();
		Set(script, "GO_CameraCam", camera);
		Set(script, "effectSound", Source("effectSound"));
		Set(script, "effectMusic", Source("effectMusic"));
		Set(script, "LocalTextures", Textures("LocalTextures", textures));
		Set(script, "effetsSon", Clips("effetsSon", clips));
		return script;
	}

	static void Set(object script, string field, object value) => script.GetType().GetField(field)?.SetValue(script, value);

	static void Credits()
	{
		Screen<credits>(2, 1);
		Text("creditsText");
		Button("Credits");
		Button("Quit");
		Button("facebook");
		Button("twitter");
	}

	static void Splashscreen()
	{
		Screen<splashscreen>(0, 1);
		Button("titre");
	}

	static void Stats()
	{
		Screen<stats>(2, 1);
		foreach (string label in new[] { "1_TxtPlayed", "2_TxtKilometres", "3_TxtGold", "4_TxtHighscore", "5_TxtHighKM", "6_TxtHighGold", "7_TxtArrest", "8_TxtSpeed", "9_TxtBurlgar" })
			Text(label);
		Button("Trophees");
		Button("Quit");
	}

	static void Achievements()
	{
		// GO_Achievements[0] is drawn for a goal not reached yet, [1] for one reached.
		Screen<achievements>(2, 1).GO_Achievements = Enumerable.Range(0, 2).Select(i => AchievementPrefab("GO_Achievements" + i)).ToArray();
		foreach (string button in new[] { "TitreAchievements", "FlecheGauche", "FlecheDroite", "Stats", "Quit" })
			Button(button);
	}

	/// <summary>An achievement drawn with its title and its reward.</summary>
	static GameObject AchievementPrefab(string name)
	{
		GameObject row = Engine.Prefab(name);
		row.AddComponent<Renderer>().material.mainTexture = new Texture(name);
		Text("achievementTXT", parent: row);
		Text("achievementCredits", parent: row);
		return row;
	}

	static void Unlock()
	{
		Screen<unlock>(4, 1);
		Text("Description");
		foreach (string button in new[] { "Unlock", "Quit", "Unlock_playstore", "Unlock_adversion" })
			Button(button);
	}

	/// <summary>The nine cars, each drawn with a texture named after it, on a turning wheel.</summary>
	static GameObject[] Cars(string field) => Prefabs(field, 9, (car, i) =>
	{
		car.AddComponent<Renderer>().material.mainTexture = new Texture(car.name);
		Wheel(car);
	});

	static void Boutique()
	{
		boutique script = Screen<boutique>(2, 5);
		script.GO_CameraMain = script.gameObject;
		// The previews of the chosen car, spawned as PLAYERCAR.
		script.Voitures = Cars("Voitures");
		foreach (string label in new[] { "TXT_gold", "TXT_voitureencours", "TXT_voitureavailable", "TXT_Bouclier", "Prix_Bouclier",
			"TXT_Vitesse", "Prix_Vitesse", "TXT_handle", "Prix_handle", "TXT_goldBonus", "Prix_Gold" })
			Text(label);
		for (int i = 0; i < 9; i++)
		{
			Text("TXT_Voiture" + i);
			Text("Prix_Voiture" + i);
			Button("Voiture" + i);
			Button("FondVoiture" + i);
			Button("mycar_" + i);
		}
		foreach (string button in new[] { "Boutique", "FondShield", "FondVitesse", "FondHandle", "FondGold",
			"BonusShield", "BonusVitesse", "BonusDirection", "BonusCredits", "Quit" })
			Button(button);
		Button("FlecheGauche", -25);
		Button("FlecheDroite", 25);
	}

	static void Options()
	{
		options script = Screen<options>(34, 1);
		Camera camera = script.GetComponent<Camera>();
		options_sliderMusic music = Button("slidermusic", y: 10).AddComponent<options_sliderMusic>();
		music.GO_CameraCam = camera;
		music.enceinte = script.effectMusic;
		options_sliderSound sound = Button("sliderson").AddComponent<options_sliderSound>();
		sound.GO_CameraCam = camera;
		sound.soundEffect = script.effectSound;
		Button("sliderqualite", y: -10).AddComponent<options_sliderQualite>().GO_CameraCam = camera;
		foreach (string button in new[] { "francais", "anglais", "qualite", "musique", "son", "arrows", "keyboard", "tilt", "nouvellepartie", "Quit" })
			Button(button);
		// The new game confirmation waits above the screen.
		GameObject window = Button("pauseWindow", y: 150);
		foreach (string button in new[] { "TXT_Pause", "boutonNon", "boutonOui" })
			Button(button, parent: window);
	}

	/// <summary>The game-over and win screens: totals, the replay loader, and the pop-ups of the goals reached.</summary>
	static void Results(MonoBehaviour script)
	{
		Set(script, "Loader", Button("Loader"));
		Set(script, "Loaders", Textures("Loaders", 3));
		Set(script, "GO_Achievement", AchievementPrefab("GO_Achievement"));
		Set(script, "GO_Tips", Button("Tips"));
		Set(script, "Tips", Textures("Tips", 3));
		Set(script, "TipsEn", Textures("TipsEn", 3));
		Set(script, "cars", Cars("cars"));
		Text("txtgoldtotal");
		Text("txtgoldwin");
		Obj("Static");
		Obj("Decors");
		foreach (string button in new[] { "Rejouer", "Quit", "TXTWin1", "TXTWin3", "Interceptor" })
			Button(button);
	}
}
