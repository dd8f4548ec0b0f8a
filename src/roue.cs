/*
 * Spins this object about its local x axis at 250 degrees per second whenever the car speed read
 * at Start is positive.
 */
using System;
using UnityEngine;

[Serializable]
public class roue : MonoBehaviour {

	public Transform myTransform;
	public float PPREF_CarSpeed;

	public void Start () {
		myTransform = transform;
		PPREF_CarSpeed = PlayerPrefs.GetFloat("PPREF_CarSpeed");
	}
	public void Update () {
	if (PPREF_CarSpeed>0){
		myTransform.Rotate(Vector3.right*Time.deltaTime*250);
		}
	}
}
