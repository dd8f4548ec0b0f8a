/*
 * Runs the achievements screen. Start restores the sound settings, starts the music and draws page
 * 0. Taps that EasyTouch delivers to On_SimpleTap then either leave the scene or page through the
 * goals. Each goal's label and credit reward sit at the same index in two arrays of 46 entries.
 * Each page spawns up to seven row prefabs, chosen by the goal's saved PlayerPrefs state, and
 * labels them. Turning a page destroys those rows by name and draws the next page, with
 * pageEnCours changed only by arrow taps.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[System.Serializable]
public class achievements : MonoBehaviour
{
	public Camera GO_CameraCam;
	public GameObject GO_TxtObject;
	public GameObject[] GO_Achievements;
	public TextMesh TXT_Score;
	public int LEVEL_Page;
	public int PPREF_Langue;
	public float PPREF_SoundVolume;
	public float PPREF_MusicVolume;
	public Texture[] LocalTextures;
	public GameObject Function_Element;
	public AudioSource effectSound;
	public AudioSource effectMusic;
	public AudioClip[] effetsSon;
	public int pageEnCours;
	/// <summary>
	/// Index i pairs with achievementsEarning[i] and with the PlayerPrefs key "achievement"+i, so
	/// both arrays must keep the same order and length.
	/// </summary>
	public Array achievementsList = new Array(
	"Max Distance : 5km",
	"Max Distance : 10km",
	"Max Distance : 15km",
	"Max Distance : 20km",
	"Max Distance : 25km",
	"Max Distance : 50km",
	"Max Speed : 150km/h",
	"Max Speed : 175km/h",
	"Max Speed : 200km/h",
	"Max Speed : 250km/h",
	"Max Speed : 300km/h",
	"Max Speed : 400km/h",
	"Max Credits : 50",
	"Max Credits : 100",
	"Max Credits : 150",
	"Max Credits : 200",
	"Max Credits : 300",
	"Max Credits : 500",
	"Total Km : 1000",
	"Total Km : 2000",
	"Total Km : 5000",
	"Total Km : 10000",
	"Total Km : 20000",
	"Total Races : 10",
	"Total Races : 20",
	"Total Races : 40",
	"Total Races : 100",
	"Total Races : 150",
	"Total Races : 300",
	"Total Arrest : 10",
	"Total Arrest : 20",
	"Total Arrest : 40",
	"Total Arrest : 75",
	"Total Arrest : 100",
	"Poursuite-Secours",
	"Bus du penitencier",
	"La fourriere de l'extreme",
	"Tiny BigFoot",
	"Duel",
	"Christine",
	"Furieuse et rapide",
	"Traffic Criminals : 10",
	"Traffic Criminals : 100",
	"Traffic Criminals : 200",
	"Traffic Criminals : 300",
	"Traffic Criminals : 500");
	/// <summary>
	/// Credit reward per goal, read by index alongside achievementsList; e.g. index 5 pairs "Max
	/// Distance : 50km" with 400.
	/// </summary>
	public int[] achievementsEarning = new int[] {25,
	75,
	125,
	175,
	250,
	400,
	15,
	35,
	45,
	75,
	100,
	300,
	10,
	20,
	30,
	40,
	90,
	200,
	50,
	100,
	150,
	200,
	300,
	50,
	75,
	125,
	175,
	250,
	750,
	100,
	200,
	400,
	750,
	1000,
	25,
	50,
	100,
	150,
	200,
	300,
	500,
	10,
	25,
	50,
	75,
	100};
	
	public virtual void  Start (){
		// Keeps the screen from dimming while this screen is open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Registers this object so EasyTouch gesture messages such as On_SimpleTap reach this
		// script.
		EasyTouch.SetOtherReceiverObject(gameObject);
		PlayerPrefs.SetFloat("PPREF_CarSpeed", 0);
		PPREF_SoundVolume = PlayerPrefs.GetFloat("PPREF_SoundVolume");
		PPREF_MusicVolume = PlayerPrefs.GetFloat("PPREF_MusicVolume");
		effectSound.volume = PPREF_SoundVolume;
		// Music plays at two thirds of the saved volume, e.g. a saved 0.9 gives 0.6.
		effectMusic.volume = PPREF_MusicVolume / 1.5f;
		effectMusic.audio.Play();
		showAchievements(0);
		PPREF_Langue = PlayerPrefs.GetInt("PPREF_Langue");
		if (PPREF_Langue == 0){
			Function_Element = GameObject.Find("TitreAchievements");
			Function_Element.renderer.material.mainTexture = LocalTextures[1];
		}
		else {
			Function_Element = GameObject.Find("TitreAchievements");
			Function_Element.renderer.material.mainTexture = LocalTextures[0];
		}
	}
	
	public virtual void  Update (){
		if (Input.GetKey("escape"))
		{
			Application.LoadLevel("scene_menu");
		}
	}
	
	public virtual void  showAchievements ( int page  ){
		var achievementState = 0;
		TextMesh rowText = null;
		
		// Slot n of page p shows goal n + p*7, e.g. page 2 shows goals 14 to 20; slots past the end
		// of the list stay empty.
		for(var slot = 0 ; slot < 7; slot++){
			if (achievementsList.length > (slot + page * 7)){
				// GetInt returns 0 for a key never saved, so goals with no stored state use
				// GO_Achievements[0]; any stored value must be a valid index into that array.
				achievementState = PlayerPrefs.GetInt("achievement" + (slot + page * 7));
				// Rows step down 14 units from y 54, so slot 6 sits at y -30.
				Function_Element = (GameObject)Instantiate(GO_Achievements[achievementState], new Vector3 (0, 54 - (slot * 14), 0), Quaternion.Euler (0,0,0));
				// Named by slot rather than goal index, so destroyAchievements finds the seven
				// rows whatever the page.
				Function_Element.name = "achievement" + slot;
				var index = 0;
				// Scans every scene object for the unnumbered label names; suffixing each match
				// with the slot keeps later slots' scans from overwriting this row's labels.
				var allObjects = (GameObject[])FindObjectsOfType(typeof(GameObject));
				for(var count = allObjects.Length; index < count ; index++){
					if (allObjects[index].name == "achievementTXT"){
						allObjects[index].name = "achievementTXT"+slot;
						rowText = (TextMesh)allObjects[index].GetComponent(typeof(TextMesh));
						rowText.text = (string)achievementsList[slot + page * 7];
					}
					else if (allObjects[index].name == "achievementCredits"){
						allObjects[index].name = "achievementCredits"+slot;
						rowText = (TextMesh)allObjects[index].GetComponent(typeof(TextMesh));
						rowText.text = achievementsEarning[slot + page * 7] + " Cr.";
					}
				}
			}
		}
		
		Vector3 position;
		
		Function_Element = GameObject.Find("FlecheGauche");
		if (page == 0){
			position = Function_Element.transform.position;
			position.x = -1000;
			Function_Element.transform.position = position;
		} else {
			position = Function_Element.transform.position;
			position.x = -23;
			Function_Element.transform.position = position;
		}
		
		Function_Element = GameObject.Find("FlecheDroite");
		// Right arrow hides when no later page exists: with 46 goals, page 5 gives 43 < 46 and
		// stays, page 6 (goals 42 to 45) gives 50 and is parked at x 1000.
		if (page * 7 + 8 >= achievementsList.length){
			position = Function_Element.transform.position;
			position.x = 1000;
			Function_Element.transform.position = position;
		}else{
			position = Function_Element.transform.position;
			position.x = 23;
			Function_Element.transform.position = position;
		}
		
	}
	
	public virtual void  destroyAchievements ( int page  ){
		for(var slot = 0 ; slot < 7; slot++){
			// A slot left empty on a short last page finds nothing here and is skipped.
			Function_Element = GameObject.Find("achievement" + slot);
			if (Function_Element ) 
			{			
				Destroy (Function_Element);
			}
		}		
	}
	
	/// <summary>
	/// Coroutine run for each EasyTouch tap; the tapped object's name picks the action.
	/// </summary>
	public virtual IEnumerator On_SimpleTap ( Gesture gesture  ){
		if (gesture.pickObject) {
			var myLevelName = gesture.pickObject.name;
			GameObject thisGameObject = null;
			if (myLevelName == "Quit")
			{
				effectSound.PlayOneShot(effetsSon[0]);
				thisGameObject = GameObject.Find("Quit");
				Hashtable quitPunch = new Hashtable();
				quitPunch.Add("x", 1.2f);
				quitPunch.Add("y", 1);
				quitPunch.Add("time", 0.5f);
				quitPunch.Add("easeType", "easeInBack");
				iTween.PunchScale(thisGameObject, quitPunch);
				// Waits 0.7 s so the 0.5 s punch and the click sound finish before the scene
				// changes.
				yield return new WaitForSeconds(0.7f);
				Application.LoadLevel("scene_menu");
			}
			
			if (myLevelName == "FlecheDroite"){
				// Old rows go before the page index moves, then the new page reuses the same slot
				// names.
				destroyAchievements(pageEnCours);
				pageEnCours ++;
				showAchievements(pageEnCours);
						
			}
			
			if (myLevelName == "FlecheGauche"){
				destroyAchievements(pageEnCours);
				pageEnCours --;
				showAchievements(pageEnCours);
			}
			
			if (myLevelName == "Stats"){
				effectSound.PlayOneShot(effetsSon[0]);
				thisGameObject = GameObject.Find("Stats");
				Hashtable statsPunch = new Hashtable();
				statsPunch.Add("x", 1.2f);
				statsPunch.Add("y", 1.2f);
				statsPunch.Add("time", 0.5f);
				statsPunch.Add("easeType", "easeInBack");
				iTween.PunchScale(thisGameObject, statsPunch);
				yield return new WaitForSeconds(0.7f);
				Application.LoadLevel("scene_stats");
			}
				
		}
	}
}
