/*
 * Shows frame timing statistics on this object's text mesh, plus the car speed, player x and
 * handle read from the roadrunner component on the main camera.
 */
using UnityEngine;

[System.Serializable]
public class deltaTime : MonoBehaviour {

	public GameObject GO_CameraMain;
	public TextMesh TXT_compteur;
	public float minDT;
	public float maxDT;
	public float myDT;
	public float totalDT;
	public int nombreDT;
	public float moyenneDT;
	public float fps;

	public roadrunner JS_RoadRunner;
	public Transform PlayerCar;
	



	public void Start () {
		this.TXT_compteur = this.gameObject.GetComponent(typeof (TextMesh)) as TextMesh;

		// Min starts at 2 seconds so the first measured frame replaces it; max starts at 0.
		this.minDT = 2;
		this.JS_RoadRunner = GO_CameraMain.GetComponent("roadrunner") as roadrunner;




	}


	public void Update () {

		this.myDT = Time.deltaTime;
		this.totalDT = this.myDT + this.totalDT;
		this.nombreDT = this.nombreDT + 1;
		this.moyenneDT = this.totalDT / this.nombreDT;

		// Min, max and the display only update after 4 seconds of accumulated time, which skips
		// start-up frames, although the average still includes them.
		if (this.totalDT > 4) {
			if(this.myDT < this.minDT) {
				this.minDT = this.myDT;
			}

			if (this.myDT > this.maxDT) {
				this.maxDT = this.myDT;
			}

			// Whole frames per second from this frame alone, e.g. 0.016 s gives 62.
			this.fps = Mathf.Floor(1/this.myDT);

			this.TXT_compteur.text = "Actuel : "+this.myDT+"\r\nMin : "+this.minDT+"\r\nMax : "+this.maxDT+"\r\nTotal : "+this.totalDT+"\r\nMoyenne : "+this.moyenneDT+"\r\nFPS : "+this.fps		+ "\r\nSpeed : "+this.JS_RoadRunner.PPREF_CarSpeed+ "\r\nPlayer X : "+this.PlayerCar.position.x+ "\r\nHandle : "+this.JS_RoadRunner.PPREF_Handle;
		}


	}








}
