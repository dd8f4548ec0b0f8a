/*
 * Destroys any object named TrafficCar that enters this object's trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class tremplin : MonoBehaviour {


	public void OnTriggerEnter (Collider collision) {
	 if (collision.gameObject.name == "TrafficCar"){
			Destroy(collision.gameObject);
		}
	}

}
