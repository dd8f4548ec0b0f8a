/*
 * Runs the screen shown after a race. Start shows the player's car and reads this race's credits.
 * It adds them to the saved credit total and launches the checkAchievements coroutine. That
 * coroutine tests saved player statistics against 46 thresholds, pays each newly met achievement
 * once, and has showAchievement slide up to six popups into view. Race credits and bonuses share
 * the field PPREF_Gold, and the saved total is rebuilt as savedGlobalGold plus that field, both
 * when the checks end and in OnDestroy, so bonuses granted after Start saves the total still reach
 * it. Taps handled in On_SimpleTap and the escape key in Update leave for the menu or a new race.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

/// <summary>
/// The object and asset references below are never assigned in this class, so they must come from
/// the scene. PPREF_Gold, savedGlobalGold and totalAchievement are shared by Start, both coroutines
/// and OnDestroy.
/// </summary>
[System.Serializable]
public class loose : MonoBehaviour
{
    /// <summary>
    /// Credits won in this race, read from PlayerPrefs in Start. checkAchievements adds every bonus
    /// to this field and saves it back under the same key, so afterwards the stored value holds
    /// race credits plus bonuses.
    /// </summary>
    public int PPREF_Gold = 0;
    /// <summary>
    /// Credit total after this race's credits are added. Start writes it once, and
    /// checkAchievements rewrites it as savedGlobalGold plus PPREF_Gold when any bonus was granted.
    /// </summary>
    public int PPREF_GlobalGold = 0;
    /// <summary>
    /// The saved credit total as Start read it, before this race's credits were added.
    /// </summary>
    public int savedGlobalGold = 0;
    /// <summary>
    /// Object whose material shows one randomly chosen tip image; Start takes it from Tips or
    /// TipsEn depending on PPREF_Langue.
    /// </summary>
    public GameObject GO_Tips;
    public Texture[] Tips;
    public Texture[] TipsEn;
    /// <summary>
    /// Loading image. Start gives it a random texture from Loaders, then hides it and pushes it to
    /// z -90, and the Rejouer tap turns it back on just before the race scene loads.
    /// </summary>
    public GameObject Loader;
    /// <summary>
    /// Language setting read in Start. The value 0 selects Tips and LocalTextures[1]; any other
    /// value selects TipsEn and LocalTextures[0].
    /// </summary>
    public int PPREF_Langue = 0;
    /// <summary>
    /// Saved volume levels, read in Start and applied to the two AudioSources below.
    /// </summary>
    public float PPREF_SoundVolume = 0;
    public float PPREF_MusicVolume = 0;
    public Texture[] LocalTextures;
    public GameObject Function_Element;
    /// <summary>
    /// Plays one-shot clips from effetsSon: index 2 when the screen opens, 0 for Quit and 1 for
    /// Rejouer, so that array needs at least three clips.
    /// </summary>
    public AudioSource effectSound;
    public AudioSource effectMusic;
    public AudioClip[] effetsSon;
    /// <summary>
    /// Car prefabs indexed by the saved PPREF_CarPlayer value in afficheGoodCar.
    /// </summary>
    public GameObject[] cars;
    /// <summary>
    /// Loader textures; Start picks one at random each time the screen opens.
    /// </summary>
    public Texture[] Loaders;
    /// <summary>
    /// Achievement names, indexed 0 to 45. Index i here, achievementsEarning[i] and the PlayerPrefs
    /// key "achievement" + i all refer to the same achievement, so both arrays must keep the same
    /// order and the same length of 46.
    /// </summary>
    public Array achievementsList = new Array( new string[] {"Max Distance : 5km",
"Max Distance : 10km","Max Distance : 15km","Max Distance : 20km","Max Distance : 25km","Max Distance : 50km","Max Speed : 150km/h","Max Speed : 175km/h","Max Speed : 200km/h","Max Speed : 250km/h","Max Speed : 300km/h","Max Speed : 400km/h","Max Credits : 50","Max Credits : 100","Max Credits : 150","Max Credits : 200","Max Credits : 300","Max Credits : 500","Total Km : 1000","Total Km : 2000","Total Km : 5000","Total Km : 10000","Total Km : 20000","Total Races : 10","Total Races : 20","Total Races : 40","Total Races : 100","Total Races : 150","Total Races : 300","Total Arrest : 10","Total Arrest : 20","Total Arrest : 40","Total Arrest : 75","Total Arrest : 100","Poursuite-Secours","Bus du penitencier","La fourriere de l'extreme","Tiny BigFoot","Duel","Christine","Furieuse et rapide","Traffic Criminals : 10","Traffic Criminals : 100","Traffic Criminals : 200","Traffic Criminals : 300","Traffic Criminals : 500" });    
    /// <summary>
    /// Credits paid for each achievement, parallel to achievementsList. For example, index 6, "Max
    /// Speed : 150km/h", pays 15, and index 33, "Total Arrest : 100", pays 1000.
    /// </summary>
    public int[] achievementsEarning = new int[]{25,75,125,175,250,400,15,35,45,75,100,300,10,20,30,40,90,200,50,100,150,200,300,50,75,125,175,250,750,100,200,400,750,1000,25,50,100,150,200,300,500,10,25,50,75,100};
    /// <summary>
    /// Popup prefab cloned by showAchievement. It must contain children named "achievementTXT" and
    /// "achievementCredits", which are looked up by those exact names.
    /// </summary>
    public GameObject GO_Achievement;
    /// <summary>
    /// Number of achievements granted on this screen, starting at 0. It sets each popup's height,
    /// caps the popups at six and decides whether the saved total is rewritten.
    /// </summary>
    public int totalAchievement;
    public GameObject achievementGo;
    /// <summary>
    /// Names of the achievements shown so far, each appended after a space, so two popups give "
    /// Max Distance : 5km Max Distance : 10km".
    /// </summary>
    public string AchievementText;
    /// <summary>
    /// Tests the 46 achievements in index order against statistics read once at the top. It pays
    /// each one whose test passes and whose saved flag is still 0. A grant adds the credits to
    /// PPREF_Gold, sets the flag to 1, counts the grant, launches its popup and waits 0.2 s; a test
    /// that fails costs no wait. When all tests are done, the totals are re-saved if anything was
    /// granted, and PPREF_Gold is saved in every case.
    /// </summary>
    public IEnumerator checkAchievements()
    {
        int thisAchievement = 0;
        // The statistics are read once here, so values changed elsewhere while the checks run are
        // not seen.
        int PPREF_TotalHighKM = PlayerPrefs.GetInt("PPREF_TotalHighKM");
        int PPREF_HighSpeed = PlayerPrefs.GetInt("PPREF_HighSpeed");
        int PPREF_HighGold = PlayerPrefs.GetInt("PPREF_HighGold");
        int PPREF_TotalKM = PlayerPrefs.GetInt("PPREF_TotalKM");
        int PPREF_TotalPlayed = PlayerPrefs.GetInt("PPREF_TotalPlayed");
        int PPREF_TotalArrest = PlayerPrefs.GetInt("PPREF_TotalArrest");
        int PPREF_TotalBurglar = PlayerPrefs.GetInt("PPREF_TotalBurglar");
        // Index of the achievement under test; the same number builds the flag key and indexes
        // both arrays.
        int AchievementEnCours = 0;
        
        // A key that was never saved reads as 0, so an achievement counts as unearned until its
        // flag is written as 1.
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        
        // Thresholds use "greater than", so 4 km does not qualify but 5 km does. With
        // PPREF_TotalHighKM at 12, indices 0 and 1 are granted (25 + 75 = 100 credits), and index
        // 2 still needs more than 14.
        if (PPREF_TotalHighKM > 4 && thisAchievement == 0)
        {
            // Bonuses go into the race credits field rather than straight into the total. They
            // therefore appear in the "Credits" text and reach the total through the sum
            // savedGlobalGold + PPREF_Gold.
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            // The flag is stored at once, so the achievement stays earned even if the screen is
            // left before the checks finish.
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            // showAchievement reads totalAchievement for its height and its limit, so the count is
            // raised before the popup starts.
            StartCoroutine(showAchievement(AchievementEnCours));
            // Spacing grants by 0.2 s makes each popup start sliding a little after the one before
            // it.
            yield return new WaitForSeconds(0.2f);
        }
        //5km 25kk
        AchievementEnCours = 1;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_TotalHighKM > 9 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //10km 75 kk
        AchievementEnCours = 2;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_TotalHighKM > 14 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //15km 125kk
        AchievementEnCours = 3;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_TotalHighKM > 19 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //20km 175kk
        AchievementEnCours = 4;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_TotalHighKM > 24 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //25km 250kk
        AchievementEnCours = 5;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_TotalHighKM > 49 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //50km 400kk
        AchievementEnCours = 6;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        // Speed tiers: a PPREF_HighSpeed of 180 passes the 149 and 174 tests, for 15 + 35 credits,
        // and fails the 199 test.
        if(PPREF_HighSpeed > 149 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //150km/h 15kk
        AchievementEnCours = 7;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_HighSpeed > 174 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //175km/h 35kk
        AchievementEnCours = 8;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_HighSpeed > 199 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //200km/h 45kk
        AchievementEnCours = 9;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_HighSpeed > 249 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //250km/h 75kk
        AchievementEnCours = 10;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_HighSpeed > 299 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //300km/h 100kk
        AchievementEnCours = 11;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_HighSpeed > 399 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //400km/h 300kk
        AchievementEnCours = 12;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        // Best-credits tiers: reaching 100 grants indices 12 and 13, for 10 + 20 credits.
        if(PPREF_HighGold > 49 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //50ccc 10kkk
        AchievementEnCours = 13;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_HighGold > 99 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //100ccc 20kkk
        AchievementEnCours = 14;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_HighGold > 149 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //150ccc 30kkk
        AchievementEnCours = 15;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_HighGold > 199 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //200ccc 40kkk
        AchievementEnCours = 16;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_HighGold > 299 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        AchievementEnCours = 17;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_HighGold > 499 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        AchievementEnCours = 18;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        // Total distance tiers run from more than 999 up to more than 19999. A value of 1000
        // passes only this first one, paying 50.
        if(PPREF_TotalKM > 999 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        AchievementEnCours = 19;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_TotalKM > 1999 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        AchievementEnCours = 20;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_TotalKM > 4999 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        AchievementEnCours = 21;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_TotalKM > 9999 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        AchievementEnCours = 22;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_TotalKM > 19999 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        AchievementEnCours = 23;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        // Race count tiers: 10 races is enough here because the test is more than 9.
        if(PPREF_TotalPlayed > 9 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //10 races
        AchievementEnCours = 24;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_TotalPlayed > 19 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //20 races
        AchievementEnCours = 25;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_TotalPlayed > 39 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //40 races
        AchievementEnCours = 26;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_TotalPlayed > 99 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //100 races
        AchievementEnCours = 27;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_TotalPlayed > 149 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //150 races
        AchievementEnCours = 28;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_TotalPlayed > 299 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //300 races
        AchievementEnCours = 29;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        // Arrest tiers: 40 arrests satisfy indices 29, 30 and 31 (more than 9, 19 and 39), for 100
        // + 200 + 400 = 700 credits.
        if(PPREF_TotalArrest > 9 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //10 Arrest
        AchievementEnCours = 30;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_TotalArrest > 19 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //20 Arrest
        AchievementEnCours = 31;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_TotalArrest > 39 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //40 Arrest
        AchievementEnCours = 32;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_TotalArrest > 74 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //75 Arrest
        AchievementEnCours = 33;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        if(PPREF_TotalArrest > 99 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //100 Arrest
        AchievementEnCours = 34;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        // Indices 34 to 40 follow owned cars 1 to 7. Any saved value above 0 under the car's key
        // grants the matching achievement.
        int car1 = PlayerPrefs.GetInt("PPREF_OWNEDCAR1");
        if(car1 > 0 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //Poursuite secours
        AchievementEnCours = 35;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        int car2 = PlayerPrefs.GetInt("PPREF_OWNEDCAR2");
        if(car2 > 0 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //Bus penitencier
        AchievementEnCours = 36;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        int car3 = PlayerPrefs.GetInt("PPREF_OWNEDCAR3");
        if(car3 > 0 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //fourriere extreme
        AchievementEnCours = 37;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        int car4 = PlayerPrefs.GetInt("PPREF_OWNEDCAR4");
        if(car4 > 0 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //tiny bigfoot
        AchievementEnCours = 38;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        int car5 = PlayerPrefs.GetInt("PPREF_OWNEDCAR5");
        if(car5 > 0 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //Duel
        AchievementEnCours = 39;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        int car6 = PlayerPrefs.GetInt("PPREF_OWNEDCAR6");
        if(car6 > 0 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //Christine
        AchievementEnCours = 40;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        int car7 = PlayerPrefs.GetInt("PPREF_OWNEDCAR7");
        if(car7 > 0 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //Furieuse
        AchievementEnCours = 41;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        
        // The last five tiers read PPREF_TotalBurglar, from more than 9 up to more than 499.
        if(PPREF_TotalBurglar > 9 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //10 burglar
        AchievementEnCours = 42;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        
        if(PPREF_TotalBurglar > 99 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //100 burglar
        AchievementEnCours = 43;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        
        if(PPREF_TotalBurglar > 199 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //200 burglar
        AchievementEnCours = 44;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        
        if(PPREF_TotalBurglar > 299 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        //300 burglar
        AchievementEnCours = 45;
        thisAchievement = PlayerPrefs.GetInt("achievement" + AchievementEnCours);
        
        if(PPREF_TotalBurglar > 499 && thisAchievement == 0)
        {
            PPREF_Gold += achievementsEarning[AchievementEnCours];
            PlayerPrefs.SetInt("achievement" + AchievementEnCours , 1);
            totalAchievement++;
            StartCoroutine(showAchievement(AchievementEnCours));
            yield return new WaitForSeconds(0.2f);
        }
        // Start saved and showed the totals after the first grant only, so any grant brings them
        // up to date here.
        if (totalAchievement > 0)
        {
            // Using savedGlobalGold keeps this race from being counted twice. With 1000 saved, 40
            // race credits and a first bonus of 25, Start writes 1065; a later bonus of 75 raises
            // PPREF_Gold to 140, and this line writes 1140.
            PPREF_GlobalGold = savedGlobalGold + PPREF_Gold;
            PlayerPrefs.SetInt("PPREF_GlobalGold", PPREF_GlobalGold);
            ((TextMesh)GameObject.Find("txtgoldtotal").GetComponent(typeof(TextMesh))).text = "Total : " + PPREF_GlobalGold.ToString();
            ((TextMesh)GameObject.Find("txtgoldwin").GetComponent(typeof(TextMesh))).text = "Credits : " + PPREF_Gold.ToString();
        }
        // Saved even when nothing was granted, so the key Start read ends up holding race credits
        // plus any bonuses.
        PlayerPrefs.SetInt("PPREF_Gold", PPREF_Gold);
    }
    /// <summary>
    /// Spawns one popup for the given index and fills its two text objects. It slides the popup
    /// down to a slot set by totalAchievement, holds it, then slides it back up. Only calls made
    /// while the count is at most six show anything.
    /// </summary>
    public IEnumerator showAchievement(int myAchievement)
    {
        TextMesh myTextMesh = null;
        // checkAchievements raises the count before calling, so the seventh and later grants get
        // no popup, though their credits are still paid.
        if(totalAchievement > 6)yield break;
        GameObject localElement = null;
        // Spawned at y 300, the same height it is sent back to at the end.
        localElement = (GameObject)Instantiate(GO_Achievement, new Vector3(0,300,-25), Quaternion.Euler(0,0,0));
        localElement.name = "achievement" + myAchievement;
        //Find text
		GameObject[] allObjects = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));
		// Scans every GameObject in the scene for the two plain names. Each match is renamed with
		// the index, so on the next call only the newly spawned popup's children still carry those
		// names. Any other object sharing a name would be filled too.
		for(int i = 0; i < allObjects.Length ; i++)
		{
            if(allObjects[i].name == "achievementTXT")
            {
                allObjects[i].name = "achievementTXT" + myAchievement;
                myTextMesh = (TextMesh)allObjects[i].GetComponent(typeof(TextMesh));
                // The entry from the UnityScript Array is cast back to string for the TextMesh.
                myTextMesh.text = (string)achievementsList[myAchievement];
                AchievementText = AchievementText + " " + achievementsList[myAchievement];
            }
            else if(allObjects[i].name == "achievementCredits")
            {
                allObjects[i].name = "achievementCredits" + myAchievement;
                myTextMesh = (TextMesh)allObjects[i].GetComponent(typeof(TextMesh));
                // Shows the payout, for example "15 Cr." for index 6.
                myTextMesh.text = achievementsEarning[myAchievement] + " Cr.";
            }
		}
        // Each popup sits 14 units below the previous one: the first at y 14, the second at 0 and
        // the sixth at -56.
        int position = 28 - totalAchievement * 14;
        
        // Moves only y, over 2 s, with an ease that overshoots and settles.
        iTween.MoveTo(localElement, iTween.Hash("y", position, "time", 2, "easeType", "easeOutBack"));
        // The 6 s wait starts with the 2 s slide, so the popup rests in place for about 4 s.
        yield return new WaitForSeconds(6);
        // Returns to y 300 over 2 s, with an ease that pulls back before moving.
        iTween.MoveTo(localElement, iTween.Hash("y", 300, "time", 2, "easeType", "easeInBack"));
    }
    /// <summary>
    /// Builds the screen. It picks a random loader, shows the car and launches the achievement
    /// checks. It then adds this race's credits to the saved total, shows both figures, applies the
    /// language and volume settings and starts the audio.
    /// </summary>
    public virtual void Start()
    {
        // Keeps the display from dimming while this screen is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // The upper bound is excluded, so every Loaders entry can be chosen. An empty array gives
        // index 0, and the next line throws.
        int loaderIndex = Random.Range(0, Loaders.Length);
        Loader.renderer.material.mainTexture = Loaders[loaderIndex];
        // The saved car speed is reset to 0 on entering this screen.
        PlayerPrefs.SetFloat("PPREF_CarSpeed", 0);
        // Must run before checkAchievements starts, since that coroutine adds its bonuses to this
        // field.
        PPREF_Gold = PlayerPrefs.GetInt("PPREF_Gold");
        afficheGoodCar();
        // The coroutine runs up to its first 0.2 s wait before Start continues. PPREF_GlobalGold
        // below includes only the bonuses granted before that wait, and checkAchievements adds the
        // later ones when it ends.
        StartCoroutine(checkAchievements());
        // Registers this object with EasyTouch for gesture messages, which is how On_SimpleTap
        // receives taps.
        EasyTouch.SetOtherReceiverObject(gameObject);
        PPREF_GlobalGold = PlayerPrefs.GetInt("PPREF_GlobalGold");
        savedGlobalGold = PPREF_GlobalGold;
        // With 1000 saved, 40 race credits and no bonus before the first wait, 1040 is stored and
        // shown.
        PPREF_GlobalGold = PPREF_Gold + PPREF_GlobalGold;
        PlayerPrefs.SetInt("PPREF_GlobalGold", PPREF_GlobalGold);
        // GameObject.Find returns null when no active object has the name. The scene therefore
        // needs active "txtgoldtotal" and "txtgoldwin" objects with TextMesh components, which
        // checkAchievements also looks up again.
        GameObject thisGameObject = GameObject.Find("txtgoldtotal");
        TextMesh myTextMesh = (TextMesh)thisGameObject.GetComponent(typeof(TextMesh));
        myTextMesh.text = "Total : " + PPREF_GlobalGold.ToString();
        thisGameObject = GameObject.Find("txtgoldwin");
        myTextMesh = (TextMesh)thisGameObject.GetComponent(typeof(TextMesh));
        myTextMesh.text = "Credits : " + PPREF_Gold.ToString();
        // The loader is hidden once the screen is built and moved to z -90; Rejouer shows it again
        // while the race scene loads.
        Loader.renderer.enabled = false;
        Vector3 newPos = Loader.transform.position;
        newPos.z = -90;
        Loader.transform.position = newPos;
        PPREF_Langue = PlayerPrefs.GetInt("PPREF_Langue");
        int tipIndex = 0;
        // The same "Rejouer" button gets a different texture and tip set in each branch.
        if (PPREF_Langue == 0)
        {
            Function_Element = GameObject.Find("Rejouer");
            Function_Element.renderer.material.mainTexture = LocalTextures[1];
            // Picks a random tip index from 0 to the array length less one.
            tipIndex = Random.Range(0, Tips.Length);
            GO_Tips.renderer.material.mainTexture = Tips[tipIndex];
        }
        else
        {
            Function_Element = GameObject.Find("Rejouer");
            Function_Element.renderer.material.mainTexture = LocalTextures[0];
            // Same random pick as above, made over the TipsEn set.
            tipIndex = Random.Range(0, TipsEn.Length);
            GO_Tips.renderer.material.mainTexture = TipsEn[tipIndex];
        }
        PPREF_SoundVolume = PlayerPrefs.GetFloat("PPREF_SoundVolume");
        PPREF_MusicVolume = PlayerPrefs.GetFloat("PPREF_MusicVolume");
        effectSound.volume = PPREF_SoundVolume;
        // Music plays at two thirds of the saved level, so 0.9 gives 0.6.
        effectMusic.volume = PPREF_MusicVolume / 1.5f;
        effectMusic.audio.Play();
        // The clip at index 2 marks the screen opening; indices 0 and 1 are kept for the two
        // buttons.
        effectSound.PlayOneShot(effetsSon[2]);
    }
    public virtual void Update()
    {
        // The escape key, which Unity also reports for the Android back button, returns to the
        // menu scene.
        if (Input.GetKey("escape"))
            Application.LoadLevel("scene_menu");
    }
    /// <summary>
    /// Leaving the screen stops checkAchievements, so the bonuses granted until then are added to
    /// the saved credit total here.
    /// </summary>
    public virtual void OnDestroy()
    {
        // With 1000 saved and PPREF_Gold at 140, this writes 1140, the same sum checkAchievements
        // writes when it completes.
        if (totalAchievement > 0)
            PlayerPrefs.SetInt("PPREF_GlobalGold", savedGlobalGold + PPREF_Gold);
    }
    /// <summary>
    /// Handles only taps that hit an object. "Quit" goes to the menu and "Rejouer" starts a new
    /// race, each after its own sound and a 0.5 s punch of the button's scale.
    /// </summary>
    public IEnumerator On_SimpleTap(Gesture gesture)
    {
        if (gesture.pickObject)
        {
            string myLevelName = gesture.pickObject.name;
            GameObject thisGameObject = null;
            if (myLevelName == "Quit")
            {
                effectSound.PlayOneShot(effetsSon[0]);
                thisGameObject = GameObject.Find("Quit");
                iTween.PunchScale(thisGameObject, iTween.Hash("x", 1.05f, "y", 1.05f, "time", 0.5f, "easeType", "easeInBack"));
                // Waiting 0.7 s lets the 0.5 s punch finish before the scene is replaced.
                yield return new WaitForSeconds(0.7f);
                Application.LoadLevel("scene_menu");
            }
            // An object has a single name, so at most one of the two branches runs per tap.
            if (myLevelName == "Rejouer")
            {
                effectSound.PlayOneShot(effetsSon[1]);
                thisGameObject = GameObject.Find("Rejouer");
                iTween.PunchScale(thisGameObject, iTween.Hash("x", 1.05f, "y", 1.05f, "time", 0.5f, "easeType", "easeInBack"));
                yield return new WaitForSeconds(0.7f);
                // Decors is shifted to x 500 and the loader is shown just before the race scene
                // loads.
                GameObject decors = GameObject.Find("Decors");
                Vector3 newPos = decors.transform.position;
                newPos.x = 500;
                decors.transform.position = newPos;
                Loader.renderer.enabled = true;
                Application.LoadLevel("scene_mainRun");
            }
        }

    }
    /// <summary>
    /// Spawns a display copy of the player's selected car under "Static", scaled according to which
    /// car it is.
    /// </summary>
    public virtual void afficheGoodCar()
    {
        // A missing key reads as 0, so the first prefab in cars is shown by default. The saved
        // value must be a valid index into cars.
        int myCarPlayer = PlayerPrefs.GetInt("PPREF_CarPlayer");
        GameObject localElement = (GameObject)Instantiate(cars[myCarPlayer], new Vector3(5, 25, -22.5F), Quaternion.Euler(285, 210, 0));
        localElement.transform.parent = GameObject.Find("Static").transform;
        // Cars 2 and 5 are shown at half size; every other car at three quarters.
        if (myCarPlayer == 2 || myCarPlayer == 5)
            localElement.transform.localScale = new Vector3(0.5F, 0.5F, 0.5F);
        else
            localElement.transform.localScale = new Vector3(0.75F, 0.75F, 0.75F);
        localElement.name = "voiture";
    }
}
