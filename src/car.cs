/*
 * Runs the player's car: each frame it keeps the car between x 0.58 and 9.2, ends a finished jump
 * chain once the car is on the ground, and plays a siren clip at random intervals. Trigger
 * contacts are handled by the other object's name: traffic and barriers cost shield and speed,
 * coins and bonuses add gold, shield, speed or handling, and ramps launch a jump. Shield, speed,
 * gold and points live on the roadrunner component that Start takes from the main camera, so Start
 * has to run before any contact is handled. Coroutines show HUD messages and jump indicators by
 * moving them into view and back out, sharing activeMessages, jumpCallBack, LEVEL_JumpState and
 * PosMessage.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class car : MonoBehaviour {
	public GameObject GO_CameraMain;
	public GameObject GO_PieceCompteur;
	public GameObject GameGold;
	public TextMesh TXT_compteur;
	public GameObject GO_Ticketed;
	public GameObject[] GO_Messages;
	public GameObject[] PARTICLES_Effect;
	public ParticleSystem[] PARTICLES_System;
	public int LEVEL_CarShield;
	public int LEVEL_ShieldCounter;
	public float LEVEL_CarSpeed;
	public float LEVEL_Handle ;
	public int LEVEL_ShieldBonus;
	public int LEVEL_SpeedBonus;
	public int LEVEL_HandleBonus;
	public int LEVEL_GoldBonus;
	public int LEVEL_JumpState;
	public GameObject LocalGameObject;
	public roadrunner JS_RoadRunner;
	public AudioSource effectSound;
	public AudioSource effectMusic;
	public AudioClip[] effetsSon;
	public int PPREF_CarPlayer;
	public int SETTINGS_MaxGoldBreak;
	public int PPREF_HighGold;
	public GameObject[] JumpIndicator;
	public GameObject jumpObject;
	public int jumpCallBack;
	public float CallBackSirene;
	public AudioSource effectSoundFire;
	public int activeMessages;
	public float PosMessage;

	public void Start ()
	{
		PosMessage = 0;
		// Every handler below reads or writes JS_RoadRunner without a null check, so GO_CameraMain
		// must carry a roadrunner component.
		JS_RoadRunner = (roadrunner)GO_CameraMain.GetComponent("roadrunner");
		LEVEL_ShieldBonus = PlayerPrefs.GetInt("PPREF_ShieldBonus");
		LEVEL_SpeedBonus = PlayerPrefs.GetInt("PPREF_SpeedBonus");
		LEVEL_HandleBonus = PlayerPrefs.GetInt("PPREF_HandleBonus");
		LEVEL_GoldBonus = PlayerPrefs.GetInt("PPREF_GoldBonus");
		PPREF_HighGold = PlayerPrefs.GetInt("PPREF_HighGold");
		CallBackSirene = 1;
		PPREF_CarPlayer = PlayerPrefs.GetInt("PPREF_CarPlayer");
		GameGold = GameObject.Find("infoPieces");
		TXT_compteur = (TextMesh)GO_PieceCompteur.GetComponent(typeof(TextMesh));
	}

	public void Update ()
	{
		// The clamp places the car a little inside the edge and pushes it back toward the road. It
		// replaces the whole velocity, so any vertical speed is lost. Setting LEVEL_direction to 0
		// also clears the sideways input held on roadrunner.
		if(this.transform.position.x < 0.57f)
		{
			Vector3 carPosition = this.transform.position;
			carPosition.x = 0.58f;
			this.transform.position = carPosition;
			this.rigidbody.velocity = new Vector3 ((50 * Time.deltaTime),0,0);
			JS_RoadRunner.LEVEL_direction = 0;
		}
		else if (this.transform.position.x > 9.4f)
		{
			Vector3 carPosition = this.transform.position;
			carPosition.x = 9.2f;
			this.transform.position = carPosition;
			this.rigidbody.velocity = new Vector3 ((-50 * Time.deltaTime),0,0);
			JS_RoadRunner.LEVEL_direction = 0;
		}
		// A height of 0.1 or more counts as airborne. Only a grounded car can end a jump chain,
		// and only after showJumpState has cleared jumpCallBack.
		if (this.transform.position.y >= 0.1f)
		{
		}
		else if (jumpCallBack == 0)
		{
			if (LEVEL_JumpState > 0)
			{
				// This can start a new reset coroutine every grounded frame until LEVEL_JumpState
				// reaches 0; each one checks jumpCallBack and the chain count again after 0.75 s,
				// so a ramp taken in that window keeps the chain.
				this.StartCoroutine(resetJumpState());
			}
		}
		// CallBackSirene starts at 1 in Start, so the first siren plays after about a second.
		// After that the wait is reset to 10 + floor(Random.value * 5): 10 to 14 seconds, or 15 in
		// the rare case that Random.value returns exactly 1.
		if (CallBackSirene < 0.01f)
		{
			effectSound.PlayOneShot(effetsSon[10]);
			CallBackSirene = 10 + Mathf.Floor(Random.value * 5);
		}
		else
		{
			CallBackSirene = CallBackSirene - Time.deltaTime;
		}
	}

	public IEnumerator resetJumpState ()
	{
		// The chain count is saved before the wait so the check can tell whether a ramp was hit in
		// between. Example: the count is 2 here, a ramp at 0.5 s raises it to 3, and this instance
		// leaves it alone.
		var StartJumpState = LEVEL_JumpState;
		yield return new WaitForSeconds (0.75f);
		if (jumpCallBack == 0 && LEVEL_JumpState == StartJumpState)
		{
			LEVEL_JumpState = 0;
		}
	}

	/// <summary>
	/// Each recognised name ends in a return, so one contact runs at most one branch. Road and
	/// Grass are ignored, and unknown names do nothing.
	/// </summary>
	public void OnTriggerEnter ( Collider collision   )
	{
		if (collision.gameObject.name == "Road")
		{
			return;
			
		}
		if (collision.gameObject.name == "Grass")
		{
			return;
			
		}
		if (collision.gameObject.name == "TrafficCar")
		{
		// Hits are ignored while roadrunner's PPREF_ShieldCounter is 1 or more. This branch sets
		// it to 100, which starts that period. Particle 8 plays when shield remained before the
		// hit, and particle 0 plays when it did not.
		if (JS_RoadRunner.PPREF_ShieldCounter < 1)
		{
			effectSound.PlayOneShot(effetsSon[0]);
			if (JS_RoadRunner.PPREF_CarShield > 0) {
				playParticle(8);
			} else {
				playParticle(0);
			}
			JS_RoadRunner.PPREF_CarShield = JS_RoadRunner.PPREF_CarShield - 1;
		// When the shield drops to exactly 0, the fire effect is moved to local x 0, but only at
		// quality above 3, and the fire sound is raised to the player's volume. Otherwise the
		// effect is parked at x 100 and the fire sound is muted.
		if (JS_RoadRunner.PPREF_CarShield == 0)
		{
			if (JS_RoadRunner.PPREF_Qualite > 3)
			{
				Vector3 firePosition = PARTICLES_Effect[0].transform.localPosition;
				firePosition.x = 0;
				PARTICLES_Effect[0].transform.localPosition = firePosition;
			}
			effectSoundFire.volume = JS_RoadRunner.PPREF_SoundVolume ;
		}
		else
		{
			Vector3 firePosition = PARTICLES_Effect[0].transform.localPosition;
			firePosition.x = 100;
			PARTICLES_Effect[0].transform.localPosition = firePosition;
			effectSoundFire.volume = 0;
		}
			// Each traffic hit costs 0.5 speed and bounces the car straight up. The traffic car is
			// destroyed, which a barrier hit does not do.
			JS_RoadRunner.PPREF_CarSpeed = JS_RoadRunner.PPREF_CarSpeed - 0.5f;
			JS_RoadRunner.PPREF_ShieldCounter = 100;
			this.rigidbody.velocity = new Vector3 (0,(150 * Time.deltaTime),0);
			Destroy(collision.gameObject);
			// Two messages start together; the activeMessages counter in instantiateMessage stacks
			// them instead of overlapping them.
			this.StartCoroutine(instantiateMessage(6));
			this.StartCoroutine(instantiateMessage(5));
			return;
		}return;
		
		}
		if (collision.gameObject.name == "Tremplin")
		{
			// jumpCallBack set to 1 blocks a second launch from the same ramp. It also stops
			// Update from resetting the chain until showJumpState clears it 0.7 s later.
			if (jumpCallBack == 0)
			{
				jumpCallBack = 1;
				effectSound.PlayOneShot(effetsSon[6]);
				JS_RoadRunner.PPREF_CarSpeed = JS_RoadRunner.PPREF_CarSpeed + 0.5f;
				// The sideways launch follows the current steering. Example: LEVEL_direction 1 and
				// deltaTime 0.02 give a velocity of (10, 10, 0).
				float sidewaysSpeed = JS_RoadRunner.LEVEL_direction;
				sidewaysSpeed = sidewaysSpeed * 500 * Time.deltaTime;
				this.rigidbody.velocity = new Vector3 (sidewaysSpeed,(500 * Time.deltaTime),0);
				iTween.PunchScale(this.gameObject,
						new Hashtable{
							{"x",0.8f},
						{"y",0.8f},
						{"z",0.5f},
						{"time",0.5f},
						{"easeType","easeInBack"},
					
					});
				// The count must rise before showJumpState starts, because that coroutine picks
				// the indicator and the points from the new value.
				LEVEL_JumpState++;
				this.StartCoroutine(showJumpState());
				this.StartCoroutine(instantiateMessage(4));
				return;
			}return;
		}
		
		if (collision.gameObject.name == "rulerShield")
		{
		// Same damage rules as a traffic hit, with three differences: the speed penalty is applied
		// before the shield drop, the upward bounce is larger (200), and the barrier stays in
		// place.
		if (JS_RoadRunner.PPREF_ShieldCounter < 1)
		{
			effectSound.PlayOneShot(effetsSon[1]);
			if (JS_RoadRunner.PPREF_CarShield > 0) {
				playParticle(8);
			} else {
				playParticle(2);
			}
			JS_RoadRunner.PPREF_CarSpeed = JS_RoadRunner.PPREF_CarSpeed - 0.5f;
			JS_RoadRunner.PPREF_CarShield = JS_RoadRunner.PPREF_CarShield - 1;
		if (JS_RoadRunner.PPREF_CarShield == 0)
		{
			if (JS_RoadRunner.PPREF_Qualite > 3)
			{
				Vector3 firePosition = PARTICLES_Effect[0].transform.localPosition;
				firePosition.x = 0;
				PARTICLES_Effect[0].transform.localPosition = firePosition;
			}
			effectSoundFire.volume = JS_RoadRunner.PPREF_SoundVolume ;
		}
		else
		{
			Vector3 firePosition = PARTICLES_Effect[0].transform.localPosition;
			firePosition.x = 100;
			PARTICLES_Effect[0].transform.localPosition = firePosition;
			effectSoundFire.volume = 0;
		}
			JS_RoadRunner.PPREF_ShieldCounter = 100;
			this.rigidbody.velocity = new Vector3 (0,(200 * Time.deltaTime),0);
			this.StartCoroutine(instantiateMessage(5));
			this.StartCoroutine(instantiateMessage(6));
			return;
		}return;
		
		}
		if (collision.gameObject.name == "rulerDestroy")
		{
			// A destroying barrier outside the hit-grace period sets the shield to -1 and the
			// speed to 0. OnCollisionEnter repeats this, so it works whether the barrier's
			// collider is a trigger or solid.
			if (JS_RoadRunner.PPREF_ShieldCounter < 1)
			{
				JS_RoadRunner.PPREF_CarShield = -1;
				JS_RoadRunner.PPREF_CarSpeed = 0;
				playParticle(1);
				return;
				
			}
			return;
		}
		
		if (collision.gameObject.name == "pieceItem")
		{
			{
			// The coin branches share one pattern and differ only in value: pieceItem adds 1,
			// piece15Item 2, piece25Item 3 and pieceItemBonus 5. Each one shrinks the coin,
			// destroys it, pulses the gold HUD and updates the counter text.
			effectSound.PlayOneShot(effetsSon[5]);
			iTween.ScaleTo(collision.gameObject, 
				new Hashtable{
					{"x",0.25f},
					{"y",0.05f},
					{"z",0.25f},
					
				});
		
		Destroy(collision.gameObject);
				JS_RoadRunner.PPREF_Gold = 1 + JS_RoadRunner.PPREF_Gold;
			iTween.PunchScale(GameGold,
				new Hashtable{
					{"x",0.8f},
						{"y",0.8f},
						{"z",0.5f},
						{"time",0.5f},
						{"easeType","easeInBack"},
					
				});
		
		TXT_compteur.text = JS_RoadRunner.PPREF_Gold.ToString();
		// The high-gold banner shows at most once per run, because showMaxCredits sets
		// SETTINGS_MaxGoldBreak to 1. It needs a saved record above 0 that the current gold now
		// beats. Example: record 120, gold 120 + 1 = 121 shows it.
		if (SETTINGS_MaxGoldBreak == 0)
		{
			if (PPREF_HighGold > 0)
			{
				if (PPREF_HighGold < JS_RoadRunner.PPREF_Gold)
				{
					this.StartCoroutine(showMaxCredits());
				}
			}
		}
			JS_RoadRunner.AugmenteEntasse();
				return;
		}
		
			return;
		}
		
		if (collision.gameObject.name == "piece15Item")
		{
			{
			effectSound.PlayOneShot(effetsSon[5]);
			iTween.ScaleTo(collision.gameObject, 
				new Hashtable{
					{"x",0.25f},
					{"y",0.05f},
					{"z",0.25f},
					
				});
		
		Destroy(collision.gameObject);
				JS_RoadRunner.PPREF_Gold = 2 + JS_RoadRunner.PPREF_Gold;
			iTween.PunchScale(GameGold,
				new Hashtable{
					{"x",0.8f},
						{"y",0.8f},
						{"z",0.5f},
						{"time",0.5f},
						{"easeType","easeInBack"},
					
				});
		
		TXT_compteur.text = JS_RoadRunner.PPREF_Gold.ToString();
		if (SETTINGS_MaxGoldBreak == 0)
		{
			if (PPREF_HighGold > 0)
			{
				if (PPREF_HighGold < JS_RoadRunner.PPREF_Gold)
				{
					this.StartCoroutine(showMaxCredits());
				}
			}
		}
			JS_RoadRunner.AugmenteEntasse();
				return;
		}
		
			return;
		}
		
		if (collision.gameObject.name == "piece25Item")
		{
			{
			effectSound.PlayOneShot(effetsSon[5]);
			iTween.ScaleTo(collision.gameObject, 
				new Hashtable{
					{"x",0.25f},
					{"y",0.05f},
					{"z",0.25f},
					
				});
		
		Destroy(collision.gameObject);
				JS_RoadRunner.PPREF_Gold = 3 + JS_RoadRunner.PPREF_Gold;
			iTween.PunchScale(GameGold,
				new Hashtable{
					{"x",0.8f},
						{"y",0.8f},
						{"z",0.5f},
						{"time",0.5f},
						{"easeType","easeInBack"},
					
				});
		
		TXT_compteur.text = JS_RoadRunner.PPREF_Gold.ToString();
		if (SETTINGS_MaxGoldBreak == 0)
		{
			if (PPREF_HighGold > 0)
			{
				if (PPREF_HighGold < JS_RoadRunner.PPREF_Gold)
				{
					this.StartCoroutine(showMaxCredits());
				}
			}
		}
			JS_RoadRunner.AugmenteEntasse();
				return;
		}
		
			return;
		}
		
		if (collision.gameObject.name == "pieceItemBonus")
		{
			{
			effectSound.PlayOneShot(effetsSon[2]);
			iTween.ScaleTo(collision.gameObject, 
				new Hashtable{
					{"x",0.25f},
					{"y",0.05f},
					{"z",0.25f},
					
				});
		
		Destroy(collision.gameObject);
				JS_RoadRunner.PPREF_Gold = 5 + JS_RoadRunner.PPREF_Gold;
			iTween.PunchScale(GameGold,
				new Hashtable{
					{"x",0.8f},
						{"y",0.8f},
						{"z",0.5f},
						{"time",0.5f},
						{"easeType","easeInBack"},
					
				});
		
		TXT_compteur.text = JS_RoadRunner.PPREF_Gold.ToString();
		if (SETTINGS_MaxGoldBreak == 0)
		{
			if (PPREF_HighGold > 0)
			{
				if (PPREF_HighGold < JS_RoadRunner.PPREF_Gold)
				{
					this.StartCoroutine(showMaxCredits());
				}
			}
		}
			this.StartCoroutine(instantiateMessage(0));
			JS_RoadRunner.AugmenteEntasse();
				return;
		}
		
			return;
		}
		
		if (collision.gameObject.name == "TrafficBurlgar")
		{
			// Catching a burglar applies no shield check. It adds 500 points, 10 gold and one to
			// roadrunner's LEVEL_Burglar, and shows the ticketed banner. Unlike the coins, it does
			// not call AugmenteEntasse.
			effectSound.PlayOneShot(effetsSon[11]);
			this.StartCoroutine(showTicketed());
			iTween.ScaleTo(collision.gameObject, 
				new Hashtable{
					{"x",0.25f},
					{"y",0.05f},
					{"z",0.25f},
					
				});
		
		Destroy(collision.gameObject);
				JS_RoadRunner.LEVEL_Points = JS_RoadRunner.LEVEL_Points + 500;
			JS_RoadRunner.PPREF_Gold = 10 + JS_RoadRunner.PPREF_Gold;
			JS_RoadRunner.LEVEL_Burglar = JS_RoadRunner.LEVEL_Burglar + 1;
			iTween.PunchScale(GameGold,
				new Hashtable{
					{"x",0.8f},
						{"y",0.8f},
						{"z",0.5f},
						{"time",0.5f},
						{"easeType","easeInBack"},
					
				});
		
		TXT_compteur.text = JS_RoadRunner.PPREF_Gold.ToString();
		if (SETTINGS_MaxGoldBreak == 0)
		{
			if (PPREF_HighGold > 0)
			{
				if (PPREF_HighGold < JS_RoadRunner.PPREF_Gold)
				{
					this.StartCoroutine(showMaxCredits());
				}
			}
		}
			return;
		}
		
		if (collision.gameObject.name == "BonusBouclier")
		{
			{
			effectSound.PlayOneShot(effetsSon[4]);
			// The shield only grows while it is below 3, so it tops out at 3. The fire effect is
			// hidden and muted whatever the new count is.
			if (JS_RoadRunner.PPREF_CarShield < 3)
			{
				JS_RoadRunner.PPREF_CarShield = JS_RoadRunner.PPREF_CarShield + 1;
			}
			Vector3 firePosition = PARTICLES_Effect[0].transform.localPosition;
			firePosition.x = 100;
			PARTICLES_Effect[0].transform.localPosition = firePosition;
						effectSoundFire.volume = 0;
				Destroy(collision.gameObject);
				playParticle(3);
				this.StartCoroutine(instantiateMessage(3));
				return;
		}
		
			return;
		}
		
		if (collision.gameObject.name == "BonusSpeed")
		{
			{
			effectSound.PlayOneShot(effetsSon[7]);
			// The gain is 0.5 per saved speed-bonus level, so level 0 adds nothing and level 3
			// adds 1.5.
			JS_RoadRunner.PPREF_CarSpeed = JS_RoadRunner.PPREF_CarSpeed + 0.5f*LEVEL_SpeedBonus;
				Destroy(collision.gameObject);
				playParticle(5);
				this.StartCoroutine(instantiateMessage(4));
				return;
		}
		
			return;
		}
		
		if (collision.gameObject.name == "BonusVolant")
		{
			{
			effectSound.PlayOneShot(effetsSon[3]);
			// The limit is checked before adding, so one pickup can pass 0.5. Example: 0.49 + 0.02
			// × 3 = 0.55, after which further pickups add nothing.
			if (JS_RoadRunner.PPREF_Handle < 0.5f)
			{
				JS_RoadRunner.PPREF_Handle = JS_RoadRunner.PPREF_Handle + 0.02f*LEVEL_HandleBonus;
			}
				Destroy(collision.gameObject);
				playParticle(6);
				this.StartCoroutine(instantiateMessage(2));
				return;
		}
		
			return;
		}
		
		if (collision.gameObject.name == "BonusOr")
		{
			{
			effectSound.PlayOneShot(effetsSon[2]);
			// Gold gained is 10 per saved gold-bonus level. Like the burglar, this does not call
			// AugmenteEntasse.
			JS_RoadRunner.PPREF_Gold = JS_RoadRunner.PPREF_Gold + 10*LEVEL_GoldBonus;
				Destroy(collision.gameObject);
			playParticle(7);
		TXT_compteur.text = JS_RoadRunner.PPREF_Gold.ToString();
		if (SETTINGS_MaxGoldBreak == 0)
		{
			if (PPREF_HighGold > 0)
			{
				if (PPREF_HighGold < JS_RoadRunner.PPREF_Gold)
				{
					this.StartCoroutine(showMaxCredits());
				}
			}
		}
				this.StartCoroutine(instantiateMessage(1));
		
		
				return;
		}
		
			return;
		}
		
		
		
	}

	public void OnCollisionEnter ( Collision collision   )
	{
		if (collision.gameObject.name == "rulerDestroy")
		{
			if (JS_RoadRunner.PPREF_ShieldCounter < 1)
			{
				JS_RoadRunner.PPREF_CarShield = -1;
				JS_RoadRunner.PPREF_CarSpeed = 0;
				playParticle(1);
				return;
				
			}
			return;
		}
		
	}

	public void playParticle ( int particule   )
	{
		// Particles play only at quality above 2. The handlers use indices 0, 1, 2, 3, 5, 6, 7 and
		// 8, so PARTICLES_System needs at least nine entries.
		if (JS_RoadRunner.PPREF_Qualite > 2)
		{
			PARTICLES_System[particule].Play();
		}
	}

	public IEnumerator showMaxCredits ()
	{
		// The flag is checked and set before the first yield, which runs inside StartCoroutine. A
		// later pickup in the same run therefore cannot start the banner again.
		if (SETTINGS_MaxGoldBreak == 0)
		{
			SETTINGS_MaxGoldBreak = 1;
		// The four record HUD objects are each moved to y 15 to hide them. Then only
		// HUD_MaxCredits slides in to 8 + PosMessage.
		LocalGameObject = GameObject.Find("HUD_MaxCredits");
		Vector3 maxCreditsPosition = LocalGameObject.transform.position;
		maxCreditsPosition.y = 15;
		LocalGameObject.transform.position = maxCreditsPosition;
		LocalGameObject = GameObject.Find("HUD_MaxDistance");
		Vector3 maxDistancePosition = LocalGameObject.transform.position;
		maxDistancePosition.y = 15;
		LocalGameObject.transform.position = maxDistancePosition;
		LocalGameObject = GameObject.Find("HUD_MaxSpeed");
		Vector3 maxSpeedPosition = LocalGameObject.transform.position;
		maxSpeedPosition.y = 15;
		LocalGameObject.transform.position = maxSpeedPosition;
		LocalGameObject = GameObject.Find("HUD_HighScore");
		Vector3 highScorePosition = LocalGameObject.transform.position;
		highScorePosition.y = 15;
		LocalGameObject.transform.position = highScorePosition;
		LocalGameObject = GameObject.Find("HUD_MaxCredits");
		iTween.MoveTo(LocalGameObject,
			new Hashtable{
				{"y",(8 + PosMessage)},
				{"time",1},
				{"easeType","easeOutBack"},
			});
		
		// The 3 s wait includes the 1 s slide-in, so the banner stays fully visible for about 2 s
		// before it slides back to y 15.
		yield return new WaitForSeconds(3);
		LocalGameObject = GameObject.Find("HUD_MaxCredits");
		
		iTween.MoveTo(LocalGameObject,
			new Hashtable{
				{"y",15},
				{"time",1},
				{"easeType","easeInBack"},
			});
		}
		
	}

	public IEnumerator showJumpState ()
	{
		// The indicator from the previous jump is moved to y 17 to hide it before a new one is
		// chosen.
		if (jumpObject)
		{
			Vector3 previousPosition = jumpObject.transform.position;
			previousPosition.y = 17;
			jumpObject.transform.position = previousPosition;
		}
		// A first jump gives 100 points, or 250 plus a sound when speed is 9.1 or more. Chains of
		// 2, 3 and 4 give 200, 350 and 750. From 5 on, no branch matches: jumpObject keeps the
		// last indicator, which is shown again and gives no points.
		if (LEVEL_JumpState == 1)
		{
			if (JS_RoadRunner.PPREF_CarSpeed < 9.1f)
			{
				jumpObject = JumpIndicator[0];
				JS_RoadRunner.LEVEL_Points = JS_RoadRunner.LEVEL_Points + 100;
			}
			else
			{
				jumpObject = JumpIndicator[1];
				JS_RoadRunner.LEVEL_Points = JS_RoadRunner.LEVEL_Points + 250;
				effectSound.PlayOneShot(effetsSon[9]);
			}
		}
		else if (LEVEL_JumpState == 2)
		{
			jumpObject = JumpIndicator[2];
			JS_RoadRunner.LEVEL_Points = JS_RoadRunner.LEVEL_Points + 200;
		}
		else if (LEVEL_JumpState == 3)
		{
			jumpObject = JumpIndicator[3];
			JS_RoadRunner.LEVEL_Points = JS_RoadRunner.LEVEL_Points + 350;
			effectSound.PlayOneShot(effetsSon[9]);
		}
		else if (LEVEL_JumpState == 4)
		{
			jumpObject = JumpIndicator[4];
			JS_RoadRunner.LEVEL_Points = JS_RoadRunner.LEVEL_Points + 750;
			effectSound.PlayOneShot(effetsSon[9]);
		}
		// A newer jump changes jumpObject, so this coroutine keeps its own indicator.
		var JumpObjectShown = jumpObject;
		Vector3 indicatorPosition = jumpObject.transform.position;
		indicatorPosition.y = 8 + PosMessage;
		jumpObject.transform.position = indicatorPosition;
		// The pulse only runs when the indicator lands below y 10. With PosMessage 0 it lands at
		// 8, so it pulses; a PosMessage above 2 skips the pulse.
		if (jumpObject.transform.position.y < 10)
		{
			iTween.PunchScale(jumpObject,
				new Hashtable{
					{"x",0.2f},
						{"y",0.1f},
						{"time",0.5f},
						{"easeType","easeInBack"},
					
				});
		}
		yield return new WaitForSeconds (0.7f);
		// Clearing jumpCallBack here reopens ramps and lets Update begin ending the chain 0.75 s
		// after landing.
		jumpCallBack = 0;
		// A newer jump may already have moved this indicator to y 17, and the height check keeps
		// this coroutine from pulsing or hiding it then.
		if (JumpObjectShown.transform.position.y < 10)
		{
			iTween.PunchScale(JumpObjectShown,
				new Hashtable{
					{"x",0.2f},
						{"y",0.1f},
						{"time",0.5f},
						{"easeType","easeInBack"},
					
				});
		}
		yield return new WaitForSeconds (0.7f);
		if (JumpObjectShown.transform.position.y < 10)
		{
			Vector3 shownPosition = JumpObjectShown.transform.position;
			shownPosition.y = 17;
			JumpObjectShown.transform.position = shownPosition;
		}
	}

	public IEnumerator instantiateMessage ( int messageId   )
	{
		// activeMessages counts messages on screen and is raised first so this message is placed
		// above the others. The counter falls again after 1.5 s.
		activeMessages++;
		var MonMessage = GO_Messages[messageId];
		var initialScale = MonMessage.transform.localScale;
		// activeMessages / 3 is integer division, so the offset is 0 for one or two messages and 1
		// for three to five. Example: car x 5 with 4 active gives 4.67 + 1 = 5.67, then it is
		// clamped to 2.79–7.35.
		var posx = (this.transform.position.x - 0.33f) + (activeMessages / 3);
		if (posx < 2.79f)
		{
			posx = 2.79f;
			
		}
		if (posx > 7.35f)
		{
			posx = 7.35f;
			
		}
		MonMessage.transform.position = new Vector3 (posx,(this.transform.position.y + 1 + PosMessage),-5);
		// The rise target grows by one per active message. floor(Random.value) adds 0 unless
		// Random.value returns exactly 1.
		iTween.MoveTo(MonMessage,
			new Hashtable{
				{"y",(2 + activeMessages + Mathf.Floor(Random.value) + PosMessage)},
						{"time",0.5f},
						{"easeType","easeOutBack"},
			});
		
		yield return new WaitForSeconds (1.5f);
		// The message object is reused, not destroyed: it is parked at z -150 and given back its
		// saved scale.
		MonMessage.transform.position = new Vector3 (0,0,-150);
		MonMessage.transform.localScale = initialScale;
		activeMessages--;
	}

	public IEnumerator showTicketed ()
	{
		// The scale is saved first so it can be restored after the two pulses. Each pulse punches
		// by the current scale minus 0.4 per axis; a scale of 1 gives 0.6.
		var initialScale = GO_Ticketed.transform.localScale;
		Vector3 shownPosition = GO_Ticketed.transform.position;
		shownPosition.y = 7.8f + PosMessage;
		GO_Ticketed.transform.position = shownPosition;
		iTween.PunchScale(GO_Ticketed,
			new Hashtable{
				{"x",(GO_Ticketed.transform.localScale.x - 0.4f)},
						{"y",(GO_Ticketed.transform.localScale.y - 0.4f)},
						{"z",(GO_Ticketed.transform.localScale.z - 0.4f)},
						{"time",0.5f},
						{"easeType","easeInBack"},
					
			});
		
		yield return new WaitForSeconds (0.5f);
		iTween.PunchScale(GO_Ticketed,
			new Hashtable{
				{"x",(GO_Ticketed.transform.localScale.x - 0.4f)},
						{"y",(GO_Ticketed.transform.localScale.y - 0.4f)},
						{"z",(GO_Ticketed.transform.localScale.z - 0.4f)},
						{"time",0.5f},
						{"easeType","easeInBack"},
					
			});
		
		// One second after it appears, the banner is moved to y 15 out of view.
		yield return new WaitForSeconds (0.5f);
		Vector3 hiddenPosition = GO_Ticketed.transform.position;
		hiddenPosition.y = 15;
		GO_Ticketed.transform.position = hiddenPosition;
		GO_Ticketed.transform.localScale = initialScale;
	}
}
