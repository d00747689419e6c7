/*
 * Keeps the screen from autorotating to portrait, fades a splash image to full opacity over three
 * seconds, then loads MainMenu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CompanySplash : MonoBehaviour
{
	public Transform trSplashiPad;


	void Awake ()
	{
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
	}

	void Start ()
	{
	
		// iTween calls done by name on this object when the fade ends.
		iTween.FadeTo(trSplashiPad.gameObject, iTween.Hash("alpha", 1, "time", 3.0f, "easetype", iTween.EaseType.linear,
		                                                  "oncomplete", "done", "oncompletetarget", this.gameObject));
	}

	void done()
	{
		Application.LoadLevel ("MainMenu");
	}
	
	IEnumerator LoadScene()
	{
		yield return new WaitForSeconds(2.0f);
		Application.LoadLevel ("MainMenu");
	}
}
