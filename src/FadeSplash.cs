/*
 * Chooses one of three splash objects by camera aspect ratio, activates it in Awake, fades it to
 * full opacity in Start, and two seconds after the fade ends loads MainMenu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadeSplash : MonoBehaviour
{
	public Transform trSplashiPad;
	public Transform trSplashiPhone4;
	public Transform trSplashiPhone5;

	void Awake ()
	{
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;

		// Aspect 1.5 picks trSplashiPhone4 and 1.65 picks trSplashiPhone5; values between 1.5 and
		// 1.6 or above 1.7, such as 1.78, fall to trSplashiPad.
		if(Camera.main.aspect <= 1.5f) {
			trSplashiPhone4.gameObject.active=true;
		}
		else if(Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.7f){
			trSplashiPhone5.gameObject.active=true;
		}
		else {
			trSplashiPad.gameObject.active=true;
		}
	}

	void Start ()
	{
		// Repeats the tests from Awake so the faded object is the one that was activated.
		if(Camera.main.aspect <= 1.5f) {
			iTween.FadeTo(trSplashiPhone4.gameObject, iTween.Hash("alpha", 1, "time", 3f, "easetype", iTween.EaseType.linear,
			                                                       "oncomplete", "done", "oncompletetarget", this.gameObject));
		}
		else if(Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.7f){
			iTween.FadeTo(trSplashiPhone5.gameObject, iTween.Hash("alpha", 1, "time", 3f, "easetype", iTween.EaseType.linear,
			                                                       "oncomplete", "done", "oncompletetarget", this.gameObject));
		}
		else {
			iTween.FadeTo(trSplashiPad.gameObject, iTween.Hash("alpha", 1, "time", 3f, "easetype", iTween.EaseType.linear,
			                                                       "oncomplete", "done", "oncompletetarget", this.gameObject));
		}
	}
	
	void done()
	{
		// Starting the coroutine by name adds the two-second wait before the scene change.
		StartCoroutine("LoadScene");
	}

	IEnumerator LoadScene()
	{
		yield return new WaitForSeconds(2.0f);
		Application.LoadLevel ("MainMenu");
	}
}
