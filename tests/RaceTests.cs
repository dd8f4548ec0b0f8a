/*
 * Runs the main race scene and checks start-up layout, per-car figures, road scrolling and chunk
 * recycling, the intro, steering, nitro, shield, pause, the debug panel, record banners and the
 * ways a run ends. Chunks lists the children of RoadContainer sorted by depth, which are the road
 * pieces currently laid. Checks mix printed host lines, read through Game.Positions and
 * Game.Shown, with fields read straight off the race script through Game.Race after each run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	const string Race = "scene_mainRun";

	/// <summary>
	/// Sorting by z puts the nearest chunk first and the newest last, at index 3.
	/// </summary>
	static List<GameObject> Chunks() => ((GameObject[])Object.FindObjectsOfType(typeof(GameObject)))
		.Where(go => go.transform.parent && go.transform.parent.name == "RoadContainer").OrderBy(go => go.transform.position.z).ToList();

	[Fact]
	public void StartLaysFourChunksAndSetsUpTheHud()
	{
		var lines = Game.Run(Race, "show:HUDRightTop", "show:HUDLeftTop", "show:BoutonQuit", "show:BoutonResume", "show:BoutonReplay", "show:HUD_ArrowLeft", "show:HUD_ArrowRight");
		List<GameObject> chunks = Chunks();
		// Four chunks named Road1_ to Road4_ are laid 110 units apart, the nearest between z -15
		// and 0.
		Assert.Equal(new[] { "Road1_", "Road2_", "Road3_", "Road4_" }, chunks.Select(go => go.name.Substring(0, 6)));
		float first = chunks[0].transform.position.z;
		Assert.InRange(first, -15, 0);
		Assert.Equal(new[] { 0f, 110, 220, 330 }, chunks.Select(go => (float)System.Math.Round(go.transform.position.z - first)));
		Assert.Equal(1, Game.Race.PPREF_CarShield);
		// The top HUD bars start at y 0.8; French buttons show textures 1, 3, 5 and English ones
		// 0, 2, 4.
		Assert.Equal(0.8f, Game.Positions(lines, "HUDRightTop")[0].y, 3);
		Assert.Equal(0.8f, Game.Positions(lines, "HUDLeftTop")[0].y, 3);
		Assert.True(Game.Shown(lines, "BoutonQuit", "LocalTextures1") && Game.Shown(lines, "BoutonResume", "LocalTextures3") && Game.Shown(lines, "BoutonReplay", "LocalTextures5"));
		// With the arrows scheme the left arrow sits at x -30; schemes 1 and 2 move it to -100.
		Assert.Equal(-30, Game.Positions(lines, "HUD_ArrowLeft")[0].x);
		Assert.Contains("text TXT_Kilometres: 0 Km", lines);
		Assert.Contains("text TXT_Speed: 78\\nKmh", lines);
		Assert.Equal("VoleursCar", GameObject.Find("BodyVoleurs").transform.parent.name);
		GameObject model = GameObject.Find("voitureJoueur");
		Assert.Equal("PlayerCar", model.transform.parent.name);
		Assert.Equal("voitureJoueur", GameObject.Find("body").transform.parent.name);

		var english = Game.Run(Race, "set:PPREF_Langue=1", "set:PPREF_Control=1", "show:BoutonQuit", "show:BoutonResume", "show:BoutonReplay", "show:HUD_ArrowLeft", "show:HUD_ArrowRight");
		Assert.True(Game.Shown(english, "BoutonQuit", "LocalTextures0") && Game.Shown(english, "BoutonResume", "LocalTextures2") && Game.Shown(english, "BoutonReplay", "LocalTextures4"));
		Assert.Equal(-100, Game.Positions(english, "HUD_ArrowLeft")[0].x);
		Assert.Equal(100, Game.Positions(english, "HUD_ArrowRight")[0].x);
		Assert.Equal(-100, Game.Positions(Game.Run(Race, "set:PPREF_Control=2", "show:HUD_ArrowLeft"), "HUD_ArrowLeft")[0].x);
	}

	[Fact]
	public void EachCarGetsItsFigures()
	{
		// Base speed, top speed, nitro factor, shield, handling, most traffic.
		float[][] figures =
		{
			new[] { 2, 10, 2, 1, 0.15f, 8 }, new[] { 2.5f, 12, 2.5f, 2, 0.15f, 10 }, new[] { 3, 14, 1.75f, 2, 0.15f, 10 },
			new[] { 2.5f, 12, 2.25f, 3, 0.16f, 12 }, new[] { 3.5f, 15, 2.25f, 2, 0.17f, 16 }, new[] { 3, 12, 2.5f, 3, 0.18f, 14 },
			new[] { 3.5f, 15, 2.75f, 3, 0.18f, 15 }, new[] { 4, 18, 3.5f, 3, 0.19f, 15 }, new[] { 5, 25, 4, 3, 0.2f, 18 },
		};
		// Each car index gets its own row of figures; the saved speed is the base speed while the
		// live speed is 0.25 higher.
		for (int car = 0; car < 9; car++)
		{
			var lines = Game.Run(Race, "set:PPREF_CarPlayer=" + car);
			roadrunner race = Game.Race;
			float[] f = figures[car];
			Assert.Equal(f, new[] { race.SETTINGS_baseVitesse, race.SETTINGS_maxSpeed, race.SETTINGS_NitroVitesse, race.PPREF_CarShield, race.PPREF_Handle, race.SETTINGS_MaxTraffic });
			Assert.Equal(f[0] + 0.25f, race.PPREF_CarSpeed);
			Assert.Contains("pref PPREF_CarSpeed = " + f[0], lines);
		}
	}

	[Fact]
	public void RoadScrollsWithSpeedAndAddsAKilometreEverySixChunks()
	{
		var lines = Game.Run(Race, "show:Road1_Urban0", "wait:1", "show:Road1_Urban0");
		List<Vector3> z = Game.Positions(lines, "Road1_Urban0");
		// The road moves 60 + 5 x speed units a second, with 2.25 the starting speed: 71.25 x 61 /
		// 60 is about 72.4 units over the 61 frames between the two prints.
		Assert.Equal((60 + 5 * 2.25f) * 61 / 60, z[0].z - z[1].z, 1);

		// By 12 s one kilometre is counted and speed is 2.5; four chunks remain 330 units deep,
		// the newest named after LEVEL_MaxRoads.
		lines = Game.Run(Race, "wait:12");
		Assert.Contains("text TXT_Kilometres: 1 Km", lines);
		Assert.Equal(2.5f, Game.Race.PPREF_CarSpeed);
		List<GameObject> chunks = Chunks();
		Assert.Equal(4, chunks.Count);
		Assert.StartsWith("Road" + Game.Race.LEVEL_MaxRoads + "_", chunks[3].name);
		Assert.InRange(chunks[0].transform.position.z, -110, 0);
		Assert.Equal(330, chunks[3].transform.position.z - chunks[0].transform.position.z, 1);
	}

	[Fact]
	public void RecycledChunksGoBackToTheirPoolsForReuse()
	{
		Game.Run(Race);
		// Road1_Urban0 leaves the road into ObjectsPool and later comes back renamed after the
		// current chunk count.
		GameObject first = GameObject.Find("Road1_Urban0");
		while (first.activeInHierarchy) Engine.Frame();
		Assert.Equal("ObjectsPool", first.transform.parent.name);
		Assert.Equal(4, Chunks().Count);
		while (!first.activeInHierarchy) Engine.Frame();
		Assert.Equal("RoadContainer", first.transform.parent.name);
		Assert.Equal("Road" + Game.Race.LEVEL_MaxRoads + "_Urban0", first.name);

		// A bridge leaving the road is parked under its bare name, unless the next chunk takes it at once.
		List<GameObject> bridges = new List<GameObject>();
		// 60 x 600 frames is ten minutes.
		for (int frame = 0; frame < 60 * 600; frame++)
		{
			Engine.Frame();
			bridges.AddRange(Chunks().Where(go => go.name.Contains("_Pont") && !bridges.Contains(go)));
			GameObject parked = bridges.FirstOrDefault(go => !go.name.StartsWith("Road"));
			if (parked == null) continue;
			Assert.Equal("PontPool", parked.transform.parent.name);
			Assert.Equal(4, Chunks().Count);
			return;
		}
		Assert.Fail("no bridge was laid in ten minutes");
	}

	[Fact]
	public void IntroChasesTheThiefThenTheHudSlidesIn()
	{
		var lines = Game.Run(Race, "wait:4", "show:VoleursCar", "show:HUD", "show:HUD_BoutonPause", "wait:4.2", "show:VoleursCar", "wait:3", "show:CatchMe");
		List<Vector3> thief = Game.Positions(lines, "VoleursCar");
		// The thief is 60 to 70 units ahead at 4 s and reaches 120 by 8.2 s, when the HUD is at z
		// -5 and the pause button at y 3.55.
		Assert.InRange(thief[0].z, 60, 70);
		Assert.Equal(120, thief[1].z, 1);
		Assert.Equal(-5, Game.Positions(lines, "HUD")[0].z, 2);
		Assert.Equal(3.55f, Game.Positions(lines, "HUD_BoutonPause")[0].y, 2);
		Assert.True(Game.Shown(lines, "CatchMe", "enabled=false"));
		// The intro ends with CatchMe disabled and the intro status at 6.
		Assert.Equal(6, Game.Race.LEVEL_CatchMeStatus);
		// The third word of the points line is the score.
		int early = int.Parse(Game.Run(Race, "wait:5").Single(line => line.StartsWith("text TXT_Points")).Split(' ')[2]);
		int later = int.Parse(Game.Run(Race, "wait:6").Single(line => line.StartsWith("text TXT_Points")).Split(' ')[2]);
		// The points are floored every frame: 2 x (50 + 0 km + speed 2.25) a second keeps 1 a frame.
		Assert.Equal(60, later - early);
	}

	[Fact]
	public void ArrowsKeysAndTiltSteerTheCar()
	{
		var arrows = Game.Run(Race, "wait:4", "show:PlayerCar", "show:Decors", "down:HUD_ArrowLeft", "wait:1", "show:PlayerCar", "show:Decors", "up:HUD_ArrowLeft", "wait:1", "show:PlayerCar");
		List<Vector3> car = Game.Positions(arrows, "PlayerCar"), decors = Game.Positions(arrows, "Decors");
		// Holding left for a second moves the car 30 x handling 0.15 = 4.5 left and the scenery
		// 4.5 / 1.2 = 3.75 right; releasing stops the car.
		Assert.Equal(-30 * 0.15f, car[1].x - car[0].x, 0);
		Assert.Equal(30 * 0.15f / 1.2f, decors[1].x - decors[0].x, 0);
		Assert.Equal(car[1].x, car[2].x);

		var keys = Game.Run(Race, "set:PPREF_Control=1", "wait:4", "show:PlayerCar", "type:q", "show:PlayerCar", "type:d", "type:d", "show:PlayerCar", "type:z");
		car = Game.Positions(keys, "PlayerCar");
		// One key press moves the car one frame's worth, 4.5 / 60 = 0.075, and two presses twice
		// that; after z the last printed line is a sound.
		Assert.Equal(-4.5f / 60, car[1].x - car[0].x, 3);
		Assert.Equal(2 * 4.5f / 60, car[2].x - car[1].x, 3);
		Assert.Equal("sound effectSound: effetsSon0", keys.Last());

		var tilt = Game.Run(Race, "set:PPREF_Control=2", "wait:4", "show:PlayerCar", "tilt:-0.5", "wait:1", "show:PlayerCar", "tilt:0.05", "wait:1", "show:PlayerCar");
		car = Game.Positions(tilt, "PlayerCar");
		// A -0.5 tilt steers the full 4.5 a second left, while a 0.05 tilt leaves the car still.
		Assert.Equal(-4.5f, car[1].x - car[0].x, 0);
		Assert.Equal(car[1].x, car[2].x);
	}

	[Fact]
	public void NitroChargesLightsItsBarsAndBoostsForFiveSeconds()
	{
		// A tap on empty nitro only plays a sound and leaves the state at 0; a tap followed by one
		// more second adds 1.5 x 2 = 3 nitro.
		var empty = Game.Run(Race, "wait:4", "tap:HUD_BoutonNitro");
		Assert.Equal("sound effectSound: effetsSon0", empty.Last());
		Assert.Equal(0, Game.Race.LEVEL_NitroState);
		float charged = Game.Race.LEVEL_Nitro;
		Game.Run(Race, "wait:4", "tap:HUD_BoutonNitro", "wait:1");
		Assert.Equal(1.5f * 2, Game.Race.LEVEL_Nitro - charged, 1);

		// After 38 s the nitro is full: the button is up, the fifth bar lit, the torches at y
		// -0.34, and the live speed is base speed times car 0's nitro factor 2.
		var lines = Game.Run(Race, "wait:38", "show:HUD_BoutonNitro", "show:GO_NitroIndicators4", "tap:HUD_BoutonNitro", "show:PARTICULE_Torch1", "show:PARTICULE_Torch2");
		Assert.True(Game.Positions(lines, "HUD_BoutonNitro")[0].y > -1);
		Assert.True(Game.Shown(lines, "GO_NitroIndicators4", "enabled=true"));
		Assert.Equal(-0.34f, Game.Positions(lines, "PARTICULE_Torch1")[0].y, 2);
		Assert.Equal(-0.34f, Game.Positions(lines, "PARTICULE_Torch2")[0].y, 2);
		Assert.Contains("sound effectSound: effetsSon2", lines);
		roadrunner race = Game.Race;
		Assert.Equal(race.SETTINGS_baseVitesse * 2, race.PPREF_CarSpeed);
		float before = race.SETTINGS_baseVitesse;

		// The boost lasts five seconds: at 4.8 s the flame is lit, by 5.1 s it is parked at y -15
		// and speed is back to base.
		lines = Game.Run(Race, "wait:38", "tap:HUD_BoutonNitro", "wait:4.8", "show:PARTICULE_Torch1", "wait:0.3", "show:PARTICULE_Torch1");
		List<Vector3> flame = Game.Positions(lines, "PARTICULE_Torch1");
		Assert.Equal(-0.34f, flame[0].y, 2);
		Assert.Equal(-15, flame[1].y);
		Assert.Equal(before, Game.Race.PPREF_CarSpeed);
		Assert.Equal(0, Game.Race.LEVEL_NitroState);
	}

	[Fact]
	public void NitroBarsLightAtEachFifth()
	{
		foreach (string wait in new[] { "wait:10", "wait:18", "wait:25" })
		{
			var lines = Game.Run(Race, wait, "show:GO_NitroIndicators0", "show:GO_NitroIndicators1", "show:GO_NitroIndicators2", "show:GO_NitroIndicators3", "show:GO_NitroIndicators4");
			float nitro = Game.Race.LEVEL_Nitro;
			for (int bar = 0; bar < 5; bar++)
				Assert.Equal(nitro > 20 * (bar + 1) - 1, Game.Shown(lines, "GO_NitroIndicators" + bar, "enabled=true"));
		}
	}

	[Fact]
	public void ShieldLightsItsIndicatorsAndTheBodyBlinksWhileTheHitCounterRuns()
	{
		foreach (var (car, shield) in new[] { (0, 1), (1, 2), (3, 3) })
		{
			var lines = Game.Run(Race, "set:PPREF_CarPlayer=" + car, "wait:2", "show:GO_ShieldIndicators0", "show:GO_ShieldIndicators1", "show:GO_ShieldIndicators2");
			// Cars 0, 1 and 3 carry shields 1, 2 and 3 and light that many indicators.
			for (int i = 0; i < 3; i++) Assert.Equal(i < shield, Game.Shown(lines, "GO_ShieldIndicators" + i, "enabled=true"));
		}
		List<string> steps = new List<string> { Race, "wait:1.6" };
		for (int i = 0; i < 12; i++) steps.AddRange(new[] { "wait:0.2", "show:body" });
		steps.AddRange(new[] { "wait:3", "show:body" });
		List<Vector3> body = Game.Positions(Game.Run(steps.ToArray()), "body");
		// While the hit counter runs the body switches between x 600 and x 5 across the 0.2 s
		// samples, and rests at 5 once it ends.
		Assert.Contains(body.Take(12), at => at.x == 600);
		Assert.Contains(body.Take(12), at => at.x == 5);
		Assert.Equal(5, body.Last().x);
	}

	[Fact]
	public void PauseFreezesTheRaceUntilResumed()
	{
		var paused = Game.Run(Race, "wait:5", "tap:BoutonPause", "wait:1.1", "show:HUD_WindowPause");
		// Pause brings the window down to y 4 and sets PPREF_pause to 1; the points line then
		// stays the same, and Escape pauses the same way.
		Assert.Equal(4, Game.Positions(paused, "HUD_WindowPause")[0].y, 2);
		Assert.Equal(1, Game.Race.PPREF_pause);
		string points = paused.Single(line => line.StartsWith("text TXT_Points"));
		Assert.Contains(points, Game.Run(Race, "wait:5", "tap:BoutonPause", "wait:3"));
		string escaped = Game.Run(Race, "wait:5", "key:escape").Single(line => line.StartsWith("text TXT_Points"));
		Assert.Contains(escaped, Game.Run(Race, "wait:5", "key:escape", "wait:3"));
		var resumed = Game.Run(Race, "wait:5", "tap:BoutonPause", "wait:1.1", "tap:BoutonResume", "show:HUD_WindowPause", "wait:1");
		// Resume sends the window back to y 15 and the points move on.
		Assert.Equal(15, Game.Positions(resumed, "HUD_WindowPause")[0].y);
		Assert.Equal(0, Game.Race.PPREF_pause);
		Assert.DoesNotContain(points, resumed);
	}

	[Fact]
	public void ReplayAndQuitLeaveTheRaceSavingSpeedZero()
	{
		var replay = Game.Run(Race, "wait:5", "tap:BoutonReplay");
		Assert.Contains("level scene_mainRun", replay);
		// Replay reloads the race with points at 0; Quit loads the menu and saves speed 0.
		Assert.Equal(0, Game.Race.LEVEL_Points);
		var quit = Game.Run(Race, "wait:5", "tap:BoutonQuit");
		Assert.Contains("level scene_menu", quit);
		Assert.Contains("pref PPREF_CarSpeed = 0", quit);
	}

	[Fact]
	public void DebugPanelSwitchesEachPartOffAndOnAgain()
	{
		string[] checks = { "1checkPlayer", "2checkNitro", "3checkShield", "4checkTraffic", "5checkPieces", "6checkVoleur", "7checkBonus", "8checkPoints" };
		foreach (string check in checks)
		{
			var lines = Game.Run(Race, "wait:4", "tap:" + check, "show:" + check);
			roadrunner race = Game.Race;
			int[] flags = { race.DEBUG_checkPlayer1, race.DEBUG_checkNitro2, race.DEBUG_checkShield3, race.DEBUG_checkTraffic4, race.DEBUG_checkPieces5, race.DEBUG_checkVoleur6, race.DEBUG_checkBonus7, race.DEBUG_checkPoints8 };
			// Each debug check sets only its own flag and texture, and a second tap switches it
			// back.
			Assert.Equal(checks.Select(name => name == check ? 1 : 0), flags);
			Assert.True(Game.Shown(lines, check, "texture=DEBUG_debugTexture1"));
			Assert.True(Game.Shown(Game.Run(Race, "wait:4", "tap:" + check, "tap:" + check, "show:" + check), check, "texture=DEBUG_debugTexture0"));
		}
		// With the points check set, the points line stays the same two seconds later.
		string frozen = Game.Run(Race, "wait:4", "tap:8checkPoints").Single(line => line.StartsWith("text TXT_Points"));
		Assert.Contains(frozen, Game.Run(Race, "wait:4", "tap:8checkPoints", "wait:2"));

		// In invulnerable mode a touch of rulerDestroy loads no level and leaves shield 3, speed
		// at least 2 and nitro at least 70; 9hideme moves the panel to x 2000.
		var invulnerable = Game.Run(Race, "wait:6", "tap:8invulBonus", "show:8invulBonus", "touch:rulerDestroy", "wait:2", "tap:9hideme", "show:DebugGUI");
		Assert.True(Game.Shown(invulnerable, "8invulBonus", "texture=DEBUG_debugTexture0"));
		Assert.DoesNotContain(invulnerable, line => line.StartsWith("level"));
		Assert.Equal(3, Game.Race.PPREF_CarShield);
		Assert.True(Game.Race.PPREF_CarSpeed >= 2 && Game.Race.LEVEL_Nitro >= 70);
		Assert.Equal(2000, Game.Positions(invulnerable, "DebugGUI")[0].x);
	}

	[Fact]
	public void BeatenRecordsBringTheirBannerDownOncePerRun()
	{
		var score = Game.Run(Race, "set:PPREF_TotalHighScore=50", "wait:4", "show:HUD_HighScore", "wait:5", "show:HUD_HighScore", "wait:5", "show:HUD_HighScore");
		// A beaten record drops its banner to y 8 and raises it back to 15, without dropping it
		// again that run; with a fresh save no banner is down at 12 s.
		Assert.Equal(new[] { 8f, 15, 15 }, Game.Positions(score, "HUD_HighScore").Select(p => p.y));
		var speed = Game.Run(Race, "set:PPREF_HighSpeed=50", "wait:1", "show:HUD_MaxSpeed", "wait:4", "show:HUD_MaxSpeed");
		Assert.Equal(new[] { 8f, 15 }, Game.Positions(speed, "HUD_MaxSpeed").Select(p => p.y));
		var distance = Game.Run(Race, "set:PPREF_TotalHighKM=1", "wait:12", "show:HUD_MaxDistance", "wait:9", "show:HUD_MaxDistance");
		Assert.Equal(new[] { 15f, 8 }, Game.Positions(distance, "HUD_MaxDistance").Select(p => p.y));
		var none = Game.Run(Race, "wait:12", "show:HUD_HighScore", "show:HUD_MaxSpeed", "show:HUD_MaxDistance");
		Assert.All(new[] { "HUD_HighScore", "HUD_MaxSpeed", "HUD_MaxDistance" }, banner => Assert.Equal(15, Game.Positions(none, banner)[0].y));
	}

	[Fact]
	public void CrashEndsTheRunAndSavesTheTotals()
	{
		// 0.4 s after the crash no level has loaded yet.
		Assert.DoesNotContain(Game.Run(Race, "wait:6", "touch:rulerDestroy", "wait:0.4"), line => line.StartsWith("level"));
		var lines = Game.Run(Race, "set:PPREF_TotalPlayed=4", "set:PPREF_TotalKM=10", "set:PPREF_TotalHighScore=100000", "set:PPREF_HighGold=3",
			"wait:12", "touch:rulerDestroy", "wait:1");
		Assert.Single(lines, "level scene_gameOver");
		// Played 4 becomes 5, 10 km plus the run's 1 becomes 11, the 100000 high score stands and
		// top speed 82 is saved.
		foreach (string pref in new[] { "PPREF_TotalPlayed = 5", "PPREF_TotalKM = 11", "PPREF_TotalGold = 0", "PPREF_TotalBurglar = 0",
			"PPREF_TotalHighScore = 100000", "PPREF_TotalHighKM = 1", "PPREF_HighGold = 3", "PPREF_HighSpeed = 82", "PPREF_Gold = 0", "PPREF_CarSpeed = 0" })
			Assert.Contains("pref " + pref, lines);
	}

	[Fact]
	public void CatchingTheThiefWinsTheRun()
	{
		// Car 8 with nitro at 20 s catches the thief within 4 s, loading the win scene once and
		// counting the run as played.
		var lines = Game.Run(Race, "set:PPREF_CarPlayer=8", "wait:20", "tap:HUD_BoutonNitro", "wait:4");
		Assert.Single(lines, "level scene_youWin");
		Assert.Contains("pref PPREF_TotalPlayed = 1", lines);
	}

	[Fact]
	public void SirenSoundsEveryTenToFourteenSecondsAndTheCarStaysOnTheRoad()
	{
		// One siren line prints by 10.9 s and two by 15.1 s.
		Assert.Single(Game.Run(Race, "wait:10.9"), "sound effectSound: effetsSon10");
		Assert.Equal(2, Game.Run(Race, "wait:15.1").Count(line => line == "sound effectSound: effetsSon10"));
		var left = Game.Run(Race, "wait:4", "down:HUD_ArrowLeft", "wait:3", "show:PlayerCar");
		// Holding an arrow for three seconds stops the car at the road edge, x 0.5 to 0.58 on the
		// left and 9.2 to 9.4 on the right.
		Assert.InRange(Game.Positions(left, "PlayerCar")[0].x, 0.5f, 0.58f);
		var right = Game.Run(Race, "wait:4", "down:HUD_ArrowRight", "wait:3", "show:PlayerCar");
		Assert.InRange(Game.Positions(right, "PlayerCar")[0].x, 9.2f, 9.4f);
	}
}
