/*
 * Loads the scene named in the static ToScene as soon as this component starts.
 */
using UnityEngine;

public class loading : MonoBehaviour {
	
	public static string ToScene = string.Empty;
	
	void Start () {
		Application.LoadLevel (ToScene);
	}
	
	void Update () {
	
	}
}
