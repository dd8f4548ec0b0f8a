/*
 * Checks the splash screen: first launch saves defaults, a saved game keeps its settings except
 * the demo flag, and a title tap skips the two-second wait.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SplashTests
{
	[Fact]
	public void FirstLaunchSavesTheDefaultsAndGoesToTheMenuAfterTwoSeconds()
	{
		// There is no level change at 1.5 s, and exactly one by 2.5 s.
		Assert.DoesNotContain(Game.Run("scene_splashscreen", "wait:1.5"), line => line.StartsWith("level "));
		var lines = Game.Run("scene_splashscreen", "wait:2.5");
		Assert.Single(lines, "level scene_menu");
		foreach (string pref in new[] { "PPREF_Qualite = 5", "PPREF_SoundVolume = 0.5", "PPREF_MusicVolume = 0.5", "PPREF_Langue = 1",
			"PPREF_OWNEDCAR0 = 1", "PPREF_Demo = 0", "PPREF_heyzap = 0", "PPREFS_SHOWADDS = 0", "PPREF_RATE = 1", "PPREF_Amazon = 1", "PPREF_CarSpeed = 0" })
			Assert.Contains("pref " + pref, lines);
		// The saved quality level is also applied to QualitySettings.
		Assert.Equal(5, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void SavedGameKeepsItsSettingsButTheDemoFlagIsReset()
	{
		var lines = Game.Run("scene_splashscreen", "set:PPREF_Qualite=2", "set:PPREF_Langue=0", "set:PPREF_Demo=1");
		Assert.Contains("pref PPREF_Qualite = 2", lines);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.Contains("pref PPREF_Langue = 0", lines);
		Assert.Contains("pref PPREF_Demo = 0", lines);
		// A saved game does not rewrite the sound volume default.
		Assert.DoesNotContain(lines, line => line.StartsWith("pref PPREF_SoundVolume"));
	}

	[Fact]
	public void TapOnTheTitleGoesToTheMenuAtOnce()
	{
		Assert.Equal("level scene_menu", Game.Run("scene_splashscreen", "tap:titre").First());
	}
}
