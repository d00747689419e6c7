using UnityEngine;

public class objectshake : MonoBehaviour {
	
	Vector3 playerTruck;

    // min and max value of 'z' in transform 
	public float minRange;
	public float maxRange;
	
	void Start () {
	
	}
	
	void Update () {
		if(carscript.blnPause == true || carscript.isGameOver == true) return;
		playerTruck = transform.localPosition;
		// Only local z is randomized each frame, between minRange and maxRange, to give the shake.
		playerTruck.z = Random.Range (minRange, maxRange);

		transform.localPosition = playerTruck;
	}
}
