/*
 * Turns a scenery piece once it passes z = -40: it rotates over a quarter second to a randomly
 * chosen side and jumps to that side's fixed x with a forward z offset.
 */
using UnityEngine;

[System.Serializable]
public class decorsTourne : MonoBehaviour {

	public int direction;
	public int @checked;



	public void Start () {
		// Random.value can return 1, so the floor yields 0, 1 or 2; any value of 1 or more picks
		// -90.
		this.direction = (int)Mathf.Floor(Random.value * 2);
		
		if (this.direction >= 1) {
			this.direction = -90;
		} else {
			this.direction = 90;
		}
		
	}

	public void Update () {
		if (transform.position.z >= -40) {

		} else
		{
			if (this.@checked == 0)
			{
				// The flag makes the turn happen only once per object.
				this.@checked = 1;
				rotateDecors();
			}

		}


	}

	public void rotateDecors () {
		iTween.RotateTo(gameObject, iTween.Hash("y",direction,"time", 0.25f, "islocal", true ));
		
		
		
		if (this.direction == -90) {
			Vector3 position = gameObject.transform.position;
			// For example, at z = -41 the -90 side moves to x 45, z -5.
			position.x = 45;
			position.z = position.z + 36;
			gameObject.transform.position = position;
		} else {
			Vector3 position = gameObject.transform.position;
			position.x = -34.83f;
			position.z = position.z + 46;
			gameObject.transform.position = position;
		}
	}






}
