/*
 * Runs an options screen. On start it reads the stored control, language, quality and volume
 * settings from PlayerPrefs, shows them through scene objects' textures and slider positions, and
 * sets the volumes of the two audio sources. EasyTouch taps reach On_SimpleTap, which checks the
 * tapped object's name and then does one of these: saves a new control or language choice, slides
 * a confirmation window in or out, zeroes saved progress, or returns to the menu. updateLanguage
 * and updateControls both repaint objects from the shared LocalTextures array. The control
 * textures depend on the language, so a language change calls both. Function_Element is a scratch
 * reference that every method except Update reuses for whichever object it is touching.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class options : MonoBehaviour
{
	/// <summary>
	/// Control scheme set by taps: 0 for the "arrows" object, 1 for "keyboard", 2 for "tilt". Any
	/// other value makes updateControls change nothing.
	/// </summary>
	public int PPREF_Control;

	/// <summary>
	/// Tapping "francais" stores 0 and tapping "anglais" stores 1. updateLanguage treats every
	/// non-zero value like 1.
	/// </summary>
	public int PPREF_Langue;

	/// <summary>
	/// Slider x is derived from this value, so 0 puts the slider at -38 and 1 puts it at 38.
	/// </summary>
	public float PPREF_SoundVolume;

	public float PPREF_MusicVolume;

	/// <summary>
	/// Overwritten by each GameObject.Find, so its value only matters until the next lookup.
	/// </summary>
	public GameObject Function_Element;

	/// <summary>
	/// Read at fixed positions: indices 0 to 9 by updateControls and 10 to 33 by updateLanguage, so
	/// the inspector array needs at least 34 entries.
	/// </summary>
	public Texture[] LocalTextures;

	public AudioSource effectSound;

	public AudioSource effectMusic;

	/// <summary>
	/// Only element 0 is played, as the tap sound for every button.
	/// </summary>
	public AudioClip[] effetsSon;

	/// <summary>
	/// Quality level 1 to 5, which maps to a slider position in updateQuality.
	/// </summary>
	public int PPREF_Qualite;

	public void Start()
	{
		// Keeps the display awake while this screen is open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Registers this object as the receiver of EasyTouch gesture messages, which is how
		// On_SimpleTap gets called.
		EasyTouch.SetOtherReceiverObject(gameObject);
		// Both fields must be loaded before the update calls below, because those methods read the
		// fields rather than PlayerPrefs. A missing key reads as 0.
		PPREF_Control = PlayerPrefs.GetInt("PPREF_Control");
		PPREF_Langue = PlayerPrefs.GetInt("PPREF_Langue");
		updateLanguage();
		updateControls();
		updateQuality();
		// With no stored key, GetFloat returns 0, so a first run starts silent with both sliders
		// at -38.
		PPREF_SoundVolume = PlayerPrefs.GetFloat("PPREF_SoundVolume");
		PPREF_MusicVolume = PlayerPrefs.GetFloat("PPREF_MusicVolume");
		Function_Element = GameObject.Find("sliderson");
		// Example: a volume of 0.5 gives 76 * 0.5 - 38 = 0, the slider's centre. This is the same
		// -38 to 38 span that updateQuality uses.
		float soundSliderX = 76 * PPREF_SoundVolume - 38;
		Vector3 soundSliderPosition = Function_Element.transform.position;
		soundSliderPosition.x = soundSliderX;
		Function_Element.transform.position = soundSliderPosition;
		Function_Element = GameObject.Find("slidermusic");
		float musicSliderX = 76 * PPREF_MusicVolume - 38;
		Vector3 musicSliderPosition = Function_Element.transform.position;
		musicSliderPosition.x = musicSliderX;
		Function_Element.transform.position = musicSliderPosition;
		effectSound.volume = PPREF_SoundVolume;
		// Music plays at two thirds of the stored level, so a stored 0.9 gives a volume of 0.6.
		effectMusic.volume = PPREF_MusicVolume / 1.5f;
		effectMusic.audio.Play();
	}

	public void Update()
	{
		// Escape is also what the Android back button reports in Unity, so either one leaves for
		// the menu.
		if (Input.GetKey("escape"))
		{
			Application.LoadLevel("scene_menu");
		}
	}

	/// <summary>
	/// Runs as a coroutine so the Quit branch can wait before loading. Taps that hit no object are
	/// ignored. The name checks are separate ifs, but the names differ, so at most one branch runs
	/// per tap.
	/// </summary>
	public IEnumerator On_SimpleTap(Gesture gesture)
	{
		if (gesture.pickObject != null)
		{
			string myLevelName = gesture.pickObject.name;
			if (myLevelName == "arrows")
			{
				Function_Element = GameObject.Find("arrows");
				Hashtable arrowsArgs = new Hashtable();
				// Punch amounts of 1.05 on x and y give a brief bounce over 0.5 seconds as tap
				// feedback.
				arrowsArgs.Add("x", 1.05f);
				arrowsArgs.Add("y", 1.05f);
				arrowsArgs.Add("time", 0.5f);
				arrowsArgs.Add("easeType", "easeInBack");
				iTween.PunchScale(Function_Element, arrowsArgs);
				effectSound.PlayOneShot(effetsSon[0]);
				// The choice is saved at once so it survives leaving the scene. updateControls
				// then repaints the three control buttons to highlight it.
				PPREF_Control = 0;
				PlayerPrefs.SetInt("PPREF_Control", 0);
				updateControls();
			}
			if (myLevelName == "tilt")
			{
				Function_Element = GameObject.Find("tilt");
				Hashtable tiltArgs = new Hashtable();
				tiltArgs.Add("x", 1.05f);
				tiltArgs.Add("y", 1.05f);
				tiltArgs.Add("time", 0.5f);
				tiltArgs.Add("easeType", "easeInBack");
				iTween.PunchScale(Function_Element, tiltArgs);
				effectSound.PlayOneShot(effetsSon[0]);
				// The tilt object stores 2 and keyboard stores 1, which is the opposite of their
				// order on screen in this method.
				PPREF_Control = 2;
				PlayerPrefs.SetInt("PPREF_Control", 2);
				updateControls();
			}
			if (myLevelName == "keyboard")
			{
				Function_Element = GameObject.Find("keyboard");
				Hashtable keyboardArgs = new Hashtable();
				keyboardArgs.Add("x", 1.05f);
				keyboardArgs.Add("y", 1.05f);
				keyboardArgs.Add("time", 0.5f);
				keyboardArgs.Add("easeType", "easeInBack");
				iTween.PunchScale(Function_Element, keyboardArgs);
				effectSound.PlayOneShot(effetsSon[0]);
				PPREF_Control = 1;
				PlayerPrefs.SetInt("PPREF_Control", 1);
				updateControls();
			}
			if (myLevelName == "francais")
			{
				Function_Element = GameObject.Find("francais");
				Hashtable frenchArgs = new Hashtable();
				frenchArgs.Add("x", 1.05f);
				frenchArgs.Add("y", 1.05f);
				frenchArgs.Add("time", 0.5f);
				frenchArgs.Add("easeType", "easeInBack");
				iTween.PunchScale(Function_Element, frenchArgs);
				effectSound.PlayOneShot(effetsSon[0]);
				PPREF_Langue = 0;
				PlayerPrefs.SetInt("PPREF_Langue", 0);
				updateLanguage();
				// The language change also repaints the controls, because the arrows and keyboard
				// textures differ by language.
				updateControls();
			}
			if (myLevelName == "anglais")
			{
				Function_Element = GameObject.Find("anglais");
				Hashtable englishArgs = new Hashtable();
				englishArgs.Add("x", 1.05f);
				englishArgs.Add("y", 1.05f);
				englishArgs.Add("time", 0.5f);
				englishArgs.Add("easeType", "easeInBack");
				iTween.PunchScale(Function_Element, englishArgs);
				effectSound.PlayOneShot(effetsSon[0]);
				PPREF_Langue = 1;
				PlayerPrefs.SetInt("PPREF_Langue", 1);
				updateLanguage();
				updateControls();
			}
			// Shows the confirmation window by moving pauseWindow to y = 4. Both boutonNon and
			// boutonOui send it back to y = 150.
			if (myLevelName == "nouvellepartie")
			{
				effectSound.PlayOneShot(effetsSon[0]);
				Function_Element = GameObject.Find("nouvellepartie");
				Hashtable newGameArgs = new Hashtable();
				newGameArgs.Add("x", 1.2f);
				newGameArgs.Add("y", 1);
				newGameArgs.Add("time", 0.5f);
				newGameArgs.Add("easeType", "easeInBack");
				iTween.PunchScale(Function_Element, newGameArgs);
				Function_Element = GameObject.Find("pauseWindow");
				Hashtable pauseWindowArgs = new Hashtable();
				pauseWindowArgs.Add("y", 4);
				pauseWindowArgs.Add("time", 1);
				pauseWindowArgs.Add("easeType", "easeOutBack");
				iTween.MoveTo(Function_Element, pauseWindowArgs);
			}
			// Cancels the confirmation: it only hides the window, and no stored value changes.
			if (myLevelName == "boutonNon")
			{
				effectSound.PlayOneShot(effetsSon[0]);
				Function_Element = GameObject.Find("boutonNon");
				Hashtable noButtonArgs = new Hashtable();
				noButtonArgs.Add("x", 1.2f);
				noButtonArgs.Add("y", 1);
				noButtonArgs.Add("time", 0.5f);
				noButtonArgs.Add("easeType", "easeInBack");
				iTween.PunchScale(Function_Element, noButtonArgs);
				Function_Element = GameObject.Find("pauseWindow");
				Hashtable pauseWindowArgs = new Hashtable();
				pauseWindowArgs.Add("y", 150);
				pauseWindowArgs.Add("time", 1);
				pauseWindowArgs.Add("easeType", "easeInBack");
				iTween.MoveTo(Function_Element, pauseWindowArgs);
			}
			if (myLevelName == "boutonOui")
			{
				effectSound.PlayOneShot(effetsSon[0]);
				Function_Element = GameObject.Find("boutonOui");
				Hashtable yesButtonArgs = new Hashtable();
				yesButtonArgs.Add("x", 1.2f);
				yesButtonArgs.Add("y", 1);
				yesButtonArgs.Add("time", 0.5f);
				yesButtonArgs.Add("easeType", "easeInBack");
				iTween.PunchScale(Function_Element, yesButtonArgs);
				Function_Element = GameObject.Find("pauseWindow");
				Hashtable pauseWindowArgs = new Hashtable();
				pauseWindowArgs.Add("y", 150);
				pauseWindowArgs.Add("time", 1);
				pauseWindowArgs.Add("easeType", "easeInBack");
				iTween.MoveTo(Function_Element, pauseWindowArgs);
				// Confirms the reset. The listed progress keys are set to zero, except
				// PPREF_OWNEDCAR0, which is set to 1 so the first car stays owned. The control,
				// language, quality and volume keys are left alone.
				PlayerPrefs.SetInt("PPREF_CarShield", 0);
				PlayerPrefs.SetFloat("PPREF_ShieldCounter", 0);
				PlayerPrefs.SetFloat("PPREF_CarSpeed", 0);
				PlayerPrefs.SetFloat("PPREF_CarPlayer", 0);
				PlayerPrefs.SetInt("PPREF_Gold", 0);
				PlayerPrefs.SetInt("PPREF_ShieldBonus", 0);
				PlayerPrefs.SetInt("PPREF_SpeedBonus", 0);
				PlayerPrefs.SetInt("PPREF_HandleBonus", 0);
				PlayerPrefs.SetInt("PPREF_GoldBonus", 0);
				PlayerPrefs.SetInt("PPREF_Handle", 0);
				PlayerPrefs.SetInt("PPREF_GlobalGold", 0);
				PlayerPrefs.SetInt("PPREF_GlobalArrest", 0);
				PlayerPrefs.SetInt("PPREF_OWNEDCAR0", 1);
				PlayerPrefs.SetInt("PPREF_OWNEDCAR1", 0);
				PlayerPrefs.SetInt("PPREF_OWNEDCAR2", 0);
				PlayerPrefs.SetInt("PPREF_OWNEDCAR3", 0);
				PlayerPrefs.SetInt("PPREF_OWNEDCAR4", 0);
				PlayerPrefs.SetInt("PPREF_OWNEDCAR5", 0);
				PlayerPrefs.SetInt("PPREF_OWNEDCAR6", 0);
				PlayerPrefs.SetInt("PPREF_OWNEDCAR7", 0);
				PlayerPrefs.SetInt("PPREF_OWNEDCAR8", 0);
				PlayerPrefs.SetInt("PPREF_TotalKM", 0);
				PlayerPrefs.SetInt("PPREF_TotalGold", 0);
				PlayerPrefs.SetInt("PPREF_TotalPlayed", 0);
				PlayerPrefs.SetInt("PPREF_TotalHighScore", 0);
				PlayerPrefs.SetInt("PPREF_TotalHighKM", 0);
				PlayerPrefs.SetInt("PPREF_HighSpeed", 0);
				PlayerPrefs.SetInt("PPREF_TotalArrest", 0);
				PlayerPrefs.SetInt("PPREF_HighGold", 0);
				// Clears the keys achievement0 through achievement99.
				for (int i = 0; i < 100; i++)
				{
					PlayerPrefs.SetInt("achievement" + i, 0);
				}
			}
			if (myLevelName == "Quit")
			{
				effectSound.PlayOneShot(effetsSon[0]);
				Function_Element = GameObject.Find("Quit");
				Hashtable quitArgs = new Hashtable();
				quitArgs.Add("x", 1.2f);
				quitArgs.Add("y", 1);
				quitArgs.Add("time", 0.5f);
				quitArgs.Add("easeType", "easeInBack");
				iTween.PunchScale(Function_Element, quitArgs);
				// The one-second wait lets the tap sound and the punch animation play before the
				// menu scene replaces this one.
				yield return new WaitForSeconds(1);
				Application.LoadLevel("scene_menu");
			}
		}
	}

	/// <summary>
	/// Gives each of the nine labelled objects one of two textures chosen by PPREF_Langue.
	/// GameObject.Find returns null for a missing or inactive object, and the renderer access would
	/// then throw, so all nine objects must be present and active.
	/// </summary>
	public void updateLanguage()
	{
		if (PPREF_Langue == 0)
		{
			Function_Element = GameObject.Find("francais");
			Function_Element.renderer.material.mainTexture = LocalTextures[11];
			Function_Element = GameObject.Find("anglais");
			Function_Element.renderer.material.mainTexture = LocalTextures[12];
			Function_Element = GameObject.Find("qualite");
			Function_Element.renderer.material.mainTexture = LocalTextures[15];
			Function_Element = GameObject.Find("musique");
			Function_Element.renderer.material.mainTexture = LocalTextures[23];
			Function_Element = GameObject.Find("son");
			Function_Element.renderer.material.mainTexture = LocalTextures[25];
			Function_Element = GameObject.Find("nouvellepartie");
			Function_Element.renderer.material.mainTexture = LocalTextures[27];
			Function_Element = GameObject.Find("TXT_Pause");
			Function_Element.renderer.material.mainTexture = LocalTextures[29];
			Function_Element = GameObject.Find("boutonNon");
			Function_Element.renderer.material.mainTexture = LocalTextures[31];
			Function_Element = GameObject.Find("boutonOui");
			Function_Element.renderer.material.mainTexture = LocalTextures[33];
		}
		else
		{
			Function_Element = GameObject.Find("francais");
			Function_Element.renderer.material.mainTexture = LocalTextures[10];
			Function_Element = GameObject.Find("anglais");
			Function_Element.renderer.material.mainTexture = LocalTextures[13];
			Function_Element = GameObject.Find("qualite");
			Function_Element.renderer.material.mainTexture = LocalTextures[14];
			Function_Element = GameObject.Find("musique");
			Function_Element.renderer.material.mainTexture = LocalTextures[22];
			Function_Element = GameObject.Find("son");
			Function_Element.renderer.material.mainTexture = LocalTextures[24];
			Function_Element = GameObject.Find("nouvellepartie");
			Function_Element.renderer.material.mainTexture = LocalTextures[26];
			Function_Element = GameObject.Find("TXT_Pause");
			Function_Element.renderer.material.mainTexture = LocalTextures[28];
			Function_Element = GameObject.Find("boutonNon");
			Function_Element.renderer.material.mainTexture = LocalTextures[30];
			Function_Element = GameObject.Find("boutonOui");
			Function_Element.renderer.material.mainTexture = LocalTextures[32];
		}
	}

	/// <summary>
	/// For each language, the selected button gets its own texture: arrows uses 3 or 2 instead of 1
	/// or 0, keyboard uses 7 or 6 instead of 5 or 4, and tilt uses 9 instead of 8. The first number
	/// of each pair is for language 0. Tilt has no language variant.
	/// </summary>
	public void updateControls()
	{
		if (PPREF_Control == 0)
		{
			if (PPREF_Langue == 0)
			{
				Function_Element = GameObject.Find("arrows");
				Function_Element.renderer.material.mainTexture = LocalTextures[3];
				Function_Element = GameObject.Find("keyboard");
				Function_Element.renderer.material.mainTexture = LocalTextures[5];
				Function_Element = GameObject.Find("tilt");
				Function_Element.renderer.material.mainTexture = LocalTextures[8];
			}
			else
			{
				Function_Element = GameObject.Find("arrows");
				Function_Element.renderer.material.mainTexture = LocalTextures[2];
				Function_Element = GameObject.Find("keyboard");
				Function_Element.renderer.material.mainTexture = LocalTextures[4];
				Function_Element = GameObject.Find("tilt");
				Function_Element.renderer.material.mainTexture = LocalTextures[8];
			}
		}
		else if (PPREF_Control == 1)
		{
			if (PPREF_Langue == 0)
			{
				Function_Element = GameObject.Find("arrows");
				Function_Element.renderer.material.mainTexture = LocalTextures[1];
				Function_Element = GameObject.Find("keyboard");
				Function_Element.renderer.material.mainTexture = LocalTextures[7];
				Function_Element = GameObject.Find("tilt");
				Function_Element.renderer.material.mainTexture = LocalTextures[8];
			}
			else
			{
				Function_Element = GameObject.Find("arrows");
				Function_Element.renderer.material.mainTexture = LocalTextures[0];
				Function_Element = GameObject.Find("keyboard");
				Function_Element.renderer.material.mainTexture = LocalTextures[6];
				Function_Element = GameObject.Find("tilt");
				Function_Element.renderer.material.mainTexture = LocalTextures[8];
			}
		}
		else if (PPREF_Control == 2)
		{
			if (PPREF_Langue == 0)
			{
				Function_Element = GameObject.Find("arrows");
				Function_Element.renderer.material.mainTexture = LocalTextures[1];
				Function_Element = GameObject.Find("keyboard");
				Function_Element.renderer.material.mainTexture = LocalTextures[5];
				Function_Element = GameObject.Find("tilt");
				Function_Element.renderer.material.mainTexture = LocalTextures[9];
			}
			else
			{
				Function_Element = GameObject.Find("arrows");
				Function_Element.renderer.material.mainTexture = LocalTextures[0];
				Function_Element = GameObject.Find("keyboard");
				Function_Element.renderer.material.mainTexture = LocalTextures[4];
				Function_Element = GameObject.Find("tilt");
				Function_Element.renderer.material.mainTexture = LocalTextures[9];
			}
		}
	}

	/// <summary>
	/// Only positions the quality slider. The slider moves in steps of 19, so level 1 gives -38,
	/// level 3 gives 0 and level 5 gives 38.
	/// </summary>
	public void updateQuality()
	{
		Function_Element = GameObject.Find("sliderqualite");
		// The current field value is the default, so with no stored key the field keeps its value.
		// A value of 0, or anything outside 1 to 5, leaves the slider where it is.
		PPREF_Qualite = PlayerPrefs.GetInt("PPREF_Qualite", PPREF_Qualite);
		if (PPREF_Qualite == 1)
		{
			Vector3 sliderPosition = Function_Element.transform.position;
			sliderPosition.x = -38;
			Function_Element.transform.position = sliderPosition;
		}
		else if (PPREF_Qualite == 2)
		{
			Vector3 sliderPosition = Function_Element.transform.position;
			sliderPosition.x = -19;
			Function_Element.transform.position = sliderPosition;
		}
		else if (PPREF_Qualite == 3)
		{
			Vector3 sliderPosition = Function_Element.transform.position;
			sliderPosition.x = 0;
			Function_Element.transform.position = sliderPosition;
		}
		else if (PPREF_Qualite == 4)
		{
			Vector3 sliderPosition = Function_Element.transform.position;
			sliderPosition.x = 19;
			Function_Element.transform.position = sliderPosition;
		}
		else if (PPREF_Qualite == 5)
		{
			Vector3 sliderPosition = Function_Element.transform.position;
			sliderPosition.x = 38;
			Function_Element.transform.position = sliderPosition;
		}
	}
}
