/*
 * Makes the attached light flicker at random. Update starts a test coroutine whenever no test and
 * no flicker sequence is running. The test rolls a chance and may start a sequence, which steps
 * through the SetupFlicker durations, toggling between minimum and maximum intensity.
 * StateCheckFlicker and StateIntensity are the shared flags that keep a single test and a single
 * sequence alive at a time.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Light))]
[System.Serializable]
public class lightSoftFlicker : MonoBehaviour {

	public int SetupDelayBetweenFlickerMax;
	public int SetupDelayBetweenFlickerMin;
	public int SetupDelayBetweenTwoTests;
	public float SetupIntensityMax;
	public float SetupIntensityMin;
	public float SetupIntensityNormal;
	public float[] SetupFlicker;
	public int SetupFlickerChances;
	public int SetupDebug;

	public int StateIntensity;
	public int StateCheckFlicker;
	public int StateLight;
	


	public int DefaultDelayBetweenFlickerMax = 10; 
	public int DefaultDelayBetweenFlickerMin = 5; 
	public int DefaultDelayBetweenTwoTests = 5; 
	public float DefaultIntensityMax = 1.0F; 
	public float DefaultIntensityMin = 0.25F; 
	public float DefaultIntensityNormal = 1.0F; 
	public float[] DefaultFlicker = new float[]{0.5F, 0.1F, 0.1F, 0.1F, 0.1F, 0.5F, 0.1F}; 
	public int DefaultFlickerChances = 20; 


	public void Start () {
		// Zero counts as unset and is replaced by a default, so a zero setting is never kept.
		if (this.SetupDelayBetweenFlickerMax == 0) {
			this.SetupDelayBetweenFlickerMax = this.DefaultDelayBetweenFlickerMax;
		}

		if (this.SetupDelayBetweenFlickerMin == 0) {
			this.SetupDelayBetweenFlickerMin = this.DefaultDelayBetweenTwoTests;
		}

		if (this.SetupDelayBetweenTwoTests == 0) {
			this.SetupDelayBetweenTwoTests = this.DefaultDelayBetweenTwoTests;
		}

		if (this.SetupIntensityMax == 0) {
			this.SetupIntensityMax = this.DefaultIntensityMax;
		}

		if (this.SetupIntensityMin == 0) {
			this.SetupIntensityMin = this.DefaultIntensityMin;
		}

		if (this.SetupIntensityNormal == 0) {
			this.SetupIntensityNormal = this.DefaultIntensityNormal;
		}

		if (this.SetupFlicker.Length == 0) {
			this.SetupFlicker = this.DefaultFlicker;
		}

		if (this.SetupFlickerChances == 0) {
			this.SetupFlickerChances = this.DefaultFlickerChances;
		}

		this.light.intensity = this.SetupIntensityNormal;
	}



	public void Update () {

		if (this.StateCheckFlicker == 0) {
			if (this.StateIntensity == 0) {
				StartCoroutine (TestFlicker());
			}
		}
	}


	
	
	public IEnumerator TestFlicker() {
		// Set before the first yield, so the next Update already sees the test running.
		this.StateCheckFlicker = 1;
		float myCheckFlicker = Mathf.Floor(Random.value * 100);

		if (SetupDebug > 0) {
			print ("Resultat : " + myCheckFlicker);
		}

		// The roll is 0 to 99 (100 only if Random.value returns 1); with 20 chances, only rolls 0
		// to 19 flicker, about one test in five.
		if (myCheckFlicker >= this.SetupFlickerChances)	{
			// rien faire
		} else {
			this.StateIntensity = 1;
			if (this.SetupDebug > 0) {
				print ("RunFlicker");
			}
			StartCoroutine (RunFlicker());
		}
		
		yield return new WaitForSeconds (
			this.SetupDelayBetweenTwoTests
		);	
		this.StateCheckFlicker = 0;

	}
	
	
	
	public void ReRunFlicker() {
		StartCoroutine (RunFlicker());	
	}
	
	
	
	public IEnumerator RunFlicker() {
		float light_intensity = 0;
		// StateIntensity holds the step index plus one, and 0 means idle.
		int FlickerState = this.StateIntensity - 1;
		

		if (FlickerState < this.SetupFlicker.Length) {

			if (this.StateLight == 0) {
				// StateLight keeps its value between sequences, so with the seven default steps
				// the light ends on minimum and the next sequence starts on maximum.
				this.StateLight = 1;
				light_intensity = this.SetupIntensityMin;
			} else {
				this.StateLight = 0;
				light_intensity = this.SetupIntensityMax;
			}

			this.light.intensity = light_intensity;
			
			yield return new WaitForSeconds (
				this.SetupFlicker[FlickerState]
			);	
			this.StateIntensity = this.StateIntensity + 1;
				
			// Each step starts the next one as a new coroutine, which sets its intensity before
			// this one reaches the debug print below.
			ReRunFlicker ();
		} else {	
			this.light.intensity = this.SetupIntensityNormal;
		
			// Integer Random.Range excludes the upper bound, so the pause runs from Min to Max
			// minus one seconds; StateIntensity stays nonzero until it ends, which blocks new
			// tests.
			int delaiApplique = Random.Range(SetupDelayBetweenFlickerMin, SetupDelayBetweenFlickerMax);
			yield return new WaitForSeconds (
				delaiApplique
			);	
			this.StateIntensity = 0;
		}

		if (SetupDebug > 0) {
			print ("Flicker : " + this.light.intensity);
		}

	}






	
	
	
}
