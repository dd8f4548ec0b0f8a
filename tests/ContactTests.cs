/*
 * Each fact runs the race scene, waits six seconds and then touches named objects, and reads the
 * race script through Game.Race, or the player car, after the run ends. PointsFor isolates the
 * points an item earns by comparing two runs. One fact sends OnTriggerEnter directly and then runs
 * Engine.Frame, because destroys only take effect at the end of a frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ContactTests
{
	const string Race = "scene_mainRun";

	static car Car => GameObject.Find("PlayerCar").GetComponent<car>();

	/// <summary>The race's points after the steps, less those of the same run meeting the plain road instead of the item.</summary>
	static int PointsFor(string item, params string[] steps)
	{
		Game.Run([ Race, .. steps ]);
		int points = Game.Race.LEVEL_Points;
		Game.Run([ Race, .. steps.Select(step => step == "touch:" + item ? "touch:Road" : step) ]);
		return points - Game.Race.LEVEL_Points;
	}

	[Fact]
	public void CoinsPayTheirCreditsAndGrowTheStack()
	{
		// Each tuple gives the credits and the sound for a coin type. Any coin adds 0.5 to the
		// stack, and the piece named after the new height is parented under PiecesContainer.
		foreach (var (item, credits, sound) in new[] { ("pieceItem", 1, 5), ("piece15Item", 2, 5), ("piece25Item", 3, 5), ("pieceItemBonus", 5, 2) })
		{
			var lines = Game.Run(Race, "wait:6", "touch:" + item);
			Assert.Contains("text TXT_Pieces: " + credits, lines);
			Assert.Contains("sound effectSound: effetsSon" + sound, lines);
			Assert.Equal(0.5f, Game.Race.LEVEL_Entasse);
			Assert.Equal("PiecesContainer", GameObject.Find("entassePiece0.5").transform.parent.name);
		}
	}

	[Fact]
	public void TheThirtyNinthCoinClearsTheStackForPointsAndAShield()
	{
		// 38 coins of 0.5 make a stack of 19. The 39th clears it: 750 points more than the road,
		// no stack pieces left, shield 1 to 2, particle system 0 playing and sound 3. With car 3
		// the shield ends at 3.
		string[] coins = Enumerable.Repeat("touch:pieceItem", 38).ToArray();
		Game.Run([ Race, "wait:6", .. coins ]);
		Assert.Equal(19, Game.Race.LEVEL_Entasse);
		Assert.NotNull(GameObject.Find("entassePiece19"));
		Assert.Equal(750, PointsFor("pieceItem", [ "wait:6", .. coins, "touch:pieceItem" ]));
		var lines = Game.Run([ Race, "wait:6", .. coins, "touch:pieceItem" ]);
		Assert.Equal(0, Game.Race.LEVEL_Entasse);
		Assert.DoesNotContain((GameObject[])Object.FindObjectsOfType(typeof(GameObject)), go => go.name.StartsWith("entassePiece"));
		Assert.Equal(2, Game.Race.PPREF_CarShield);
		Assert.True(Game.Race.PARTICLES_System[0].isPlaying);
		Assert.Contains("sound effectSound: effetsSon3", lines);
		Game.Run([ Race, "set:PPREF_CarPlayer=3", "wait:6", .. coins, "touch:pieceItem" ]);
		Assert.Equal(3, Game.Race.PPREF_CarShield);
	}

	[Fact]
	public void CatchingABurglarGivesPointsCreditsAndTheTicket()
	{
		// A burglar earns 500 points and 10 credits and adds 1 to LEVEL_Burglar. The ticket banner
		// is at y 7.8 and back at y 15 1.1 seconds later.
		Assert.Equal(500, PointsFor("TrafficBurlgar", "wait:6", "touch:TrafficBurlgar"));
		var lines = Game.Run(Race, "wait:6", "touch:TrafficBurlgar", "show:GO_Ticketed", "wait:1.1", "show:GO_Ticketed");
		Assert.Contains("text TXT_Pieces: 10", lines);
		Assert.Contains("sound effectSound: effetsSon11", lines);
		Assert.Equal(1, Game.Race.LEVEL_Burglar);
		Assert.Equal(new[] { 7.8f, 15 }, Game.Positions(lines, "GO_Ticketed").Select(at => at.y));
	}

	[Fact]
	public void BonusesRaiseShieldSpeedHandlingAndCreditsByTheUpgrades()
	{
		// With speed level 3 the bonus speed is 2.25 + 1.5 = 3.75, and with handling level 7 one
		// wheel gives 0.29. Four wheels give only three times the gain, 0.57 (compared to four
		// decimals). With gold level 4, a gold bonus pays 40 credits.
		string[] levels = { "set:PPREF_SpeedBonus=3", "set:PPREF_HandleBonus=7", "set:PPREF_GoldBonus=4", "wait:6" };
		Game.Run([ Race, .. levels, "touch:BonusBouclier", "touch:BonusBouclier", "touch:BonusBouclier" ]);
		Assert.Equal(3, Game.Race.PPREF_CarShield);
		Assert.True(Game.Race.PARTICLES_System[3].isPlaying);
		Game.Run([ Race, .. levels, "touch:BonusSpeed" ]);
		Assert.Equal(2.25f + 0.5f * 3, Game.Race.PPREF_CarSpeed);
		Game.Run([ Race, .. levels, "touch:BonusVolant" ]);
		Assert.Equal(0.15f + 0.02f * 7, Game.Race.PPREF_Handle, 4);
		Game.Run([ Race, .. levels, "touch:BonusVolant", "touch:BonusVolant", "touch:BonusVolant", "touch:BonusVolant" ]);
		Assert.Equal(0.15f + 0.02f * 7 * 3, Game.Race.PPREF_Handle, 4);
		var gold = Game.Run([ Race, .. levels, "touch:BonusOr" ]);
		Assert.Contains("text TXT_Pieces: 40", gold);
		Assert.Contains("sound effectSound: effetsSon2", gold);
	}

	[Fact]
	public void TrafficHitCostsAShieldAndSpeedThenTheCounterProtects()
	{
		// After the hit and one frame the traffic car is destroyed. Shield goes from 1 to 0 and
		// speed from 2.25 to 1.75, and the fire sound takes the saved volume, 0.5.
		Game.Run(Race, "set:PPREF_SoundVolume=0.5", "wait:6");
		GameObject traffic = GameObject.Find("TrafficCar");
		Car.gameObject.SendMessage("OnTriggerEnter", traffic.GetComponent<Collider>());
		Engine.Frame();
		Assert.False(traffic);
		roadrunner race = Game.Race;
		Assert.Equal((0, 1.75f), (race.PPREF_CarShield, race.PPREF_CarSpeed));
		Assert.InRange(race.PPREF_ShieldCounter, 99, 100);
		Assert.Equal(0, race.PARTICLES_Effect[0].transform.localPosition.x);
		Assert.Equal(0.5f, race.effectSoundFire.volume);
		Assert.True(race.PARTICLES_System[8].isPlaying);

		// A second hit inside the protection window leaves the shield at 0. Message 5 moves from z
		// −5 to −150 within 1.6 seconds.
		var again = Game.Run(Race, "wait:6", "touch:TrafficCar", "touch:TrafficCar", "show:GO_Messages5", "show:GO_Messages6", "wait:1.6", "show:GO_Messages5");
		Assert.Equal(0, Game.Race.PPREF_CarShield);
		Assert.Equal(new[] { -5, -150f }, Game.Positions(again, "GO_Messages5").Select(at => at.z));
		Assert.True(Game.Positions(again, "GO_Messages6")[0].y > 1);

		// The ruler shield changes neither shield nor speed, plays sound 1 and stays in the scene.
		var ruler = Game.Run(Race, "wait:6", "touch:rulerShield");
		Assert.Equal((0, 1.75f), (Game.Race.PPREF_CarShield, Game.Race.PPREF_CarSpeed));
		Assert.Contains("sound effectSound: effetsSon1", ruler);
		Assert.NotNull(GameObject.Find("rulerShield"));
	}

	[Fact]
	public void ParticlesNeedQualityAboveTwoAndTheFireAboveThree()
	{
		// At quality 2 no particle system plays after a hit. At quality 3, system 8 plays and
		// effect 0 is placed at x 100 instead of 0, and a second hit three seconds later plays
		// system 0.
		Game.Run(Race, "set:PPREF_Qualite=2", "wait:6", "touch:TrafficCar");
		Assert.DoesNotContain(Game.Race.PARTICLES_System, particles => particles.isPlaying);
		Game.Run(Race, "set:PPREF_Qualite=3", "wait:6", "touch:TrafficCar");
		Assert.True(Game.Race.PARTICLES_System[8].isPlaying);
		Assert.Equal(100, Game.Race.PARTICLES_Effect[0].transform.localPosition.x);
		Game.Run(Race, "set:PPREF_Qualite=3", "wait:6", "touch:TrafficCar", "wait:3", "touch:TrafficCar");
		Assert.True(Game.Race.PARTICLES_System[0].isPlaying);
	}

	[Fact]
	public void RampsChainJumpsForPointsOncePerSevenTenths()
	{
		// Two ramps with no wait pay 100 once, yet both add 0.5 to the speed. Gaps of 0.7 seconds
		// chain 100, 200, 350 and 750, while a 1.6-second gap starts a new chain at 100.
		Assert.Equal(100, PointsFor("Tremplin", "wait:6", "touch:Tremplin", "touch:Tremplin"));
		Game.Run(Race, "wait:6", "touch:Tremplin", "touch:Tremplin");
		Assert.Equal(2.25f + 0.5f, Game.Race.PPREF_CarSpeed);
		Assert.Equal(100 + 200 + 350 + 750, PointsFor("Tremplin", "wait:6", "touch:Tremplin", "wait:0.7", "touch:Tremplin", "wait:0.7", "touch:Tremplin", "wait:0.7", "touch:Tremplin"));
		Assert.Equal(100 + 100, PointsFor("Tremplin", "wait:6", "touch:Tremplin", "wait:1.6", "touch:Tremplin"));
		// A reset started before a ramp does not break the chain that the ramp goes on with.
		Assert.Equal(100 + 200 + 350, PointsFor("Tremplin", "wait:6", "touch:Tremplin", "wait:1", "touch:Tremplin", "wait:0.8", "touch:Tremplin"));
		// Car 8 at speed level 7, after two speed bonuses, earns 250 from one ramp.
		Assert.Equal(250, PointsFor("Tremplin", "set:PPREF_CarPlayer=8", "set:PPREF_SpeedBonus=7", "wait:6", "touch:BonusSpeed", "touch:BonusSpeed", "touch:Tremplin"));
	}

	[Fact]
	public void RoadAndGrassChangeNothing()
	{
		// Grass earns no points, and the starting values are shield 1, speed 2.25 and 0 gold.
		Assert.Equal(0, PointsFor("Grass", "wait:6", "touch:Grass"));
		roadrunner race = Game.Race;
		Assert.Equal((1, 2.25f, 0), (race.PPREF_CarShield, race.PPREF_CarSpeed, race.PPREF_Gold));
	}

	[Fact]
	public void BestCreditsBannerShowsOncePerRun()
	{
		// With a saved best of 2, the third coin drops the banner from y 15 to 8, and it is back
		// at 15 later. A fourth coin after it shows the banner no more, and the break count is 1.
		// Two coins with no saved best leave it at 0.
		var lines = Game.Run(Race, "set:PPREF_HighGold=2", "wait:6", "touch:pieceItem", "touch:pieceItem", "show:HUD_MaxCredits",
			"touch:pieceItem", "wait:1.2", "show:HUD_MaxCredits", "wait:4", "touch:pieceItem", "wait:1.2", "show:HUD_MaxCredits");
		Assert.Equal(new[] { 15f, 8, 15 }, Game.Positions(lines, "HUD_MaxCredits").Select(at => at.y));
		Assert.Equal(1, Car.SETTINGS_MaxGoldBreak);
		Game.Run(Race, "wait:6", "touch:pieceItem", "touch:pieceItem");
		Assert.Equal(0, Car.SETTINGS_MaxGoldBreak);
	}
}
