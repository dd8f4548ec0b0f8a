// The host's layout of the race, scene_mainRun: "Main Camera" with roadrunner, the player's car
// with car, the thief, the HUD, the debug panel, and the prefabs of the road chunks, the player's
// car models, coins, bonuses and traffic.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Makes count prefabs named name plus index, for example Urban0 to Urban7, outside the scene.
	/// fill adds each one's contents by index. ToArray builds them all at once, here.
	/// </summary>
	static GameObject[] Prefabs(string name, int count, Action<GameObject, int> fill = null) =>
		Enumerable.Range(0, count).Select(i =>
		{
			GameObject prefab = Engine.Prefab(name + i);
			fill?.Invoke(prefab, i);
			return prefab;
		}).ToArray();

	/// <summary>
	/// A moving item: avance on the prefab, and a child contact named after the item with a
	/// renderer and a collider. Names starting with "piece" also get piece, and traffic gets a
	/// wheel.
	/// </summary>
	static void Moving(GameObject prefab, string item)
	{
		prefab.AddComponent<avance>();
		GameObject contact = Button(item, parent: prefab);
		contact.AddComponent<Collider>();
		if (item.StartsWith("piece")) contact.AddComponent<piece>();
		if (item.StartsWith("Traffic")) Wheel(prefab);
	}

	static void Wheel(GameObject car) => Obj("roue", parent: car).AddComponent<roue>();

	/// <summary>What a road chunk holds: scenery that turns aside, a ramp, and a car that may cross.</summary>
	static void Scenery(GameObject chunk, int i)
	{
		Button("Decor" + chunk.name, x: -20, z: 50, parent: chunk).AddComponent<decorsTourne>();
		GameObject ramp = Button("Tremplin", x: 6, z: 80, parent: chunk);
		ramp.AddComponent<Collider>();
		ramp.AddComponent<tremplin>();
		traverse crossing = Button("Traverse" + chunk.name, x: 8, z: 30, parent: chunk).AddComponent<traverse>();
		// direction cycles 0, 1, 2 over the chunk indices. chances is 0 at indices 3 and 7 and 100
		// elsewhere.
		crossing.direction = i % 3;
		crossing.chances = i % 4 == 3 ? 0 : 100;
		crossing.speed = 0.1f;
	}

	/// <summary>
	/// count renderers named field plus index, all under parent.
	/// </summary>
	static Renderer[] Indicators(string field, int count, GameObject parent) =>
		Enumerable.Range(0, count).Select(i => Button(field + i, parent: parent).renderer).ToArray();

	static void MainRun()
	{
		Camera camera = MainCamera();
		// roadrunner sits on the camera. Its fields are filled here, before the first frame calls
		// Start.
		roadrunner race = camera.gameObject.AddComponent<roadrunner>();
		race.GO_CameraCam = camera;
		race.GO_CameraMain = camera.gameObject;
		race.SETTINGS_distanceCreateZ = 110;
		race.LocalTextures = Textures("LocalTextures", 6);
		race.DEBUG_debugTexture = Textures("DEBUG_debugTexture", 2);
		race.effectSound = Source("effectSound");
		race.effectMusic = Source("effectMusic");
		race.effectSoundFire = Source("effectSoundFire");
		race.effetsSon = Clips("effetsSon", 12);
		race.PARTICLES_System = Enumerable.Range(0, 9).Select(i => Obj("PARTICLES_System" + i).AddComponent<ParticleSystem>()).ToArray();

		// The road: chunks come from the pool, bridges from their own parking place.
		race.GO_RoadContainer = Obj("RoadContainer");
		race.GO_PiecesContainer = Obj("PiecesContainer");
		race.GO_TrafficContainer = Obj("TrafficContainer");
		race.GO_PontPool = Obj("PontPool", x: 1000);
		// The pool's name is what PoolManager.Pools["ObjectsPool"] matches against poolName.
		Obj("ObjectsPool").AddComponent<SpawnPool>().poolName = "ObjectsPool";
		race.GO_RoadUrban = Prefabs("Urban", 8, Scenery);
		race.GO_RoadHouses = Prefabs("Houses", 7, Scenery);
		race.GO_RoadSkyCrap = Prefabs("Skyscraper", 8, Scenery);
		race.GO_RoadPont = Prefabs("Bridge", 5, Scenery);
		// Coins, bonuses and traffic move with avance and meet the car through a child collider.
		string[] bonusItems = { "pieceItem", "BonusBouclier", "BonusSpeed", "BonusVolant", "BonusOr", "piece15Item", "piece25Item", "pieceItemBonus" };
		// Nine prefabs but eight items, so GO_Bonus8 gets no avance and no contact.
		race.GO_Bonus = Prefabs("GO_Bonus", 9, (bonus, i) =>
		{
			if (i < bonusItems.Length) Moving(bonus, bonusItems[i]);
		});
		// Indices 0 to 5 are TrafficCar and 6 is TrafficBurlgar. Both names start with "Traffic",
		// so every traffic prefab gets a wheel.
		race.GO_Traffic = Prefabs("GO_Traffic", 7, (traffic, i) => Moving(traffic, i < 6 ? "TrafficCar" : "TrafficBurlgar"));
		race.TRANSFORM_Decors = Obj("Decors").transform;

		// The player's car, its shadow and the models it can wear, and the thief ahead.
		race.GO_ListeVoituresPlayer = Prefabs("GO_ListeVoituresPlayer", 9, (model, i) =>
		{
			Button("body", parent: model);
			Wheel(model);
		});
		// The player's car and its shadow share (5,0,-14). The thief starts at z 10, 24 units
		// ahead.
		race.GO_PlayerCar = Obj("PlayerCar", 5, 0, -14);
		race.GO_PlayerCar.AddComponent<Rigidbody>();
		race.GO_PlayerCar.AddComponent<Collider>();
		race.GO_OmbreJoueur = Obj("OmbreJoueur", 5, 0, -14);
		race.GO_VoleursCar = Obj("VoleursCar", 5, 0, 10);
		race.GO_VoleursCar.AddComponent<Rigidbody>();
		// voleur's GO_VoleursCar points back to its own object.
		race.GO_VoleursCar.AddComponent<voleur>().GO_VoleursCar = race.GO_VoleursCar;
		Button("body", parent: race.GO_VoleursCar);
		// PARTICLES_Effect0 is a child of the player's car, 100 units along x. The car shares this
		// same array.
		race.PARTICLES_Effect = new[] { Obj("PARTICLES_Effect0", x: 100, parent: race.GO_PlayerCar) };
		Obj("PARTICULE_Torch1", y: -15);
		Obj("PARTICULE_Torch2", y: -15);

		// The HUD slides in from z -15; the pause window waits above the screen.
		race.GO_HUD = Obj("HUD", z: -15);
		Button("HUDRightTop", parent: race.GO_HUD);
		Button("HUDLeftTop", parent: race.GO_HUD);
		Button("HUD_ArrowLeft", x: -30, parent: race.GO_HUD);
		Button("HUD_ArrowRight", x: 30, parent: race.GO_HUD);
		Text("TXT_Kilometres", parent: race.GO_HUD);
		Text("TXT_Speed", parent: race.GO_HUD);
		race.GO_points = Text("TXT_Points", parent: race.GO_HUD).gameObject;
		race.GO_HUD_BoutonNitro = Button("HUD_BoutonNitro", y: -3, parent: race.GO_HUD);
		race.GO_NitroIndicators = Indicators("GO_NitroIndicators", 5, race.GO_HUD);
		race.GO_ShieldIndicators = Indicators("GO_ShieldIndicators", 3, race.GO_HUD);
		// BoutonPause is nested under HUD_BoutonPause, so it moves with it.
		Button("BoutonPause", parent: Button("HUD_BoutonPause", y: 10, parent: race.GO_HUD));
		GameObject window = Button("HUD_WindowPause", y: 15, parent: race.GO_HUD);
		foreach (string button in new[] { "BoutonQuit", "BoutonResume", "BoutonReplay" })
			Button(button, parent: window);
		// These banners are not under the HUD, so they do not slide with it.
		foreach (string banner in new[] { "HUD_MaxCredits", "HUD_MaxDistance", "HUD_MaxSpeed", "HUD_HighScore" })
			Button(banner, y: 15);
		Button("CatchMe", y: 6);
		GameObject debug = Button("DebugGUI");
		foreach (string check in new[] { "1checkPlayer", "2checkNitro", "3checkShield", "4checkTraffic", "5checkPieces", "6checkVoleur", "7checkBonus", "8checkPoints", "8invulBonus", "9hideme" })
			Button(check, parent: debug);
		// The frame-time script lives on the debug panel's text and is given the camera and the
		// player's car.
		deltaTime frameTime = Text("TXT_DeltaTime", parent: debug).gameObject.AddComponent<deltaTime>();
		frameTime.GO_CameraMain = camera.gameObject;
		frameTime.PlayerCar = race.GO_PlayerCar.transform;
		// Street lights: one with every setting left at 0, one that always flickers.
		for (int i = 0; i < 2; i++)
		{
			GameObject lamp = Obj("Lampadaire" + i, x: -12, z: 40 * i);
			lamp.AddComponent<Light>();
			lightSoftFlicker flicker = lamp.AddComponent<lightSoftFlicker>();
			// Each lamp gets an empty SetupFlicker array and chances of 0 or 100 by index.
			flicker.SetupFlicker = new float[0];
			flicker.SetupFlickerChances = 100 * i;
		}

		// The car receives the very same sources, clips and particle arrays as roadrunner, so both
		// play through the same objects.
		car player = race.GO_PlayerCar.AddComponent<car>();
		player.GO_CameraMain = camera.gameObject;
		// The coin counter starts showing "0".
		player.GO_PieceCompteur = Text("TXT_Pieces", "0").gameObject;
		Button("infoPieces");
		player.GO_Ticketed = Button("GO_Ticketed", y: 15);
		// The eight message objects start at z -150 and the five jump indicators at y 17.
		player.GO_Messages = Enumerable.Range(0, 8).Select(i => Button("GO_Messages" + i, z: -150)).ToArray();
		player.JumpIndicator = Enumerable.Range(0, 5).Select(i => Button("JumpIndicator" + i, y: 17)).ToArray();
		player.PARTICLES_Effect = race.PARTICLES_Effect;
		player.PARTICLES_System = race.PARTICLES_System;
		player.effectSound = race.effectSound;
		player.effectMusic = race.effectMusic;
		player.effectSoundFire = race.effectSoundFire;
		player.effetsSon = race.effetsSon;
	}
}
