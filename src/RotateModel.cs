/*
 * Spins the four wheels found by the scene names FL, FR, RL and RR each frame, and draws three
 * on-screen buttons that swap the material of the first child.
 */
using UnityEngine;

public class RotateModel : MonoBehaviour
{
	private GameObject goWheelFL,goWheelFR,goWheelRL,goWheelRR;
	private float wheelSpeed = 5f;
	public Material[] matColor;
	
	void Awake () {
		goWheelFL = 	GameObject.Find("FL").gameObject;
		goWheelFR = 	GameObject.Find("FR").gameObject;
		goWheelRL = 	GameObject.Find("RL").gameObject;
		goWheelRR = 	GameObject.Find("RR").gameObject;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	// Update is called once per frame
	void Update () {
		// The rotation is 5° per rendered frame about local -z, not scaled by deltaTime. At 60 fps
		// that is 300° per second.
		goWheelFL.transform.Rotate(-Vector3.forward * wheelSpeed);
		goWheelFR.transform.Rotate(-Vector3.forward * wheelSpeed);
		goWheelRL.transform.Rotate(-Vector3.forward * wheelSpeed);
		goWheelRR.transform.Rotate(-Vector3.forward * wheelSpeed);
	}
	
	void FixedUpdate () {
		
	}
	
	void OnGUI(){
		// The buttons are 100×100, stacked at the right edge at y 0, 110 and 220. Red, Yellow and
		// Blue use matColor 0 to 2, so the array needs three entries.
		if(GUI.Button(new Rect(Screen.width-100,0,100,100),"Red"))
		{
			transform.GetChild(0).GetComponent<Renderer>().material = matColor[0];
		}
		
		if(GUI.Button(new Rect(Screen.width-100,110,100,100),"Yellow"))
		{
			transform.GetChild(0).GetComponent<Renderer>().material = matColor[1];
		}
		
		if(GUI.Button(new Rect(Screen.width-100,220,100,100),"Blue"))
		{
			transform.GetChild(0).GetComponent<Renderer>().material = matColor[2];
		}
	}
}
