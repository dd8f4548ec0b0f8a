/*
 * Checks what the race spawns into its coin and traffic containers: coin runs, coin kinds by
 * distance and gold upgrade, traffic timing and lanes, bonus rolls, and how spawned items move and
 * disappear. Watch runs a command line, notes every object present afterwards, then steps the
 * engine frame by frame and logs each new child of the two containers with its position and first
 * frame. Other tests read the avance components and Game.Race directly once a run has ended.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceItemsTests
{
	const string Race = "scene_mainRun";
	/// <summary>
	/// Every coin and traffic car must sit on one of these four lane x positions.
	/// </summary>
	static readonly float[] lanes = { 2.65f, 3.85f, 6.2f, 8.9f };

	/// <summary>A spawned item: its name, lane, height, depth and container when it appeared, and the frame.</summary>
	record Spawn(GameObject item, string name, float x, float y, float z, string container, int frame);

	/// <summary>Runs the race frame by frame after the command line and lists what appears in the coin and traffic containers.</summary>
	static List<Spawn> Watch(int frames, params string[] steps)
	{
		Game.Run([ Race, .. steps ]);
		List<Spawn> spawns = new List<Spawn>();
		// Objects present before the first watched frame go into seen, so only later spawns are
		// logged, and seen.Add keeps any object from being logged twice.
		HashSet<GameObject> seen = ((GameObject[])Object.FindObjectsOfType(typeof(GameObject))).ToHashSet();
		for (int frame = 1; frame <= frames; frame++)
		{
			Engine.Frame();
			foreach (GameObject go in (GameObject[])Object.FindObjectsOfType(typeof(GameObject)))
			{
				Transform parent = go.transform.parent;
				// Names starting with entasse are left out of the log.
				if (parent && (parent.name == "PiecesContainer" || parent.name == "TrafficContainer") && !go.name.StartsWith("entasse") && seen.Add(go))
					spawns.Add(new Spawn(go, go.name, go.transform.position.x, go.transform.position.y, go.transform.position.z, parent.name, frame));
			}
		}
		Assert.Empty(Engine.errors);
		return spawns;
	}

	[Fact]
	public void CoinsComeInRunsOfSevenAlongOneLane()
	{
		// Sixty frames make a second, so this watches thirty seconds after a four-second wait.
		List<Spawn> coins = Watch(60 * 30, "wait:4").Where(s => s.name.StartsWith("piece")).ToList();
		Assert.All(coins, coin => Assert.Equal(("piece", 1f, 300f, "PiecesContainer"), (coin.name, coin.y, coin.z, coin.container)));
		Assert.All(coins, coin => Assert.Contains(coin.x, lanes));
		List<List<Spawn>> runs = new List<List<Spawn>>();
		// A gap of more than 20 frames starts a new run; the first and last runs are left out of
		// the checks because the watch window can cut them short.
		for (int i = 0; i < coins.Count; i++)
			if (i == 0 || coins[i].frame - coins[i - 1].frame > 20) runs.Add(new List<Spawn> { coins[i] });
			else runs.Last().Add(coins[i]);
		Assert.True(runs.Count > 5);
		foreach (List<Spawn> run in runs.Skip(1).SkipLast(1))
		{
			Assert.Equal(7, run.Count);
			Assert.Single(run.Select(coin => coin.x).Distinct());
			// Zip pairs each coin with the one before it, so consecutive coins in a run come 15 to
			// 17 frames apart.
			Assert.All(run.Skip(1).Zip(run), pair => Assert.InRange(pair.First.frame - pair.Second.frame, 15, 17));
		}
	}

	[Fact]
	public void CoinKindsFollowTheDistanceAndTheGoldUpgrade()
	{
		// Gold upgrade 7 lets pieceBonus coins appear within a minute, and without it none do.
		Assert.Contains(Watch(60 * 60, "set:PPREF_GoldBonus=7"), s => s.name == "pieceBonus");
		Assert.DoesNotContain(Watch(60 * 60), s => s.name == "pieceBonus");
		Game.Run(Race);
		while (Game.Race.LEVEL_Kilometres < 15) Engine.Frame();
		HashSet<string> names = new HashSet<string>();
		for (int frame = 0; frame < 60 * 240; frame++)
		{
			Engine.Frame();
			foreach (GameObject go in (GameObject[])Object.FindObjectsOfType(typeof(GameObject)))
				if (go.name.StartsWith("piece") && go.transform.parent && go.transform.parent.name == "PiecesContainer" && go.transform.position.z == 300)
					names.Add(go.name + (Game.Race.LEVEL_Kilometres >= 25 ? "@25" : Game.Race.LEVEL_Kilometres >= 15 ? "@15" : "@0"));
			if (names.Contains("piece25@25")) break;
		}
		// Between 15 and 25 km piece15 replaces plain piece, and past 25 km piece15 no longer
		// spawns.
		Assert.Contains("piece15@15", names);
		Assert.DoesNotContain("piece@15", names);
		Assert.DoesNotContain("piece15@25", names);
	}

	[Fact]
	public void TrafficStartsFromTheSeventhChunkWithTheCodesDelays()
	{
		List<Spawn> traffic = Watch(60 * 60).Where(s => s.container == "TrafficContainer").ToList();
		Assert.True(traffic.Count > 10);
		Assert.All(traffic, car => Assert.Equal((-0.84f, 300f), (car.y, car.z)));
		Assert.All(traffic, car => Assert.Contains(car.x, lanes));
		Assert.All(traffic, car => Assert.Contains(car.name, new[] { "traffic", "Burlgar" }));
		Assert.Equal("traffic", traffic[0].name);
		// At car 0 and under 10 km a spawn waits 1 s less 0.1 s a km; a failed roll waits 0.4 s less 0.04 s a km.
		Assert.All(traffic.Skip(1).Zip(traffic), pair => Assert.True(pair.First.frame - pair.Second.frame >= 60 * 0.4 * 0.6 || pair.First.name == "Burlgar"));
		Game.Run(Race, "wait:4.5");
		// At 4.5 s at most six chunks have been laid and no traffic exists yet.
		Assert.True(Game.Race.LEVEL_MaxRoads <= 6);
		Assert.DoesNotContain((avance[])Object.FindObjectsOfType(typeof(avance)), item => item.name == "traffic");
	}

	[Fact]
	public void BonusesRollPerThousandByTheUpgradesAtMostOneACycle()
	{
		string[] all = { "set:PPREF_ShieldBonus=7", "set:PPREF_SpeedBonus=7", "set:PPREF_HandleBonus=7", "set:PPREF_GoldBonus=7" };
		List<Spawn> bonuses = Watch(60 * 120, all).Where(s => s.name.StartsWith("Bonus")).ToList();
		Assert.True(bonuses.Count >= 6);
		Assert.All(bonuses, bonus => Assert.Equal((1f, 300f, "PiecesContainer"), (bonus.y, bonus.z, bonus.container)));
		Assert.All(bonuses.Skip(1).Zip(bonuses), pair => Assert.True(pair.First.frame - pair.Second.frame >= 600));
		Assert.Subset(new HashSet<string> { "BonusShield", "BonusVitesse", "BonusHandle", "BonusGold" }, bonuses.Select(b => b.name).ToHashSet());
		Assert.All(Watch(60 * 120, "set:PPREF_SpeedBonus=7").Where(s => s.name.StartsWith("Bonus")), bonus => Assert.Equal("BonusVitesse", bonus.name));
		Assert.DoesNotContain(Watch(60 * 60), s => s.name.StartsWith("Bonus"));
	}

	/// <summary>
	/// Last takes the final avance with that name in the order FindObjectsOfType returns them.
	/// </summary>
	static GameObject Newest(string name) => ((avance[])Object.FindObjectsOfType(typeof(avance))).Last(item => item.name == name).gameObject;

	[Fact]
	public void SpawnedItemsComeTowardThePlayerWhileThePauseWindowIsUp()
	{
		Game.Run(Race, "wait:6");
		GameObject piece = Newest("piece"), traffic = Newest("traffic");
		float pieceZ = piece.transform.position.z, trafficZ = traffic.transform.position.z;
		// Thirty frames are half a second, so at 0 km a coin moves 2.5 x 35 / 2 = 43.75 units and
		// a traffic car 50.
		for (int i = 0; i < 30; i++) Engine.Frame();
		// 2.5 x (45 for coins, 50 for traffic, less 10 at 0 km) units a second.
		Assert.Equal(2.5f * 35 / 2, pieceZ - piece.transform.position.z, 2);
		Assert.Equal(2.5f * 40 / 2, trafficZ - traffic.transform.position.z, 2);
		float last = 0;
		while (piece)
		{
			last = piece.transform.position.z;
			Engine.Frame();
		}
		// The frame that takes it past -10 is its last.
		Assert.InRange(last, -10, -10 + 2.5f * 35 / 60);

		// With the pause window up, one more frame leaves the coin's z unchanged.
		Game.Run(Race, "wait:6", "tap:BoutonPause", "wait:1");
		piece = Newest("piece");
		pieceZ = piece.transform.position.z;
		Engine.Frame();
		Assert.Equal(pieceZ, piece.transform.position.z);
	}

	[Fact]
	public void TrafficChangesLaneOnlyWithTheFasterCars()
	{
		static bool AnyTrafficLeavesItsLane(int car)
		{
			Game.Run(Race, "set:PPREF_CarPlayer=" + car);
			for (int frame = 0; frame < 60 * 40; frame++)
			{
				Engine.Frame();
				// A traffic car off every lane x is changing lane; with car 3 none is seen in 40
				// s, with car 8 one is.
				if (((avance[])Object.FindObjectsOfType(typeof(avance))).Any(item => item.name == "traffic" && !lanes.Contains(item.transform.position.x)))
					return true;
			}
			return false;
		}
		Assert.False(AnyTrafficLeavesItsLane(3));
		Assert.True(AnyTrafficLeavesItsLane(8));
		// The car goes on toward its new lane, a step a frame.
		avance changing = ((avance[])Object.FindObjectsOfType(typeof(avance))).First(item => item.name == "traffic" && !lanes.Contains(item.transform.position.x));
		float away = System.Math.Abs(changing.MoveGoal - changing.transform.position.x);
		Engine.Frame();
		// One frame brings the car 0.05 closer to MoveGoal.
		Assert.Equal(away - 0.05f, System.Math.Abs(changing.MoveGoal - changing.transform.position.x), 3);
	}
}
