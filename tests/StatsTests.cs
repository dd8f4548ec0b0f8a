/*
 * Checks the stats screen: saved totals are printed with French labels for language 0 and English
 * labels for language 1, the trophy button's texture follows the language, and Quit, escape and
 * the trophy button leave the screen.
 */
using Xunit;

public class StatsTests
{
	static readonly string[] saved = { "set:PPREF_TotalPlayed=12", "set:PPREF_TotalKM=345", "set:PPREF_TotalGold=678", "set:PPREF_TotalHighScore=9012",
		"set:PPREF_TotalHighKM=34", "set:PPREF_HighGold=56", "set:PPREF_TotalArrest=7", "set:PPREF_HighSpeed=210", "set:PPREF_TotalBurglar=3" };

	/// <summary>
	/// Builds the command list with a collection expression: the scene first, then the saved
	/// totals, the language, and a request to show the trophy button.
	/// </summary>
	static System.Collections.Generic.List<string> Run(int language) =>
		Game.Run([ "scene_stats", .. saved, "set:PPREF_Langue=" + language, "show:Trophees" ]);

	[Fact]
	public void LabelsAndTrophyButtonFollowTheLanguage()
	{
		var french = Run(0);
		Assert.Contains("text 1_TxtPlayed: Parties : 12", french);
		Assert.Contains("text 5_TxtHighKM: Plus grande distance : 34 Km", french);
		Assert.Contains("text 9_TxtBurlgar: Criminels traffic : 3 Interceptions", french);
		Assert.Contains(french, line => line.StartsWith("object Trophees") && line.EndsWith("texture=LocalTextures1"));
		var english = Run(1);
		Assert.Contains("text 1_TxtPlayed: Games : 12", english);
		Assert.Contains("text 2_TxtKilometres: Kilometers : 345 Km", english);
		Assert.Contains("text 3_TxtGold: Credits : 678", english);
		Assert.Contains("text 4_TxtHighscore: HighScore : 9012 Points", english);
		Assert.Contains("text 6_TxtHighGold: Higher credits : 56", english);
		Assert.Contains("text 7_TxtArrest: Criminal under arrest : 7", english);
		Assert.Contains("text 8_TxtSpeed: Max speed : 210 Km/h", english);
		Assert.Contains("text 9_TxtBurlgar: Traffic Criminals : 3 Interceptions", english);
		Assert.Contains(english, line => line.StartsWith("object Trophees") && line.EndsWith("texture=LocalTextures0"));
		// For language 2, only the presence of the labels is checked, not their wording.
		var other = Run(2);
		Assert.Contains("text 1_TxtPlayed: ", other);
		Assert.Contains("text 9_TxtBurlgar: ", other);
	}

	[Fact]
	public void TrophiesOpenTheAchievementsAfterThePunch()
	{
		// The trophy tap changes level only after a short delay, and the achievements screen then
		// lists goal 0 as 5 km.
		var lines = Game.Run("scene_stats", "tap:Trophees", "wait:0.8");
		Assert.Contains("level scene_achievments", lines);
		Assert.Contains("text achievementTXT0: Max Distance : 5km", lines);
	}

	[Fact]
	public void QuitAndEscapeGoToTheMenu()
	{
		Assert.Contains("level scene_menu", Game.Run("scene_stats", "tap:Quit", "wait:0.8"));
		Assert.Contains("level scene_menu", Game.Run("scene_stats", "key:escape"));
	}
}
