/*
 * Shows an on-screen button that, when pressed, sets the renderer's material colour, specular and
 * emission properties to the greys and black prepared in Start.
 */
using UnityEngine;

public class test : MonoBehaviour {
	private Color effectColor;
	private Color effectSpecColor;
	private Color effectEmissionColor;

	// Use this for initialization
	void Start () {
		effectColor= new Color( 0.098f, 0.098f, 0.098f);
		effectSpecColor= new Color( 0.196f, 0.196f, 0.196f);
		effectEmissionColor= new Color( 0f, 0f, 0f);
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI(){
		if(GUI.Button(new Rect(0,0,100,100), "Change")){
			// Renderer.material gives this renderer its own copy of the material, so other objects
			// sharing it keep their colours.
			transform.GetComponent<Renderer>().material.SetColor("_Color",effectColor);
			transform.GetComponent<Renderer>().material.SetColor("_SpecColor",effectSpecColor);
			transform.GetComponent<Renderer>().material.SetColor("_Emission",effectEmissionColor);
		}
	}
}
