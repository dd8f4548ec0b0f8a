/*
 * Checks the unlock screen: the description and button textures follow the saved language, with
 * French when none is set. The store button opens a store page after a delay, the ad-version
 * button saves its flags and confirms, and Quit goes to the menu.
 */
using Xunit;

public class UnlockTests
{
	[Fact]
	public void DescriptionAndButtonsFollowTheSavedLanguage()
	{
		var english = Game.Run("scene_unlock", "set:PPREF_Langue=1", "show:Unlock", "show:Quit");
		Assert.Contains(english, line => line.StartsWith("text Description: Two options to"));
		Assert.Contains(english, line => line.StartsWith("object Unlock ") && line.EndsWith("texture=LocalTextures0"));
		Assert.Contains(english, line => line.StartsWith("object Quit ") && line.EndsWith("texture=LocalTextures2"));
		var french = Game.Run("scene_unlock", "show:Unlock");
		Assert.Contains(french, line => line.StartsWith("text Description: Deux possibilites"));
		Assert.Contains(french, line => line.StartsWith("object Unlock ") && line.EndsWith("texture=LocalTextures1"));
	}

	[Fact]
	public void PlayStoreButtonOpensTheStorePage()
	{
		// No url line appears by 0.5 s, only by 0.8 s.
		Assert.DoesNotContain(Game.Run("scene_unlock", "tap:Unlock_playstore", "wait:0.5"), line => line.StartsWith("url "));
		Assert.Contains("url market://details?id=com.renroto.roadrunnerFinal", Game.Run("scene_unlock", "tap:Unlock_playstore", "wait:0.8"));
	}

	[Fact]
	public void AdVersionIsActivatedAndConfirmedInThePlayersLanguage()
	{
		var lines = Game.Run("scene_unlock", "set:PPREF_Langue=1", "set:PPREF_Demo=1", "tap:Unlock_adversion", "wait:0.8");
		Assert.Contains("pref PPREF_Demo = 0", lines);
		Assert.Contains("pref PPREFS_SHOWADDS = 1", lines);
		Assert.Contains("pref PPREF_Configurated = 1", lines);
		Assert.Contains("text Description: Ad supported version activated.\\n", lines);
		Assert.Contains("text Description: Version sponsorisée activée.\\n", Game.Run("scene_unlock", "tap:Unlock_adversion", "wait:0.8"));
	}

	[Fact]
	public void QuitGoesToTheMenu()
	{
		Assert.Contains("level scene_menu", Game.Run("scene_unlock", "tap:Quit", "wait:0.8"));
	}
}
