using UnityEngine;

public class TrafficCar : MonoBehaviour {
	
	private Transform vehicleTrans;
	private float fSpeedVehicle;
	private float translation;
	private float VehicleXPos;
	
	// Use this for initialization
	void Start () {
	
		fSpeedVehicle = 60.0f;
		
		vehicleTrans = transform;
	}
	
	// Update is called once per frame
	void Update () {
		
		#region - gameover -
		// Traffic stops as soon as the game is over.
		if(carscript.isGameOver) 
		{ 
			return;
		}
		#endregion
		
		// Moves 60 units a second along its own -z, so speed does not depend on frame rate.
		translation = Time.deltaTime * fSpeedVehicle; 
		
		vehicleTrans.Translate(0,0,-translation);
	}
}
