/*
 * Makes a light flicker with a thunder sound. Every 4 seconds, startFlicker plays the audio and
 * turns on flickering, which Update eases toward random intensities between 0.1 and 2.5. Two
 * seconds later, stopFlicker sets the intensity to 0. Disabling the component leaves the light at
 * a steady intensity of 1.
 */
using UnityEngine;

public class lightflicker : MonoBehaviour {
	
	private bool doFlicker = false;
	private bool isDisabled = false;
	public AudioSource auThunder;
	
	private float time = 4f,
    			  min = 0.1f,
    			  max = 2.5f,
        		  smoothTime = 10f;
	
	/*
	 * START
	 */
	void Start () {
		isDisabled = false;
		InvokeRepeating("startFlicker", 0.5f, time);
	}
	
	/*
	 * StartFlicker
	 */
	void startFlicker() {
		if(carscript.isGameOver == true || carscript.blnPause == true) return;
		if(isDisabled == true) return;
		auThunder.Play ();
		doFlicker = true;
        Invoke("stopFlicker", 2);
    }
	
	/*
	 * UPDATE
	 */
	void Update () {
		if(isDisabled == true) return;
		if (doFlicker) {
        	// A lerp factor of deltaTime*10 moves about a sixth of the remaining gap per frame at
        	// 60 fps.
        	gameObject.GetComponent<Light>().intensity = Mathf.Lerp(gameObject.GetComponent<Light>().intensity, Random.Range(min, max), Time.deltaTime*smoothTime);
    	}
	}
	
	/*
	 * stopFlicker
	 */
	void stopFlicker() {
        doFlicker = false;
		if(isDisabled == false) {
			gameObject.GetComponent<Light>().intensity = 0;
		}
    }
	
	/*
	 * On enable
	 */
	protected void OnEnable() {
		isDisabled = false;
		gameObject.GetComponent<Light>().intensity = 0;
	}

	/*
	 * On disable
	 */	
	protected void OnDisable() {
		isDisabled = true;
		gameObject.GetComponent<Light>().intensity = 1;
	}	
}
