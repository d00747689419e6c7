/*
 * Plays a full-screen movie that a touch cancels, then loads the Splash scene.
 */
using UnityEngine;

public class VideoPlay : MonoBehaviour {
	
	void Awake () 
	{
		
	}
	
	void Start () 
	{
		Handheld.PlayFullScreenMovie("fighter.m4v", Color.black, FullScreenMovieControlMode.CancelOnInput);
		Application.LoadLevel("Splash");
	}
}
