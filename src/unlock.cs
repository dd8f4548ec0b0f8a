/*
 * Drives the unlock screen. Start applies the stored volumes, then picks localized button textures
 * and description text from the stored language. A tap on Quit returns to the menu, and a tap on
 * Unlock_playstore opens the game's store page. A tap on Unlock_adversion stores the ad-supported
 * flags and replaces the description with a confirmation. Each tap branch plays a click, punches
 * the button and waits 0.7 seconds first.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class unlock : MonoBehaviour {

	public Camera GO_CameraCam;
	public GameObject GO_TxtObject;
	public TextMesh TXT_Score;
	/// <summary>
	/// Read once in Start and reused by On_SimpleTap to word the confirmation text.
	/// </summary>
	public int PPREF_Langue;

	public float PPREF_SoundVolume;
	public float PPREF_MusicVolume;

	public Texture[] LocalTextures;
	public GameObject Function_Element;

	public AudioSource effectSound;
	public AudioSource effectMusic;
	public AudioClip[] effetsSon;

	public void Start () {

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Zeroes the stored car speed that roue reads in its Start.
		PlayerPrefs.SetFloat("PPREF_CarSpeed",0);

		EasyTouch.SetOtherReceiverObject(gameObject);

		PPREF_SoundVolume =PlayerPrefs.GetFloat("PPREF_SoundVolume");
		PPREF_MusicVolume =PlayerPrefs.GetFloat("PPREF_MusicVolume");
		effectSound.volume = PPREF_SoundVolume;
		effectMusic.volume = PPREF_MusicVolume/1.5f;
		effectMusic.audio.Play();


		TextMesh TXT_unlock = null;
		Function_Element = GameObject.Find("Description");
		TXT_unlock = (TextMesh)Function_Element.GetComponent(typeof(TextMesh));

		//Gestion langue
		PPREF_Langue = PlayerPrefs.GetInt("PPREF_Langue");
		// Language 0 uses LocalTextures[1] and [3], and any other value uses [0] and [2], so the
		// array needs four entries.
		if (PPREF_Langue==0){
		
		Function_Element = GameObject.Find("Unlock");
		Function_Element.renderer.material.mainTexture = LocalTextures[1];
		Function_Element = GameObject.Find("Quit");
		Function_Element.renderer.material.mainTexture = LocalTextures[3];

		TXT_unlock.text="Deux possibilites de jouer\r\na la version complete de\r\nRoad runner !\r\n\r\n1) Achetez le sur le play store\r\n pour une version complete, sans\r\npub ni InApp payment.\r\n\r\n2) Activez la version sponsorisee\r\navec publicite pour benéficier de\r\ntoutes les voitures et de tous\r\nles bonus.\r\n";

		}else{
		Function_Element = GameObject.Find("Unlock");
		Function_Element.renderer.material.mainTexture = LocalTextures[0];
		Function_Element = GameObject.Find("Quit");
		Function_Element.renderer.material.mainTexture = LocalTextures[2];

		TXT_unlock.text="Two options to\r\n play the full version :\r\n\r\n1) Buy it on the PlayStore to\r\n get full no ads, no IAP version\r\n\r\n2) Activate the free\r\nad-supported version to unlock\r\nfull features (cars and bonus).";
		
		}

	}
	
	public void Update () {

		 if (Input.GetKey("escape")){
			Application.LoadLevel("scene_menu");
		}


	}



	/// <summary>
	/// Needs a picked object and an assigned GO_CameraCam; otherwise every tap is ignored.
	/// </summary>
	public System.Collections.IEnumerator On_SimpleTap(Gesture gesture) { //Quand quelqu'un tape l'écran ou le bouton

		//On recupere si tap sur objet ou pas eu dessous de la camera d'en bas
		if (gesture.pickObject && GO_CameraCam ){
		


		//On recupere l'objet lui meme tappé
		string myLevelName = gesture.pickObject.name;
		GameObject thisGameObject = null;

		if (myLevelName == "Quit"){
				
				effectSound.PlayOneShot(effetsSon[0]);

				thisGameObject = GameObject.Find("Quit");
			// The punch grows x by 1.2 over 0.5 seconds, which the 0.7-second wait below lets
			// finish.
			iTween.PunchScale(thisGameObject, new Hashtable(){{"x",1.2f},{"y",1},{"time",0.5f},{"easeType", "easeInBack"}});
				yield return new WaitForSeconds (0.7f);
				Application.LoadLevel("scene_menu");
			
				
			}//fin if quit


		//TOUCHE BUY IN PLAY STORE !
		if (myLevelName == "Unlock_playstore"){

				effectSound.PlayOneShot(effetsSon[0]);

				thisGameObject = GameObject.Find("Unlock_playstore");
			iTween.PunchScale(thisGameObject, new Hashtable(){{"x",1.2f},{"y",1},{"time",0.5f},{"easeType", "easeInBack"}});

				
				// This scene is not left after the store page opens.
				yield return new WaitForSeconds (0.7f);

				//Open the app in PlayStore !

				Application.OpenURL("market://details?id=com.renroto.roadrunnerFinal");

			}//unlock->playstore

		//UNLOCK STANDARD AVEC PUBS
		if (myLevelName == "Unlock_adversion"){

				effectSound.PlayOneShot(effetsSon[0]);

				thisGameObject = GameObject.Find("Unlock_adversion");
			iTween.PunchScale(thisGameObject, new Hashtable(){{"x",1.2f},{"y",1},{"time",0.5f},{"easeType", "easeInBack"}});

				
				yield return new WaitForSeconds (0.7f);

			//Unlock adds and inform
			int PPREF_Demo = 0;
			int PPREFS_SHOWADDS = 1;
			int PPREF_Configurated = 1;

			// splashscreen's Start writes PPREF_Demo and PPREFS_SHOWADDS back to 0, so the values
			// stored here last only until that scene runs again.
			PlayerPrefs.SetInt("PPREF_Demo",PPREF_Demo);
			PlayerPrefs.SetInt("PPREFS_SHOWADDS",PPREFS_SHOWADDS);
			PlayerPrefs.SetInt("PPREF_Configurated",PPREF_Configurated);

			//Affichage d'information
			TextMesh TXT_unlock = null;
			// The description label is looked up again rather than kept from Start, since Start
			// held it only in a local.
			Function_Element = GameObject.Find("Description");
			TXT_unlock = (TextMesh)Function_Element.GetComponent(typeof(TextMesh));
			if (PPREF_Langue==0){
			
			TXT_unlock.text="Version sponsorisée activée.\r\n";
			}else{
			
			TXT_unlock.text="Ad supported version activated.\r\n";


			}
					
			}//Unlock STANDARD

		}//fin si tap sur terrain et si la camera est là

			
	}
	
}
