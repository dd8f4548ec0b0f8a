/*
 * Each fact starts the achievements scene with Game.Run and a list of steps (saved values, taps,
 * keys, waits and show requests), then looks for the lines it returns: object lines with position,
 * scale, rotation, enabled flag and texture, text lines, and the level that was asked for.
 */
using Xunit;

public class AchievementsTests
{
	[Fact]
	public void FirstPageDrawsSevenRowsFromTheSavedFlags()
	{
		// achievement0 is saved as 1 and achievement1 is not, so their textures end in 1 and 0.
		// Rows step down by 14: row 0 is at y 54 and row 6 at 54 − 6·14 = −30. On the first page
		// the left arrow is moved off screen to x −1000.
		var lines = Game.Run("scene_achievments", "set:achievement0=1", "set:PPREF_Langue=1",
			"show:achievement0", "show:achievement1", "show:achievement6", "show:FlecheGauche", "show:FlecheDroite", "show:TitreAchievements");
		Assert.Contains("object achievement0 pos=(0,54,0) scale=(1,1,1) rot=(0,0,0,1) enabled=true texture=GO_Achievements1", lines);
		Assert.Contains("object achievement1 pos=(0,40,0) scale=(1,1,1) rot=(0,0,0,1) enabled=true texture=GO_Achievements0", lines);
		Assert.Contains(lines, line => line.StartsWith("object achievement6 pos=(0,-30,0)"));
		Assert.Contains("text achievementTXT0: Max Distance : 5km", lines);
		Assert.Contains("text achievementCredits0: 25 Cr.", lines);
		Assert.Contains("text achievementTXT6: Max Speed : 150km/h", lines);
		Assert.Contains(lines, line => line.StartsWith("object FlecheGauche pos=(-1000,"));
		Assert.Contains(lines, line => line.StartsWith("object FlecheDroite pos=(23,"));
		Assert.Contains(lines, line => line.StartsWith("object TitreAchievements") && line.EndsWith("texture=LocalTextures0"));
		// Without the language setting, the title uses the other texture.
		Assert.Contains(Game.Run("scene_achievments", "show:TitreAchievements"), line => line.EndsWith("texture=LocalTextures1"));
	}

	[Fact]
	public void ArrowsTurnThePagesUpToTheLastGoal()
	{
		// One right tap shows goals 7 to 13. The goal in row 0 follows the first page's row 6 (150
		// km/h), and the left arrow comes back to x −23. Assert.Single shows each row's text is
		// written once.
		var second = Game.Run("scene_achievments", "tap:FlecheDroite", "show:FlecheGauche");
		Assert.Contains("text achievementTXT0: Max Speed : 175km/h", second);
		Assert.Contains("text achievementCredits0: 35 Cr.", second);
		Assert.Contains(second, line => line.StartsWith("object FlecheGauche pos=(-23,"));
		Assert.Single(second, line => line.StartsWith("text achievementTXT0"));

		string right = "tap:FlecheDroite";
		// Six taps reach the seventh page, which fills only rows 0 to 3. The right arrow then
		// leaves the screen at x 1000.
		var last = Game.Run("scene_achievments", right, right, right, right, right, right, "show:FlecheDroite");
		Assert.Contains("text achievementTXT0: Traffic Criminals : 100", last);
		Assert.Contains("text achievementTXT3: Traffic Criminals : 500", last);
		Assert.DoesNotContain(last, line => line.StartsWith("text achievementTXT4"));
		Assert.Contains(last, line => line.StartsWith("object FlecheDroite pos=(1000,"));

		var back = Game.Run("scene_achievments", right, right, "tap:FlecheGauche");
		Assert.Contains("text achievementTXT0: Max Speed : 175km/h", back);
	}

	[Fact]
	public void StatsQuitAndEscapeLeaveTheScreen()
	{
		// Stats and Quit load their level only after the 0.8-second wait, while Escape leaves at
		// once.
		Assert.Contains("level scene_stats", Game.Run("scene_achievments", "tap:Stats", "wait:0.8"));
		Assert.Contains("level scene_menu", Game.Run("scene_achievments", "tap:Quit", "wait:0.8"));
		Assert.Contains("level scene_menu", Game.Run("scene_achievments", "key:escape"));
	}
}
