/*
 * Each fact runs the shop scene through Game.Run with saved values and taps, then checks the
 * returned text, pref, sound and object lines. Upgrades are tapped on their background objects
 * (FondShield, FondVitesse, FondHandle, FondGold) and cars on FondVoitureN. Some facts then read
 * objects left alive after the run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BoutiqueTests
{
	[Fact]
	public void LabelsShowTheSavedCreditsLevelsAndCarPricesInTheLanguage()
	{
		// Language 1 gives English labels. Car prices over 999 are shown with a space as the
		// thousands separator ("1 500 Cr."), car 0 is owned from the start, and car 8 has no
		// price.
		var english = Game.Run("scene_boutique", "set:PPREF_GlobalGold=1000", "set:PPREF_Langue=1");
		foreach (string text in new[] { "TXT_gold: 1000", "TXT_Bouclier: Shield : 0/7", "TXT_Vitesse: Speed : 0/7", "TXT_handle: Handling : 0/7",
			"TXT_goldBonus: Credits : 0/7", "Prix_Bouclier: Price : 100", "Prix_Gold: Price : 100", "TXT_voitureencours: Used car :",
			"TXT_voitureavailable: Available cars", "TXT_Voiture1: Save & Pursue", "TXT_Voiture8: V8 Interceptor", "Prix_Voiture0: Owned",
			"Prix_Voiture1: 750 Cr.", "Prix_Voiture2: 1 500 Cr.", "Prix_Voiture7: 7 000 Cr.", "Prix_Voiture8: Can't be bought" })
			Assert.Contains("text " + text, english);
		// Language 0 gives French. A saved OWNEDCAR2 shows car 2 as in the garage, and shield
		// level 3 shows the next price, 1500.
		var french = Game.Run("scene_boutique", "set:PPREF_GlobalGold=1000", "set:PPREF_Langue=0", "set:PPREF_OWNEDCAR2=1", "set:PPREF_ShieldBonus=3");
		foreach (string text in new[] { "TXT_Bouclier: Bouclier : 3/7", "Prix_Bouclier: Prix : 1500", "TXT_Voiture1: Poursuite-secours",
			"Prix_Voiture1: Prix : 750", "Prix_Voiture2: Au garage", "Prix_Voiture8: Achat Impossible", "TXT_voitureencours: En cours :" })
			Assert.Contains("text " + text, french);
	}

	[Fact]
	public void UpgradesAreBoughtLevelByLevelWhileTheCreditsLast()
	{
		// With 1000 credits, two shield levels are bought for 598 in all, leaving 402. The third
		// tap is refused because the next price, 1000, is more than 402. Each purchase plays sound
		// 2 and the refusal plays sound 3, in tap order.
		var lines = Game.Run("scene_boutique", "set:PPREF_GlobalGold=1000", "set:PPREF_Langue=1", "tap:FondShield", "tap:FondShield", "tap:FondShield");
		Assert.Contains("pref PPREF_ShieldBonus = 2", lines);
		Assert.Contains("pref PPREF_GlobalGold = 402", lines);
		Assert.Contains("text TXT_Bouclier: Shield : 2/7", lines);
		Assert.Contains("text Prix_Bouclier: Price : 1000", lines);
		Assert.Equal(new[] { "sound effectSound: effetsSon2", "sound effectSound: effetsSon2", "sound effectSound: effetsSon3" },
			lines.Where(line => line.StartsWith("sound effectSound")));
		foreach (var (tap, key) in new[] { ("FondVitesse", "PPREF_SpeedBonus"), ("FondHandle", "PPREF_HandleBonus"), ("FondGold", "PPREF_GoldBonus") })
		{
			// For the other three upgrades, one tap takes 99 credits (1000 to 901), though the
			// first price shown is 100.
			var one = Game.Run("scene_boutique", "set:PPREF_GlobalGold=1000", "tap:" + tap);
			Assert.Contains("pref " + key + " = 1", one);
			Assert.Contains("pref PPREF_GlobalGold = 901", one);
		}
	}

	[Fact]
	public void UpgradePriceRulesRefuseExactCreditsTheLastLevelAndTheDemoCap()
	{
		// With 99 credits the first level is refused: no level pref is written, the credits stay
		// at 99 and sound 3 plays.
		var exact = Game.Run("scene_boutique", "set:PPREF_GlobalGold=99", "tap:FondShield");
		Assert.Contains("pref PPREF_GlobalGold = 99", exact);
		Assert.DoesNotContain(exact, line => line.StartsWith("pref PPREF_ShieldBonus"));
		Assert.Contains("sound effectSound: effetsSon3", exact);

		// Level 7 is the top, so the price reads N/A and a tap changes neither the level nor the
		// credits.
		var top = Game.Run("scene_boutique", "set:PPREF_GlobalGold=99999", "set:PPREF_ShieldBonus=7", "set:PPREF_Langue=1", "tap:FondShield");
		Assert.Contains("text Prix_Bouclier: N/A", top);
		Assert.Contains("pref PPREF_ShieldBonus = 7", top);
		Assert.Contains("pref PPREF_GlobalGold = 99999", top);

		// With the demo flag set and speed at level 2, the label reads Full Version and the tap
		// buys nothing, even with 99999 credits.
		var demo = Game.Run("scene_boutique", "set:PPREF_GlobalGold=99999", "set:PPREF_SpeedBonus=2", "set:PPREF_Demo=1", "set:PPREF_Langue=1", "tap:FondVitesse");
		Assert.Contains("text Prix_Vitesse: Full Version", demo);
		Assert.Contains("pref PPREF_SpeedBonus = 2", demo);
		Assert.Contains("pref PPREF_GlobalGold = 99999", demo);
	}

	[Fact]
	public void BuyingACarSelectsItAndLeavesOnePreview()
	{
		// Car 1 costs 750, so 800 credits leave 50. The car is marked owned and selected, and the
		// preview swapped in its place is the only PLAYERCAR object left in the scene.
		var lines = Game.Run("scene_boutique", "set:PPREF_GlobalGold=800", "set:PPREF_Langue=1", "tap:FondVoiture1", "show:PLAYERCAR");
		Assert.Contains("pref PPREF_OWNEDCAR1 = 1", lines);
		Assert.Contains("pref PPREF_CarPlayer = 1", lines);
		Assert.Contains("pref PPREF_GlobalGold = 50", lines);
		Assert.Contains("text Prix_Voiture1: Owned", lines);
		Assert.Contains("sound effectSound: effetsSon2", lines);
		Assert.Single(GameObject.FindObjectsOfType(typeof(GameObject)), go => go.name == "PLAYERCAR");
		Assert.Contains(lines, line => line.StartsWith("object PLAYERCAR") && line.EndsWith("texture=Voitures1"));
	}

	[Fact]
	public void CarPriceRulesRefuseTooFewCreditsAndTheDemo()
	{
		var poor = Game.Run("scene_boutique", "set:PPREF_GlobalGold=749", "tap:FondVoiture1");
		Assert.DoesNotContain(poor, line => line.StartsWith("pref PPREF_OWNEDCAR1"));
		Assert.Contains("sound effectSound: effetsSon3", poor);
		// prices[car − 2] holds the price of cars 2 to 7. For each car, one credit short is
		// refused, exactly the price leaves 0 credits, and the demo flag refuses the car whatever
		// the credits.
		int[] prices = { 1500, 2000, 3000, 4000, 5000, 7000 };
		for (int car = 2; car <= 7; car++)
		{
			Assert.DoesNotContain(Game.Run("scene_boutique", "set:PPREF_GlobalGold=" + (prices[car - 2] - 1), "tap:FondVoiture" + car),
				line => line.StartsWith("pref PPREF_OWNEDCAR"));
			Assert.Contains("pref PPREF_GlobalGold = 0", Game.Run("scene_boutique", "set:PPREF_GlobalGold=" + prices[car - 2], "tap:FondVoiture" + car));
			var demo = Game.Run("scene_boutique", "set:PPREF_GlobalGold=99999", "set:PPREF_Demo=1", "tap:FondVoiture" + car);
			Assert.Contains("text Prix_Voiture" + car + ": Full Version", demo);
			Assert.DoesNotContain(demo, line => line.StartsWith("pref PPREF_OWNEDCAR"));
		}
	}

	[Fact]
	public void OwnedCarsAreSelectedAndTheLastOneCannotBeBought()
	{
		// Tapping an owned car selects it with sound 0 and charges nothing.
		var owned = Game.Run("scene_boutique", "set:PPREF_OWNEDCAR3=1", "tap:FondVoiture3", "show:PLAYERCAR");
		Assert.Contains("pref PPREF_CarPlayer = 3", owned);
		Assert.Contains("sound effectSound: effetsSon0", owned);
		Assert.Contains(owned, line => line.StartsWith("object PLAYERCAR") && line.EndsWith("texture=Voitures3"));
		// Car 8 is refused with sound 4 even with 99999 credits, but it can be selected once
		// OWNEDCAR8 is saved.
		var locked = Game.Run("scene_boutique", "set:PPREF_GlobalGold=99999", "tap:FondVoiture8");
		Assert.Contains("sound effectSound: effetsSon4", locked);
		Assert.DoesNotContain(locked, line => line.StartsWith("pref PPREF_CarPlayer"));
		Assert.Contains("pref PPREF_CarPlayer = 8", Game.Run("scene_boutique", "set:PPREF_OWNEDCAR8=1", "tap:FondVoiture8"));
	}

	[Fact]
	public void ArrowsSlideTheCarsAndStopAtTheEnds()
	{
		// On the first car the left arrow is disabled and its tap plays nothing, so sound 1 is
		// heard only once. After the right tap and 2.1 seconds, car 1 sits at the origin, car 0
		// has moved to (−20,0,300) and the left arrow is enabled.
		var lines = Game.Run("scene_boutique", "show:FlecheGauche", "tap:FlecheGauche", "tap:FlecheDroite", "wait:2.1", "show:Voiture1", "show:Voiture0", "show:FlecheGauche");
		Assert.Contains(lines, line => line.StartsWith("object FlecheGauche") && line.Contains("enabled=false"));
		Assert.Contains(lines, line => line.StartsWith("object Voiture1 pos=(0,0,0)"));
		Assert.Contains(lines, line => line.StartsWith("object Voiture0 pos=(-20,0,300)"));
		Assert.Contains(lines, line => line.StartsWith("object FlecheGauche") && line.Contains("enabled=true"));
		Assert.Single(lines, "sound effectSound: effetsSon1");

		string right = "tap:FlecheDroite";
		// Nine right taps with no wait between them give only eight slides (cars 0 to 8). The
		// ninth plays no sound, and the right arrow is disabled.
		var end = Game.Run("scene_boutique", right, right, right, right, right, right, right, right, right, "show:FlecheDroite", "show:Voiture8");
		Assert.Equal(8, end.Count(line => line == "sound effectSound: effetsSon1"));
		Assert.Contains(end, line => line.StartsWith("object FlecheDroite") && line.Contains("enabled=false"));
	}

	[Fact]
	public void QuitAndEscapeGoToTheMenu()
	{
		Assert.Contains("level scene_menu", Game.Run("scene_boutique", "tap:Quit", "wait:0.8"));
		Assert.Contains("level scene_menu", Game.Run("scene_boutique", "key:escape"));
	}
}
