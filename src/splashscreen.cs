/*
 * Runs when the splash scene starts: it resets several stored flags, fills in default settings on
 * a first run, applies quality and volume, then moves on to the menu. Update starts the goNext
 * coroutine on its first frame, which loads the menu after two seconds. A tap on the object named
 * titre loads the menu at once.
 */
using System;
using UnityEngine;

[Serializable]
public class splashscreen : MonoBehaviour {
    public int globalLaunch;

	public GameObject SplashT;
	public GameObject Splashh;
	public GameObject Splashe;
	public GameObject Splashc;
	public GameObject Splashl;
	public GameObject Splashe2;
	public int son;
	   
    public GameObject _camera_main;

	public float PPREF_SoundVolume;
	public float PPREF_MusicVolume;
	public int PPREF_Qualite;

	public int PPREF_Demo;
	public int PPREF_heyzap;
	public int PPREFS_SHOWADDS;
	
    //Temporairement on etalonne tout
	public int PPREF_Amazon;
	public AudioSource effectSound;
	public AudioSource effectMusic;
	public AudioClip[] effetsSon;

	public GameObject Function_Element;

	public void Start () {

	// Keeps the screen awake while this scene runs.
	Screen.sleepTimeout = SleepTimeout.NeverSleep;

	int PPREF_Configurated = PlayerPrefs.GetInt("PPREF_Configurated");

		PlayerPrefs.SetInt("PPREF_Demo",0);
		PlayerPrefs.SetInt("PPREF_heyzap",0);
		PlayerPrefs.SetInt("PPREFS_SHOWADDS",0);
		//Inform for rate
	    PlayerPrefs.SetInt("PPREF_RATE",1);

	

	PPREF_heyzap = 0;
	PlayerPrefs.SetInt("PPREF_heyzap",PPREF_heyzap);

	//Temporairement on etalonne tout
	PPREF_Amazon =1;
	PlayerPrefs.SetInt("PPREF_Amazon",PPREF_Amazon);

	Function_Element = GameObject.Find("titre");

	// Zeroes the stored car speed, which roue reads in its Start, so wheels created after this
	// stay still.
	PlayerPrefs.SetFloat("PPREF_CarSpeed",0);
	globalLaunch = 1;

	//On regarde quel est le niveau graphique du materiel
	PPREF_Qualite = PlayerPrefs.GetInt("PPREF_Qualite");

	//1st LAUNCH !!! ==>> CONFIG STANDARD AU DEMARRAGE
	if (PPREF_Qualite ==0){
		    PPREF_Qualite = 5;

			QualitySettings.SetQualityLevel(PPREF_Qualite);
			PlayerPrefs.SetInt("PPREF_Qualite",PPREF_Qualite);
			PlayerPrefs.SetFloat("PPREF_SoundVolume", 0.5f);
			PlayerPrefs.SetFloat("PPREF_MusicVolume", 0.5f);
			PlayerPrefs.SetInt("PPREF_Langue",1);
	
			//Active 1st car
			PlayerPrefs.SetInt("PPREF_OWNEDCAR0",1);
		
		}
	
		//Chargement qualite
		QualitySettings.SetQualityLevel(PPREF_Qualite);
	

	PPREF_SoundVolume =PlayerPrefs.GetFloat("PPREF_SoundVolume");
	PPREF_MusicVolume =PlayerPrefs.GetFloat("PPREF_MusicVolume");
	effectSound.volume = PPREF_SoundVolume;
	// Music plays at two thirds of the stored value, so the default 0.5 gives about 0.33.
	effectMusic.volume = PPREF_MusicVolume/1.5f;

	EasyTouch.SetOtherReceiverObject(gameObject);
	
	}
	
	public void Update () {

		// Start set globalLaunch to 1 and this flips it to 2, so the two-second wait is started
		// only once.
		if (globalLaunch==1){
			globalLaunch =2;
			StartCoroutine(goNext());
		}
	}
	
	public System.Collections.IEnumerator goNext () {

		yield return new WaitForSeconds(2);
		Application.LoadLevel("scene_menu");
	}
	
		public void On_SimpleTap(Gesture gesture) {

		//CASE TITRE
					 if (gesture.pickObject){

					string LocalObjectName = gesture.pickObject.name;
					 if (LocalObjectName == "titre"){
					  Application.LoadLevel("scene_menu");
					  } //fin case titre


				}
		}//Fin methode


}
