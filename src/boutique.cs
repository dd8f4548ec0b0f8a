/*
 * Runs a shop screen where the player browses nine cars, buys or selects them, and buys four
 * upgrade tracks (shield, speed, handling, credits) with gold. All lasting state is kept in
 * PlayerPrefs, and the public PPREF_ fields are working copies that each method reloads before it
 * uses them. Start reads language, demo mode and the active car, builds the car display and sets
 * every fixed label. After that, Update redraws the gold and upgrade labels every frame from
 * PlayerPrefs and shows or hides the browsing arrows. On_SimpleTap handles every tap: it moves the
 * car carousel, spends gold and writes the results back to PlayerPrefs, so the next Update shows
 * them.
 */
using UnityEngine;

public class boutique : MonoBehaviour
{
	public int SETTINGS_Debug;

	/// <summary>
	/// Only checked as a gate in On_SimpleTap: if it is not assigned, every tap is ignored.
	/// </summary>
	public Camera GO_CameraCam;

	public GameObject GO_CameraMain;

	/// <summary>
	/// Car prefabs indexed by the active car number 0 to 8; UpdateCarsToBuy instantiates the entry
	/// at PPREF_CarPlayer as the displayed player car.
	/// </summary>
	public GameObject[] Voitures;

	/// <summary>
	/// Index of the car centred in the carousel. The arrow guards in On_SimpleTap keep it within 0
	/// to 8, and the scene objects are looked up as "Voiture" plus this number.
	/// </summary>
	public int LEVEL_CurrentCar;

	public float PPREF_CarSpeed;

	/// <summary>
	/// Active car number, stored as a float here but saved and loaded as an int; it is cast back to
	/// int wherever it indexes Voitures or is saved.
	/// </summary>
	public float PPREF_CarPlayer;

	public int PPREF_GlobalGold;

	public int PPREF_ShieldBonus;

	public int PPREF_SpeedBonus;

	public int PPREF_HandleBonus;

	public int PPREF_GoldBonus;

	/// <summary>
	/// Ownership flags for cars 0 to 8: 1 means owned and 0 means not owned, which is also what
	/// PlayerPrefs.GetInt returns when the key is missing.
	/// </summary>
	public int PPREF_OWNEDCAR0;

	public int PPREF_OWNEDCAR1;

	public int PPREF_OWNEDCAR2;

	public int PPREF_OWNEDCAR3;

	public int PPREF_OWNEDCAR4;

	public int PPREF_OWNEDCAR5;

	public int PPREF_OWNEDCAR6;

	public int PPREF_OWNEDCAR7;

	public int PPREF_OWNEDCAR8;

	/// <summary>
	/// When 1, upgrades stop at level 2 and cars 2 to 7 cannot be bought; their labels then read
	/// "Full Version".
	/// </summary>
	public int PPREF_Demo;

	/// <summary>
	/// 0 selects the French strings and LocalTextures[1]; any other value selects English and
	/// LocalTextures[0].
	/// </summary>
	public int PPREF_Langue;

	public float PPREF_SoundVolume;

	public float PPREF_MusicVolume;

	/// <summary>
	/// Two localized textures for the "Boutique" object: index 0 is used for English and index 1
	/// for French.
	/// </summary>
	public Texture[] LocalTextures;

	/// <summary>
	/// Scratch reference reused for each GameObject.Find in Start; it holds no state between calls.
	/// </summary>
	public GameObject Function_Element;

	public AudioSource effectSound;

	public AudioSource effectMusic;

	/// <summary>
	/// Clip indices used in On_SimpleTap: 0 for quit and selecting an owned car, 1 for arrow
	/// browsing, 2 for a successful purchase, 3 for a refused purchase, and 4 for tapping the car
	/// that is not owned and cannot be bought.
	/// </summary>
	public AudioClip[] effetsSon;

	/// <summary>
	/// Reads the saved settings, builds the car display and writes every label that does not change
	/// while the scene runs. Missing PlayerPrefs keys read as 0, so a fresh install starts in
	/// French, outside demo mode, with car 0 active and both volumes at 0.
	/// </summary>
	public virtual void Start()
	{
		// The screen stays awake while browsing.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Resets the saved car speed to 0 each time the shop opens; the field copy is cleared as
		// well a few lines below.
		PlayerPrefs.SetFloat("PPREF_CarSpeed", 0f);
		PPREF_Demo = PlayerPrefs.GetInt("PPREF_Demo");
		// Registers this GameObject with EasyTouch, which is what lets gesture callbacks such as
		// On_SimpleTap arrive on this object.
		EasyTouch.SetOtherReceiverObject(gameObject);
		PlayerPrefs.SetFloat("PPREF_CarSpeed", 0f);
		this.PPREF_CarSpeed = 0;
		// PPREF_CarPlayer and PPREF_Langue must be loaded before UpdateCarsToBuy, because that
		// call instantiates Voitures[PPREF_CarPlayer] and picks label strings by language.
		PPREF_CarPlayer = PlayerPrefs.GetInt("PPREF_CarPlayer");
		PPREF_Langue = PlayerPrefs.GetInt("PPREF_Langue");
		UpdateCarsToBuy();
		// The scene object named "Boutique" must exist with a Renderer, otherwise this throws; the
		// same holds for every text object found below.
		if (PPREF_Langue == 0)
		{
			Function_Element = GameObject.Find("Boutique");
			Function_Element.GetComponent<Renderer>().material.mainTexture = LocalTextures[1];
		}
		else
		{
			Function_Element = GameObject.Find("Boutique");
			Function_Element.GetComponent<Renderer>().material.mainTexture = LocalTextures[0];
		}
		// Volumes come straight from PlayerPrefs in the range the AudioSource expects. Music is
		// scaled down, for example a saved 0.9 plays at 0.6.
		PPREF_SoundVolume = PlayerPrefs.GetFloat("PPREF_SoundVolume");
		PPREF_MusicVolume = PlayerPrefs.GetFloat("PPREF_MusicVolume");
		effectSound.volume = PPREF_SoundVolume;
		effectMusic.volume = PPREF_MusicVolume / 1.5f;
		effectMusic.GetComponent<AudioSource>().Play();
		// The car names below are set once here; the English and French branches match for several
		// cars.
		Function_Element = GameObject.Find("TXT_voitureencours");
		var text = Function_Element.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			text.text = "En cours :";
		}
		else
		{
			text.text = "Used car :";
		}
		Function_Element = GameObject.Find("TXT_voitureavailable");
		text = Function_Element.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			text.text = "Vehicules disponibles";
		}
		else
		{
			text.text = "Available cars";
		}
		Function_Element = GameObject.Find("TXT_Voiture0");
		text = Function_Element.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			text.text = "Fast Bug";
		}
		else
		{
			text.text = "Fast Bug";
		}
		Function_Element = GameObject.Find("TXT_Voiture1");
		text = Function_Element.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			text.text = "Poursuite-secours";
		}
		else
		{
			text.text = "Save & Pursue";
		}
		Function_Element = GameObject.Find("TXT_Voiture2");
		text = Function_Element.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			text.text = "Bus du penitencier";
		}
		else
		{
			text.text = "Jail Bus";
		}
		Function_Element = GameObject.Find("TXT_Voiture3");
		text = Function_Element.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			text.text = "La fourriere de l'extreme";
		}
		else
		{
			text.text = "Hardcore Tower";
		}
		Function_Element = GameObject.Find("TXT_Voiture4");
		text = Function_Element.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			text.text = "Tiny BigFoot";
		}
		else
		{
			text.text = "Tiny BigFoot";
		}
		Function_Element = GameObject.Find("TXT_Voiture5");
		text = Function_Element.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			text.text = "Duel";
		}
		else
		{
			text.text = "Duel";
		}
		Function_Element = GameObject.Find("TXT_Voiture6");
		text = Function_Element.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			text.text = "Christine";
		}
		else
		{
			text.text = "Christine";
		}
		Function_Element = GameObject.Find("TXT_Voiture7");
		text = Function_Element.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			text.text = "Furieuse et rapide";
		}
		else
		{
			text.text = "Fast & somehow furious";
		}
		Function_Element = GameObject.Find("TXT_Voiture8");
		text = Function_Element.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			text.text = "V8 Interceptor";
		}
		else
		{
			text.text = "V8 Interceptor";
		}
	}

	/// <summary>
	/// Runs every frame. It handles the escape key, refreshes the gold and upgrade labels from
	/// PlayerPrefs so that purchases made in On_SimpleTap show on the next frame, and toggles the
	/// arrow renderers.
	/// </summary>
	public virtual void Update()
	{
		// Escape leaves the shop at once for the menu scene, with no animation or delay.
		if (Input.GetKey("escape"))
		{
			Application.LoadLevel("scene_menu");
		}
		updateGold();
		updateBonusShield();
		updateBonusSpeed();
		updateBonusHandle();
		updateBonusGold();
		GameObject animation_button = null;
		// Hiding the left arrow at car 0 and the right arrow at car 8 matches the index guards in
		// On_SimpleTap. Only the Renderer is turned off, so the arrow object can still be picked,
		// and the guard is what blocks the move.
		if (LEVEL_CurrentCar == 0)
		{
			animation_button = GameObject.Find("FlecheGauche");
			animation_button.GetComponent<Renderer>().enabled = false;
		}
		else
		{
			animation_button = GameObject.Find("FlecheGauche");
			animation_button.GetComponent<Renderer>().enabled = true;
		}
		if (LEVEL_CurrentCar == 8)
		{
			animation_button = GameObject.Find("FlecheDroite");
			animation_button.GetComponent<Renderer>().enabled = false;
		}
		else
		{
			animation_button = GameObject.Find("FlecheDroite");
			animation_button.GetComponent<Renderer>().enabled = true;
		}
	}

	/// <summary>
	/// Shows the saved gold balance, read fresh from PlayerPrefs rather than from the field, so it
	/// reflects any purchase already written back.
	/// </summary>
	public virtual void updateGold()
	{
		PPREF_GlobalGold = PlayerPrefs.GetInt("PPREF_GlobalGold");
		GameObject appliedGold = GameObject.Find("TXT_gold");
		var text = appliedGold.GetComponent<TextMesh>();
		text.text = PPREF_GlobalGold.ToString();
	}

	/// <summary>
	/// Maps the current upgrade level to the cost of the next level. Levels 0 to 6 have prices and
	/// any other value returns 0. Callers treat 0 as "no further level": the label shows "N/A" and
	/// the purchase is refused. That gives the 7 buyable steps shown as "/7".
	/// </summary>
	public virtual int getPrice(int upgrade)
	{
		switch (upgrade)
		{
		case 0:
		{
			return 99;
		}
		case 1:
		{
			return 499;
		}
		case 2:
		{
			return 999;
		}
		case 3:
		{
			return 1499;
		}
		case 4:
		{
			return 2499;
		}
		case 5:
		{
			return 3999;
		}
		case 6:
		{
			return 4999;
		}
		}
		// Reached for level 7 and above, and also for negative values.
		return 0;
	}

	/// <summary>
	/// Writes the shield level label and the price label for the next shield level. The speed,
	/// handling and credits methods below follow the same pattern with their own keys and objects.
	/// </summary>
	public virtual void updateBonusShield()
	{
		PPREF_ShieldBonus = PlayerPrefs.GetInt("PPREF_ShieldBonus");
		GameObject labelObject = GameObject.Find("TXT_Bouclier");
		var text = labelObject.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			text.text = "Bouclier : " + PPREF_ShieldBonus + "/7";
		}
		else
		{
			text.text = "Shield : " + PPREF_ShieldBonus + "/7";
		}
		labelObject = GameObject.Find("Prix_Bouclier");
		text = labelObject.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			// The price shown is getPrice + 1, which is the smallest balance that passes the
			// strict "gold > cost" check in On_SimpleTap. For example, at level 0 the label reads
			// 100, while a purchase deducts 99. In demo mode the price only shows for levels 0 and
			// 1.
			if (getPrice(PPREF_ShieldBonus) > 0 && (PPREF_Demo == 0 || PPREF_ShieldBonus < 2))
			{
				text.text = "Prix : " + (getPrice(PPREF_ShieldBonus) + 1);
			}
			else
			{
				// Reached either when the level has no price or when demo mode blocks it. Demo
				// mode with a level above 1 shows "Full Version", even at level 7, and otherwise
				// the level is maxed and shows "N/A".
				if (PPREF_Demo == 1 && PPREF_ShieldBonus > 1)
				{
					text.text = "Full Version";
				}
				else
				{
					text.text = "N/A";
				}
			}
		}
		else
		{
			if (getPrice(PPREF_ShieldBonus) > 0 && (PPREF_Demo == 0 || PPREF_ShieldBonus < 2))
			{
				text.text = "Price : " + (getPrice(PPREF_ShieldBonus) + 1);
			}
			else
			{
				if (PPREF_Demo == 1 && PPREF_ShieldBonus > 1)
				{
					text.text = "Full Version";
				}
				else
				{
					text.text = "N/A";
				}
			}
		}
	}

	/// <summary>
	/// Same level and price label logic as updateBonusShield, applied to the speed upgrade key and
	/// the Vitesse text objects.
	/// </summary>
	public virtual void updateBonusSpeed()
	{
		PPREF_SpeedBonus = PlayerPrefs.GetInt("PPREF_SpeedBonus");
		GameObject labelObject = GameObject.Find("TXT_Vitesse");
		var text = labelObject.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			text.text = "Vitesse : " + PPREF_SpeedBonus + "/7";
		}
		else
		{
			text.text = "Speed : " + PPREF_SpeedBonus + "/7";
		}
		labelObject = GameObject.Find("Prix_Vitesse");
		text = labelObject.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			if (getPrice(PPREF_SpeedBonus) > 0 && (PPREF_Demo == 0 || PPREF_SpeedBonus < 2))
			{
				text.text = "Prix : " + (getPrice(PPREF_SpeedBonus) + 1);
			}
			else
			{
				if (PPREF_Demo == 1 && PPREF_SpeedBonus > 1)
				{
					text.text = "Full Version";
				}
				else
				{
					text.text = "N/A";
				}
			}
		}
		else
		{
			if (getPrice(PPREF_SpeedBonus) > 0 && (PPREF_Demo == 0 || PPREF_SpeedBonus < 2))
			{
				text.text = "Price : " + (getPrice(PPREF_SpeedBonus) + 1);
			}
			else
			{
				if (PPREF_Demo == 1 && PPREF_SpeedBonus > 1)
				{
					text.text = "Full Version";
				}
				else
				{
					text.text = "N/A";
				}
			}
		}
	}

	/// <summary>
	/// Same level and price label logic as updateBonusShield, applied to the handling upgrade key
	/// and the handle text objects.
	/// </summary>
	public virtual void updateBonusHandle()
	{
		PPREF_HandleBonus = PlayerPrefs.GetInt("PPREF_HandleBonus");
		GameObject labelObject = GameObject.Find("TXT_handle");
		var text = labelObject.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			text.text = "Direction : " + PPREF_HandleBonus + "/7";
		}
		else
		{
			text.text = "Handling : " + PPREF_HandleBonus + "/7";
		}
		labelObject = GameObject.Find("Prix_handle");
		text = labelObject.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			if (getPrice(PPREF_HandleBonus) > 0 && (PPREF_Demo == 0 || PPREF_HandleBonus < 2))
			{
				text.text = "Prix : " + (getPrice(PPREF_HandleBonus) + 1);
			}
			else
			{
				if (PPREF_Demo == 1 && PPREF_HandleBonus > 1)
				{
					text.text = "Full Version";
				}
				else
				{
					text.text = "N/A";
				}
			}
		}
		else
		{
			if (getPrice(PPREF_HandleBonus) > 0 && (PPREF_Demo == 0 || PPREF_HandleBonus < 2))
			{
				text.text = "Price : " + (getPrice(PPREF_HandleBonus) + 1);
			}
			else
			{
				if (PPREF_Demo == 1 && PPREF_HandleBonus > 1)
				{
					text.text = "Full Version";
				}
				else
				{
					text.text = "N/A";
				}
			}
		}
	}

	/// <summary>
	/// Same level and price label logic as updateBonusShield, applied to the credits upgrade key
	/// and the gold bonus text objects.
	/// </summary>
	public virtual void updateBonusGold()
	{
		PPREF_GoldBonus = PlayerPrefs.GetInt("PPREF_GoldBonus");
		GameObject labelObject = GameObject.Find("TXT_goldBonus");
		var text = labelObject.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			// Both languages use the same word for this label; only the price line below changes
			// with the language.
			text.text = "Credits : " + PPREF_GoldBonus + "/7";
		}
		else
		{
			text.text = "Credits : " + PPREF_GoldBonus + "/7";
		}
		labelObject = GameObject.Find("Prix_Gold");
		text = labelObject.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			if (getPrice(PPREF_GoldBonus) > 0 && (PPREF_Demo == 0 || PPREF_GoldBonus < 2))
			{
				text.text = "Prix : " + (getPrice(PPREF_GoldBonus) + 1);
			}
			else
			{
				if (PPREF_Demo == 1 && PPREF_GoldBonus > 1)
				{
					text.text = "Full Version";
				}
				else
				{
					text.text = "N/A";
				}
			}
		}
		else
		{
			if (getPrice(PPREF_GoldBonus) > 0 && (PPREF_Demo == 0 || PPREF_GoldBonus < 2))
			{
				text.text = "Price : " + (getPrice(PPREF_GoldBonus) + 1);
			}
			else
			{
				if (PPREF_Demo == 1 && PPREF_GoldBonus > 1)
				{
					text.text = "Full Version";
				}
				else
				{
					text.text = "N/A";
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the shop display from saved state. It reloads the nine ownership flags, spawns a
	/// new "PLAYERCAR" from Voitures[PPREF_CarPlayer], lays out the carousel around
	/// LEVEL_CurrentCar and rewrites the nine price labels. Each call instantiates a new player
	/// car, so the tap handlers destroy the existing "PLAYERCAR" before calling it again.
	/// </summary>
	public virtual void UpdateCarsToBuy()
	{
		PPREF_OWNEDCAR0 = PlayerPrefs.GetInt("PPREF_OWNEDCAR0");
		PPREF_OWNEDCAR1 = PlayerPrefs.GetInt("PPREF_OWNEDCAR1");
		PPREF_OWNEDCAR2 = PlayerPrefs.GetInt("PPREF_OWNEDCAR2");
		PPREF_OWNEDCAR3 = PlayerPrefs.GetInt("PPREF_OWNEDCAR3");
		PPREF_OWNEDCAR4 = PlayerPrefs.GetInt("PPREF_OWNEDCAR4");
		PPREF_OWNEDCAR5 = PlayerPrefs.GetInt("PPREF_OWNEDCAR5");
		PPREF_OWNEDCAR6 = PlayerPrefs.GetInt("PPREF_OWNEDCAR6");
		PPREF_OWNEDCAR7 = PlayerPrefs.GetInt("PPREF_OWNEDCAR7");
		PPREF_OWNEDCAR8 = PlayerPrefs.GetInt("PPREF_OWNEDCAR8");
		// The fixed position, rotation and 0.2 scale place the active car in a set spot. The name
		// "PLAYERCAR" is how the tap handlers find it later to destroy it.
		GameObject playerCar = (GameObject)Instantiate(Voitures[(int)PPREF_CarPlayer], new Vector3(25f, 52f, -16f), Quaternion.Euler(282f, 169f, 46f));
		playerCar.name = "PLAYERCAR";
		playerCar.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
		GameObject carouselCar = null;
		int carIndex = 0;
		// Moves each carousel car "Voiture0" to "Voiture8". The current one is placed at x 0, z 0,
		// and all others are set to x 300, z 300. Objects that are not found are skipped through
		// Unity's null check.
		while (carIndex < 9)
		{
			carouselCar = GameObject.Find("Voiture" + carIndex);
			if (carouselCar && carIndex != LEVEL_CurrentCar)
			{
				Vector3 carPosition = carouselCar.transform.position;
				carPosition.z = 300;
				carouselCar.transform.position = carPosition;
				carPosition = carouselCar.transform.position;
				carPosition.x = 300;
				carouselCar.transform.position = carPosition;
			}
			else
			{
				// Only x and z are changed, so each car keeps its own height.
				if (carouselCar && carIndex == LEVEL_CurrentCar)
				{
					Vector3 carPosition = carouselCar.transform.position;
					carPosition.z = 0;
					carouselCar.transform.position = carPosition;
					carPosition = carouselCar.transform.position;
					carPosition.x = 0;
					carouselCar.transform.position = carPosition;
				}
			}
			carIndex++;
		}
		GameObject text_to_use = null;
		TextMesh text = null;
		string txt = null;
		// Car 0 shows the owned text whether or not its flag is set, since both branches assign
		// the same string.
		text_to_use = GameObject.Find("Prix_Voiture0");
		text = text_to_use.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			if (PPREF_OWNEDCAR0 == 1)
			{
				txt = "Au garage";
			}
			else
			{
				txt = "Au garage";
			}
		}
		else
		{
			if (PPREF_OWNEDCAR0 == 1)
			{
				txt = "Owned";
			}
			else
			{
				txt = "Owned";
			}
		}
		text.text = txt;
		text_to_use = GameObject.Find("Prix_Voiture1");
		text = text_to_use.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			if (PPREF_OWNEDCAR1 == 1)
			{
				txt = "Au garage";
			}
			else
			{
				txt = "Prix : 750";
			}
		}
		else
		{
			if (PPREF_OWNEDCAR1 == 1)
			{
				txt = "Owned";
			}
			else
			{
				txt = "750 Cr.";
			}
		}
		text.text = txt;
		text_to_use = GameObject.Find("Prix_Voiture2");
		text = text_to_use.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			if (PPREF_OWNEDCAR2 == 1)
			{
				txt = "Au garage";
			}
			else
			{
				txt = "Prix : 1 500";
			}
		}
		else
		{
			if (PPREF_OWNEDCAR2 == 1)
			{
				txt = "Owned";
			}
			else
			{
				txt = "1 500 Cr.";
			}
		}
		// In demo mode cars 2 to 7 show "Full Version" even when already owned, because this
		// override runs after the ownership text is chosen. Cars 0, 1 and 8 have no such override.
		if (PPREF_Demo == 1)
		{
			txt = "Full Version";
		}
		text.text = txt;
		text_to_use = GameObject.Find("Prix_Voiture3");
		text = text_to_use.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			if (PPREF_OWNEDCAR3 == 1)
			{
				txt = "Au garage";
			}
			else
			{
				txt = "Prix : 2 000";
			}
		}
		else
		{
			if (PPREF_OWNEDCAR3 == 1)
			{
				txt = "Owned";
			}
			else
			{
				txt = "2 000 Cr.";
			}
		}
		if (PPREF_Demo == 1)
		{
			txt = "Full Version";
		}
		text.text = txt;
		text_to_use = GameObject.Find("Prix_Voiture4");
		text = text_to_use.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			if (PPREF_OWNEDCAR4 == 1)
			{
				txt = "Au garage";
			}
			else
			{
				txt = "Prix : 3 000";
			}
		}
		else
		{
			if (PPREF_OWNEDCAR4 == 1)
			{
				txt = "Owned";
			}
			else
			{
				txt = "3 000 Cr.";
			}
		}
		if (PPREF_Demo == 1)
		{
			txt = "Full Version";
		}
		text.text = txt;
		text_to_use = GameObject.Find("Prix_Voiture5");
		text = text_to_use.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			if (PPREF_OWNEDCAR5 == 1)
			{
				txt = "Au garage";
			}
			else
			{
				txt = "Prix : 4 000";
			}
		}
		else
		{
			if (PPREF_OWNEDCAR5 == 1)
			{
				txt = "Owned";
			}
			else
			{
				txt = "4 000 Cr.";
			}
		}
		if (PPREF_Demo == 1)
		{
			txt = "Full Version";
		}
		text.text = txt;
		text_to_use = GameObject.Find("Prix_Voiture6");
		text = text_to_use.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			if (PPREF_OWNEDCAR6 == 1)
			{
				txt = "Au garage";
			}
			else
			{
				txt = "Prix : 5 000";
			}
		}
		else
		{
			if (PPREF_OWNEDCAR6 == 1)
			{
				txt = "Owned";
			}
			else
			{
				txt = "5 000 Cr.";
			}
		}
		if (PPREF_Demo == 1)
		{
			txt = "Full Version";
		}
		text.text = txt;
		text_to_use = GameObject.Find("Prix_Voiture7");
		text = text_to_use.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			if (PPREF_OWNEDCAR7 == 1)
			{
				txt = "Au garage";
			}
			else
			{
				txt = "Prix : 7 000";
			}
		}
		else
		{
			if (PPREF_OWNEDCAR7 == 1)
			{
				txt = "Owned";
			}
			else
			{
				txt = "7 000 Cr.";
			}
		}
		if (PPREF_Demo == 1)
		{
			txt = "Full Version";
		}
		text.text = txt;
		// Car 8 has no price text. When it is not owned, the label says it cannot be bought, which
		// matches the tap handler, which never sells it.
		text_to_use = GameObject.Find("Prix_Voiture8");
		text = text_to_use.GetComponent<TextMesh>();
		if (PPREF_Langue == 0)
		{
			if (PPREF_OWNEDCAR8 == 1)
			{
				txt = "Au garage";
			}
			else
			{
				txt = "Achat Impossible";
			}
		}
		else
		{
			if (PPREF_OWNEDCAR8 == 1)
			{
				txt = "Owned";
			}
			else
			{
				txt = "Can't be bought";
			}
		}
		text.text = txt;
	}

	/// <summary>
	/// Handles every tap, dispatching on the name of the picked object. Upgrade and car purchases
	/// reread gold and levels from PlayerPrefs before checking, then write the new values back at
	/// once. The labels refreshed in Update then show the result.
	/// </summary>
	public virtual System.Collections.IEnumerator On_SimpleTap(Gesture gesture)
	{
		GameObject garage_car = null;
		// Taps that hit no object, or arrive when GO_CameraCam is unassigned, do nothing.
		if (gesture.pickObject && GO_CameraCam)
		{
			string myLevelName = gesture.pickObject.name;
			GameObject thisGameObject = null;
			// Plays the click and a scale punch, then waits 0.7 s before loading the menu so the
			// feedback can play first.
			if (myLevelName == "Quit")
			{
				effectSound.PlayOneShot(effetsSon[0]);
				thisGameObject = GameObject.Find("Quit");
				iTween.PunchScale(thisGameObject, new Boo.Lang.Hash {{ "x", 1.05f }, { "y", 1.05f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
				yield return new WaitForSeconds(0.7f);
				Application.LoadLevel("scene_menu");
			}
			else
			{
				// Browsing left: the shown car is tweened out to x 20, z 300 over 2 s, the index
				// drops by one, and the new car is snapped to x -20, z 100 before it is tweened to
				// the origin. The index must change between the two Find calls so that they name
				// different cars.
				if (myLevelName == "FlecheGauche" && LEVEL_CurrentCar > 0)
				{
					thisGameObject = GameObject.Find("FlecheGauche");
					iTween.MoveFrom(thisGameObject, new Boo.Lang.Hash {{ "x", -30 }, { "time", 0.5f }, { "easeType", "EaseInBack" }});
					garage_car = GameObject.Find("Voiture" + LEVEL_CurrentCar);
					// MoveTo only starts a tween; the index below is changed straight away,
					// without waiting for the animation to end.
					iTween.MoveTo(garage_car, new Boo.Lang.Hash {{ "x", 20 }, { "z", 300 }, { "time", 2 }});
					LEVEL_CurrentCar--;
					garage_car = GameObject.Find("Voiture" + LEVEL_CurrentCar);
					Vector3 carPosition = garage_car.transform.position;
					carPosition.z = 100;
					garage_car.transform.position = carPosition;
					carPosition = garage_car.transform.position;
					carPosition.x = -20;
					garage_car.transform.position = carPosition;
					iTween.MoveTo(garage_car, new Boo.Lang.Hash {{ "x", 0 }, { "z", 0 }, { "time", 2 }});
					effectSound.PlayOneShot(effetsSon[1]);
				}
				// Browsing right mirrors the left case: the old car leaves toward x -20 and the
				// new one enters from x 20. The guard stops the index at 8.
				if (myLevelName == "FlecheDroite" && LEVEL_CurrentCar < 8)
				{
					thisGameObject = GameObject.Find("FlecheDroite");
					iTween.MoveFrom(thisGameObject, new Boo.Lang.Hash {{ "x", 30 }, { "time", 0.5f }, { "easeType", "EaseInBack" }});
					garage_car = GameObject.Find("Voiture" + LEVEL_CurrentCar);
					iTween.MoveTo(garage_car, new Boo.Lang.Hash {{ "x", -20 }, { "z", 300 }, { "time", 2 }});
					LEVEL_CurrentCar++;
					garage_car = GameObject.Find("Voiture" + LEVEL_CurrentCar);
					Vector3 carPosition = garage_car.transform.position;
					carPosition.z = 100;
					garage_car.transform.position = carPosition;
					carPosition = garage_car.transform.position;
					carPosition.x = 20;
					garage_car.transform.position = carPosition;
					iTween.MoveTo(garage_car, new Boo.Lang.Hash {{ "x", 0 }, { "z", 0 }, { "time", 2 }});
					effectSound.PlayOneShot(effetsSon[1]);
				}
				// Buys one shield level. The other three upgrade branches below use the same rules
				// with their own keys.
				if (myLevelName == "FondShield")
				{
					thisGameObject = GameObject.Find("BonusShield");
					iTween.PunchScale(thisGameObject, new Boo.Lang.Hash {{ "x", 0.85f }, { "y", 0.85f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
					// Gold and level are reloaded here instead of trusting the fields, so the
					// check uses the saved values.
					PPREF_GlobalGold = PlayerPrefs.GetInt("PPREF_GlobalGold");
					PPREF_ShieldBonus = PlayerPrefs.GetInt("PPREF_ShieldBonus");
					int shieldCost = getPrice(PPREF_ShieldBonus);
					// Requires a priced level, a balance strictly above the cost, and, in demo
					// mode, a current level of 0 or 1. For example, level 2 with 1000 gold costs
					// 999 and passes, leaving level 3 and 1 gold; with exactly 999 gold it is
					// refused.
					if (shieldCost > 0 && PPREF_GlobalGold > shieldCost && (PPREF_Demo == 0 || PPREF_ShieldBonus < 2))
					{
						PPREF_ShieldBonus++;
						PlayerPrefs.SetInt("PPREF_ShieldBonus", PPREF_ShieldBonus);
						// The level and the gold are both written to PlayerPrefs in the same
						// branch, so a purchase never saves one without the other.
						PPREF_GlobalGold -= shieldCost;
						PlayerPrefs.SetInt("PPREF_GlobalGold", PPREF_GlobalGold);
						effectSound.PlayOneShot(effetsSon[2]);
					}
					else
					{
						effectSound.PlayOneShot(effetsSon[3]);
					}
				}
				// Speed upgrade purchase: the same checks and writes as the shield branch, using
				// the speed key and the BonusVitesse object.
				if (myLevelName == "FondVitesse")
				{
					thisGameObject = GameObject.Find("BonusVitesse");
					iTween.PunchScale(thisGameObject, new Boo.Lang.Hash {{ "x", 0.85f }, { "y", 0.85f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
					PPREF_GlobalGold = PlayerPrefs.GetInt("PPREF_GlobalGold");
					PPREF_SpeedBonus = PlayerPrefs.GetInt("PPREF_SpeedBonus");
					int speedCost = getPrice(PPREF_SpeedBonus);
					if (speedCost > 0 && PPREF_GlobalGold > speedCost && (PPREF_Demo == 0 || PPREF_SpeedBonus < 2))
					{
						PPREF_SpeedBonus++;
						PlayerPrefs.SetInt("PPREF_SpeedBonus", PPREF_SpeedBonus);
						PPREF_GlobalGold -= speedCost;
						PlayerPrefs.SetInt("PPREF_GlobalGold", PPREF_GlobalGold);
						effectSound.PlayOneShot(effetsSon[2]);
					}
					else
					{
						effectSound.PlayOneShot(effetsSon[3]);
					}
				}
				// Handling upgrade purchase, using the handle key; the animated object is
				// BonusDirection.
				if (myLevelName == "FondHandle")
				{
					thisGameObject = GameObject.Find("BonusDirection");
					iTween.PunchScale(thisGameObject, new Boo.Lang.Hash {{ "x", 0.85f }, { "y", 0.85f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
					PPREF_GlobalGold = PlayerPrefs.GetInt("PPREF_GlobalGold");
					PPREF_HandleBonus = PlayerPrefs.GetInt("PPREF_HandleBonus");
					int handleCost = getPrice(PPREF_HandleBonus);
					if (handleCost > 0 && PPREF_GlobalGold > handleCost && (PPREF_Demo == 0 || PPREF_HandleBonus < 2))
					{
						PPREF_HandleBonus++;
						PlayerPrefs.SetInt("PPREF_HandleBonus", PPREF_HandleBonus);
						PPREF_GlobalGold -= handleCost;
						PlayerPrefs.SetInt("PPREF_GlobalGold", PPREF_GlobalGold);
						effectSound.PlayOneShot(effetsSon[2]);
					}
					else
					{
						effectSound.PlayOneShot(effetsSon[3]);
					}
				}
				// Credits upgrade purchase, using the gold bonus key; the animated object is
				// BonusCredits.
				if (myLevelName == "FondGold")
				{
					thisGameObject = GameObject.Find("BonusCredits");
					iTween.PunchScale(thisGameObject, new Boo.Lang.Hash {{ "x", 0.85f }, { "y", 0.85f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
					PPREF_GlobalGold = PlayerPrefs.GetInt("PPREF_GlobalGold");
					PPREF_GoldBonus = PlayerPrefs.GetInt("PPREF_GoldBonus");
					int goldCost = getPrice(PPREF_GoldBonus);
					if (goldCost > 0 && PPREF_GlobalGold > goldCost && (PPREF_Demo == 0 || PPREF_GoldBonus < 2))
					{
						PPREF_GoldBonus++;
						PlayerPrefs.SetInt("PPREF_GoldBonus", PPREF_GoldBonus);
						PPREF_GlobalGold -= goldCost;
						PlayerPrefs.SetInt("PPREF_GlobalGold", PPREF_GlobalGold);
						effectSound.PlayOneShot(effetsSon[2]);
					}
					else
					{
						effectSound.PlayOneShot(effetsSon[3]);
					}
				}
				// Car slots 0 to 7 share one pattern. If the car is not owned, it is bought when
				// the price check passes, and buying also makes it the active car. If it is owned,
				// tapping only makes it the active car.
				if (myLevelName == "FondVoiture0")
				{
					PPREF_OWNEDCAR0 = PlayerPrefs.GetInt("PPREF_OWNEDCAR0");
					if (PPREF_OWNEDCAR0 == 0)
					{
						PPREF_GlobalGold = PlayerPrefs.GetInt("PPREF_GlobalGold");
						// For car 0 the check needs at least 1 gold, but the amount deducted is 0.
						// So a player with 0 gold is refused, and any positive balance is left
						// unchanged.
						if (PPREF_GlobalGold > 0)
						{
							garage_car = GameObject.Find("mycar_0");
							iTween.PunchScale(garage_car, new Boo.Lang.Hash {{ "x", 0.5f }, { "y", 0.5f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
							PPREF_GlobalGold -= 0;
							PPREF_OWNEDCAR0 = 1;
							PPREF_CarPlayer = 0;
							PlayerPrefs.SetInt("PPREF_GlobalGold", PPREF_GlobalGold);
							PlayerPrefs.SetInt("PPREF_OWNEDCAR0", PPREF_OWNEDCAR0);
							PlayerPrefs.SetInt("PPREF_CarPlayer", (int)PPREF_CarPlayer);
							// The old player car is destroyed before UpdateCarsToBuy spawns the
							// new one, so that only one "PLAYERCAR" is created per selection.
							// LEVEL_CurrentCar is set so the carousel centres the bought car.
							garage_car = GameObject.Find("PLAYERCAR");
							Destroy(garage_car);
							LEVEL_CurrentCar = 0;
							UpdateCarsToBuy();
							effectSound.PlayOneShot(effetsSon[2]);
						}
						else
						{
							effectSound.PlayOneShot(effetsSon[3]);
						}
					}
					else
					{
						// Selecting an owned car saves it as active and rebuilds the display, but
						// it does not move LEVEL_CurrentCar, so the carousel stays where it is.
						garage_car = GameObject.Find("mycar_0");
						iTween.PunchScale(garage_car, new Boo.Lang.Hash {{ "x", 0.5f }, { "y", 0.5f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
						garage_car = GameObject.Find("PLAYERCAR");
						Destroy(garage_car);
						PPREF_CarPlayer = 0;
						PlayerPrefs.SetInt("PPREF_CarPlayer", (int)PPREF_CarPlayer);
						UpdateCarsToBuy();
						effectSound.PlayOneShot(effetsSon[0]);
					}
				}
				// Car 1 costs 750. The check "gold > 749" is the same as "gold >= 750", so exactly
				// 750 gold is enough and leaves 0. Car 1 is not blocked in demo mode.
				if (myLevelName == "FondVoiture1")
				{
					PPREF_OWNEDCAR1 = PlayerPrefs.GetInt("PPREF_OWNEDCAR1");
					if (PPREF_OWNEDCAR1 == 0)
					{
						PPREF_GlobalGold = PlayerPrefs.GetInt("PPREF_GlobalGold");
						if (PPREF_GlobalGold > 749)
						{
							garage_car = GameObject.Find("mycar_1");
							iTween.PunchScale(garage_car, new Boo.Lang.Hash {{ "x", 0.5f }, { "y", 0.5f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
							PPREF_GlobalGold -= 750;
							PPREF_OWNEDCAR1 = 1;
							PPREF_CarPlayer = 1;
							PlayerPrefs.SetInt("PPREF_GlobalGold", PPREF_GlobalGold);
							PlayerPrefs.SetInt("PPREF_OWNEDCAR1", PPREF_OWNEDCAR1);
							PlayerPrefs.SetInt("PPREF_CarPlayer", (int)PPREF_CarPlayer);
							garage_car = GameObject.Find("PLAYERCAR");
							Destroy(garage_car);
							LEVEL_CurrentCar = 1;
							UpdateCarsToBuy();
							effectSound.PlayOneShot(effetsSon[2]);
						}
						else
						{
							effectSound.PlayOneShot(effetsSon[3]);
						}
					}
					else
					{
						garage_car = GameObject.Find("mycar_1");
						iTween.PunchScale(garage_car, new Boo.Lang.Hash {{ "x", 0.5f }, { "y", 0.5f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
						garage_car = GameObject.Find("PLAYERCAR");
						Destroy(garage_car);
						PPREF_CarPlayer = 1;
						PlayerPrefs.SetInt("PPREF_CarPlayer", (int)PPREF_CarPlayer);
						UpdateCarsToBuy();
						effectSound.PlayOneShot(effetsSon[0]);
					}
				}
				// Cars 2 to 7 add the demo check, so in demo mode they can be selected if already
				// owned, but never bought.
				if (myLevelName == "FondVoiture2")
				{
					PPREF_OWNEDCAR2 = PlayerPrefs.GetInt("PPREF_OWNEDCAR2");
					if (PPREF_OWNEDCAR2 == 0)
					{
						PPREF_GlobalGold = PlayerPrefs.GetInt("PPREF_GlobalGold");
						// The threshold is one below the price: 1500 gold passes and leaves 0.
						if (PPREF_GlobalGold > 1499 && PPREF_Demo == 0)
						{
							garage_car = GameObject.Find("mycar_2");
							iTween.PunchScale(garage_car, new Boo.Lang.Hash {{ "x", 0.5f }, { "y", 0.5f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
							PPREF_GlobalGold -= 1500;
							PPREF_OWNEDCAR2 = 1;
							PPREF_CarPlayer = 2;
							PlayerPrefs.SetInt("PPREF_GlobalGold", PPREF_GlobalGold);
							PlayerPrefs.SetInt("PPREF_OWNEDCAR2", PPREF_OWNEDCAR2);
							PlayerPrefs.SetInt("PPREF_CarPlayer", (int)PPREF_CarPlayer);
							garage_car = GameObject.Find("PLAYERCAR");
							Destroy(garage_car);
							LEVEL_CurrentCar = 2;
							UpdateCarsToBuy();
							effectSound.PlayOneShot(effetsSon[2]);
						}
						else
						{
							effectSound.PlayOneShot(effetsSon[3]);
						}
					}
					else
					{
						garage_car = GameObject.Find("mycar_2");
						iTween.PunchScale(garage_car, new Boo.Lang.Hash {{ "x", 0.5f }, { "y", 0.5f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
						garage_car = GameObject.Find("PLAYERCAR");
						Destroy(garage_car);
						PPREF_CarPlayer = 2;
						PlayerPrefs.SetInt("PPREF_CarPlayer", (int)PPREF_CarPlayer);
						UpdateCarsToBuy();
						effectSound.PlayOneShot(effetsSon[0]);
					}
				}
				// Car 3 costs 2000, checked as gold > 1999.
				if (myLevelName == "FondVoiture3")
				{
					PPREF_OWNEDCAR3 = PlayerPrefs.GetInt("PPREF_OWNEDCAR3");
					if (PPREF_OWNEDCAR3 == 0)
					{
						PPREF_GlobalGold = PlayerPrefs.GetInt("PPREF_GlobalGold");
						if (PPREF_GlobalGold > 1999 && PPREF_Demo == 0)
						{
							garage_car = GameObject.Find("mycar_3");
							iTween.PunchScale(garage_car, new Boo.Lang.Hash {{ "x", 0.5f }, { "y", 0.5f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
							PPREF_GlobalGold -= 2000;
							PPREF_OWNEDCAR3 = 1;
							PPREF_CarPlayer = 3;
							PlayerPrefs.SetInt("PPREF_GlobalGold", PPREF_GlobalGold);
							PlayerPrefs.SetInt("PPREF_OWNEDCAR3", PPREF_OWNEDCAR3);
							PlayerPrefs.SetInt("PPREF_CarPlayer", (int)PPREF_CarPlayer);
							garage_car = GameObject.Find("PLAYERCAR");
							Destroy(garage_car);
							LEVEL_CurrentCar = 3;
							UpdateCarsToBuy();
							effectSound.PlayOneShot(effetsSon[2]);
						}
						else
						{
							effectSound.PlayOneShot(effetsSon[3]);
						}
					}
					else
					{
						garage_car = GameObject.Find("mycar_3");
						iTween.PunchScale(garage_car, new Boo.Lang.Hash {{ "x", 0.5f }, { "y", 0.5f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
						garage_car = GameObject.Find("PLAYERCAR");
						Destroy(garage_car);
						PPREF_CarPlayer = 3;
						PlayerPrefs.SetInt("PPREF_CarPlayer", (int)PPREF_CarPlayer);
						UpdateCarsToBuy();
						effectSound.PlayOneShot(effetsSon[0]);
					}
				}
				// Car 4 costs 3000, checked as gold > 2999.
				if (myLevelName == "FondVoiture4")
				{
					PPREF_OWNEDCAR4 = PlayerPrefs.GetInt("PPREF_OWNEDCAR4");
					if (PPREF_OWNEDCAR4 == 0)
					{
						PPREF_GlobalGold = PlayerPrefs.GetInt("PPREF_GlobalGold");
						if (PPREF_GlobalGold > 2999 && PPREF_Demo == 0)
						{
							garage_car = GameObject.Find("mycar_4");
							iTween.PunchScale(garage_car, new Boo.Lang.Hash {{ "x", 0.5f }, { "y", 0.5f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
							PPREF_GlobalGold -= 3000;
							PPREF_OWNEDCAR4 = 1;
							PPREF_CarPlayer = 4;
							PlayerPrefs.SetInt("PPREF_GlobalGold", PPREF_GlobalGold);
							PlayerPrefs.SetInt("PPREF_OWNEDCAR4", PPREF_OWNEDCAR4);
							PlayerPrefs.SetInt("PPREF_CarPlayer", (int)PPREF_CarPlayer);
							garage_car = GameObject.Find("PLAYERCAR");
							Destroy(garage_car);
							LEVEL_CurrentCar = 4;
							UpdateCarsToBuy();
							effectSound.PlayOneShot(effetsSon[2]);
						}
						else
						{
							effectSound.PlayOneShot(effetsSon[3]);
						}
					}
					else
					{
						garage_car = GameObject.Find("mycar_4");
						iTween.PunchScale(garage_car, new Boo.Lang.Hash {{ "x", 0.5f }, { "y", 0.5f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
						garage_car = GameObject.Find("PLAYERCAR");
						Destroy(garage_car);
						PPREF_CarPlayer = 4;
						PlayerPrefs.SetInt("PPREF_CarPlayer", (int)PPREF_CarPlayer);
						UpdateCarsToBuy();
						effectSound.PlayOneShot(effetsSon[0]);
					}
				}
				// Car 5 costs 4000, checked as gold > 3999.
				if (myLevelName == "FondVoiture5")
				{
					PPREF_OWNEDCAR5 = PlayerPrefs.GetInt("PPREF_OWNEDCAR5");
					if (PPREF_OWNEDCAR5 == 0)
					{
						PPREF_GlobalGold = PlayerPrefs.GetInt("PPREF_GlobalGold");
						if (PPREF_GlobalGold > 3999 && PPREF_Demo == 0)
						{
							garage_car = GameObject.Find("mycar_5");
							iTween.PunchScale(garage_car, new Boo.Lang.Hash {{ "x", 0.5f }, { "y", 0.5f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
							PPREF_GlobalGold -= 4000;
							PPREF_OWNEDCAR5 = 1;
							PPREF_CarPlayer = 5;
							PlayerPrefs.SetInt("PPREF_GlobalGold", PPREF_GlobalGold);
							PlayerPrefs.SetInt("PPREF_OWNEDCAR5", PPREF_OWNEDCAR5);
							PlayerPrefs.SetInt("PPREF_CarPlayer", (int)PPREF_CarPlayer);
							garage_car = GameObject.Find("PLAYERCAR");
							Destroy(garage_car);
							LEVEL_CurrentCar = 5;
							UpdateCarsToBuy();
							effectSound.PlayOneShot(effetsSon[2]);
						}
						else
						{
							effectSound.PlayOneShot(effetsSon[3]);
						}
					}
					else
					{
						garage_car = GameObject.Find("mycar_5");
						iTween.PunchScale(garage_car, new Boo.Lang.Hash {{ "x", 0.5f }, { "y", 0.5f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
						garage_car = GameObject.Find("PLAYERCAR");
						Destroy(garage_car);
						PPREF_CarPlayer = 5;
						PlayerPrefs.SetInt("PPREF_CarPlayer", (int)PPREF_CarPlayer);
						UpdateCarsToBuy();
						effectSound.PlayOneShot(effetsSon[0]);
					}
				}
				// Car 6 costs 5000, checked as gold > 4999.
				if (myLevelName == "FondVoiture6")
				{
					PPREF_OWNEDCAR6 = PlayerPrefs.GetInt("PPREF_OWNEDCAR6");
					if (PPREF_OWNEDCAR6 == 0)
					{
						PPREF_GlobalGold = PlayerPrefs.GetInt("PPREF_GlobalGold");
						if (PPREF_GlobalGold > 4999 && PPREF_Demo == 0)
						{
							garage_car = GameObject.Find("mycar_6");
							iTween.PunchScale(garage_car, new Boo.Lang.Hash {{ "x", 0.5f }, { "y", 0.5f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
							PPREF_GlobalGold -= 5000;
							PPREF_OWNEDCAR6 = 1;
							PPREF_CarPlayer = 6;
							PlayerPrefs.SetInt("PPREF_GlobalGold", PPREF_GlobalGold);
							PlayerPrefs.SetInt("PPREF_OWNEDCAR6", PPREF_OWNEDCAR6);
							PlayerPrefs.SetInt("PPREF_CarPlayer", (int)PPREF_CarPlayer);
							garage_car = GameObject.Find("PLAYERCAR");
							Destroy(garage_car);
							LEVEL_CurrentCar = 6;
							UpdateCarsToBuy();
							effectSound.PlayOneShot(effetsSon[2]);
						}
						else
						{
							effectSound.PlayOneShot(effetsSon[3]);
						}
					}
					else
					{
						garage_car = GameObject.Find("mycar_6");
						iTween.PunchScale(garage_car, new Boo.Lang.Hash {{ "x", 0.5f }, { "y", 0.5f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
						garage_car = GameObject.Find("PLAYERCAR");
						Destroy(garage_car);
						PPREF_CarPlayer = 6;
						PlayerPrefs.SetInt("PPREF_CarPlayer", (int)PPREF_CarPlayer);
						UpdateCarsToBuy();
						effectSound.PlayOneShot(effetsSon[0]);
					}
				}
				// Car 7 costs 7000, checked as gold > 6999.
				if (myLevelName == "FondVoiture7")
				{
					PPREF_OWNEDCAR7 = PlayerPrefs.GetInt("PPREF_OWNEDCAR7");
					if (PPREF_OWNEDCAR7 == 0)
					{
						PPREF_GlobalGold = PlayerPrefs.GetInt("PPREF_GlobalGold");
						if (PPREF_GlobalGold > 6999 && PPREF_Demo == 0)
						{
							garage_car = GameObject.Find("mycar_7");
							iTween.PunchScale(garage_car, new Boo.Lang.Hash {{ "x", 0.5f }, { "y", 0.5f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
							PPREF_GlobalGold -= 7000;
							PPREF_OWNEDCAR7 = 1;
							PPREF_CarPlayer = 7;
							PlayerPrefs.SetInt("PPREF_GlobalGold", PPREF_GlobalGold);
							PlayerPrefs.SetInt("PPREF_OWNEDCAR7", PPREF_OWNEDCAR7);
							PlayerPrefs.SetInt("PPREF_CarPlayer", (int)PPREF_CarPlayer);
							garage_car = GameObject.Find("PLAYERCAR");
							Destroy(garage_car);
							LEVEL_CurrentCar = 7;
							UpdateCarsToBuy();
							effectSound.PlayOneShot(effetsSon[2]);
						}
						else
						{
							effectSound.PlayOneShot(effetsSon[3]);
						}
					}
					else
					{
						garage_car = GameObject.Find("mycar_7");
						iTween.PunchScale(garage_car, new Boo.Lang.Hash {{ "x", 0.5f }, { "y", 0.5f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
						garage_car = GameObject.Find("PLAYERCAR");
						Destroy(garage_car);
						PPREF_CarPlayer = 7;
						PlayerPrefs.SetInt("PPREF_CarPlayer", (int)PPREF_CarPlayer);
						UpdateCarsToBuy();
						effectSound.PlayOneShot(effetsSon[0]);
					}
				}
				// Car 8 has no purchase path here: when it is not owned the tap only plays a
				// sound, and when it is owned it is selected like any other owned car.
				if (myLevelName == "FondVoiture8")
				{
					PPREF_OWNEDCAR8 = PlayerPrefs.GetInt("PPREF_OWNEDCAR8");
					if (PPREF_OWNEDCAR8 == 0)
					{
						effectSound.PlayOneShot(effetsSon[4]);
					}
					else
					{
						garage_car = GameObject.Find("mycar_8");
						iTween.PunchScale(garage_car, new Boo.Lang.Hash {{ "x", 0.5f }, { "y", 0.5f }, { "time", 0.5f }, { "easeType", "easeInBack" }});
						garage_car = GameObject.Find("PLAYERCAR");
						Destroy(garage_car);
						PPREF_CarPlayer = 8;
						PlayerPrefs.SetInt("PPREF_CarPlayer", (int)PPREF_CarPlayer);
						UpdateCarsToBuy();
						effectSound.PlayOneShot(effetsSon[0]);
					}
				}
			}
		}
	}
}
