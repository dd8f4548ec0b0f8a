/*
 * Runs the credits scene. On start it keeps the screen awake, zeroes the saved car speed,
 * registers this object for touch gestures, fills the credits text mesh and picks a localized
 * texture from the saved language. Volumes come from player preferences before the music starts.
 * Escape, or a tap on the quit button, loads the menu scene; the tap path first plays a sound and
 * a punch-scale animation. Taps on the two social buttons open links.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class credits : MonoBehaviour {

	public Camera GO_CameraCam;

	public int PPREF_Langue;
	public float PPREF_SoundVolume;
	public float PPREF_MusicVolume;
	public Texture[] LocalTextures;
	public GameObject Function_Element;
	
	public AudioSource effectSound;
	public AudioSource effectMusic;
	public AudioClip[] effetsSon;
	

	public void Start () {
		//Iphone fix
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// codage en dur du speed du coup ...
		PlayerPrefs.SetFloat("PPREF_CarSpeed",0);
		
		// easytouch
		EasyTouch.SetOtherReceiverObject(gameObject);
		
		// credits
		GameObject creditsText = GameObject.Find("creditsText");
		TextMesh credits = creditsText.GetComponent(typeof (TextMesh)) as TextMesh;    
		
		string creditsCodes = "Developpement :\r\n\tStudio Nord - Pierre.M\r\n";
		creditsCodes += "Graphisme :\r\n\t Studio Nord - Pierre.M\r\n\tLina - Claire.D\r\n";
		creditsCodes += "Musique :\r\n\tDon Taylor-Varrion Ltd. (c) 2004-2012\r\n";
		creditsCodes += "Effets Sonores :\r\n\tFinnolia Productions Inc.\r\n";
		creditsCodes += "Assets 2D Licenced and bought on :\r\n\tFotolia\r\n";
		creditsCodes += "Asset 3D From unity asset Store :\r\n";
		creditsCodes += "\tCity Low Poly 1.5 - Dactilardesign\r\n";
		creditsCodes += "\tCity Props 1.2 - Ebesirevic\r\n";
		creditsCodes += "\tCartoon Vehicles 1.0 - DajZ - Ebesirevic\r\n";
		creditsCodes += "\tEasy Touch - Hedgedog Team\r\n";
		creditsCodes += "\tItween - Pixelplacement\r\n";
		creditsCodes += "\tMobile Car Collection - VIS Games\r\n";
		creditsCodes += "\tRoad Texture Pack - VIS Games\r\n";
		creditsCodes += "\r\nA ma femme adoree pour sa patience et son\r\n implication dans ce projet et a mon fils,\r\n Lucas, pour simplement exister.";
		
		
		credits.text = creditsCodes;


		
		// Langue
		PPREF_Langue = PlayerPrefs.GetInt("PPREF_Langue");
	    
	    // A stored language of 0, which is also what GetInt returns for a key never saved, selects
	    // LocalTextures[1]; any other value selects LocalTextures[0], so the array needs at least
	    // two entries.
	    if (PPREF_Langue == 0)
	    {
	    	Function_Element = GameObject.Find("Credits");
			Function_Element.renderer.material.mainTexture = LocalTextures[1];
	    } else {
	    	Function_Element = GameObject.Find("Credits");
			Function_Element.renderer.material.mainTexture = LocalTextures[0];
	    }
		
		
		
		
		
		// Sons
		PPREF_SoundVolume = PlayerPrefs.GetFloat("PPREF_SoundVolume");	
		PPREF_MusicVolume = PlayerPrefs.GetFloat("PPREF_MusicVolume");	
		effectSound.volume=	PPREF_SoundVolume;
		// Music plays at two thirds of the saved level, e.g. 0.9 gives 0.6; an unsaved key reads
		// as 0 and silences the source.
		effectMusic.volume=	PPREF_MusicVolume/1.5F;

		effectMusic.audio.Play();
	}
	

	public void Update () {
		if (Input.GetKey("escape")) {
			Application.LoadLevel("scene_menu");
		}
	}

	public IEnumerator On_SimpleTap (Gesture gesture)
	{
		// Only taps that hit an object are handled, and only while the camera reference is
		// assigned; the picked object's name decides the action.
		if(gesture.pickObject && GO_CameraCam){
			string myLevelName = gesture.pickObject.name;
			GameObject thisGameObject = null;
			
			if(myLevelName == "Quit"){
				
				effectSound.PlayOneShot(effetsSon[0]);
				
				thisGameObject = GameObject.Find("Quit");
				iTween.PunchScale(thisGameObject,  iTween.Hash("x",1.2F,"y",1,"time",0.5F,"easeType","easeInBack"));
				
				// The one-second wait lets the sound and the half-second punch animation finish
				// before the scene changes.
				yield return new WaitForSeconds(1F);
				
				Application.LoadLevel("scene_menu");	
			}
			
			
			if(myLevelName == "facebook"){
				Application.OpenURL ("https://www.facebook.com/ExampleGamesStudio");	
			}
			
			
			if(myLevelName == "twitter"){
				Application.OpenURL ("https://twitter.com/examplegamedev");	
			}
		}
		
	}





}
