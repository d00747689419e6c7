/*
 * When StartChopper runs, plays the chopper sound and lifts the object linearly to y = 4 over
 * three seconds through iTween. Update stops the sound once carscript.isGameOver is true.
 */
using UnityEngine;

public class Chopper : MonoBehaviour {
	
    Transform trChopper;
    public GameObject firstShot;
    int Turn;
    public AudioSource chopperSound;

	// Use this for initialization
	void Start () {
	
	}
	
    void StartChopper()
    {
		chopperSound.Play();
		iTween.MoveTo(gameObject, iTween.Hash("y", 4.0f, "time", 3.0f, "easetype", iTween.EaseType.linear));

    }
   
    void DisableFirstShot()
    {
        firstShot.GetComponent<Camera>().enabled=false;
    }

	// Update is called once per frame
	void Update () {
        if(carscript.isGameOver && chopperSound.isPlaying == true)
        {
            chopperSound.Stop();
        }
	}
}
