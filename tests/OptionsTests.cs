/*
 * Drives the options scene and checks which texture each label and button shows, where the slider
 * knobs sit and which preferences get written. Texture reads the one printed line for an object
 * and takes the word after texture=. The labels array fixes the order that the expected texture
 * lists follow index by index, and ShowLabels turns it into show steps.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class OptionsTests
{
	/// <summary>
	/// Single throws when the object was printed zero or several times, so a missing or doubled
	/// show step fails the check.
	/// </summary>
	static string Texture(List<string> lines, string name) =>
		lines.Single(line => line.StartsWith("object " + name + " ")).Split("texture=")[1].Split(' ')[0];

	static readonly string[] labels = { "francais", "anglais", "qualite", "musique", "son", "nouvellepartie", "TXT_Pause", "boutonNon", "boutonOui", "arrows", "keyboard", "tilt" };

	static IEnumerable<string> ShowLabels() => labels.Select(name => "show:" + name);

	[Fact]
	public void StartDrawsTheLabelsAndPlacesTheKnobsFromTheSave()
	{
		var lines = Game.Run([ "scene_options", "set:PPREF_Langue=0", "set:PPREF_Control=0", "set:PPREF_SoundVolume=0.5", "set:PPREF_MusicVolume=0.25",
			"set:PPREF_Qualite=4", .. ShowLabels(), "show:sliderson", "show:slidermusic", "show:sliderqualite", "show:effectMusic" ]);
		// With language 0 and scheme 0 saved, only arrows, the saved scheme, shows its lit French
		// texture 3 rather than the unlit 1 seen in the keyboard case.
		Assert.Equal(new[] { 11, 12, 15, 23, 25, 27, 29, 31, 33, 3, 5, 8 }.Select(i => "LocalTextures" + i), labels.Select(name => Texture(lines, name)));
		// Volumes map linearly from knob x -38 at 0 to 38 at 1, so 0.5 puts the sound knob at 0
		// and 0.25 the music knob at -19; quality level 4 stops at 19.
		Assert.Contains(lines, line => line.StartsWith("object sliderson pos=(0,"));
		Assert.Contains(lines, line => line.StartsWith("object slidermusic pos=(-19,"));
		Assert.Contains(lines, line => line.StartsWith("object sliderqualite pos=(19,"));
		// Music plays at two thirds of the saved volume: 0.25 x 2/3 = 0.1667, printed as 0.167.
		Assert.Contains(lines, line => line.StartsWith("object effectMusic") && line.EndsWith("volume=0.167"));
		Assert.Contains("sound effectMusic: play", lines);
	}

	[Fact]
	public void ControlButtonsSaveTheSchemeAndLightTheirButton()
	{
		var keyboard = Game.Run("scene_options", "tap:keyboard", "show:arrows", "show:keyboard", "show:tilt");
		Assert.Contains("pref PPREF_Control = 1", keyboard);
		Assert.Equal(new[] { "LocalTextures1", "LocalTextures7", "LocalTextures8" }, new[] { "arrows", "keyboard", "tilt" }.Select(name => Texture(keyboard, name)));
		Assert.Contains("sound effectSound: effetsSon0", keyboard);
		var tilt = Game.Run("scene_options", "set:PPREF_Langue=1", "tap:tilt", "show:arrows", "show:keyboard", "show:tilt");
		Assert.Contains("pref PPREF_Control = 2", tilt);
		Assert.Equal(new[] { "LocalTextures0", "LocalTextures4", "LocalTextures9" }, new[] { "arrows", "keyboard", "tilt" }.Select(name => Texture(tilt, name)));
		// Starting from scheme 2, a tap on arrows writes scheme 0 and lights the French arrows
		// texture.
		var arrows = Game.Run("scene_options", "set:PPREF_Control=2", "tap:arrows", "show:arrows");
		Assert.Contains("pref PPREF_Control = 0", arrows);
		Assert.Equal("LocalTextures3", Texture(arrows, "arrows"));
	}

	[Fact]
	public void LanguageButtonsSwitchEveryLabel()
	{
		var english = Game.Run([ "scene_options", "set:PPREF_Control=1", "tap:anglais", .. ShowLabels() ]);
		Assert.Contains("pref PPREF_Langue = 1", english);
		// Every label switches to English; keyboard, the saved scheme 1, shows its lit English
		// texture 6, while tilt keeps texture 8 in both languages.
		Assert.Equal(new[] { 10, 13, 14, 22, 24, 26, 28, 30, 32, 0, 6, 8 }.Select(i => "LocalTextures" + i), labels.Select(name => Texture(english, name)));
		Assert.Contains("sound effectSound: effetsSon0", english);
		var french = Game.Run("scene_options", "set:PPREF_Langue=1", "tap:francais", "show:francais");
		Assert.Contains("pref PPREF_Langue = 0", french);
		Assert.Equal("LocalTextures11", Texture(french, "francais"));
	}

	[Fact]
	public void NewGameAsksFirstAndYesResetsTheSave()
	{
		// The confirmation window is down at y 4 after the tap and back up at y 150 after No, with
		// the gold untouched.
		var no = Game.Run("scene_options", "set:PPREF_GlobalGold=500", "tap:nouvellepartie", "wait:1.1", "show:pauseWindow", "tap:boutonNon", "wait:1.1", "show:pauseWindow");
		Assert.Contains(no, line => line.StartsWith("object pauseWindow pos=(0,4,"));
		Assert.Contains(no, line => line.StartsWith("object pauseWindow pos=(0,150,"));
		Assert.Contains("pref PPREF_GlobalGold = 500", no);
		// Yes writes gold and the totals to 0, unowns cars 3 and 8 while car 0 stays owned, and
		// clears achievements 0 through at least 99.
		var yes = Game.Run("scene_options", "set:PPREF_GlobalGold=500", "set:PPREF_OWNEDCAR3=1", "set:achievement99=1", "set:PPREF_TotalKM=40",
			"tap:nouvellepartie", "wait:1.1", "tap:boutonOui");
		foreach (string pref in new[] { "PPREF_GlobalGold = 0", "PPREF_OWNEDCAR0 = 1", "PPREF_OWNEDCAR3 = 0", "PPREF_OWNEDCAR8 = 0", "achievement0 = 0",
			"achievement99 = 0", "PPREF_TotalKM = 0", "PPREF_HighSpeed = 0", "PPREF_ShieldBonus = 0", "PPREF_GlobalArrest = 0", "PPREF_CarSpeed = 0" })
			Assert.Contains("pref " + pref, yes);
	}

	[Fact]
	public void VolumeSlidersFollowTheFingerAndClampAtTheEnds()
	{
		// Screen x maps to world x as (x - 400) / 10, so 590 gives knob 19 and volume (19 + 38) /
		// 76 = 0.75, heard as 0.5; 799 and 0 land past the track and clamp to 1 and 0.
		var music = Game.Run("scene_options", "drag:slidermusic:590:240", "show:slidermusic", "show:effectMusic");
		Assert.Contains(music, line => line.StartsWith("object slidermusic pos=(19,"));
		Assert.Contains("pref PPREF_MusicVolume = 0.75", music);
		Assert.Contains(music, line => line.StartsWith("object effectMusic") && line.EndsWith("volume=0.5"));
		var right = Game.Run("scene_options", "drag:slidermusic:799:240", "show:slidermusic");
		Assert.Contains(right, line => line.StartsWith("object slidermusic pos=(38,"));
		Assert.Contains("pref PPREF_MusicVolume = 1", right);
		var left = Game.Run("scene_options", "drag:slidermusic:0:240", "show:slidermusic");
		Assert.Contains(left, line => line.StartsWith("object slidermusic pos=(-38,"));
		Assert.Contains("pref PPREF_MusicVolume = 0", left);

		// The sound slider uses its volume at full scale, unlike music, and plays a sample once
		// the drag ends.
		var sound = Game.Run("scene_options", "drag:sliderson:590:240", "show:effectSound", "dragend:sliderson");
		Assert.Contains("pref PPREF_SoundVolume = 0.75", sound);
		Assert.Contains(sound, line => line.StartsWith("object effectSound") && line.EndsWith("volume=0.75"));
		Assert.Contains("sound effectSound: play", sound);
	}

	[Fact]
	public void QualitySliderSnapsToItsBandOnReleaseAndTheGapKeepsTheLastLevel()
	{
		// Screen x 100, 200, 400, 600, 700 are world x -30, -20, 0, 20, 30.
		foreach (var (x, level, stop) in new[] { (100, 1, -38), (200, 2, -19), (400, 3, 0), (600, 4, 19), (700, 5, 38) })
		{
			// Each drag and release snaps the knob to its band's stop and saves that level, e.g.
			// screen 200 is world -20, level 2, stop -19.
			var lines = Game.Run("scene_options", $"drag:sliderqualite:{x}:240", "up:sliderqualite", "show:sliderqualite");
			Assert.Contains("pref PPREF_Qualite = " + level, lines);
			Assert.Contains(lines, line => line.StartsWith($"object sliderqualite pos=({stop},"));
		}
		// World x -28.5 falls in no band.
		Assert.Contains("pref PPREF_Qualite = 5", Game.Run("scene_options", "drag:sliderqualite:700:240", "drag:sliderqualite:115:240", "up:sliderqualite"));
		// A release with no drag keeps the saved level.
		var released = Game.Run("scene_options", "set:PPREF_Qualite=2", "up:sliderqualite", "show:sliderqualite");
		Assert.Contains("pref PPREF_Qualite = 2", released);
		Assert.Contains(released, line => line.StartsWith("object sliderqualite pos=(-19,"));
	}

	[Fact]
	public void QuitAndEscapeGoToTheMenu()
	{
		// Quit waits more than 0.9 s before the menu loads; Escape loads it at once.
		Assert.DoesNotContain(Game.Run("scene_options", "tap:Quit", "wait:0.9"), line => line.StartsWith("level"));
		Assert.Contains("level scene_menu", Game.Run("scene_options", "tap:Quit", "wait:1.1"));
		Assert.Contains("level scene_menu", Game.Run("scene_options", "key:escape"));
	}
}
