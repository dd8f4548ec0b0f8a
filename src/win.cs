/*
 * Runs a results screen: it pays a flat 500 credits, adds one to PPREF_TotalArrest, grants and
 * shows newly reached achievements, and lets the player go to the menu or start another run. All
 * lasting state is in PlayerPrefs. Start loads the run's credits into PPREF_Gold, starts
 * checkAchievements, then adds 500 and writes the global total. checkAchievements adds rewards to
 * that same field, and because it resumes after Start returns, it rewrites the global total from
 * savedGlobalGold at its end; OnDestroy covers a screen left earlier. showAchievement slides one
 * banner per grant into a stack of slots, and On_SimpleTap loads the next scene after a short
 * button animation.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class win : MonoBehaviour
{
	/// <summary>
	/// Scratch reference that Start reuses for each localized object it retextures.
	/// </summary>
	public GameObject Function_Element;

	/// <summary>
	/// Object that shows a loading image: Start gives it a random texture from Loaders and then
	/// hides it, and the replay tap shows it again just before loading scene_mainRun.
	/// </summary>
	public GameObject Loader;

	/// <summary>
	/// Credits of this visit: the saved PPREF_Gold value plus every reward granted by
	/// checkAchievements, plus the flat 500 that Start adds.
	/// </summary>
	public int PPREF_Gold;

	/// <summary>
	/// Saved credit total. Start and checkAchievements recompute it as savedGlobalGold plus
	/// PPREF_Gold, and write it back.
	/// </summary>
	public int PPREF_GlobalGold;

	/// <summary>
	/// The saved credit total as Start read it, before this run's credits were added.
	/// </summary>
	public int savedGlobalGold;

	/// <summary>
	/// Language index: 0 selects the odd entries of LocalTextures, and any other value selects the
	/// even ones.
	/// </summary>
	public int PPREF_Langue;

	public float PPREF_SoundVolume;

	public float PPREF_MusicVolume;

	public int PPREF_Demo;

	public int PPREF_TotalArrest;

	/// <summary>
	/// Must hold at least six textures, used in pairs (0/1, 2/3, 4/5) for TXTWin1, TXTWin3 and
	/// Rejouer.
	/// </summary>
	public Texture[] LocalTextures;

	public AudioSource effectSound;

	public AudioSource effectMusic;

	/// <summary>
	/// Needs at least three clips: 0 plays on Quit, 1 on Rejouer and 2 when the screen opens.
	/// </summary>
	public AudioClip[] effetsSon;

	public Texture[] Loaders;

	/// <summary>
	/// Display names that showAchievement puts on the banners; an index into this list is also the
	/// achievement number.
	/// </summary>
	public Array achievementsList;

	/// <summary>
	/// Credit reward for the achievement at the same index in achievementsList.
	/// </summary>
	public int[] achievementsEarning;

	/// <summary>
	/// Banner prefab; showAchievement makes one copy per granted achievement.
	/// </summary>
	public GameObject GO_Achievement;

	/// <summary>
	/// Number of achievements granted during this visit. showAchievement also uses it as the
	/// banner's slot number, and checkAchievements and OnDestroy use it to decide whether the
	/// global total needs rewriting.
	/// </summary>
	public int totalAchievement;

	public GameObject achievementGo;

	/// <summary>
	/// Text made of a fixed prefix plus the name of each banner shown, separated by spaces.
	/// </summary>
	public string AchievementText;

	public win()
	{
		// The two tables run in parallel, with 46 entries each. Index n is also the PlayerPrefs
		// key "achievement" + n and the number checked by the matching block in checkAchievements.
		// For example, index 6 is "Max Speed : 150km/h" and pays 15 credits.
		achievementsList = new Array(new string[]
		{
			"Max Distance : 5km", "Max Distance : 10km", "Max Distance : 15km", "Max Distance : 20km", "Max Distance : 25km", "Max Distance : 50km", "Max Speed : 150km/h", "Max Speed : 175km/h", "Max Speed : 200km/h", "Max Speed : 250km/h",
			"Max Speed : 300km/h", "Max Speed : 400km/h", "Max Credits : 50", "Max Credits : 100", "Max Credits : 150", "Max Credits : 200", "Max Credits : 300", "Max Credits : 500", "Total Km : 1000", "Total Km : 2000",
			"Total Km : 5000", "Total Km : 10000", "Total Km : 20000", "Total Races : 10", "Total Races : 20", "Total Races : 40", "Total Races : 100", "Total Races : 150", "Total Races : 300", "Total Arrest : 10",
			"Total Arrest : 20", "Total Arrest : 40", "Total Arrest : 75", "Total Arrest : 100", "Poursuite-Secours", "Bus du penitencier", "La fourriere de l'extreme", "Tiny BigFoot", "Duel", "Christine",
			"Furieuse et rapide", "Traffic Criminals : 10", "Traffic Criminals : 100", "Traffic Criminals : 200", "Traffic Criminals : 300", "Traffic Criminals : 500"
		});
		achievementsEarning = new int[]
		{
			25, 75, 125, 175, 250, 400, 15, 35, 45, 75,
			100, 300, 10, 20, 30, 40, 90, 200, 50, 100,
			150, 200, 300, 50, 75, 125, 175, 250, 750, 100,
			200, 400, 750, 1000, 25, 50, 100, 150, 200, 300,
			500, 10, 25, 50, 75, 100
		};
	}

	/// <summary>
	/// Checks each achievement in turn against the saved stats and grants any not yet flagged. A
	/// grant adds its reward to PPREF_Gold, sets the flag to 1 so it is never paid twice, and
	/// starts its banner. Coroutine code runs synchronously until its first yield. With no new
	/// achievement, the whole method, including the final PPREF_Gold save, finishes inside Start's
	/// StartCoroutine call.
	/// </summary>
	public virtual IEnumerator checkAchievements()
	{
		// Every block below follows the same pattern: it reads flag "achievement" + n, which is 0
		// when the key was never set, and grants only if the stat is above the block's threshold.
		// A threshold written as > 4 therefore means at least 5.
		int thisAchievement = 0;
		int AchievementEnCours = 0;
		// All stats are read before the first yield, so they are the saved values as of Start's
		// StartCoroutine call. In particular, PPREF_TotalArrest is the count before Start adds
		// one. This local hides the field of the same name.
		int PPREF_TotalHighKM = PlayerPrefs.GetInt("PPREF_TotalHighKM");
		int PPREF_HighSpeed = PlayerPrefs.GetInt("PPREF_HighSpeed");
		int PPREF_HighGold = PlayerPrefs.GetInt("PPREF_HighGold");
		int PPREF_TotalKM = PlayerPrefs.GetInt("PPREF_TotalKM");
		int PPREF_TotalPlayed = PlayerPrefs.GetInt("PPREF_TotalPlayed");
		int PPREF_TotalArrest = PlayerPrefs.GetInt("PPREF_TotalArrest");
		int PPREF_TotalBurglar = PlayerPrefs.GetInt("PPREF_TotalBurglar");
		AchievementEnCours = 0;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		// Indices 0 to 5 use the best single-run distance.
		if (PPREF_TotalHighKM > 4 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			// showAchievement runs synchronously up to its own first wait, so the banner exists
			// and totalAchievement already counts this grant when the call returns.
			StartCoroutine(showAchievement(AchievementEnCours));
			// The 0.2 s pause spaces out the banners. The first time it is reached, control
			// returns to Start, which then takes its snapshot and adds the flat 500 before this
			// coroutine resumes.
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 1;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalHighKM > 9 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 2;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalHighKM > 14 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 3;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalHighKM > 19 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 4;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalHighKM > 24 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 5;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalHighKM > 49 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 6;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		// Indices 6 to 11 use the best speed.
		if (PPREF_HighSpeed > 149 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 7;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_HighSpeed > 174 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 8;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_HighSpeed > 199 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 9;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_HighSpeed > 249 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 10;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_HighSpeed > 299 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 11;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_HighSpeed > 399 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 12;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		// Indices 12 to 17 use PPREF_HighGold.
		if (PPREF_HighGold > 49 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 13;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_HighGold > 99 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 14;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_HighGold > 149 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 15;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_HighGold > 199 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 16;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_HighGold > 299 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 17;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_HighGold > 499 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 18;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		// Indices 18 to 22 use the lifetime distance.
		if (PPREF_TotalKM > 999 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 19;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalKM > 1999 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 20;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalKM > 4999 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 21;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalKM > 9999 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 22;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalKM > 19999 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 23;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		// Indices 23 to 28 use PPREF_TotalPlayed.
		if (PPREF_TotalPlayed > 9 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 24;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalPlayed > 19 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 25;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalPlayed > 39 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 26;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalPlayed > 99 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 27;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalPlayed > 149 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 28;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalPlayed > 299 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 29;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		// Indices 29 to 33 use the pre-increment PPREF_TotalArrest. A saved value of 9 does not
		// grant index 29 on this visit; Start saves it as 10, and the next visit sees 10 and
		// grants it.
		if (PPREF_TotalArrest > 9 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 30;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalArrest > 19 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 31;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalArrest > 39 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 32;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalArrest > 74 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 33;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalArrest > 99 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 34;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		// Indices 34 to 40 are granted for owning cars 1 to 7: any value above 0 under
		// PPREF_OWNEDCAR1 to PPREF_OWNEDCAR7 counts.
		int car = PlayerPrefs.GetInt("PPREF_OWNEDCAR1");
		if (car > 0 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 35;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		int car2 = PlayerPrefs.GetInt("PPREF_OWNEDCAR2");
		if (car2 > 0 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 36;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		int car3 = PlayerPrefs.GetInt("PPREF_OWNEDCAR3");
		if (car3 > 0 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 37;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		int car4 = PlayerPrefs.GetInt("PPREF_OWNEDCAR4");
		if (car4 > 0 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 38;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		int car5 = PlayerPrefs.GetInt("PPREF_OWNEDCAR5");
		if (car5 > 0 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 39;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		int car6 = PlayerPrefs.GetInt("PPREF_OWNEDCAR6");
		if (car6 > 0 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 40;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		int car7 = PlayerPrefs.GetInt("PPREF_OWNEDCAR7");
		if (car7 > 0 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 41;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		// Indices 41 to 45 use PPREF_TotalBurglar.
		if (PPREF_TotalBurglar > 9 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 42;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalBurglar > 99 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 43;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalBurglar > 199 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 44;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalBurglar > 299 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		AchievementEnCours = 45;
		thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
		if (PPREF_TotalBurglar > 499 && thisAchievement == 0)
		{
			PPREF_Gold += achievementsEarning[AchievementEnCours];
			PlayerPrefs.SetInt("achievement" + AchievementEnCours, 1);
			totalAchievement++;
			StartCoroutine(showAchievement(AchievementEnCours));
			yield return new WaitForSeconds(0.2f);
		}
		// Start saved and showed the totals after the first grant only, so any grant brings them up
		// to date here.
		if (totalAchievement > 0)
		{
			// Example: saved total 1000, loaded credits 40, rewards 25 and then 75. After the
			// first grant PPREF_Gold is 65; Start sets savedGlobalGold to 1000, raises PPREF_Gold
			// to 565 and saves 1565. After the second grant PPREF_Gold is 640, so this line saves
			// 1000 + 640 = 1640.
			PPREF_GlobalGold = savedGlobalGold + PPREF_Gold;
			PlayerPrefs.SetInt("PPREF_GlobalGold", PPREF_GlobalGold);
			((TextMesh)GameObject.Find("txtgoldtotal").GetComponent(typeof(TextMesh))).text = "Total : " + PPREF_GlobalGold.ToString();
			((TextMesh)GameObject.Find("txtgoldwin").GetComponent(typeof(TextMesh))).text = "Credits : " + PPREF_Gold.ToString();
		}
		// Saves PPREF_Gold with the rewards granted here. It runs once, after every check; a stop
		// partway through the coroutine leaves PPREF_Gold unsaved, and OnDestroy adds the rewards
		// granted so far to the saved total.
		PlayerPrefs.SetInt("PPREF_Gold", PPREF_Gold);
	}

	public virtual IEnumerator showAchievement(int myAchievement)
	{
		// Shows one banner for achievement myAchievement. It creates the banner, fills in its name
		// and reward, slides it down to a slot, holds it, then slides it back up.
		TextMesh myTextMesh = null;
		GameObject localElement = null;
		int position = 0;
		// totalAchievement already includes this grant. Grants from the seventh onward still pay
		// their credits but get no banner.
		if (totalAchievement > 6)
		{
			yield break;
		}
		// The banner starts at y 300, the same height it returns to at the end.
		localElement = (GameObject)Instantiate(GO_Achievement, new Vector3(0f, 300f, -25f), Quaternion.Euler(0f, 0f, 0f));
		localElement.name = "achievement" + myAchievement;
		int index = 0;
		// Every GameObject in the scene is scanned, which includes the texts of the banner just
		// created.
		GameObject[] allObjects = (GameObject[])FindObjectsOfType(typeof(GameObject));
		int count = allObjects.Length;
		while (index < count)
		{
			if (allObjects[index].name == "achievementTXT")
			{
				// Renaming the text with the achievement number means later scans match only the
				// next banner's text, not this one again.
				allObjects[index].name = "achievementTXT" + myAchievement;
				myTextMesh = (TextMesh)allObjects[index].GetComponent(typeof(TextMesh));
				myTextMesh.text = (string)achievementsList[myAchievement];
				// Also appends the achievement name to AchievementText, after a space.
				AchievementText = AchievementText + " " + achievementsList[myAchievement];
			}
			else if (allObjects[index].name == "achievementCredits")
			{
				allObjects[index].name = "achievementCredits" + myAchievement;
				myTextMesh = (TextMesh)allObjects[index].GetComponent(typeof(TextMesh));
				myTextMesh.text = achievementsEarning[myAchievement] + " Cr.";
			}
			index++;
		}
		// Each slot is 14 units below the previous one. The first grant goes to y 14, the second
		// to 0, and the sixth to 28 - 84 = -56.
		position = 28 - totalAchievement * 14;
		iTween.MoveTo(localElement, new Hashtable
		{
			{ "y", position },
			{ "time", 2 },
			{ "easeType", "easeOutBack" }
		});
		// The 6 s wait begins when the 2 s slide-in starts, so the banner rests for about 4 s. The
		// banner stays in the scene after it moves back to y 300.
		yield return new WaitForSeconds(6f);
		iTween.MoveTo(localElement, new Hashtable
		{
			{ "y", 300 },
			{ "time", 2 },
			{ "easeType", "easeInBack" }
		});
	}

	public virtual void Start()
	{
		// Keeps the screen awake while the results are shown.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Picks a random loader texture index from 0 to Loaders.Length - 1.
		int loaderIndex = UnityEngine.Random.Range(0, Loaders.Length);
		Loader.renderer.material.mainTexture = Loaders[loaderIndex];
		// PPREF_Demo equal to 1 blocks the car unlock below.
		PPREF_Demo = PlayerPrefs.GetInt("PPREF_Demo");
		PlayerPrefs.SetFloat("PPREF_CarSpeed", 0f);
		// This is set before checkAchievements starts, because a banner shown during its
		// synchronous part already appends to this text.
		AchievementText = "See my achievements on Road Runner ! ";
		// PPREF_Gold is loaded before the coroutine starts, because rewards granted in its
		// synchronous part are added to this field.
		PPREF_Gold = PlayerPrefs.GetInt("PPREF_Gold");
		// Every line below runs after the coroutine's first grant pauses it, or after it has
		// finished when nothing new was granted. With no grant, PPREF_Gold was already saved
		// inside this call, without the 500 added below.
		StartCoroutine(checkAchievements());
		EasyTouch.SetOtherReceiverObject(this.gameObject);
		// Each time this screen starts, one is added to the saved PPREF_TotalArrest. The
		// achievement check has already read the old value.
		PPREF_TotalArrest = PlayerPrefs.GetInt("PPREF_TotalArrest");
		PPREF_TotalArrest++;
		PlayerPrefs.SetInt("PPREF_TotalArrest", PPREF_TotalArrest);
		PPREF_GlobalGold = PlayerPrefs.GetInt("PPREF_GlobalGold");
		// Snapshot of the total before this visit's credits. checkAchievements and OnDestroy add
		// PPREF_Gold to it again later.
		savedGlobalGold = PPREF_GlobalGold;
		// Flat 500 credits per visit. With saved total 1000 and loaded credits 40, the screen
		// shows Total 1540 and Credits 540.
		PPREF_Gold += 500;
		PPREF_GlobalGold = PPREF_Gold + PPREF_GlobalGold;
		PlayerPrefs.SetInt("PPREF_GlobalGold", PPREF_GlobalGold);
		GameObject thisGameObject = GameObject.Find("txtgoldtotal");
		TextMesh myTextMesh = (TextMesh)thisGameObject.GetComponent(typeof(TextMesh));
		myTextMesh.text = "Total : " + PPREF_GlobalGold.ToString();
		thisGameObject = GameObject.Find("txtgoldwin");
		myTextMesh = (TextMesh)thisGameObject.GetComponent(typeof(TextMesh));
		myTextMesh.text = "Credits : " + PPREF_Gold.ToString();
		// Matches only when the count equals exactly 100 after the increment, so the unlock
		// happens on the single visit that takes a saved 99 to 100 and is not a demo. This
		// replaces AchievementText, including any banner name already appended to it.
		if (PPREF_TotalArrest == 100 && PPREF_Demo != 1)
		{
			PlayerPrefs.SetInt("PPREF_OWNEDCAR8", 1);
			PlayerPrefs.SetInt("PPREF_CarPlayer", 8);
			AchievementText = "Check in! I just got the mythical V8 Interceptor in Road Runner!";
		}
		else
		{
			// In every other case the Interceptor object is moved up to y 300, the same height
			// where banners wait off their slots.
			GameObject interceptor = GameObject.Find("Interceptor");
			Vector3 position = interceptor.transform.position;
			position.y = 300;
			interceptor.transform.position = position;
		}
		// The loader image stays hidden until a replay tap turns it back on.
		Loader.renderer.enabled = false;
		Vector3 loaderPosition = Loader.transform.position;
		loaderPosition.z = -90;
		Loader.transform.position = loaderPosition;
		PPREF_Langue = PlayerPrefs.GetInt("PPREF_Langue");
		switch (PPREF_Langue)
		{
		// Language 0 uses textures 1, 3 and 5; any other value uses 0, 2 and 4.
		case 0:
			Function_Element = GameObject.Find("TXTWin1");
			Function_Element.renderer.material.mainTexture = LocalTextures[1];
			Function_Element = GameObject.Find("TXTWin3");
			Function_Element.renderer.material.mainTexture = LocalTextures[3];
			Function_Element = GameObject.Find("Rejouer");
			Function_Element.renderer.material.mainTexture = LocalTextures[5];
			break;
		default:
			Function_Element = GameObject.Find("TXTWin1");
			Function_Element.renderer.material.mainTexture = LocalTextures[0];
			Function_Element = GameObject.Find("TXTWin3");
			Function_Element.renderer.material.mainTexture = LocalTextures[2];
			Function_Element = GameObject.Find("Rejouer");
			Function_Element.renderer.material.mainTexture = LocalTextures[4];
			break;
		}
		PPREF_SoundVolume = PlayerPrefs.GetFloat("PPREF_SoundVolume");
		PPREF_MusicVolume = PlayerPrefs.GetFloat("PPREF_MusicVolume");
		effectSound.volume = PPREF_SoundVolume;
		// Music plays at two thirds of the saved level; for example, 0.9 becomes 0.6.
		effectMusic.volume = PPREF_MusicVolume / 1.5f;
		// Plays the AudioSource attached to effectMusic's GameObject, through the audio shortcut.
		effectMusic.audio.Play();
		effectSound.PlayOneShot(effetsSon[2]);
	}

	public virtual void Update()
	{
		// In Unity on Android, the back button is reported as the escape key, so it also returns
		// to the menu.
		if (Input.GetKey("escape"))
		{
			Application.LoadLevel("scene_menu");
		}
	}

	/// <summary>
	/// Leaving the screen stops checkAchievements, so the rewards granted until then are added to
	/// the saved credit total here.
	/// </summary>
	public virtual void OnDestroy()
	{
		// With no grant, the total that Start wrote already includes all of this visit's credits,
		// so nothing is rewritten.
		if (totalAchievement > 0)
		{
			// PPREF_Gold holds the flat 500 plus the rewards granted up to the point where the
			// coroutine stopped.
			PlayerPrefs.SetInt("PPREF_GlobalGold", savedGlobalGold + PPREF_Gold);
		}
	}

	/// <summary>
	/// Handles taps on the Quit and Rejouer objects. Each tap plays a click, punches the button's
	/// scale, and loads the next scene after 0.7 s.
	/// </summary>
	public virtual IEnumerator On_SimpleTap(Gesture gesture)
	{
		// Taps that hit no object are ignored.
		if (gesture.pickObject)
		{
			string myLevelName = gesture.pickObject.name;
			GameObject thisGameObject = null;
			if (myLevelName == "Quit")
			{
				effectSound.PlayOneShot(effetsSon[0]);
				thisGameObject = GameObject.Find("Quit");
				iTween.PunchScale(thisGameObject, new Hashtable
				{
					{ "x", 1.05f },
					{ "y", 1.05f },
					{ "time", 0.5f },
					{ "easeType", "easeInBack" }
				});
				// The 0.7 s wait outlasts the 0.5 s punch, so the animation finishes before the
				// scene changes.
				yield return new WaitForSeconds(0.7f);
				Application.LoadLevel("scene_menu");
			}
			if (myLevelName == "Rejouer")
			{
				effectSound.PlayOneShot(effetsSon[1]);
				thisGameObject = GameObject.Find("Rejouer");
				iTween.PunchScale(thisGameObject, new Hashtable
				{
					{ "x", 1.05f },
					{ "y", 1.05f },
					{ "time", 0.5f },
					{ "easeType", "easeInBack" }
				});
				yield return new WaitForSeconds(0.7f);
				// Before the run scene loads, the Decors object is moved to x 500 and the loader
				// image is shown.
				GameObject decors = GameObject.Find("Decors");
				Vector3 decorsPosition = decors.transform.position;
				decorsPosition.x = 500f;
				decors.transform.position = decorsPosition;
				Loader.renderer.enabled = true;
				Application.LoadLevel("scene_mainRun");
			}
		}
	}
}
