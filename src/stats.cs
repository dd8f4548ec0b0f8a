/*
 * Fills the statistics screen. Start loads the stored volumes and lifetime totals, then writes
 * each total into a TextMesh found by object name, worded in French when the stored language is 0
 * and in English when it is 1. Any other language value leaves those labels as they were, though
 * the Trophees button still gets the texture at index 0. Update returns to the menu while escape
 * is held. On_SimpleTap plays a click, punches the tapped button and loads the next scene after a
 * short wait.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class stats : MonoBehaviour {

	/// <summary>
	/// Must be assigned: On_SimpleTap ignores every tap while it is null.
	/// </summary>
	public Camera GO_CameraCam;
	/// <summary>
	/// GO_TxtObject and TXT_Score are reused for each label in Start, so afterwards they point at
	/// the last one, 9_TxtBurlgar.
	/// </summary>
	public GameObject GO_TxtObject;
	public TextMesh TXT_Score;
	public int PPREF_Langue;

	public int PPREF_TotalKM;
	public int PPREF_TotalGold;
	public int PPREF_TotalPlayed;
	public int PPREF_TotalHighScore;
	public int PPREF_TotalHighKM;
	public int PPREF_HighGold;
	public int PPREF_TotalArrest;
	public int PPREF_HighSpeed;
	public int PPREF_TotalBurglar;

	public float PPREF_SoundVolume;
	public float PPREF_MusicVolume;

	public Texture[] LocalTextures;
	public GameObject Function_Element;

	public AudioSource effectSound;
	public AudioSource effectMusic;
	public AudioClip[] effetsSon;

	public void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Zeroes the stored car speed that roue reads in its Start, so wheels created in this
		// scene stay still.
		PlayerPrefs.SetFloat("PPREF_CarSpeed",0);
	    EasyTouch.SetOtherReceiverObject(gameObject);

		PPREF_SoundVolume =PlayerPrefs.GetFloat("PPREF_SoundVolume");
		PPREF_MusicVolume =PlayerPrefs.GetFloat("PPREF_MusicVolume");
		effectSound.volume = PPREF_SoundVolume;
		effectMusic.volume = PPREF_MusicVolume/1.5f;
		effectMusic.audio.Play();
	
		//Persistance du Highscore
		PPREF_TotalKM = PlayerPrefs.GetInt("PPREF_TotalKM");
		PPREF_TotalGold = PlayerPrefs.GetInt("PPREF_TotalGold");
		PPREF_TotalPlayed = PlayerPrefs.GetInt("PPREF_TotalPlayed");
		PPREF_TotalHighScore = PlayerPrefs.GetInt("PPREF_TotalHighScore");
		PPREF_TotalHighKM = PlayerPrefs.GetInt("PPREF_TotalHighKM");
		PPREF_HighGold = PlayerPrefs.GetInt("PPREF_HighGold");
		PPREF_TotalArrest = PlayerPrefs.GetInt("PPREF_TotalArrest");
		PPREF_HighSpeed = PlayerPrefs.GetInt("PPREF_HighSpeed");
		PPREF_TotalBurglar = PlayerPrefs.GetInt("PPREF_TotalBurglar");
		PPREF_Langue =PlayerPrefs.GetInt("PPREF_Langue");

		// Each label object must exist under these exact names; if Find returns null, GetComponent
		// throws and the labels after it are left unfilled.
		GO_TxtObject = GameObject.Find("1_TxtPlayed");
		TXT_Score = (TextMesh)GO_TxtObject.GetComponent(typeof(TextMesh));
		if(PPREF_Langue==0){ TXT_Score.text = "Parties : "+PPREF_TotalPlayed; }else if(PPREF_Langue==1){TXT_Score.text = "Games : "+PPREF_TotalPlayed;}

		GO_TxtObject = GameObject.Find("2_TxtKilometres");
		TXT_Score = (TextMesh)GO_TxtObject.GetComponent(typeof(TextMesh));
		if(PPREF_Langue==0){ TXT_Score.text = "Kilometres : "+PPREF_TotalKM+" Km"; }else if(PPREF_Langue==1){TXT_Score.text = "Kilometers : "+PPREF_TotalKM+" Km";}

		GO_TxtObject = GameObject.Find("3_TxtGold");
		TXT_Score = (TextMesh)GO_TxtObject.GetComponent(typeof(TextMesh));
		// Both languages use the same Credits wording here.
		if(PPREF_Langue==0){ TXT_Score.text = "Credits : "+PPREF_TotalGold; }else if(PPREF_Langue==1){TXT_Score.text = "Credits : "+PPREF_TotalGold;}

		GO_TxtObject = GameObject.Find("4_TxtHighscore");
		TXT_Score = (TextMesh)GO_TxtObject.GetComponent(typeof(TextMesh));
		if(PPREF_Langue==0){ TXT_Score.text = "Meilleur score : "+PPREF_TotalHighScore+" Points"; }else if(PPREF_Langue==1){TXT_Score.text = "HighScore : "+PPREF_TotalHighScore+" Points";}

		GO_TxtObject = GameObject.Find("5_TxtHighKM");
		TXT_Score = (TextMesh)GO_TxtObject.GetComponent(typeof(TextMesh));
		if(PPREF_Langue==0){ TXT_Score.text = "Plus grande distance : "+PPREF_TotalHighKM+" Km"; }else if(PPREF_Langue==1){TXT_Score.text = "Higher distance : "+PPREF_TotalHighKM+" Km";}

		GO_TxtObject = GameObject.Find("6_TxtHighGold");
		TXT_Score = (TextMesh)GO_TxtObject.GetComponent(typeof(TextMesh));
		if(PPREF_Langue==0){ TXT_Score.text = "Plus gros gain de credits : "+PPREF_HighGold; }else if(PPREF_Langue==1){TXT_Score.text = "Higher credits : "+PPREF_HighGold;}

		GO_TxtObject = GameObject.Find("7_TxtArrest");
		TXT_Score = (TextMesh)GO_TxtObject.GetComponent(typeof(TextMesh));
		if(PPREF_Langue==0){ TXT_Score.text = "Arrestations : "+PPREF_TotalArrest; }else if(PPREF_Langue==1){TXT_Score.text = "Criminal under arrest : "+PPREF_TotalArrest;}

		GO_TxtObject = GameObject.Find("8_TxtSpeed");
		TXT_Score = (TextMesh)GO_TxtObject.GetComponent(typeof(TextMesh));
		if(PPREF_Langue==0){ TXT_Score.text = "Vitesse max : "+PPREF_HighSpeed+" Km/h"; }else if(PPREF_Langue==1){TXT_Score.text = "Max speed : "+PPREF_HighSpeed+" Km/h";}

		GO_TxtObject = GameObject.Find("9_TxtBurlgar");
		TXT_Score = (TextMesh)GO_TxtObject.GetComponent(typeof(TextMesh));
		if(PPREF_Langue==0){ TXT_Score.text = "Criminels traffic : "+PPREF_TotalBurglar+" Interceptions"; }else if(PPREF_Langue==1){TXT_Score.text = "Traffic Criminals : "+PPREF_TotalBurglar+" Interceptions";}

		// Language 0 takes LocalTextures[1] and every other value takes [0], so the array needs at
		// least two entries.
		if (PPREF_Langue==0){
			Function_Element = GameObject.Find("Trophees");
			Function_Element.renderer.material.mainTexture = LocalTextures[1];
		}else{
			Function_Element = GameObject.Find("Trophees");
			Function_Element.renderer.material.mainTexture = LocalTextures[0];
		}

		}

		public void Update () {

			 // On Android the back button reports as escape, so it also leaves this screen for the
			 // menu.
			 if (Input.GetKey("escape")){
			Application.LoadLevel("scene_menu");
		}


		}



		/// <summary>
		/// Runs as an iterator so each branch can wait for its button animation before switching
		/// scenes; nothing happens unless a picked object exists and GO_CameraCam is set.
		/// </summary>
		public System.Collections.IEnumerator On_SimpleTap(Gesture gesture) { //Quand quelqu'un tape l'écran ou le bouton

			//On recupere si tap sur objet ou pas eu dessous de la camera d'en bas
			if (gesture.pickObject && GO_CameraCam ){
			


			//On recupere l'objet lui meme tappé
			string myLevelName = gesture.pickObject.name;
			// The button to animate is found again by name, so it is the tapped object only while
			// the scene holds one object with that name.
			GameObject thisGameObject = null;

			if (myLevelName == "Quit"){

					effectSound.PlayOneShot(effetsSon[0]);

					thisGameObject = GameObject.Find("Quit");
				// The punch runs 0.5 seconds and the wait below is 0.7, so the animation finishes
				// before the menu loads.
				iTween.PunchScale(thisGameObject, new Hashtable(){{"x",1.2f},{"y",1},{"time",0.5f},{"easeType", "easeInBack"}});
					yield return new WaitForSeconds (0.7f);
					Application.LoadLevel("scene_menu");
					
					
				}//fin if quit

				
			//TOUCHE TROPHEES
			if (myLevelName == "Trophees"){

			
					effectSound.PlayOneShot(effetsSon[0]);

					thisGameObject = GameObject.Find("Trophees");
				// Trophees punches by 1.2 on both x and y, while Quit punches by 1.2 on x only.
				iTween.PunchScale(thisGameObject, new Hashtable(){{"x",1.2f},{"y",1.2f},{"time",0.5f},{"easeType", "easeInBack"}});

					
					yield return new WaitForSeconds (0.7f);
					Application.LoadLevel("scene_achievments");
					
										
				}//achievements
			
			
							
			}//fin si tap sur terrain et si la camera est là
			
				
		}




	
}
