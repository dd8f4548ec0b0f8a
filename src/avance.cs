/*
 * Scrolls a spawned road object toward negative z each frame and destroys it once it passes
 * LEVEL_exitPosition. Nothing moves while the pause window is missing or below y 5. Start sets the
 * speed from the object's name and from the distance held by the roadrunner component on the main
 * camera, so objects spawned later in a run travel faster. Objects named traffic can also slide
 * sideways, at most once, toward one of four lane positions, on a random timer that runs only when
 * the saved player car is above 3.
 */
using UnityEngine;

[System.Serializable]
public class avance : MonoBehaviour
{
	public float LEVEL_thisObjectBaseSpeed;
	public int LEVEL_vitesseRelative;
	public int LEVEL_exitPosition;
	/// <summary>
	/// Target x values for a traffic lane change; one is picked at random.
	/// </summary>
	public float[] LEVEL_Positions = new float[] {2.65f, 3.85f, 6.2f, 8.9f};
	public GameObject GO_pause;
	public Transform myTransform;
	public Transform myPauseTransform;
	public float MoveCompteur;
	public float MoveGoal;
	public roadrunner JS_RoadRunner;
	
	public virtual void  Start (){
		LEVEL_thisObjectBaseSpeed = 2.5f;
		var GO_Camera = GameObject.Find("Main Camera");
		JS_RoadRunner = (roadrunner)(GO_Camera.GetComponent("roadrunner"));
		if (gameObject.name == "piece" || gameObject.name == "piece15" || gameObject.name == "piece25" || gameObject.name == "pieceBonus"){
			LEVEL_vitesseRelative = 45;
			LEVEL_exitPosition = -10;
		} else if  (gameObject.name == "traffic" || gameObject.name == "Burlgar"){
			LEVEL_vitesseRelative = 50;
			LEVEL_exitPosition = -10;
		} else if (gameObject.name == "BonusShield" || gameObject.name == "BonusGold" || gameObject.name == "BonusHandle" || gameObject.name == "BonusVitesse"){
			LEVEL_vitesseRelative = 40;
			LEVEL_exitPosition = -10;
		}
		
		// Slows objects early in a run: km is capped at 100 and floor((100 - km)/10) is
		// subtracted, e.g. at 35 km a coin gets 45 - 6 = 39 and moves 2.5 * 39 = 97.5 units per
		// second.
		float Kilometres = JS_RoadRunner.LEVEL_Kilometres;
		if (Kilometres > 100)Kilometres = 100;
		Kilometres = Mathf.Floor((100 - Kilometres) / 10);
		LEVEL_vitesseRelative = (int)(LEVEL_vitesseRelative - Kilometres);
		
		myTransform = transform;
		var CarSelected = PlayerPrefs.GetInt("PPREF_CarPlayer");
		// 2000 fails the < 10 check in Update, so the timer never counts down and the car keeps
		// its lane.
		if (CarSelected > 3)MoveCompteur = (Random.value * 2) + 2;
		else MoveCompteur = 2000;
		
			GO_pause = GameObject.Find("HUD_WindowPause");
			if (GO_pause)myPauseTransform = GO_pause.transform;
			
		// Starting the goal at the current x keeps the car from sliding until a lane is chosen.
		MoveGoal = myTransform.position.x;
	}
	
	public virtual void  Update (){
		
		if (GO_pause){
			if (myPauseTransform.position.y >= 5){
				Vector3 position = myTransform.position;
				position.z = myTransform.position.z - (LEVEL_thisObjectBaseSpeed * Time.deltaTime) * LEVEL_vitesseRelative;
				myTransform.position = position;
				if (myTransform.position.z < LEVEL_exitPosition)
					Destroy(gameObject);
				if (gameObject.name == "traffic"){
					if (MoveCompteur < 10) MoveCompteur -= Time.deltaTime;
					if (MoveCompteur < 1){
						MoveCompteur = (Random.value * 2) + 2;
						// With player car 4 the range is 8 - 2 = 6, about one chance in six per
						// expiry; choosing a lane sets the timer to 2000, ending further changes.
						int posMove = (int)Mathf.Floor(Random.value * (8 - JS_RoadRunner.PPREF_CarPlayer / 2));
						if (posMove < 1){
							MoveCompteur = 2000;
							posMove = Random.Range(0, LEVEL_Positions.Length);
							MoveGoal = LEVEL_Positions[posMove];
						}
					}
					// Steps 0.05 units per frame, not per second, toward the goal.
					if (myTransform.position.x != MoveGoal){
						if (MoveGoal > myTransform.position.x){
							position = myTransform.position;
							position.x = myTransform.position.x + 0.05f;
							myTransform.position = position;
						} else {
							position = myTransform.position;
							position.x = myTransform.position.x - 0.05f;
							myTransform.position = position;
						}
					}
				}
			}
		}
	}
}
