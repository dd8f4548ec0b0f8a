/*
 * Checks the two end-of-race screens, game over and win, by running a scene with preset saved
 * values and scripted commands and then matching the log lines that Game.Run returns. The expected
 * lines are saved prefs, texts, sounds and object states. Goals() yields each goal's saved key and
 * threshold in goal-number order. The threshold test pairs it with an earnings table indexed by
 * that same number, so both lists must keep the same order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultsTests
{
	[Fact]
	public void GameOverAddsTheRunsCreditsToTheBankAndShowsTheCar()
	{
		// The bank total is the run's credits plus the stored bank, 80 + 120 = 200, and the new
		// bank is saved as well as shown.
		var lines = Game.Run("scene_gameOver", "set:PPREF_Gold=80", "set:PPREF_GlobalGold=120", "show:voiture", "show:Tips", "show:Rejouer", "show:Loader");
		Assert.Contains("text txtgoldtotal: Total : 200", lines);
		Assert.Contains("text txtgoldwin: Credits : 80", lines);
		Assert.Contains("pref PPREF_GlobalGold = 200", lines);
		Assert.Contains("sound effectSound: effetsSon2", lines);
		// With no car saved, car 0 is shown at scale 0.75 under the object named Static.
		Assert.True(Game.Shown(lines, "voiture", "scale=(0.75,0.75,0.75)") && Game.Shown(lines, "voiture", "texture=cars0"));
		Assert.Equal("Static", GameObject.Find("voiture").transform.parent.name);
		Assert.True(Game.Shown(lines, "Tips", "texture=Tips") && Game.Shown(lines, "Rejouer", "texture=LocalTextures1"));
		Assert.True(Game.Shown(lines, "Loader", "pos=(0,0,-90)") && Game.Shown(lines, "Loader", "enabled=false"));

		// Language 1 swaps the tips texture for its En version and moves the replay button from
		// texture index 1 to 0.
		var english = Game.Run("scene_gameOver", "set:PPREF_CarPlayer=5", "set:PPREF_Langue=1", "show:voiture", "show:Tips", "show:Rejouer");
		Assert.True(Game.Shown(english, "voiture", "scale=(0.5,0.5,0.5)") && Game.Shown(english, "voiture", "texture=cars5"));
		Assert.True(Game.Shown(english, "Tips", "texture=TipsEn") && Game.Shown(english, "Rejouer", "texture=LocalTextures0"));
		// Car 2 also gets scale 0.5, so the smaller scale is not tied to car 5 alone.
		Assert.True(Game.Shown(Game.Run("scene_gameOver", "set:PPREF_CarPlayer=2", "show:voiture"), "voiture", "scale=(0.5,0.5,0.5)"));
	}

	[Theory]
	[InlineData("scene_gameOver")]
	[InlineData("scene_youWin")]
	public void GoalsReachedPayOnceAndPopUpInTheirSlots(string scene)
	{
		// A distance of 12 passes the 5 and 10 km goals (0 and 1) and a speed of 180 passes 150
		// and 175 (goals 6 and 7). The second show of achievement7 records where it is six seconds
		// later.
		var lines = Game.Run(scene, "set:PPREF_TotalHighKM=12", "set:PPREF_HighSpeed=180", "wait:2.8",
			"show:achievement0", "show:achievement1", "show:achievement6", "show:achievement7", "wait:6", "show:achievement7");
		// Pop-ups stack downward 14 units apart in the order the goals are reached: 14, 0, -14,
		// -28.
		Assert.Equal(new[] { 14f, 0, -14, -28 }, new[] { 0, 1, 6, 7 }.Select(goal => Game.Positions(lines, "achievement" + goal)[0].y));
		// After the longer wait the last pop-up is at y 300, out of its slot.
		Assert.Equal(300, Game.Positions(lines, "achievement7")[1].y);
		Assert.All(new[] { 0, 1, 6, 7 }, goal => Assert.Contains("pref achievement" + goal + " = 1", lines));
		Assert.DoesNotContain("pref achievement2 = 1", lines);
		Assert.Contains("text achievementTXT7: Max Speed : 175km/h", lines);
		Assert.Contains("text achievementCredits1: 75 Cr.", lines);
		// Earnings are 25 + 75 for distance and 15 + 35 for speed, and the win screen adds its
		// 500.
		Assert.Contains("pref PPREF_Gold = " + (25 + 75 + 15 + 35 + (scene == "scene_youWin" ? 500 : 0)), lines);
		// Every bonus reaches the bank and the credits shown, not only the first.
		var banked = Game.Run(scene, "set:PPREF_Gold=80", "set:PPREF_GlobalGold=120", "set:PPREF_TotalHighKM=12", "set:PPREF_HighSpeed=180", "wait:1");
		int credits = 80 + 25 + 75 + 15 + 35 + (scene == "scene_youWin" ? 500 : 0);
		Assert.Contains("pref PPREF_GlobalGold = " + (120 + credits), banked);
		Assert.Contains("text txtgoldtotal: Total : " + (120 + credits), banked);
		Assert.Contains("text txtgoldwin: Credits : " + credits, banked);

		// Goal 0 is already saved as reached, so only goal 1's 75 is paid and no pop-up object
		// exists for goal 0.
		var paid = Game.Run(scene, "set:PPREF_TotalHighKM=12", "set:achievement0=1", "wait:1");
		Assert.Contains("pref PPREF_Gold = " + (75 + (scene == "scene_youWin" ? 500 : 0)), paid);
		Assert.Null(GameObject.Find("achievement0"));

		// With 60 km and speed 180, goals up to 5 and 6 and 7 are saved as reached, but after two
		// seconds achievement6 has no object while achievement5 does.
		var many = Game.Run(scene, "set:PPREF_TotalHighKM=60", "set:PPREF_HighSpeed=180", "wait:2");
		Assert.All(new[] { 0, 5, 6, 7 }, goal => Assert.Contains("pref achievement" + goal + " = 1", many));
		Assert.NotNull(GameObject.Find("achievement5"));
		Assert.Null(GameObject.Find("achievement6"));
	}

	/// <summary>The saved value that each goal needs, by goal number.</summary>
	static IEnumerable<(int goal, string key, int threshold)> Goals()
	{
		// The counter runs across all keys, so the numbers are continuous: distance 0–5, speed
		// 6–11, best credits 12–17, total km 18–22, games 23–28, arrests 29–33, cars 34–40 and
		// traffic criminals 41–45.
		int goal = 0;
		foreach (var (key, thresholds) in new[] {
			("PPREF_TotalHighKM", new[] { 5, 10, 15, 20, 25, 50 }), ("PPREF_HighSpeed", new[] { 150, 175, 200, 250, 300, 400 }),
			("PPREF_HighGold", new[] { 50, 100, 150, 200, 300, 500 }), ("PPREF_TotalKM", new[] { 1000, 2000, 5000, 10000, 20000 }),
			("PPREF_TotalPlayed", new[] { 10, 20, 40, 100, 150, 300 }), ("PPREF_TotalArrest", new[] { 10, 20, 40, 75, 100 }) })
			foreach (int threshold in thresholds) yield return (goal++, key, threshold);
		// Each of cars 1 to 7 is a goal reached once its owned flag is 1.
		for (int car = 1; car <= 7; car++) yield return (goal++, "PPREF_OWNEDCAR" + car, 1);
		foreach (int threshold in new[] { 10, 100, 200, 300, 500 }) yield return (goal++, "PPREF_TotalBurglar", threshold);
	}

	[Theory]
	[InlineData("scene_gameOver")]
	[InlineData("scene_youWin")]
	public void EachGoalIsReachedAtItsThresholdAndNotBelow(string scene)
	{
		// Credits paid per goal, indexed by goal number, 46 entries. For example, goal 1 earns 75,
		// matching the pop-up text checked in the test above.
		int[] earning = { 25, 75, 125, 175, 250, 400, 15, 35, 45, 75, 100, 300, 10, 20, 30, 40, 90, 200, 50, 100, 150, 200, 300,
			50, 75, 125, 175, 250, 750, 100, 200, 400, 750, 1000, 25, 50, 100, 150, 200, 300, 500, 10, 25, 50, 75, 100 };
		foreach (var (goal, key, threshold) in Goals())
		{
			var reached = Game.Run(scene, $"set:{key}={threshold}", "wait:2");
			Assert.Contains($"pref achievement{goal} = 1", reached);
			Assert.Contains($"text achievementCredits{goal}: {earning[goal]} Cr.", reached);
			// One below the threshold must not mark the goal. For car goals that value is 0.
			Assert.DoesNotContain($"pref achievement{goal} = 1", Game.Run(scene, $"set:{key}={threshold - 1}", "wait:2"));
		}
		Assert.Equal(46, Goals().Count());
	}

	[Fact]
	public void WinPaysFiveHundredCountsTheArrestAndUnlocksTheLastCarAtTheHundredth()
	{
		// Run credits 80 plus the win's 500 give 580, and the bank 120 + 580 gives 700. The arrest
		// count goes from unset to 1.
		var lines = Game.Run("scene_youWin", "set:PPREF_Gold=80", "set:PPREF_GlobalGold=120", "show:Interceptor", "show:TXTWin1", "show:TXTWin3", "show:Rejouer");
		Assert.Contains("text txtgoldwin: Credits : 580", lines);
		Assert.Contains("text txtgoldtotal: Total : 700", lines);
		Assert.Contains("pref PPREF_TotalArrest = 1", lines);
		// The Interceptor stays at y 300 while it is not unlocked.
		Assert.Equal(300, Game.Positions(lines, "Interceptor")[0].y);
		Assert.DoesNotContain(lines, line => line.StartsWith("pref PPREF_OWNEDCAR8"));
		Assert.True(Game.Shown(lines, "TXTWin1", "LocalTextures1") && Game.Shown(lines, "TXTWin3", "LocalTextures3") && Game.Shown(lines, "Rejouer", "LocalTextures5"));

		// 99 saved arrests become 100 with this win, which unlocks car 8 and brings the
		// Interceptor to y 0. Language 1 moves each text texture down one index.
		var hundredth = Game.Run("scene_youWin", "set:PPREF_TotalArrest=99", "set:PPREF_Langue=1", "show:Interceptor", "show:TXTWin1", "show:TXTWin3", "show:Rejouer");
		Assert.Contains("pref PPREF_OWNEDCAR8 = 1", hundredth);
		Assert.Equal(0, Game.Positions(hundredth, "Interceptor")[0].y);
		Assert.True(Game.Shown(hundredth, "TXTWin1", "LocalTextures0") && Game.Shown(hundredth, "TXTWin3", "LocalTextures2") && Game.Shown(hundredth, "Rejouer", "LocalTextures4"));
		// The demo flag blocks the unlock. Starting from 100, this win makes 101, so only the
		// hundredth arrest unlocks the car.
		Assert.DoesNotContain("pref PPREF_OWNEDCAR8 = 1", Game.Run("scene_youWin", "set:PPREF_TotalArrest=99", "set:PPREF_Demo=1"));
		Assert.DoesNotContain("pref PPREF_OWNEDCAR8 = 1", Game.Run("scene_youWin", "set:PPREF_TotalArrest=100"));
	}

	[Theory]
	[InlineData("scene_gameOver")]
	[InlineData("scene_youWin")]
	public void QuitReplayAndEscapeLeaveTheScreen(string scene)
	{
		// Quit leaves after a short delay, while escape leaves at once.
		Assert.Contains("level scene_menu", Game.Run(scene, "tap:Quit", "wait:0.8"));
		Assert.Contains("level scene_menu", Game.Run(scene, "key:escape"));
		// After the replay tap, frames are stepped until a level change is queued. By then the
		// scenery has moved to x 500 and the loader is visible.
		Game.Run(scene, "tap:Rejouer", "wait:0.6");
		GameObject decors = GameObject.Find("Decors"), loader = GameObject.Find("Loader");
		while (Engine.PendingLevel == null) Engine.Frame();
		Assert.Equal("scene_mainRun", Engine.PendingLevel);
		Assert.Equal(500, decors.transform.position.x);
		Assert.True(loader.renderer.enabled);
		Assert.Contains("sound effectSound: effetsSon1", Game.Run(scene, "tap:Rejouer", "wait:0.8"));
		Assert.Contains("scene scene_mainRun", Game.Run(scene, "tap:Rejouer", "wait:0.8"));
	}

	[Fact]
	public void ACrashShowsTheGameOverWithTheRacesCreditsInTheBank()
	{
		// The two coin pickups and the piece15 pickup add up to the 4 credits shown, and touching
		// rulerDestroy ends the race on the game over screen.
		var lines = Game.Run("scene_mainRun", "set:PPREF_GlobalGold=100", "wait:6", "touch:pieceItem", "touch:pieceItem", "touch:piece15Item", "touch:rulerDestroy", "wait:1");
		Assert.Contains("level scene_gameOver", lines);
		Assert.Contains("scene scene_gameOver", lines);
		Assert.Contains("text txtgoldwin: Credits : 4", lines);
		Assert.Contains("text txtgoldtotal: Total : 104", lines);
		Assert.Contains("pref PPREF_GlobalGold = 104", lines);
	}
}
