/*
 * Runs one session of a lane-based driving game as a Unity component. Start reads saved
 * PlayerPrefs, applies per-car tuning, creates spare bridge chunks and lays four road chunks.
 * Update then calls runGame on every frame while PPREF_pause is 0. runGame scrolls the road chunks
 * toward negative Z and, once the intro is over (more than four chunks created), steps the player,
 * shield, nitro, traffic, coins, chased car, score and bonuses, each behind its own DEBUG_ flag.
 * Touch, keyboard and tilt input all steer through LEVEL_direction. goGameOver and win end the run
 * by pausing, saving totals and loading another scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class roadrunner : MonoBehaviour
{


	/// <summary>
	/// Passed as spacing for the three later chunks in Start, but instantiateNewRoad places a chunk
	/// 110 beyond GO_LastCreatedChunk whenever that is set, so this value matters only while that
	/// reference is empty.
	/// </summary>
	public float SETTINGS_distanceCreateZ;
	/// <summary>
	/// Set per car in Start. runNitro overwrites it with the speed held just before the boost, and
	/// refreshNitro restores PPREF_CarSpeed from it when the gauge runs out.
	/// </summary>
	public float SETTINGS_baseVitesse;
	/// <summary>
	/// Used twice: as the speed multiplier when nitro fires, and (times 1.5) as the gauge refill
	/// per second. For example, 2 refills 3 points a second, so an empty gauge takes about 33 s to
	/// pass 99.
	/// </summary>
	public float SETTINGS_NitroVitesse;
	/// <summary>
	/// Copied into PPREF_Handle, which is the magnitude every steering source passes to
	/// leftDirection and rightDirection.
	/// </summary>
	public float SETTINGS_HandleSpeed;

	public float SETTINGS_LeftLimit;
	public float SETTINGS_RightLimit;
	/// <summary>
	/// Spawn cap: instantiateTraffic adds no vehicle while LEVEL_CurrentTraffic is at or above this
	/// value.
	/// </summary>
	public float SETTINGS_MaxTraffic;
	/// <summary>
	/// Shield count the run starts with; Start copies it into PPREF_CarShield.
	/// </summary>
	public int SETTING_StartShield;

	/// <summary>
	/// Upper bound on PPREF_CarSpeed, enforced every frame in refreshPlayer and again after each
	/// kilometre step.
	/// </summary>
	public float SETTINGS_maxSpeed;
	/// <summary>
	/// Set to 1 by the "8invulBonus" tap. While it is 1, speed is floored at 2, the idle nitro
	/// gauge at 70 and the shield count is held at 3.
	/// </summary>
	public int SETTINGS_Debug;
	/// <summary>
	/// Each of these three flags starts at 0 and is set to 1 by the matching show coroutine, so
	/// each record message appears at most once per run.
	/// </summary>
	public int SETTINGS_HighscoreBreak;
	public int SETTINGS_MaxDistanceBreak;
	public int SETTINGS_MaxSpeedBreak;

	/// <summary>
	/// Each flag is 0 when its subsystem runs. runGame skips the subsystem while the flag is 1, and
	/// the debug buttons in On_SimpleTap flip it.
	/// </summary>
	public int DEBUG_checkPlayer1;
	public int DEBUG_checkNitro2;
	public int DEBUG_checkShield3;
	public int DEBUG_checkTraffic4;
	public int DEBUG_checkPieces5;
	public int DEBUG_checkVoleur6;
	public int DEBUG_checkBonus7;
	public int DEBUG_checkPoints8;
	/// <summary>
	/// Index 0 marks a debug button whose feature is active (subsystem running, or debug mode on);
	/// index 1 marks it inactive.
	/// </summary>
	public Texture[] DEBUG_debugTexture;

	public GameObject PREFAB_RoadEnCours;
	public GameObject GO_RoadContainer;
	public GameObject GO_PiecesContainer;
	public GameObject GO_TrafficContainer;
	public GameObject GO_PlayerCar;
	public GameObject GO_ObjectVoiture;
	public GameObject GO_VoleursCar;
	public GameObject GO_VoleursSecurite;
	public GameObject GO_OmbreJoueur;
	public Camera GO_CameraCam;
	public GameObject GO_CameraMain;
	public GameObject GO_HUD_BoutonNitro;
	public GameObject GO_Flammes;
	public GameObject GO_HUD;
	public GameObject GO_FunctionElement;
	public GameObject GO_points;
	/// <summary>
	/// Holds the chunk most recently placed by instantiateNewRoad.
	/// </summary>
	public Transform GO_MaxRoad;
	public GameObject GO_PlayerCar_Body;



	public GameObject Go_Pool;
	/// <summary>
	/// Parent of the idle bridge chunks. CreateInstances fills it, refreshRoads returns used
	/// bridges to it, and instantiateNewRoad finds them again by name.
	/// </summary>
	public GameObject GO_PontPool;
	/// <summary>
	/// Indices as used here: 0, 5 and 6 are coins by distance, 1 to 4 the shield, speed, handling
	/// and gold pickups, 7 the bonus coin and 8 the stacked piece.
	/// </summary>
	public GameObject[] GO_Bonus;
	/// <summary>
	/// Regular spawns pick any index. The rare special spawn in instantiateTraffic uses index 6, so
	/// the array needs at least seven entries.
	/// </summary>
	public GameObject[] GO_Traffic;

	/// <summary>
	/// instantiateNewRoad indexes the urban and sky sets with 0..7 and the houses set with 0..6, so
	/// these arrays need at least 8, 7 and 8 entries.
	/// </summary>
	public GameObject[] GO_RoadUrban;
	public GameObject[] GO_RoadHouses;
	public GameObject[] GO_RoadSkyCrap;
	/// <summary>
	/// CreateInstances makes five copies of each entry, named "Pont" plus the index. refreshRoads
	/// and instantiateNewRoad handle only the names Pont0 to Pont4.
	/// </summary>
	public GameObject[] GO_RoadPont;
	/// <summary>
	/// Five renderers lit as the nitro gauge passes 19, 39, 59, 79 and 99.
	/// </summary>
	public Renderer[] GO_NitroIndicators;
	/// <summary>
	/// Three renderers; entry k is lit while the shield count is at least k+1.
	/// </summary>
	public Renderer[] GO_ShieldIndicators;
	/// <summary>
	/// Indexed by PPREF_CarPlayer to choose the model instantiated under the player car.
	/// </summary>
	public GameObject[] GO_ListeVoituresPlayer;
	/// <summary>
	/// The newest chunk; the next chunk is placed 110 units beyond its Z.
	/// </summary>
	public Transform GO_LastCreatedChunk;
	/// <summary>
	/// Used only by AugmenteEntasse: system 0 plays and effect 0 is moved when the stack pays out,
	/// each gated by quality level.
	/// </summary>
	public ParticleSystem[] PARTICLES_System;
	public GameObject[] PARTICLES_Effect;

	public Transform TRANSFORM_VoleurCar;
	public Transform TRANSFORM_PlayerCar;
	public Transform TRANSFORM_OmbreJoueur;
	public Transform TRANSFORM_SecuriteVoleur;
	public Transform TRANSFORM_PlayerBody;
	public Transform TRANSFORM_Decors;
	public Transform TRANSFORM_RouteContainer;

	public int LEVEL_Points;
	/// <summary>
	/// Signed steering input: negative steers toward lower X, positive toward higher X, and 0 means
	/// no steering. refreshPlayer moves the car by 30 times this value per second.
	/// </summary>
	public float LEVEL_direction;
	/// <summary>
	/// State of the chased car's sideways drift: 0 idle, 1 moving toward lower X, 2 moving toward
	/// higher X.
	/// </summary>
	public int LEVEL_voleursDirections;
	/// <summary>
	/// Nitro gauge. It refills toward 100 while idle, drains 20 per second while active (about 5 s
	/// from full) and enables runNitro once it is above 99.
	/// </summary>
	public float LEVEL_Nitro;
	/// <summary>
	/// Count of chunks created so far, which also acts as the run clock. Start leaves it at 4 (the
	/// intro), play begins above 4, traffic above 6, bridges become eligible above 10, and the
	/// kilometre count is derived from it.
	/// </summary>
	public int LEVEL_MaxRoads;
	/// <summary>
	/// 1 while a nitro boost is active, otherwise 0.
	/// </summary>
	public int LEVEL_NitroState;
	/// <summary>
	/// Starting Z of the chased car. runGame starts the intro tween only while the car still sits
	/// exactly here.
	/// </summary>
	public float LEVEL_PositionVoleurs;
	public float LEVEL_PositionJoueur;
	/// <summary>
	/// Whole kilometres reached, set by refreshKilometres. It feeds the score rate, traffic delay
	/// and coin type.
	/// </summary>
	public float LEVEL_Kilometres;
	public int LEVEL_MinPieces;
	public int LEVEL_MaxPieces;
	/// <summary>
	/// Countdown between coins. Values at or above 0.3 are held, not counted down;
	/// instantiatePieces uses this to park spawning during its lane-change wait.
	/// </summary>
	public float LEVEL_PiecesDelay;



	/// <summary>
	/// Counts every vehicle spawned, the rare special spawn included; the cap check uses
	/// LEVEL_CurrentTraffic instead.
	/// </summary>
	public int LEVEL_MaxTraffic;
	public int LEVEL_MinTraffic;
	public float LEVEL_TrafficDelay;
	public int LEVEL_CurrentTraffic;

	/// <summary>
	/// Remembers the most recent KeyDown string so that KeyUp can tell whether a steering key was
	/// the last one pressed.
	/// </summary>
	public string LEVEL_Lastkey;

	/// <summary>
	/// Four X positions shared by coins, pickups and traffic as spawn lanes.
	/// </summary>
	public float[] LEVEL_Positions = {2.65f, 3.85f, 6.2f, 8.9f};

	/// <summary>
	/// 0 urban, 1 houses, 2 the third road set, 3 bridges, matching the branches in
	/// instantiateNewRoad.
	/// </summary>
	public int LEVEL_CurrentEnvironnement;
	/// <summary>
	/// Chunks placed since the last environment switch; a switch roll happens only once this
	/// exceeds 5.
	/// </summary>
	public int LEVEL_EnvironnementUsed;


	/// <summary>
	/// Coins placed in the current lane run. It starts at 10 so that the first coin picks a fresh
	/// lane.
	/// </summary>
	public int LEVEL_SuitePieces;
	/// <summary>
	/// X lane of the current coin run, kept here because LEVEL_LOCALPosZ is overwritten by
	/// refreshRoads.
	/// </summary>
	public float LEVEL_LastPieces;
	/// <summary>
	/// Step counter for the hideCatchMe animation; runGame starts it only from 0.
	/// </summary>
	public int LEVEL_CatchMeStatus;
	/// <summary>
	/// Scratch value: road Z in refreshRoads, coin X in instantiatePieces.
	/// </summary>
	public float LEVEL_LOCALPosZ;
	/// <summary>
	/// Scratch random value reused by the environment, chunk and traffic choices.
	/// </summary>
	public float LEVEL_LOCALChoix;
	public Vector3 LEVEL_Inclinaison;
	/// <summary>
	/// Set to 1 by whichever of goGameOver and win runs first; both do nothing once it is 1.
	/// </summary>
	public int LEVEL_GameOverState;
	/// <summary>
	/// X offset from the car model to its body, truncated to an int. It puts the body back under
	/// the car after each blink.
	/// </summary>
	public int LEVEL_DeltaPlayerBody;
	/// <summary>
	/// Highest speed readout this run, compared with the saved PPREF_HighSpeed.
	/// </summary>
	public int LEVEL_MaxSpeed;
	/// <summary>
	/// Stack height, counted in half steps.
	/// </summary>
	public float LEVEL_Entasse;
	public int LEVEL_Burglar;
	/// <summary>
	/// Set by refreshRoads when a chunk was recycled this frame, so that runGame adds one.
	/// </summary>
	public int LEVEL_needNewRoad;

	public TextMesh TXTMESH_points;
	public TextMesh TXTMESH_kilometres;
	public TextMesh TXTMESH_vitesse;

	/// <summary>
	/// Countdown between bonus pickups. The four checks run only after it drops below zero, and any
	/// spawn resets it to 10 s.
	/// </summary>
	public float CYCLE_Bonus;

	/// <summary>
	/// Shield count. Three indicators show it, and a value below 0 ends the run.
	/// </summary>
	public int PPREF_CarShield;
	/// <summary>
	/// Starts at 100 and falls 40 per second. refreshPlayer blinks the body while it is above 10,
	/// which lasts 2.25 s.
	/// </summary>
	public float PPREF_ShieldCounter;
	/// <summary>
	/// Current speed. It drives the road scroll rate, score rate, chased-car distance and the speed
	/// readout.
	/// </summary>
	public float PPREF_CarSpeed;
	public int PPREF_Gold;
	public float PPREF_Handle;
	/// <summary>
	/// Per-mille chances used by the bonus checks; 20 means a 2% chance per roll. PPREF_GoldBonus
	/// is also the percent chance of a bonus coin.
	/// </summary>
	public int PPREF_ShieldBonus;
	public int PPREF_SpeedBonus;
	public int PPREF_HandleBonus;
	public int PPREF_GoldBonus;
	/// <summary>
	/// 1 enables keyboard steering in OnGUI and 2 enables tilt. Any nonzero value moves the
	/// on-screen arrows out of view.
	/// </summary>
	public int PPREF_Control;
	public int PPREF_CarPlayer;
	public int PPREF_pause;
	/// <summary>
	/// A stored 0 is treated as unset and replaced by quality level 5.
	/// </summary>
	public int PPREF_Qualite;
	public int PPREF_Langue;
	public float PPREF_SoundVolume;
	public float PPREF_MusicVolume;
	public int PPREF_Demo;
	public int PPREF_TotalHighScore;
	public int PPREF_TotalHighKM;
	public int PPREF_HighSpeed;



	/// <summary>
	/// Button textures in pairs: indices 1, 3 and 5 are used when PPREF_Langue is 0, otherwise 0, 2
	/// and 4.
	/// </summary>
	public Texture[] LocalTextures;
	/// <summary>
	/// LocalGameObject, LocalFloat and LocalInt are scratch values overwritten by many methods;
	/// nothing should rely on them across calls.
	/// </summary>
	public GameObject LocalGameObject;
	public float LocalFloat;
	public int LocalInt;

	public AudioSource effectSound;
	public AudioSource effectSoundFire;
	public AudioSource effectMusic;

	public AudioClip[] effetsSon;

	/// <summary>
	/// Component found by the name "car" on the player car. runNitro and AugmenteEntasse start its
	/// instantiateMessage coroutine.
	/// </summary>
	public car JS_Car;

	/// <summary>
	/// Y offset added to the height 8 at which record messages come to rest.
	/// </summary>
	public float PosMessage = 0;

	string prefix;
	string nameRoute;
	string RealName;

	int Chances;
	int nombreEnvironnements;

	/// <summary>
	/// Active road chunks in creation order, oldest first. New chunks are pushed at the end and
	/// recycled ones shifted off the front.
	/// </summary>
	UnityScript.Lang.Array TableauRoute = new UnityScript.Lang.Array();
	SpawnPool pool;

	/// <summary>
	/// Last spawned pickup of each kind. A new one of the same kind is refused while the previous
	/// one is still at Z -5 or beyond.
	/// </summary>
	GameObject BonusShieldGO;
	GameObject BonusSpeedGO;
	GameObject BonusHandleGO;
	GameObject BonusGoldGo;

	void Start()
	{
		// Keeps the screen from sleeping during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Routes EasyTouch gesture callbacks such as On_TouchDown and On_SimpleTap to this object.
		EasyTouch.SetOtherReceiverObject(gameObject);
		PPREF_Demo = PlayerPrefs.GetInt("PPREF_Demo");

		{
			JS_Car = (car)GO_PlayerCar.GetComponent("car");
		}

		// Raises both top HUD anchors by 0.8 units.
		LocalGameObject = GameObject.Find("HUDRightTop");
		LocalGameObject.transform.position = new Vector3(LocalGameObject.transform.position.x, LocalGameObject.transform.position.y + 0.8f, LocalGameObject.transform.position.z);
		LocalGameObject = GameObject.Find("HUDLeftTop");
		LocalGameObject.transform.position = new Vector3(LocalGameObject.transform.position.x, LocalGameObject.transform.position.y + 0.8f, LocalGameObject.transform.position.z);
		PosMessage = 0;

		// PlayerPrefs.GetInt returns 0 for a missing key, so 0 is treated as "never set".
		PPREF_Qualite = PlayerPrefs.GetInt("PPREF_Qualite");

		if (PPREF_Qualite == 0)
		{
			PPREF_Qualite = 5;
		}

		QualitySettings.SetQualityLevel(PPREF_Qualite);

		// Must run before any bridge chunk is requested, because instantiateNewRoad finds bridges
		// by name with GameObject.Find.
		CreateInstances();

		PPREF_Langue = PlayerPrefs.GetInt("PPREF_Langue");
		if (PPREF_Langue == 0)
		{
			LocalGameObject = GameObject.Find("BoutonQuit");
			LocalGameObject.renderer.material.mainTexture = LocalTextures[1];
			LocalGameObject = GameObject.Find("BoutonResume");
			LocalGameObject.renderer.material.mainTexture = LocalTextures[3];
			LocalGameObject = GameObject.Find("BoutonReplay");
			LocalGameObject.renderer.material.mainTexture = LocalTextures[5];
		}
		else
		{
			LocalGameObject = GameObject.Find("BoutonQuit");
			LocalGameObject.renderer.material.mainTexture = LocalTextures[0];
			LocalGameObject = GameObject.Find("BoutonResume");
			LocalGameObject.renderer.material.mainTexture = LocalTextures[2];
			LocalGameObject = GameObject.Find("BoutonReplay");
			LocalGameObject.renderer.material.mainTexture = LocalTextures[4];
		}

		PPREF_SoundVolume = PlayerPrefs.GetFloat("PPREF_SoundVolume");
		PPREF_MusicVolume = PlayerPrefs.GetFloat("PPREF_MusicVolume");
		// Sound uses the saved volume, the fire loop starts muted, and music plays at two thirds
		// of its saved volume.
		effectSound.volume = PPREF_SoundVolume;
		effectSoundFire.volume = 0;
		effectMusic.volume = PPREF_MusicVolume / 1.5f;
		effectMusic.audio.Play();

		// A value above 5 forces instantiatePieces to choose a lane on its first coin.
		LEVEL_SuitePieces = 10;
		LEVEL_CurrentEnvironnement = 0;
		PPREF_Control = PlayerPrefs.GetInt("PPREF_Control");
		// Moves both arrow buttons far to the sides; touches on them can still steer through
		// On_TouchDown if they are hit.
		if (PPREF_Control != 0)
		{

			GameObject arrowLeft = GameObject.Find("HUD_ArrowLeft");
			Vector3 arrowLeftPosition = arrowLeft.transform.position;
			arrowLeftPosition.x = -100;
			arrowLeft.transform.position = arrowLeftPosition;
			GameObject arrowRight = GameObject.Find("HUD_ArrowRight");
			Vector3 arrowRightPosition = arrowRight.transform.position;
			arrowRightPosition.x = 100;
			arrowRight.transform.position = arrowRightPosition;

		}
		TXTMESH_points = ((TextMesh)GO_points.GetComponent(typeof(TextMesh)));
		LocalGameObject = GameObject.Find("TXT_Kilometres");
		TXTMESH_kilometres = ((TextMesh)LocalGameObject.GetComponent(typeof(TextMesh)));
		LocalGameObject = GameObject.Find("TXT_Speed");
		TXTMESH_vitesse = ((TextMesh)LocalGameObject.GetComponent(typeof(TextMesh)));

		// Variables carry over scenes
		PPREF_TotalHighScore = PlayerPrefs.GetInt("PPREF_TotalHighScore");
		PPREF_TotalHighKM = PlayerPrefs.GetInt("PPREF_TotalHighKM");
		PPREF_HighSpeed = PlayerPrefs.GetInt("PPREF_HighSpeed");
		PPREF_CarPlayer = PlayerPrefs.GetInt("PPREF_CarPlayer");


		TRANSFORM_PlayerCar = GO_PlayerCar.transform;
		TRANSFORM_VoleurCar = GO_VoleursCar.transform;
		TRANSFORM_OmbreJoueur = GO_OmbreJoueur.transform;
		// Renaming the existing "body" first keeps the GameObject.Find("body") after the car is
		// instantiated from returning this same object.
		LocalGameObject = GameObject.Find("body");
		LocalGameObject.name = "BodyVoleurs";


		// The chosen model is created at a fixed position, turned 270 degrees about X and parented
		// to the player car.
		GO_ObjectVoiture = (GameObject)Instantiate(GO_ListeVoituresPlayer[PPREF_CarPlayer], new Vector3(5, -0.84f, -14), Quaternion.Euler(270, 0, 0));
		GO_ObjectVoiture.transform.parent = TRANSFORM_PlayerCar;
		GO_ObjectVoiture.name = "voitureJoueur";

		GO_PlayerCar_Body = GameObject.Find("body");
		TRANSFORM_PlayerBody = GO_PlayerCar_Body.transform;

		// The cast truncates toward zero, so a difference of 0.6 gives 0 and -1.4 gives -1.
		LEVEL_DeltaPlayerBody = (int)(GO_ObjectVoiture.transform.position.x - TRANSFORM_PlayerBody.transform.position.x);


		// Per-car tuning for indices 0 to 8. Any other index keeps the values set in the
		// inspector.
		if (PPREF_CarPlayer == 0)
		{
			SETTINGS_baseVitesse = 2;
			SETTINGS_maxSpeed = 10;
			SETTINGS_NitroVitesse = 2;
			SETTING_StartShield = 1;
			SETTINGS_HandleSpeed = 0.15f;
			SETTINGS_MaxTraffic = 8;
		}

		if (PPREF_CarPlayer == 1)
		{
			SETTINGS_baseVitesse = 2.5f;
			SETTINGS_maxSpeed = 12;
			SETTINGS_NitroVitesse = 2.5f;
			SETTING_StartShield = 2;
			SETTINGS_HandleSpeed = 0.15f;
			SETTINGS_MaxTraffic = 10;
		}
		if (PPREF_CarPlayer == 2)
		{
			SETTINGS_baseVitesse = 3;
			SETTINGS_maxSpeed = 14;
			SETTINGS_NitroVitesse = 1.75f;
			SETTING_StartShield = 2;
			SETTINGS_HandleSpeed = 0.15f;
			SETTINGS_MaxTraffic = 10;
		}

		if (PPREF_CarPlayer == 3)
		{
			SETTINGS_baseVitesse = 2.5f;
			SETTINGS_maxSpeed = 12;
			SETTINGS_NitroVitesse = 2.25f;
			SETTING_StartShield = 3;
			SETTINGS_HandleSpeed = 0.16f;
			SETTINGS_MaxTraffic = 12;
		}
		if (PPREF_CarPlayer == 4)
		{
			SETTINGS_baseVitesse = 3.5f;
			SETTINGS_maxSpeed = 15;
			SETTINGS_NitroVitesse = 2.25f;
			SETTING_StartShield = 2;
			SETTINGS_HandleSpeed = 0.17f;
			SETTINGS_MaxTraffic = 16;
		}
		if (PPREF_CarPlayer == 5)
		{
			SETTINGS_baseVitesse = 3;
			SETTINGS_maxSpeed = 12;
			SETTINGS_NitroVitesse = 2.5f;
			SETTING_StartShield = 3;
			SETTINGS_HandleSpeed = 0.18f;
			SETTINGS_MaxTraffic = 14;
		}
		if (PPREF_CarPlayer == 6)
		{
			SETTINGS_baseVitesse = 3.5f;
			SETTINGS_maxSpeed = 15;
			SETTINGS_NitroVitesse = 2.75f;
			SETTING_StartShield = 3;
			SETTINGS_HandleSpeed = 0.18f;
			SETTINGS_MaxTraffic = 15;
		}
		if (PPREF_CarPlayer == 7)
		{
			SETTINGS_baseVitesse = 4;
			SETTINGS_maxSpeed = 18;
			SETTINGS_NitroVitesse = 3.5f;
			SETTING_StartShield = 3;
			SETTINGS_HandleSpeed = 0.19f;
			SETTINGS_MaxTraffic = 15;
		}
		if (PPREF_CarPlayer == 8)
		{
			SETTINGS_baseVitesse = 5;
			SETTINGS_maxSpeed = 25;
			SETTINGS_NitroVitesse = 4;
			SETTING_StartShield = 3;
			SETTINGS_HandleSpeed = 0.2f;
			SETTINGS_MaxTraffic = 18;
		}

		PPREF_ShieldBonus = PlayerPrefs.GetInt("PPREF_ShieldBonus");
		PPREF_SpeedBonus = PlayerPrefs.GetInt("PPREF_SpeedBonus");
		PPREF_HandleBonus = PlayerPrefs.GetInt("PPREF_HandleBonus");
		PPREF_GoldBonus = PlayerPrefs.GetInt("PPREF_GoldBonus");

		LEVEL_PositionVoleurs = TRANSFORM_VoleurCar.position.z;
		LEVEL_PositionJoueur = TRANSFORM_PlayerCar.position.z;
		LEVEL_MinTraffic = 1;

		// Copies the tuning into run state. A shield counter of 100 starts the opening blink.
		PPREF_Handle = SETTINGS_HandleSpeed;
		PPREF_CarShield = SETTING_StartShield;
		PPREF_ShieldCounter = 100;
		PPREF_CarSpeed = SETTINGS_baseVitesse;
		PlayerPrefs.SetFloat("PPREF_CarSpeed", PPREF_CarSpeed);

		// The pool must be fetched before the first instantiateNewRoad, which spawns from it.
		pool = PoolManager.Pools["ObjectsPool"];
		{
			// Four chunks are laid, leaving LEVEL_MaxRoads at 4. The fourth call makes
			// refreshKilometres show 0 Km and add 0.25, so the run starts at base speed plus 0.25.
			instantiateNewRoad(0);
		}
		{
			instantiateNewRoad(SETTINGS_distanceCreateZ);
		}
		{
			instantiateNewRoad((SETTINGS_distanceCreateZ * 2));
		}
		{
			instantiateNewRoad((SETTINGS_distanceCreateZ * 3));
		}
		// Clears a pause flag that may have been stored by a previous scene.
		PlayerPrefs.SetInt("PPREF_pause", 0);
	}





	/// <summary>
	/// Creates five copies of each bridge prefab under GO_PontPool. Copies share a name, so
	/// GameObject.Find returns one still named "PontN"; instantiateNewRoad renames the copy it
	/// takes, and refreshRoads restores the name when the copy is returned.
	/// </summary>
	public void CreateInstances()
	{
		GameObject bridge = null;

		for (int i = 0; i < GO_RoadPont.Length; i++)
		{
			for (int j = 0; j < 5; j++)
			{
				bridge = (GameObject)Instantiate(GO_RoadPont[i], new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
				bridge.transform.parent = GO_PontPool.transform;
				bridge.transform.localPosition = new Vector3(0, 0, 0);
				bridge.name = "Pont" + i;
			}
		}

	}

	/// <summary>
	/// Pause, game over and win all set PPREF_pause, which stops every per-frame step including
	/// road scrolling.
	/// </summary>
	void Update()
	{
		if (PPREF_pause == 0)
		{
			runGame();
		}
	}

	void OnApplicationFocus(bool focus)
	{

	}

	/// <summary>
	/// Three phases: the intro (exactly 4 chunks), a catch-up phase while the player is behind Z
	/// -3.5 and the chased car is at Z 55 or more, and normal play. Road scrolling and replacement
	/// run in every phase.
	/// </summary>
	public void runGame()
	{
		if (LEVEL_MaxRoads == 4)
		{
			// The equality holds only until the tween moves the car, so the tween to Z 120 over 8
			// s starts once.
			if (LEVEL_PositionVoleurs == TRANSFORM_VoleurCar.position.z)
			{

				{
					iTween.MoveTo(GO_VoleursCar, iTween.Hash("z", 120, "time", 8));
				}
			}
		}
		else if (!(TRANSFORM_PlayerCar.position.z >= -(3.5f)) && !(TRANSFORM_VoleurCar.position.z < 55))
		{
			// Drives the player forward 20 units per second during catch-up; the gameplay steps
			// are skipped in this branch.
			float playerZ = TRANSFORM_PlayerCar.position.z + (20 * Time.deltaTime);
			Vector3 playerPosition = TRANSFORM_PlayerCar.position;
			playerPosition.z = playerZ;
			TRANSFORM_PlayerCar.position = playerPosition;
		}
		else if (LEVEL_MaxRoads > 4)
		{
			// Below 15 chunks, the opening HUD animations are still checked.
			if (LEVEL_MaxRoads < 15)
			{
				if (LEVEL_CatchMeStatus == 0)
				{
					// Once the chased car reaches Z 119, the sign animation starts; afterwards the
					// status is no longer 0.
					if (TRANSFORM_VoleurCar.position.z >= 119)
					{
						hideCatchMe();
					}
				}

				// Slides the HUD in to Z -5. On completion iTween sends showPause to
				// GO_CameraMain.
				if (!(GO_HUD.transform.position.z >= -(14.9f)))
				{

					{
						iTween.MoveTo(GO_HUD, iTween.Hash("z", -5, "time", 1, "easeType", "easeOutBack", "onCompleteTarget", GO_CameraMain, "onComplete", "showPause"));
					}
				}


			}



			// Escape pauses only while the HUD is below Z -4.9.
			if (Input.GetKey("escape"))
			{
				if (PPREF_pause == 0)
				{
					if (!(GO_HUD.transform.position.z >= -(4.9f)))
					{



						{
							activePause();
						}
					}
				}
			}





			// Tilt is sampled before refreshPlayer so that the new direction applies on the same
			// frame.
			if (PPREF_Control == 2)
			{
				accelerometre();
			}
			if (DEBUG_checkPlayer1 == 0)
			{
				refreshPlayer();
			}
			if (DEBUG_checkShield3 == 0)
			{
				refreshShield();
			}
			if (DEBUG_checkNitro2 == 0)
			{
				refreshNitro();
			}
			if (DEBUG_checkTraffic4 == 0)
			{
				// Traffic starts once more than six chunks exist.
				if (LEVEL_MaxRoads > 6)
				{
					instantiateTraffic();
				}
			}
			if (DEBUG_checkPieces5 == 0)
			{
				// Started on every frame, but the coroutine usually finishes at once; only a lane
				// change makes it wait.
				StartCoroutine(instantiatePieces());
			}
			if (DEBUG_checkVoleur6 == 0)
			{
				refreshVoleurs();
			}
			if (DEBUG_checkPoints8 == 0)
			{
				refreshPoints();
			}
			if (DEBUG_checkBonus7 == 0)
			{
				// The four checks run in this order. The first one that spawns resets CYCLE_Bonus
				// to 10, so the rest return at once. If none spawns, the timer stays negative and
				// all four roll again next frame.
				CYCLE_Bonus -= Time.deltaTime;
				if (!(CYCLE_Bonus >= 0.01f))
				{
					checkBonusGoldbag();
					checkBonusHandle();
					checkBonusSpeed();
					checkBonusShield();
				}
			}
		}
		// Runs in every phase, including the intro and catch-up.
		refreshRoads();
		// The argument is ignored here, since instantiateNewRoad places the chunk 110 beyond the
		// last one.
		if (LEVEL_needNewRoad == 1)
		{
			instantiateNewRoad(0);
		}

	}

	/// <summary>
	/// The score grows by 2·dt·(50 + km + speed), and the fraction is dropped each frame. At dt
	/// 0.02, km 3 and speed 2 the gain is 2.2, which becomes 2.
	/// </summary>
	public void refreshPoints()
	{
		LEVEL_Points = (int)Mathf.Floor(LEVEL_Points + (2 * Time.deltaTime) * (50 + LEVEL_Kilometres + PPREF_CarSpeed));
		TXTMESH_points.text = LEVEL_Points.ToString();

		// A record message needs a positive saved high score, so a first-ever run shows none.
		if (SETTINGS_HighscoreBreak == 0)
		{
			if (PPREF_TotalHighScore > 0)
			{
				if (PPREF_TotalHighScore < LEVEL_Points)
				{
					StartCoroutine(showHighScore());
				}
			}
		}

		if (SETTINGS_MaxDistanceBreak == 0)
		{
			if (PPREF_TotalHighKM > 0)
			{
				if (!(PPREF_TotalHighKM >= LEVEL_Kilometres))
				{
					StartCoroutine(showMaxDistance());
				}
			}
		}

	}

	/// <summary>
	/// Clamps speed, applies steering to the car and scenery, clamps positions, moves the shadow
	/// and blinks the body during the shield period.
	/// </summary>
	public void refreshPlayer()
	{
		if (SETTINGS_Debug == 1)
		{
			if (!(PPREF_CarSpeed >= 2))
			{
				PPREF_CarSpeed = 2;
			}
		}

		// Also caps a nitro boost; for example, speed 8 × 2.5 = 20 is cut to 15 for car 4.
		if (!(PPREF_CarSpeed <= SETTINGS_maxSpeed))
		{
			PPREF_CarSpeed = SETTINGS_maxSpeed;
		}

		// A speed below 0.1 ends the run. It is reset to 2 first so that later frames do not
		// trigger again.
		if (!(PPREF_CarSpeed >= 0.1f))
		{
			PPREF_CarSpeed = 2;
			StartCoroutine(goGameOver());
		}
		else if (!(LEVEL_direction >= 0) && !(TRANSFORM_PlayerCar.position.y >= 2))
		{
			{
				// The car moves 30·direction per second and the scenery moves the opposite way 1.2
				// times slower. At direction -0.15 and dt 0.02 the car moves -0.09 and the scenery
				// +0.075. At Y 2 or above, the next branches use a tenth of that. A direction of 0
				// matches no branch.
				float carX = TRANSFORM_PlayerCar.position.x + (Time.deltaTime * (LEVEL_direction * 30));
				Vector3 carPosition = TRANSFORM_PlayerCar.position;
				carPosition.x = carX;
				TRANSFORM_PlayerCar.position = carPosition;
			}
			{
				float decorsX = TRANSFORM_Decors.position.x - ((Time.deltaTime * (LEVEL_direction * 30)) / (1.2f));
				Vector3 decorsPosition = TRANSFORM_Decors.position;
				decorsPosition.x = decorsX;
				TRANSFORM_Decors.position = decorsPosition;
			}
		}
		else if (!(LEVEL_direction >= 0) && !(TRANSFORM_PlayerCar.position.y <= 1.99f))
		{
			{
				float carX = TRANSFORM_PlayerCar.position.x + (Time.deltaTime * ((LEVEL_direction / 10) * 30));
				Vector3 carPosition = TRANSFORM_PlayerCar.position;
				carPosition.x = carX;
				TRANSFORM_PlayerCar.position = carPosition;
			}
			{
				float decorsX = TRANSFORM_Decors.position.x - ((Time.deltaTime * ((LEVEL_direction / 10) * 30)) / (1.2f));
				Vector3 decorsPosition = TRANSFORM_Decors.position;
				decorsPosition.x = decorsX;
				TRANSFORM_Decors.position = decorsPosition;
			}
		}
		else if (!(LEVEL_direction <= 0) && !(TRANSFORM_PlayerCar.position.y >= 2))
		{
			{
				float carX = TRANSFORM_PlayerCar.position.x + (Time.deltaTime * (LEVEL_direction * 30));
				Vector3 carPosition = TRANSFORM_PlayerCar.position;
				carPosition.x = carX;
				TRANSFORM_PlayerCar.position = carPosition;
			}
			{
				float decorsX = TRANSFORM_Decors.position.x - ((Time.deltaTime * (LEVEL_direction * 30)) / (1.2f));
				Vector3 decorsPosition = TRANSFORM_Decors.position;
				decorsPosition.x = decorsX;
				TRANSFORM_Decors.position = decorsPosition;
			}
		}
		else if (!(LEVEL_direction <= 0) && !(TRANSFORM_PlayerCar.position.y <= 1.99f))
		{
			{
				float carX = TRANSFORM_PlayerCar.position.x + (Time.deltaTime * ((LEVEL_direction / 10) * 30));
				Vector3 carPosition = TRANSFORM_PlayerCar.position;
				carPosition.x = carX;
				TRANSFORM_PlayerCar.position = carPosition;
			}
			{
				float decorsX = TRANSFORM_Decors.position.x - ((Time.deltaTime * ((LEVEL_direction / 10) * 30)) / (1.2f));
				Vector3 decorsPosition = TRANSFORM_Decors.position;
				decorsPosition.x = decorsX;
				TRANSFORM_Decors.position = decorsPosition;
			}
		}

		// Keeps the scenery offset within [-50, 60].
		if (!(TRANSFORM_Decors.position.x >= -50))
		{
			Vector3 decorsPosition = TRANSFORM_Decors.position;
			decorsPosition.x = -50;
			TRANSFORM_Decors.position = decorsPosition;
		}

		if (!(TRANSFORM_Decors.position.x <= 60))
		{
			Vector3 decorsPosition = TRANSFORM_Decors.position;
			decorsPosition.x = 60;
			TRANSFORM_Decors.position = decorsPosition;
		}

		// A car below Y -0.35 is snapped to 0, and one above 7 is held at 7.
		if (!(TRANSFORM_PlayerCar.position.y >= (-0.35f)))
		{
			Vector3 carPosition = TRANSFORM_PlayerCar.position;
			carPosition.y = 0;
			TRANSFORM_PlayerCar.position = carPosition;
		}
		else
		{
			if (!(TRANSFORM_PlayerCar.position.y <= 7))
			{
				Vector3 carPosition = TRANSFORM_PlayerCar.position;
				carPosition.y = 7;
				TRANSFORM_PlayerCar.position = carPosition;
			}
		}

		// The shadow follows the car model in X and stays 0.5 behind it in Z.
		float shadowX = GO_ObjectVoiture.transform.position.x;
		{
			Vector3 shadowPosition = TRANSFORM_OmbreJoueur.position;
			shadowPosition.x = shadowX;
			TRANSFORM_OmbreJoueur.position = shadowPosition;
		}
		float shadowZ = (GO_ObjectVoiture.transform.position.z - 0.5f);
		{
			Vector3 shadowPosition = TRANSFORM_OmbreJoueur.position;
			shadowPosition.z = shadowZ;
			TRANSFORM_OmbreJoueur.position = shadowPosition;
		}

		// While the shield counter is between 10 and 100, the body alternates in 10-point bands
		// between X 600 and its place under the car. At 40 per second each band lasts 0.25 s; for
		// example, 95 moves it to 600 and 85 brings it back.
		if (!(PPREF_ShieldCounter <= 10))
		{
			if (!(PPREF_ShieldCounter <= 90 || PPREF_ShieldCounter >= 100))
			{
				setPlayerBodyX(600);
			}
			else if (!(PPREF_ShieldCounter <= 80 || PPREF_ShieldCounter >= 91))
			{
				setPlayerBodyX(GO_ObjectVoiture.transform.position.x + LEVEL_DeltaPlayerBody);
			}
			else if (!(PPREF_ShieldCounter <= 70 || PPREF_ShieldCounter >= 81))
			{
				setPlayerBodyX(600);
			}
			else if (!(PPREF_ShieldCounter <= 60 || PPREF_ShieldCounter >= 71))
			{
				setPlayerBodyX(GO_ObjectVoiture.transform.position.x + LEVEL_DeltaPlayerBody);
			}
			else if (!(PPREF_ShieldCounter <= 50 || PPREF_ShieldCounter >= 61))
			{
				setPlayerBodyX(600);
			}
			else if (!(PPREF_ShieldCounter <= 40 || PPREF_ShieldCounter >= 51))
			{
				setPlayerBodyX(GO_ObjectVoiture.transform.position.x + LEVEL_DeltaPlayerBody);
			}
			else if (!(PPREF_ShieldCounter <= 30 || PPREF_ShieldCounter >= 41))
			{
				setPlayerBodyX(600);
			}
			else if (!(PPREF_ShieldCounter <= 20 || PPREF_ShieldCounter >= 31))
			{
				setPlayerBodyX(GO_ObjectVoiture.transform.position.x + LEVEL_DeltaPlayerBody);
			}
			else if (!(PPREF_ShieldCounter <= 10 || PPREF_ShieldCounter >= 21))
			{
				setPlayerBodyX(600);
			}
		}
		else
		{
			// At 10 or below, the blink is over and the body stays under the car.
			setPlayerBodyX(GO_ObjectVoiture.transform.position.x + LEVEL_DeltaPlayerBody);
		}


	}

	void setPlayerBodyX(float bodyX)
	{
		Vector3 bodyPosition = TRANSFORM_PlayerBody.position;
		bodyPosition.x = bodyX;
		TRANSFORM_PlayerBody.position = bodyPosition;
	}

	/// <summary>
	/// Each chunk moves by (60 + 5·speed) units per second; at speed 2 that is 70 per second, so a
	/// 110-long chunk passes in about 1.6 s. Chunks below Z -110 are recycled.
	/// </summary>
	public void refreshRoads()
	{
		LEVEL_needNewRoad = 0;

		for (int i = 0; i < TableauRoute.length; i++)
		{
			Transform road = (Transform)TableauRoute[i];

			LEVEL_LOCALPosZ = road.position.z - (Time.deltaTime * (60 + (PPREF_CarSpeed * 5)));

			nameRoute = road.gameObject.name;

			float roadZ = LEVEL_LOCALPosZ;
			Vector3 roadPosition = road.position;
			roadPosition.z = roadZ;
			road.position = roadPosition;

			if (!(LEVEL_LOCALPosZ >= -(110)))
			{
				RealName = road.gameObject.name;

				// Names have the form "RoadN_rest" (see instantiateNewRoad), so field 1 is the
				// name the chunk had before the prefix was added.
				string[] pieces = RealName.Split(new char[] { '_' });
				RealName = pieces[1];

				// Bridges are returned to GO_PontPool under their bare name so GameObject.Find can
				// pick them again; other chunks go back to the spawn pool.
				if (RealName == "Pont0" || RealName == "Pont1" || RealName == "Pont2" || RealName == "Pont3" || RealName == "Pont4")
				{
					road.parent = GO_PontPool.transform;
					road.localPosition = new Vector3(0, 0, 0);
					road.gameObject.name = RealName;
				}
				else
				{
					this.pool.Despawn(road);
				}

				// Shift removes index 0, the recycled chunk: chunks are pushed in Z order, so the
				// one that fell behind is always the oldest. i steps back so that the chunk sliding
				// into slot i still scrolls this frame. The recycled chunk is replaced on the same
				// frame, because runGame checks LEVEL_needNewRoad right after this call.
				TableauRoute.Shift();
				i--;
				LEVEL_needNewRoad = 1;
			}
		}
	}

	/// <summary>
	/// Drains the gauge during a boost, refills it otherwise, updates the five indicators and
	/// raises the nitro button once the gauge is full.
	/// </summary>
	public void refreshNitro()
	{
		if (LEVEL_NitroState == 1)
		{
			LEVEL_Nitro -= Time.deltaTime * 20;
			if (!(LEVEL_Nitro >= 1))
			{
				LEVEL_Nitro = 0;
				LEVEL_NitroState = 0;

				// Restores the speed that runNitro stored just before the boost, which cancels any
				// kilometre gains made during the boost.
				PPREF_CarSpeed = SETTINGS_baseVitesse;

				// Both flame objects are parked at Y -15; runNitro brings them up to the car.
				GO_Flammes = GameObject.Find("PARTICULE_Torch1");

				{
					Vector3 flamePosition = GO_Flammes.transform.position;
					flamePosition.y = -15;
					GO_Flammes.transform.position = flamePosition;
				}
				GO_Flammes = GameObject.Find("PARTICULE_Torch2");

				{
					Vector3 flamePosition = GO_Flammes.transform.position;
					flamePosition.y = -15;
					GO_Flammes.transform.position = flamePosition;
				}
			}
		}
		else
		{
			if (SETTINGS_Debug == 1)
			{
				if (!(LEVEL_Nitro >= 70))
				{
					LEVEL_Nitro = 70;
				}
			}
		}


		if (!(LEVEL_Nitro >= 100))
		{
			if (LEVEL_NitroState == 0)
			{
				// The refill can pass 100 slightly on the last frame; runNitro only requires above
				// 99.
				LEVEL_Nitro += Time.deltaTime * (SETTINGS_NitroVitesse * 1.5f);
			}
		}

		if (!(LEVEL_Nitro <= 19))
		{
			GO_NitroIndicators[0].enabled = true;
		}
		else
		{
			GO_NitroIndicators[0].enabled = false;
		}
		if (!(LEVEL_Nitro <= 39))
		{
			GO_NitroIndicators[1].enabled = true;
		}
		else
		{
			GO_NitroIndicators[1].enabled = false;
		}
		if (!(LEVEL_Nitro <= 59))
		{
			GO_NitroIndicators[2].enabled = true;
		}
		else
		{
			GO_NitroIndicators[2].enabled = false;
		}
		if (!(LEVEL_Nitro <= 79))
		{
			GO_NitroIndicators[3].enabled = true;
		}
		else
		{
			GO_NitroIndicators[3].enabled = false;
		}
		if (!(LEVEL_Nitro <= 99))
		{
			GO_NitroIndicators[4].enabled = true;
		}
		else
		{
			GO_NitroIndicators[4].enabled = false;
		}

		// Raises the nitro button to Y 0.5 when the gauge is full and the button is below Y 1.
		if (!(LEVEL_Nitro < 100))
		{
			if (!(GO_HUD_BoutonNitro.transform.position.y >= 1))
			{

				{
					iTween.MoveTo(GO_HUD_BoutonNitro, iTween.Hash("y", 0.5f, "time", 2, "easeType", "easeOutBack"));
				}
			}
		}


	}

	/// <summary>
	/// Shows the shield count on three indicators, ends the run below 0 and counts down the blink
	/// timer.
	/// </summary>
	public void refreshShield()
	{
		if (SETTINGS_Debug == 1)
		{
			PPREF_CarShield = 3;
		}

		// With 3 all three indicators are lit, with 1 only the first, and with 0 none.
		if (PPREF_CarShield < 3)
		{
			GO_ShieldIndicators[2].enabled = false;
		}
		else
		{
			GO_ShieldIndicators[2].enabled = true;
		}
		if (PPREF_CarShield < 2)
		{
			GO_ShieldIndicators[1].enabled = false;
		}
		else
		{
			GO_ShieldIndicators[1].enabled = true;
		}
		if (PPREF_CarShield < 1)
		{
			GO_ShieldIndicators[0].enabled = false;
		}
		else
		{
			GO_ShieldIndicators[0].enabled = true;
		}

		if (PPREF_CarShield < 0)
		{
			StartCoroutine(goGameOver());
		}

		if (!(PPREF_ShieldCounter <= 0))
		{
			PPREF_ShieldCounter -= Time.deltaTime * 40;
		}
	}

	/// <summary>
	/// Random sideways drift for the chased car, plus Z movement relative to the player's speed.
	/// Reaching Z below 1 wins the run.
	/// </summary>
	public void refreshVoleurs()
	{
		if (LEVEL_voleursDirections == 0)
		{
			// Idle rolls 0..99 each frame: below 5 starts a move toward lower X (5%), and above 95
			// a move toward higher X (4%).
			LocalFloat = Mathf.Floor(Random.value * 100);
			if (!(LocalFloat >= 5))
			{
				LEVEL_voleursDirections = 1;
			}
			else
			{
				if (!(LocalFloat <= 95))
				{
					LEVEL_voleursDirections = 2;
				}
			}
		}
		else if (LEVEL_voleursDirections == 1 && !(TRANSFORM_VoleurCar.position.y >= 2))
		{
			{
				// Moves 4.5 units per second and stops at X 0.85. Each frame also has a 2% chance
				// of stopping early. The higher-X branch mirrors this with a limit of 9.
				float thiefX = TRANSFORM_VoleurCar.position.x - ((Time.deltaTime * 4.5f));
				Vector3 thiefPosition = TRANSFORM_VoleurCar.position;
				thiefPosition.x = thiefX;
				TRANSFORM_VoleurCar.position = thiefPosition;
			}
			if (!(TRANSFORM_VoleurCar.position.x >= 0.85f))
			{
				Vector3 thiefPosition = TRANSFORM_VoleurCar.position;
				thiefPosition.x = 0.85f;
				TRANSFORM_VoleurCar.position = thiefPosition;
				LEVEL_voleursDirections = 0;
			}

			LocalFloat = Mathf.Floor(Random.value * 100);
			if (!(LocalFloat >= 2))
			{
				LEVEL_voleursDirections = 0;
			}
		}
		else if (LEVEL_voleursDirections == 2 && !(TRANSFORM_VoleurCar.position.y >= 2))
		{
			{
				float thiefX = TRANSFORM_VoleurCar.position.x + (Time.deltaTime * 4.5f);
				Vector3 thiefPosition = TRANSFORM_VoleurCar.position;
				thiefPosition.x = thiefX;
				TRANSFORM_VoleurCar.position = thiefPosition;
			}
			if (!(TRANSFORM_VoleurCar.position.x <= 9))
			{
				Vector3 thiefPosition = TRANSFORM_VoleurCar.position;
				thiefPosition.x = 9;
				TRANSFORM_VoleurCar.position = thiefPosition;
				LEVEL_voleursDirections = 0;
			}

			LocalFloat = Mathf.Floor(Random.value * 100);
			if (!(LocalFloat >= 2))
			{
				LEVEL_voleursDirections = 0;
			}
		}

		// Per-frame Z step, not scaled by time. Above the threshold 11 + car/1.5, the car closes
		// by (speed-9)/20; otherwise it moves by (9-speed)/20 while below Z 120. For car 0, speed
		// 12 gives -0.15, speed 10 gives -0.05 (still closing) and speed 8 gives +0.05 (pulling
		// away).
		if (!(PPREF_CarSpeed <= (11 + (PPREF_CarPlayer / 1.5f))))
		{
			{
				float thiefZ = TRANSFORM_VoleurCar.position.z - ((PPREF_CarSpeed - 9) / 20);
				Vector3 thiefPosition = TRANSFORM_VoleurCar.position;
				thiefPosition.z = thiefZ;
				TRANSFORM_VoleurCar.position = thiefPosition;
			}
		}
		else if (!(TRANSFORM_VoleurCar.position.z >= 120))
		{
			{
				float thiefZ = TRANSFORM_VoleurCar.position.z + ((9 - PPREF_CarSpeed) / 20);
				Vector3 thiefPosition = TRANSFORM_VoleurCar.position;
				thiefPosition.z = thiefZ;
				TRANSFORM_VoleurCar.position = thiefPosition;
			}
		}

		// Win is checked after the move, so a single frame can end the run.
		if (!(TRANSFORM_VoleurCar.position.z >= 1))
		{
			StartCoroutine(this.win());
		}
	}

	/// <summary>
	/// Called with the chunk count after each new chunk. A kilometre passes when (n-4)/6 is whole:
	/// n=4 gives 0 Km, n=10 gives 1 Km, and n=7 gives 0.5, which does not count. Each kilometre
	/// adds 0.25 speed up to the cap.
	/// </summary>
	public void refreshKilometres(float float_nombre)
	{
		LocalFloat = (float_nombre - 4) / 6;
		float_nombre = Mathf.Floor(LocalFloat);

		if (float_nombre == LocalFloat)
		{
			LEVEL_Kilometres = float_nombre;
			TXTMESH_kilometres.text = (float_nombre).ToString() + " Km";
			PPREF_CarSpeed += 0.25f;

			if (!(PPREF_CarSpeed <= SETTINGS_maxSpeed))
			{
				PPREF_CarSpeed = SETTINGS_maxSpeed;
			}
		}

		// Readout is floor(speed·15)+45; for example, speed 2.25 shows 78.
		LocalFloat = Mathf.Floor(PPREF_CarSpeed * 15) + 45;
		TXTMESH_vitesse.text = (LocalFloat).ToString() + "\r\nKmh";

		// A record message needs a positive saved high speed.
		if (!(LEVEL_MaxSpeed >= LocalFloat))
		{
			LEVEL_MaxSpeed = (int)LocalFloat;


			if (SETTINGS_MaxSpeedBreak == 0)
			{
				if (PPREF_HighSpeed > 0)
				{
					if (PPREF_HighSpeed < LEVEL_MaxSpeed)
					{
						StartCoroutine(showMaxSpeed());
					}
				}
			}
		}
	}

	/// <summary>
	/// Shared pattern of the four bonus checks: wait for the timer, refuse while the previous
	/// pickup of the kind is still at Z -5 or beyond, then roll 0..999 against the per-mille
	/// chance. A hit spawns the pickup at a random lane at Z 300 and resets the timer to 10 s.
	/// </summary>
	public void checkBonusShield()
	{
		if (!(CYCLE_Bonus <= 0))
		{
			return;
		}

		// A destroyed pickup tests false here, so it no longer blocks a new one.
		if (BonusShieldGO)
		{
			if (BonusShieldGO.transform.position.z >= (-5))
			{
				return;
			}
		}

		int roll = (int)Mathf.Floor(Random.value * 1000);

		if (roll < PPREF_ShieldBonus)
		{
			if (!(CYCLE_Bonus >= 0.01f))
			{
				LocalFloat = LEVEL_Positions[Random.Range(0, LEVEL_Positions.Length)];
				BonusShieldGO = (GameObject)Instantiate(GO_Bonus[1], new Vector3(LocalFloat, 1, 300), Quaternion.Euler(0, 0, 0));
				BonusShieldGO.transform.parent = GO_PiecesContainer.transform;
				BonusShieldGO.name = "BonusShield";
				CYCLE_Bonus = 10;
			}
		}

	}

	/// <summary>
	/// Same pattern as the shield check, using GO_Bonus[2] and PPREF_SpeedBonus.
	/// </summary>
	public void checkBonusSpeed()
	{
		if (!(CYCLE_Bonus <= 0))
		{
			return;
		}

		if (BonusSpeedGO)
		{
			if (BonusSpeedGO.transform.position.z >= (-5))
			{
				return;
			}
		}

		int roll = (int)Mathf.Floor(Random.value * 1000);

		if (roll < PPREF_SpeedBonus)
		{
			if (!(CYCLE_Bonus >= 0.01f))
			{
				LocalFloat = LEVEL_Positions[Random.Range(0, LEVEL_Positions.Length)];
				BonusSpeedGO = (GameObject)Instantiate(GO_Bonus[2], new Vector3(LocalFloat, 1, 300), Quaternion.Euler(0, 0, 0));
				BonusSpeedGO.transform.parent = GO_PiecesContainer.transform;
				BonusSpeedGO.name = "BonusVitesse";
				CYCLE_Bonus = 10;
			}
		}
	}

	/// <summary>
	/// Same pattern, using GO_Bonus[3] and PPREF_HandleBonus.
	/// </summary>
	public void checkBonusHandle()
	{
		if (!(CYCLE_Bonus <= 0))
		{
			return;
		}

		if (BonusHandleGO)
		{
			if (BonusHandleGO.transform.position.z >= (-5))
			{
				return;
			}
		}

		int roll = (int)Mathf.Floor(Random.value * 1000);

		if (roll < PPREF_HandleBonus)
		{
			if (!(CYCLE_Bonus >= 0.01f))
			{
				LocalFloat = LEVEL_Positions[Random.Range(0, LEVEL_Positions.Length)];
				BonusHandleGO = (GameObject)Instantiate(GO_Bonus[3], new Vector3(LocalFloat, 1, 300), Quaternion.Euler(0, 0, 0));
				BonusHandleGO.transform.parent = GO_PiecesContainer.transform;
				BonusHandleGO.name = "BonusHandle";
				CYCLE_Bonus = 10;

			}
		}
	}

	/// <summary>
	/// Same pattern, using GO_Bonus[4] and PPREF_GoldBonus; runGame calls this check first.
	/// </summary>
	public void checkBonusGoldbag()
	{
		if (!(CYCLE_Bonus <= 0))
		{
			return;
		}

		if (BonusGoldGo)
		{
			if (BonusGoldGo.transform.position.z >= (-5))
			{
				return;
			}
		}

		int roll = (int)Mathf.Floor(Random.value * 1000);

		if (roll < PPREF_GoldBonus)
		{
			if (!(CYCLE_Bonus >= 0.01f))
			{
				LocalFloat = LEVEL_Positions[Random.Range(0, LEVEL_Positions.Length)];
				BonusGoldGo = (GameObject)Instantiate(GO_Bonus[4], new Vector3(LocalFloat, 1, 300), Quaternion.Euler(0, 0, 0));
				BonusGoldGo.transform.parent = GO_PiecesContainer.transform;
				BonusGoldGo.name = "BonusGold";
				CYCLE_Bonus = 10;

			}
		}


	}

	/// <summary>
	/// Counts the chunk, may switch environment, picks a prefab for the current environment, names
	/// it "RoadN_", places it after the last chunk, appends it to TableauRoute and updates the
	/// kilometres.
	/// </summary>
	public void instantiateNewRoad(float positionZ)
	{
		LEVEL_MaxRoads++;

		// After more than five chunks in one environment, each new chunk rolls to switch: below 25
		// switches normally, and a bridge run always switches, so it lasts exactly six chunks.
		if (LEVEL_EnvironnementUsed > 5)
		{
			LEVEL_LOCALChoix = Mathf.Floor(Random.value * 100);
			if (LEVEL_CurrentEnvironnement != 3)
			{
				Chances = 25;
			}
			else
			{
				Chances = 100;
			}

			if (!(LEVEL_LOCALChoix >= Chances))
			{
				// Bridges (3) become eligible only after 10 chunks. Random.Range with ints
				// excludes the upper bound, so the pick is 0..2 or 0..3.
				if (LEVEL_MaxRoads > 10)
				{
					nombreEnvironnements = 4;
				}
				else
				{
					nombreEnvironnements = 3;
				}

				LEVEL_LOCALChoix = Random.Range(0, nombreEnvironnements);
				// Leaving a bridge run never picks bridges again; a 3 becomes urban.
				if (LEVEL_CurrentEnvironnement == 3)
				{
					if (LEVEL_LOCALChoix == 3)
					{
						LEVEL_LOCALChoix = 0;
					}
				}

				LEVEL_CurrentEnvironnement = (int)LEVEL_LOCALChoix;
				LEVEL_EnvironnementUsed = 0;
			}
		}

		LEVEL_EnvironnementUsed++;

		// The argument is used only when no earlier chunk exists.
		if (GO_LastCreatedChunk)
		{
			positionZ = GO_LastCreatedChunk.position.z + 110;
		}

		prefix = "Road" + LEVEL_MaxRoads + "_";

		if (LEVEL_CurrentEnvironnement == 0)
		{
			LEVEL_LOCALChoix = Random.Range(0, 8);

			// The first three chunks all use urban prefab 0.
			if (LEVEL_MaxRoads < 4)
			{
				LEVEL_LOCALChoix = 0;
			}
			GO_MaxRoad = pool.Spawn(GO_RoadUrban[(int)LEVEL_LOCALChoix].transform);
		}
		else
		{
			if (LEVEL_CurrentEnvironnement == 1)
			{
				LEVEL_LOCALChoix = Random.Range(0, 7);
				GO_MaxRoad = pool.Spawn(GO_RoadHouses[(int)LEVEL_LOCALChoix].transform);
			}
			else
			{
				if (LEVEL_CurrentEnvironnement == 2)
				{
					LEVEL_LOCALChoix = Random.Range(0, 8);
					GO_MaxRoad = pool.Spawn(GO_RoadSkyCrap[(int)LEVEL_LOCALChoix].transform);
				}
				else
				{
					if (LEVEL_CurrentEnvironnement == 3)
					{
						LEVEL_LOCALChoix = Random.Range(0, 5);
						// Finds an idle copy by its bare name; the prefix added below hides this
						// copy from later searches until refreshRoads renames it.
						LocalGameObject = GameObject.Find("Pont" + LEVEL_LOCALChoix);
						GO_MaxRoad = LocalGameObject.transform;
					}
				}
			}
		}

		// refreshRoads relies on this prefix ending at the first underscore.
		GO_MaxRoad.gameObject.name = prefix + GO_MaxRoad.gameObject.name;
		GO_MaxRoad.parent = GO_RoadContainer.transform;
		GO_MaxRoad.position = new Vector3(0, 0, positionZ);
		GO_MaxRoad.parent = GO_RoadContainer.transform;

		TableauRoute.Push(GO_MaxRoad);
		GO_LastCreatedChunk = GO_MaxRoad;

		// Passes the updated count, so the kilometre check sees the new chunk.
		refreshKilometres(LEVEL_MaxRoads);
	}


	/// <summary>
	/// Every time the delay expires, a 0..99 roll decides: below 50, and under the traffic cap, a
	/// vehicle spawns at a random lane at Z 300. Otherwise the wait is set shorter.
	/// </summary>
	public void instantiateTraffic()
	{
		if (!(LEVEL_TrafficDelay >= 0.01f))
		{
			LEVEL_LOCALChoix = Mathf.Floor(Random.value * 100);

			if (!(LEVEL_LOCALChoix >= 50) && !(LEVEL_CurrentTraffic >= SETTINGS_MaxTraffic))
			{
				LocalInt = Random.Range(0, GO_Traffic.Length);
				LocalFloat = LEVEL_Positions[Random.Range(0, LEVEL_Positions.Length)];
				LEVEL_MaxTraffic++;

				// A 2-in-350 roll spawns GO_Traffic[6] named "Burlgar" instead. The delay is not
				// reset in that branch, so the next frame rolls again.
				int burglarRoll = (int)Mathf.Floor(Random.value * 350);

				if (burglarRoll > 1)
				{

					GO_FunctionElement = (GameObject)Instantiate(GO_Traffic[LocalInt], new Vector3(LocalFloat, -0.84f, 300), Quaternion.Euler(0, 0, 0));
					GO_FunctionElement.name = "traffic";
					GO_FunctionElement.transform.parent = GO_TrafficContainer.transform;
					// The delay simplifies to (b-km)/b with b = 10+5·car. For car 0: 1 s at 0 km,
					// 0.5 s at 5 km, and the floor 0.1 s from 9 km.
					LEVEL_TrafficDelay = (((10 + (PPREF_CarPlayer * 5)) - LEVEL_Kilometres) / ((10 + (PPREF_CarPlayer * 5)) * 5)) * 5;
					if (!(LEVEL_TrafficDelay >= 0.1f))
					{
						LEVEL_TrafficDelay = 0.1f;
					}
				}
				else
				{
					GO_FunctionElement = (GameObject)Instantiate(GO_Traffic[6], new Vector3(LocalFloat, -0.84f, 300), Quaternion.Euler(0, 0, 0));
					GO_FunctionElement.name = "Burlgar";
					GO_FunctionElement.transform.parent = GO_TrafficContainer.transform;


				}
			}
			else
			{
				// A failed roll waits 2/5 of the spawn delay; for car 0 at 0 km that is 0.4 s.
				LEVEL_TrafficDelay = (((10 + (PPREF_CarPlayer * 5)) - LEVEL_Kilometres) / ((10 + (PPREF_CarPlayer * 5)) * 5)) * 2;
				if (!(LEVEL_TrafficDelay >= 0.1f))
				{
					LEVEL_TrafficDelay = 0.1f;
				}
			}
		}
		else
		{
			LEVEL_TrafficDelay -= Time.deltaTime;
		}

	}

	/// <summary>
	/// Places one coin each time the delay runs out. The coin type depends on distance, with a
	/// chance of a bonus coin.
	/// </summary>
	public IEnumerator instantiatePieces()
	{
		if (LEVEL_PiecesDelay >= 0)
		{
			if (!(LEVEL_PiecesDelay >= 0.3f))
			{
				LEVEL_PiecesDelay = LEVEL_PiecesDelay - Time.deltaTime;
			}
		}
		else
		{
			// Coins come in runs. After more than 5 in one lane, a new random lane is chosen and a
			// 0.5 s pause is added. Otherwise the next coin goes into the same lane.
			// LEVEL_LOCALPosZ holds an X lane here, not a Z. refreshRoads writes road Z into it
			// during the pause, so the lane is taken back from LEVEL_LastPieces after it.
			if (LEVEL_SuitePieces > 5)
			{
				// Setting 0.3 before the wait parks the delay at a value the countdown skips.
				// Coroutines started on later frames therefore place nothing until this one
				// resumes and sets 0.25.
				LEVEL_PiecesDelay = 0.3f;
				LEVEL_LOCALPosZ = LEVEL_Positions[Random.Range(0, LEVEL_Positions.Length)];
				LEVEL_SuitePieces = 0;
				LEVEL_LastPieces = LEVEL_LOCALPosZ;
				yield return new WaitForSeconds(0.5f);
				LEVEL_LOCALPosZ = LEVEL_LastPieces;
			}
			else
			{

				LEVEL_SuitePieces = LEVEL_SuitePieces + 1;
				LEVEL_LOCALPosZ = LEVEL_LastPieces;
			}

			// Gives about one coin per 0.25 s within a run.
			LEVEL_PiecesDelay = 0.25f;

			LEVEL_MaxPieces++;
			int int_ChancePieces = (int)Mathf.Floor(Random.value * 100);

			// Rolls 0..99 against PPREF_GoldBonus as a percentage; 5 gives a 5% bonus coin.
			if (int_ChancePieces < (1 * PPREF_GoldBonus))
			{
				GO_FunctionElement = (GameObject)Instantiate(GO_Bonus[7], new Vector3(LEVEL_LOCALPosZ, 1, 300), Quaternion.Euler(0, 0, 0));
				GO_FunctionElement.name = "pieceBonus";
			}
			else
			{
				// Below 15 km uses GO_Bonus[0], 15 to 24 uses [5], and 25 or more uses [6].
				if (!(LEVEL_Kilometres >= 15))
				{
					GO_FunctionElement = (GameObject)Instantiate(GO_Bonus[0], new Vector3(LEVEL_LOCALPosZ, 1, 300), Quaternion.Euler(0, 0, 0));
					GO_FunctionElement.name = "piece";
				}
				else
				{
					if (!(LEVEL_Kilometres >= 25))
					{
						GO_FunctionElement = (GameObject)Instantiate(GO_Bonus[5], new Vector3(LEVEL_LOCALPosZ, 1, 300), Quaternion.Euler(0, 0, 0));
						GO_FunctionElement.name = "piece15";
					}
					else
					{
						GO_FunctionElement = (GameObject)Instantiate(GO_Bonus[6], new Vector3(LEVEL_LOCALPosZ, 1, 300), Quaternion.Euler(0, 0, 0));
						GO_FunctionElement.name = "piece25";
					}
				}
			}


			GO_FunctionElement.transform.parent = GO_PiecesContainer.transform;
		}
	}


	/// <summary>
	/// A touch on either arrow steers at full handling; touches elsewhere do nothing.
	/// </summary>
	public void On_TouchDown(Gesture gesture)
	{

		if (gesture.pickObject)
		{
			string touchedName = gesture.pickObject.name;

			{
				if (touchedName != "HUD_ArrowLeft")
				{
					if (touchedName == "HUD_ArrowRight")
					{
						rightDirection(PPREF_Handle);
						return;

					}
				}
				else
				{
					leftDirection(-PPREF_Handle);
					return;

				}
			}
		}
	}

	/// <summary>
	/// Any touch release cancels steering, whatever was touched.
	/// </summary>
	public void On_TouchUp(Gesture gesture)
	{
		cancelDirection();
	}

	/// <summary>
	/// Dispatches taps by the name of the picked object, and only when GO_CameraCam is set.
	/// </summary>
	public void On_SimpleTap(Gesture gesture)
	{
		if (gesture.pickObject)
		{
			if (GO_CameraCam)
			{
				string tappedName = gesture.pickObject.name;

				{
					if (tappedName != "HUD_BoutonNitro")
					{
						if (tappedName != "BoutonPause")
						{
							if (tappedName != "BoutonResume")
							{
								if (tappedName != "BoutonReplay")
								{
									if (tappedName != "BoutonQuit")
									{
										// Each numbered debug button plays the click, flips its
										// DEBUG_ flag between 0 and 1 and swaps its texture to
										// match.
										if (tappedName != "1checkPlayer")
										{
											if (tappedName != "2checkNitro")
											{
												if (tappedName != "3checkShield")
												{
													if (tappedName != "4checkTraffic")
													{
														if (tappedName != "5checkPieces")
														{
															if (tappedName != "6checkVoleur")
															{
																if (tappedName != "7checkBonus")
																{
																	if (tappedName != "8checkPoints")
																	{
																		if (tappedName != "8invulBonus")
																		{
																			// Moves the debug panel far off-screen to X 2000.
																			if (tappedName == "9hideme")
																			{

																				GO_FunctionElement = GameObject.Find("DebugGUI");
																				Vector3 debugPosition = GO_FunctionElement.transform.position;
																				debugPosition.x = 2000;
																				GO_FunctionElement.transform.position = debugPosition;
																				return;

																			}
																		}
																		else
																		{
																			// Toggles debug mode; texture 0 is shown while it is
																			// on.
																			effectSound.PlayOneShot(effetsSon[0]);
																			if (SETTINGS_Debug == 0)
																			{
																				SETTINGS_Debug = 1;
																				GO_FunctionElement = GameObject.Find("8invulBonus");

																				GO_FunctionElement.renderer.material.mainTexture = DEBUG_debugTexture[0];
																				return;


																			}
																			else
																			{
																				SETTINGS_Debug = 0;
																				GO_FunctionElement = GameObject.Find("8invulBonus");

																				GO_FunctionElement.renderer.material.mainTexture = DEBUG_debugTexture[1];
																				return;


																			}
																		}
																	}
																	else
																	{
																		effectSound.PlayOneShot(effetsSon[0]);
																		if (DEBUG_checkPoints8 == 0)
																		{
																			DEBUG_checkPoints8 = 1;
																			GO_FunctionElement = GameObject.Find("8checkPoints");

																			GO_FunctionElement.renderer.material.mainTexture = DEBUG_debugTexture[1];
																			return;


																		}
																		else
																		{
																			DEBUG_checkPoints8 = 0;
																			GO_FunctionElement = GameObject.Find("8checkPoints");

																			GO_FunctionElement.renderer.material.mainTexture = DEBUG_debugTexture[0];
																			return;


																		}
																	}
																}
																else
																{
																	effectSound.PlayOneShot(effetsSon[0]);
																	if (DEBUG_checkBonus7 == 0)
																	{
																		DEBUG_checkBonus7 = 1;
																		GO_FunctionElement = GameObject.Find("7checkBonus");

																		GO_FunctionElement.renderer.material.mainTexture = DEBUG_debugTexture[1];
																		return;


																	}
																	else
																	{
																		DEBUG_checkBonus7 = 0;
																		GO_FunctionElement = GameObject.Find("7checkBonus");

																		GO_FunctionElement.renderer.material.mainTexture = DEBUG_debugTexture[0];
																		return;


																	}
																}
															}
															else
															{
																effectSound.PlayOneShot(effetsSon[0]);
																if (DEBUG_checkVoleur6 == 0)
																{
																	DEBUG_checkVoleur6 = 1;
																	GO_FunctionElement = GameObject.Find("6checkVoleur");

																	GO_FunctionElement.renderer.material.mainTexture = DEBUG_debugTexture[1];
																	return;


																}
																else
																{
																	DEBUG_checkVoleur6 = 0;
																	GO_FunctionElement = GameObject.Find("6checkVoleur");

																	GO_FunctionElement.renderer.material.mainTexture = DEBUG_debugTexture[0];
																	return;


																}
															}
														}
														else
														{
															effectSound.PlayOneShot(effetsSon[0]);
															if (DEBUG_checkPieces5 == 0)
															{
																DEBUG_checkPieces5 = 1;
																GO_FunctionElement = GameObject.Find("5checkPieces");

																GO_FunctionElement.renderer.material.mainTexture = DEBUG_debugTexture[1];
																return;


															}
															else
															{
																DEBUG_checkPieces5 = 0;
																GO_FunctionElement = GameObject.Find("5checkPieces");

																GO_FunctionElement.renderer.material.mainTexture = DEBUG_debugTexture[0];
																return;


															}
														}
													}
													else
													{
														effectSound.PlayOneShot(effetsSon[0]);
														if (DEBUG_checkTraffic4 == 0)
														{
															DEBUG_checkTraffic4 = 1;
															GO_FunctionElement = GameObject.Find("4checkTraffic");

															GO_FunctionElement.renderer.material.mainTexture = DEBUG_debugTexture[1];
															return;


														}
														else
														{
															DEBUG_checkTraffic4 = 0;
															GO_FunctionElement = GameObject.Find("4checkTraffic");

															GO_FunctionElement.renderer.material.mainTexture = DEBUG_debugTexture[0];
															return;


														}
													}
												}
												else
												{
													effectSound.PlayOneShot(effetsSon[0]);
													if (DEBUG_checkShield3 == 0)
													{
														DEBUG_checkShield3 = 1;
														GO_FunctionElement = GameObject.Find("3checkShield");

														GO_FunctionElement.renderer.material.mainTexture = DEBUG_debugTexture[1];

														return;

													}
													else
													{
														DEBUG_checkShield3 = 0;
														GO_FunctionElement = GameObject.Find("3checkShield");

														GO_FunctionElement.renderer.material.mainTexture = DEBUG_debugTexture[0];

														return;

													}
												}
											}
											else
											{
												effectSound.PlayOneShot(effetsSon[0]);
												if (DEBUG_checkNitro2 == 0)
												{
													DEBUG_checkNitro2 = 1;
													GO_FunctionElement = GameObject.Find("2checkNitro");

													GO_FunctionElement.renderer.material.mainTexture = DEBUG_debugTexture[1];

													return;

												}
												else
												{
													DEBUG_checkNitro2 = 0;
													GO_FunctionElement = GameObject.Find("2checkNitro");

													GO_FunctionElement.renderer.material.mainTexture = DEBUG_debugTexture[0];

													return;

												}
											}
										}
										else
										{
											effectSound.PlayOneShot(effetsSon[0]);
											if (DEBUG_checkPlayer1 == 0)
											{
												DEBUG_checkPlayer1 = 1;
												GO_FunctionElement = GameObject.Find("1checkPlayer");

												GO_FunctionElement.renderer.material.mainTexture = DEBUG_debugTexture[1];

												return;

											}
											else
											{
												DEBUG_checkPlayer1 = 0;
												GO_FunctionElement = GameObject.Find("1checkPlayer");

												GO_FunctionElement.renderer.material.mainTexture = DEBUG_debugTexture[0];

												return;

											}
										}
									}
									else
									{
										// Quit and Replay both store speed 0 before loading a
										// scene.
										PlayerPrefs.SetFloat("PPREF_CarSpeed", 0);
										effectSound.PlayOneShot(effetsSon[0]);
										Application.LoadLevel("scene_menu");
										return;

									}
								}
								else
								{
									PlayerPrefs.SetFloat("PPREF_CarSpeed", 0);
									effectSound.PlayOneShot(effetsSon[0]);
									Application.LoadLevel("scene_mainRun");
									return;

								}
							}
							else
							{
								// Resume unpauses directly; Pause toggles through activePause.
								effectSound.PlayOneShot(effetsSon[0]);
								unactivePause();
								return;

							}
						}
						else
						{
							effectSound.PlayOneShot(effetsSon[0]);

							activePause();
							return;

						}
					}
					else
					{
						// The nitro button plays no click here; runNitro plays its own sound.
						runNitro();
						return;

					}
				}
			}
		}
	}

	/// <summary>
	/// Keyboard steering for control mode 1, active only after the intro.
	/// </summary>
	public void OnGUI()
	{
		if (PPREF_Control == 1)
		{
			if (LEVEL_MaxRoads > 4)
			{
				if (Event.current.type == EventType.KeyDown)
				{
					// Only the last KeyDown is remembered. Pressing nitro while holding a steering
					// key means releasing that key no longer cancels steering.
					LEVEL_Lastkey = Input.inputString;
					if (Input.inputString == "q" || Input.inputString == "a" || Input.inputString == "A" || Input.inputString == "Q")
					{
						leftDirection(-PPREF_Handle);
					}
					if (Input.inputString == "d" || Input.inputString == "D")
					{
						rightDirection(PPREF_Handle);
					}
					if (Input.inputString == " " || Input.inputString == "z" || Input.inputString == "Z" || Input.inputString == "w" || Input.inputString == "W")
					{
						runNitro();
					}
					return;
				}
				// Releasing any key cancels steering if the last key pressed was a steering key.
				if (Event.current.type == EventType.KeyUp)
				{
					if (LEVEL_Lastkey == "q" || LEVEL_Lastkey == "a" || LEVEL_Lastkey == "A" || LEVEL_Lastkey == "Q")
					{
						cancelDirection();
					}
					if (LEVEL_Lastkey == "d" || LEVEL_Lastkey == "D")
					{
						cancelDirection();
					}
					return;
				}
			}
		}
	}

	/// <summary>
	/// Tilt steering with a dead zone of ±0.1 on X: -0.3 steers toward lower X, 0.05 cancels.
	/// </summary>
	public void accelerometre()
	{
		if (PPREF_Control == 2)
		{
			LEVEL_Inclinaison = Input.acceleration;

			// leftDirection and rightDirection skip the body tilt in this control mode.
			if (!(LEVEL_Inclinaison.x >= -(0.1f)))
			{
				leftDirection(-PPREF_Handle);
				return;
			}
			else
			{
				if (!(LEVEL_Inclinaison.x <= 0.1f))
				{
					rightDirection(PPREF_Handle);
					return;
				}
				else
				{
					cancelDirection();
				}
			}
		}
	}

	/// <summary>
	/// Fires only with the gauge above 99 and no boost active; otherwise a click plays.
	/// </summary>
	public void runNitro()
	{
		if (!(LEVEL_Nitro <= 99))
		{
			if (LEVEL_NitroState == 0)
			{
				effectSound.PlayOneShot(effetsSon[2]);
				LEVEL_NitroState = 1;
				// Stores the current speed for refreshNitro to restore, then multiplies it. For
				// example, 3 × 2.5 = 7.5, and refreshPlayer caps the result at SETTINGS_maxSpeed
				// on the next frame.
				SETTINGS_baseVitesse = PPREF_CarSpeed;
				PPREF_CarSpeed *= SETTINGS_NitroVitesse;



				{
					iTween.PunchScale(GO_HUD_BoutonNitro, iTween.Hash("x", 0.08f, "y", 0.08f, "z", 0.08f, "time", 0.5f, "easeType", "easeInBack"));
				}


				{
					iTween.MoveTo(GO_HUD_BoutonNitro, iTween.Hash("y", -3, "time", 2, "easeType", "easeOutBack"));
				}

				// Lifts both flame objects to 0.5 above the car model.
				GO_Flammes = GameObject.Find("PARTICULE_Torch1");

				{
					float flameY = GO_ObjectVoiture.transform.position.y + (0.5f);
					Vector3 flamePosition = GO_Flammes.transform.position;
					flamePosition.y = flameY;
					GO_Flammes.transform.position = flamePosition;
				}
				GO_Flammes = GameObject.Find("PARTICULE_Torch2");

				{
					float flameY = GO_ObjectVoiture.transform.position.y + (0.5f);
					Vector3 flamePosition = GO_Flammes.transform.position;
					flamePosition.y = flameY;
					GO_Flammes.transform.position = flamePosition;
				}
				StartCoroutine(JS_Car.instantiateMessage(7));

			}
			else
			{
				effectSound.PlayOneShot(effetsSon[0]);
			}
		}
		else
		{
			effectSound.PlayOneShot(effetsSon[0]);
		}
	}

	/// <summary>
	/// Each call advances the sign animation one step. The tween of each step names hideCatchMe on
	/// GO_CameraMain as its completion callback, so the next step follows when that object handles
	/// the message.
	/// </summary>
	public void hideCatchMe()
	{
		GameObject catchMe = GameObject.Find("CatchMe");

		// Incremented before the checks, so the first call from runGame runs step 1.
		LEVEL_CatchMeStatus++;

		if (LEVEL_CatchMeStatus == 1)
		{

			{
				iTween.MoveTo(catchMe, iTween.Hash("y", catchMe.transform.position.y + 5, "time", 0.5f, "easeType", "easeOutBack", "onCompleteTarget", GO_CameraMain, "onComplete", "hideCatchMe"));
			}

		}
		else
		{
			if (LEVEL_CatchMeStatus == 2)
			{

				{
					iTween.MoveTo(catchMe, iTween.Hash("y", catchMe.transform.position.y - 5, "time", 0.5f, "easeType", "easeInBack", "onCompleteTarget", GO_CameraMain, "onComplete", "hideCatchMe"));
				}

			}
			else
			{
				if (LEVEL_CatchMeStatus == 3)
				{

					{
						iTween.MoveTo(catchMe, iTween.Hash("y", catchMe.transform.position.y + 5, "time", 0.5f, "easeType", "easeOutBack", "onCompleteTarget", GO_CameraMain, "onComplete", "hideCatchMe"));
					}

				}
				else
				{
					if (LEVEL_CatchMeStatus == 4)
					{

						{
							iTween.RotateTo(catchMe, iTween.Hash("y", 90, "time", 0.5f, "onCompleteTarget", GO_CameraMain, "onComplete", "hideCatchMe"));
						}

					}
					else
					{
						// Step 5 hides the sign and starts no tween, so no completion callback
						// follows from this step.
						if (LEVEL_CatchMeStatus == 5)
						{
							catchMe.renderer.enabled = false;
							LEVEL_CatchMeStatus = 6;
						}
						else
						{
							if (LEVEL_CatchMeStatus == 6)
							{
								catchMe.renderer.enabled = true;

								{
									iTween.RotateTo(catchMe, iTween.Hash("y", -90, "time", 0.5f, "onCompleteTarget", GO_CameraMain, "onComplete", "hideCatchMe"));
								}


							}
							else
							{
								if (LEVEL_CatchMeStatus == 7)
								{

									{
										iTween.MoveTo(catchMe, iTween.Hash("y", catchMe.transform.position.y + 5, "time", 0.5f, "easeType", "easeOutBack", "onCompleteTarget", GO_CameraMain, "onComplete", "hideCatchMe"));
									}

								}
								else
								{
									if (LEVEL_CatchMeStatus == 8)
									{

										{
											iTween.MoveTo(catchMe, iTween.Hash("y", catchMe.transform.position.y - 5, "time", 0.5f, "easeType", "easeInBack", "onCompleteTarget", GO_CameraMain, "onComplete", "hideCatchMe"));
										}

									}
									else
									{
										if (LEVEL_CatchMeStatus == 9)
										{

											{
												iTween.MoveTo(catchMe, iTween.Hash("y", catchMe.transform.position.y + 5, "time", 0.5f, "easeType", "easeOutBack", "onCompleteTarget", GO_CameraMain, "onComplete", "hideCatchMe"));
											}

										}
										else
										{
											if (LEVEL_CatchMeStatus == 10)
											{

												{
													iTween.RotateTo(catchMe, iTween.Hash("y", 90, "time", 0.5f, "onCompleteTarget", GO_CameraMain, "onComplete", "hideCatchMe"));
												}

											}
											else
											{
												if (LEVEL_CatchMeStatus == 11)
												{
													catchMe.renderer.enabled = false;
													LEVEL_CatchMeStatus = 12;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}


	/// <summary>
	/// Called when the HUD slide-in finishes; brings the pause button down to Y 3.55.
	/// </summary>
	public void showPause()
	{
		LocalGameObject = GameObject.Find("HUD_BoutonPause");

		{
			iTween.MoveTo(LocalGameObject, iTween.Hash("y", 3.55f, "time", 1, "easeType", "easeOutBack"));
		}

	}

	/// <summary>
	/// Parks all four record messages at Y 15 so that only the newly shown one is visible.
	/// </summary>
	void hideMessages()
	{
		string[] messages = { "HUD_MaxCredits", "HUD_MaxDistance", "HUD_MaxSpeed", "HUD_HighScore" };
		foreach (string message in messages)
		{
			LocalGameObject = GameObject.Find(message);
			Vector3 messagePosition = LocalGameObject.transform.position;
			messagePosition.y = 15;
			LocalGameObject.transform.position = messagePosition;
		}
	}

	/// <summary>
	/// refreshPoints starts this on every frame while the record holds, but the flag is set before
	/// the first yield, so later starts do nothing.
	/// </summary>
	public IEnumerator showHighScore()
	{

		if (SETTINGS_HighscoreBreak == 0)
		{
			SETTINGS_HighscoreBreak = 1;

			hideMessages();
			LocalGameObject = GameObject.Find("HUD_HighScore");

			{
				// Shows the message at 8+PosMessage for 3 s, then moves it back to 15.
				iTween.MoveTo(LocalGameObject, iTween.Hash("y", 8 + PosMessage, "time", 1, "easeType", "easeOutBack"));
			}

			yield return new WaitForSeconds(3);
			LocalGameObject = GameObject.Find("HUD_HighScore");

			{
				iTween.MoveTo(LocalGameObject, iTween.Hash("y", 15, "time", 1, "easeType", "easeInBack"));
			}

		}

	}

	/// <summary>
	/// Same sequence as showHighScore, for the distance record.
	/// </summary>
	public IEnumerator showMaxDistance()
	{

		if (SETTINGS_MaxDistanceBreak == 0)
		{
			SETTINGS_MaxDistanceBreak = 1;

			hideMessages();
			LocalGameObject = GameObject.Find("HUD_MaxDistance");

			{
				iTween.MoveTo(LocalGameObject, iTween.Hash("y", 8 + PosMessage, "time", 1, "easeType", "easeOutBack"));
			}

			yield return new WaitForSeconds(3);
			LocalGameObject = GameObject.Find("HUD_MaxDistance");

			{
				iTween.MoveTo(LocalGameObject, iTween.Hash("y", 15, "time", 1, "easeType", "easeInBack"));
			}

		}

	}

	/// <summary>
	/// Same sequence as showHighScore, for the speed record.
	/// </summary>
	public IEnumerator showMaxSpeed()
	{

		if (SETTINGS_MaxSpeedBreak == 0)
		{
			SETTINGS_MaxSpeedBreak = 1;

			hideMessages();
			LocalGameObject = GameObject.Find("HUD_MaxSpeed");

			{
				iTween.MoveTo(LocalGameObject, iTween.Hash("y", 8 + PosMessage, "time", 1, "easeType", "easeOutBack"));
			}

			yield return new WaitForSeconds(3);
			LocalGameObject = GameObject.Find("HUD_MaxSpeed");

			{
				iTween.MoveTo(LocalGameObject, iTween.Hash("y", 15, "time", 1, "easeType", "easeInBack"));
			}

		}

	}

	/// <summary>
	/// Toggles pause. Pausing pulses the button, sets both the field and the stored flag, and
	/// slides the pause window to Y 4.
	/// </summary>
	public void activePause()
	{
		if (PPREF_pause == 0)
		{
			LocalGameObject = GameObject.Find("HUD_BoutonPause");

			{
				iTween.PunchScale(LocalGameObject, iTween.Hash("x", 0.08f, "y", 0.08f, "z", 0.08f, "time", 0.5f, "easeType", "easeInBack"));
			}

			PPREF_pause = 1;
			// Setting PPREF_pause stops Update from calling runGame, which freezes every per-frame
			// step.
			PlayerPrefs.SetInt("PPREF_pause", 1);
			LocalGameObject = GameObject.Find("HUD_WindowPause");

			{
				iTween.MoveTo(LocalGameObject, iTween.Hash("y", 4, "time", 1, "easeType", "easeOutBack"));
			}


		}
		else
		{
			unactivePause();
			return;
		}
	}

	/// <summary>
	/// The window is moved away at once rather than tweened.
	/// </summary>
	public void unactivePause()
	{
		LocalGameObject = GameObject.Find("HUD_WindowPause");
		{
			Vector3 windowPosition = LocalGameObject.transform.position;
			windowPosition.y = 15;
			LocalGameObject.transform.position = windowPosition;
		}
		PPREF_pause = 0;
		PlayerPrefs.SetInt("PPREF_pause", 0);

	}

	/// <summary>
	/// Adds this run into the stored totals and raises the stored records where this run beat them.
	/// </summary>
	public void saveStatsTotal()
	{
		int totalBurglar = PlayerPrefs.GetInt("PPREF_TotalBurglar");
		int totalKm = PlayerPrefs.GetInt("PPREF_TotalKM");
		int totalGold = PlayerPrefs.GetInt("PPREF_TotalGold");
		int totalPlayed = PlayerPrefs.GetInt("PPREF_TotalPlayed");
		int highScore = PlayerPrefs.GetInt("PPREF_TotalHighScore");
		int highKm = PlayerPrefs.GetInt("PPREF_TotalHighKM");

		// Read back from PlayerPrefs, which goGameOver and win write just before calling this.
		PPREF_Gold = PlayerPrefs.GetInt("PPREF_Gold");

		int highGold = PlayerPrefs.GetInt("PPREF_HighGold");

		// Compared with the high speed loaded in Start and written only when beaten.
		if (PPREF_HighSpeed < LEVEL_MaxSpeed)
		{
			PlayerPrefs.SetInt("PPREF_HighSpeed", LEVEL_MaxSpeed);
		}
		totalBurglar += LEVEL_Burglar;
		// Kilometres are truncated to int when added and when stored as a record.
		totalKm = (int)(totalKm + LEVEL_Kilometres);
		totalGold += PPREF_Gold;
		totalPlayed++;

		if (!(LEVEL_Kilometres <= highKm))
		{
			highKm = (int)LEVEL_Kilometres;
		}

		if (LEVEL_Points > highScore)
		{
			highScore = LEVEL_Points;
		}

		if (PPREF_Gold > highGold)
		{
			highGold = PPREF_Gold;
		}

		PlayerPrefs.SetInt("PPREF_TotalBurglar", totalBurglar);
		PlayerPrefs.SetInt("PPREF_TotalKM", totalKm);
		PlayerPrefs.SetInt("PPREF_TotalGold", totalGold);
		PlayerPrefs.SetInt("PPREF_TotalPlayed", totalPlayed);
		PlayerPrefs.SetInt("PPREF_TotalHighScore", highScore);
		PlayerPrefs.SetInt("PPREF_TotalHighKM", highKm);
		PlayerPrefs.SetInt("PPREF_HighGold", highGold);
	}

	/// <summary>
	/// Ends the run once: pauses play, plays the crash sound, stores gold, waits 0.5 s, saves
	/// totals and loads the game-over scene.
	/// </summary>
	public IEnumerator goGameOver()
	{
		if (LEVEL_GameOverState == 0)
		{
			PlayerPrefs.SetFloat("PPREF_CarSpeed", 0);
			PPREF_pause = 1;
			LEVEL_GameOverState = 1;
			effectSound.PlayOneShot(effetsSon[1]);
			PlayerPrefs.SetInt("PPREF_Gold", PPREF_Gold);
			// Play is already paused during the wait, so nothing moves before the scene changes.
			yield return new WaitForSeconds(0.5f);
			saveStatsTotal();
			Application.LoadLevel("scene_gameOver");
		}
	}

	/// <summary>
	/// Same sequence as goGameOver without the sound, loading the win scene.
	/// </summary>
	public IEnumerator win()
	{
		if (LEVEL_GameOverState == 0)
		{
			PlayerPrefs.SetFloat("PPREF_CarSpeed", 0);
			PPREF_pause = 1;
			LEVEL_GameOverState = 1;
			PlayerPrefs.SetInt("PPREF_Gold", PPREF_Gold);
			yield return new WaitForSeconds(0.5f);
			saveStatsTotal();
			Application.LoadLevel("scene_youWin");
		}
	}

	/// <summary>
	/// Stores the direction. Outside tilt mode, it turns the body 3 degrees about Y only when the
	/// rotation quaternion's y component is exactly 0, which limits the turn to one step until
	/// cancelDirection.
	/// </summary>
	public void leftDirection(float amplitude)
	{
		LEVEL_direction = amplitude;
		if (PPREF_Control != 2)
		{
			// Reads the quaternion component, not an Euler angle.
			if (TRANSFORM_PlayerBody.rotation.y == 0)
			{
				if (!(-LEVEL_direction > PPREF_Handle))
				{
					TRANSFORM_PlayerBody.Rotate(0, 3, 0);
				}
			}
		}
	}

	/// <summary>
	/// Mirror of leftDirection: a positive amplitude turns the body -3 degrees.
	/// </summary>
	public void rightDirection(float amplitude)
	{
		LEVEL_direction = amplitude;
		if (PPREF_Control != 2)
		{
			if (TRANSFORM_PlayerBody.rotation.y == 0)
			{
				if (!(LEVEL_direction < PPREF_Handle))
				{
					TRANSFORM_PlayerBody.Rotate(0, -3, 0);
				}
			}
		}
	}

	/// <summary>
	/// Stops steering and resets the body rotation.
	/// </summary>
	public void cancelDirection()
	{
		LEVEL_direction = 0;
		// Quaternion components are written one at a time in the order y, z, x, each time starting
		// from the rotation read back from the transform.
		Quaternion bodyRotation = TRANSFORM_PlayerBody.rotation;
		bodyRotation.y = 0;
		TRANSFORM_PlayerBody.rotation = bodyRotation;
		bodyRotation = TRANSFORM_PlayerBody.rotation;
		bodyRotation.z = 0;
		TRANSFORM_PlayerBody.rotation = bodyRotation;
		bodyRotation = TRANSFORM_PlayerBody.rotation;
		bodyRotation.x = 0.7071068f;
		TRANSFORM_PlayerBody.rotation = bodyRotation;
	}

	/// <summary>
	/// Adds one stacked piece half a step higher. When the stack passes 19, it clears the stack and
	/// pays out points and a shield.
	/// </summary>
	public void AugmenteEntasse()
	{
		GameObject piece;

		LEVEL_Entasse += 0.5f;
		// Y = 2.25 + 0.22·E + 0.95; the first piece (E 0.5) sits at 3.31.
		piece = (GameObject)Instantiate(GO_Bonus[8], new Vector3(2.1f, (2.25f)
		+(0.22f * LEVEL_Entasse)
		+(0.95f), -1.9f), Quaternion.Euler(0, 0, 0));
		piece.name = "entassePiece" + LEVEL_Entasse;
		piece.transform.parent = GO_PiecesContainer.transform;

		// Triggers at E 19.5, after 39 pieces. The cast gives 19, so the loop removes the names
		// for 0.5 through 19.5.
		if (!(LEVEL_Entasse <= 19))
		{
			int int_i = (int)LEVEL_Entasse;
			LEVEL_Entasse = 0;

			// Must use the same half-step values as the names given above, since pieces are found
			// by exact name.
			for (float stackIndex = 0.5f; stackIndex < (int_i + 1); stackIndex += 0.5f)
			{
				piece = GameObject.Find("entassePiece" + stackIndex);
				Destroy(piece);
			}

			if (PPREF_Qualite > 2)
			{
				PARTICLES_System[0].Play();
			}

			effectSoundFire.volume = 0;

			if (PPREF_Qualite > 3)
			{
				Vector3 effectPosition = PARTICLES_Effect[0].transform.localPosition;
				effectPosition.x = 100;
				PARTICLES_Effect[0].transform.localPosition = effectPosition;
			}
			effectSound.PlayOneShot(effetsSon[3]);

			// Adds 750 points and one shield, without going above 3.
			LEVEL_Points += 750;

			if (PPREF_CarShield < 3)
			{
				PPREF_CarShield++;
			}

			StartCoroutine(JS_Car.instantiateMessage(3));
		}
	}



}
