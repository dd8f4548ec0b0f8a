/*
 * Drives the credits scene through Game.Run command lines and checks the printed host lines. It
 * covers the opening text, the saved speed reset, the music level and credits texture, link taps,
 * and the delayed or immediate return to the menu. Each run starts from a fresh save, so a set:
 * step holds only for that run.
 */
using Xunit;

public class CreditsTests
{
	[Fact]
	public void StartShowsTheCreditsAndPlaysTheMusicAtTwoThirds()
	{
		var lines = Game.Run("scene_credits", "set:PPREF_MusicVolume=0.9", "show:effectMusic", "show:Credits");
		Assert.Contains(lines, line => line.StartsWith("text creditsText: Developpement :\\n\tStudio Nord"));
		Assert.Contains("pref PPREF_CarSpeed = 0", lines);
		Assert.Contains("sound effectMusic: play", lines);
		// The music object plays at two thirds of the saved volume, so 0.9 prints as 0.6.
		Assert.Contains(lines, line => line.StartsWith("object effectMusic ") && line.EndsWith(" volume=0.6"));
		Assert.Contains(lines, line => line.StartsWith("object Credits ") && line.EndsWith(" texture=LocalTextures1"));
		Assert.Contains(Game.Run("scene_credits", "set:PPREF_Langue=1", "show:Credits"), line => line.EndsWith(" texture=LocalTextures0"));
	}

	[Fact]
	public void LinksOpenTheirAddressesAndEmptyScreenDoesNothing()
	{
		var lines = Game.Run("scene_credits", "tap:facebook", "tap:twitter", "tap:nothingHere");
		Assert.Contains("url https://www.facebook.com/ExampleGamesStudio", lines);
		Assert.Contains("url https://twitter.com/examplegamedev", lines);
		// Exactly two url lines show that the tap on an empty spot opens nothing, and the scene
		// line shows the credits are still up.
		Assert.Equal(2, lines.FindAll(line => line.StartsWith("url ")).Count);
		Assert.Contains("scene scene_credits", lines);
	}

	[Fact]
	public void QuitWaitsOneSecondThenLoadsTheMenu()
	{
		// Half a second after the quit tap no level line has printed although the tap sound
		// already played; by 1.1 s the menu has loaded.
		var early = Game.Run("scene_credits", "tap:Quit", "wait:0.5");
		Assert.DoesNotContain(early, line => line.StartsWith("level "));
		Assert.Contains("sound effectSound: effetsSon0", early);
		var later = Game.Run("scene_credits", "tap:Quit", "wait:1.1");
		Assert.Contains("level scene_menu", later);
		Assert.Contains("scene scene_menu", later);
	}

	[Fact]
	public void EscapeLoadsTheMenu()
	{
		Assert.Contains("level scene_menu", Game.Run("scene_credits", "key:escape"));
	}
}
