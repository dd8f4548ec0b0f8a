/*
 * Keeps this object's height between -0.8 and 7 every frame, and launches GO_VoleursCar upward
 * when it enters the trigger named Tremplin.
 */
using System;
using UnityEngine;

[Serializable]
public class voleur : MonoBehaviour {

	public GameObject GO_VoleursCar;
	public Transform TransformVoleur;

	public void Start () {
		TransformVoleur = transform;
	}

	public void Update () {
		if (TransformVoleur.position.y < -0.8f){
			Vector3 position = TransformVoleur.position; position.y = -0.8f; TransformVoleur.position = position ;

		}
		
		if (TransformVoleur.position.y > 7){
			Vector3 position = TransformVoleur.position; position.y = 7; TransformVoleur.position = position ;
		}

	}

	public void OnTriggerEnter (Collider collision) {
		if (collision.gameObject.name == "Tremplin"){
				// Velocity scales with the frame time: at 60 fps, 500 × 0.0167 gives about 8.3
				// upward.
				GO_VoleursCar.rigidbody.velocity = new Vector3(0, 500*Time.deltaTime,0) ;
		}
	}




}
