/*
 * Places the main camera behind the player truck each frame at a distance and height chosen once
 * from the truck picked on the selection screen. Once the game is over, the camera stops moving.
 */
using UnityEngine;


public class Smoothfollow : MonoBehaviour {
		public ObserverCollider camColliders;
		public static Transform mycontroller;
		
		
		
		private float distance;
		private float camYPos;
		
		private Transform trCam;		
		
		public static int cam;
		
		
		
		private Camera cam1;
		
		void Start () {
		cam1 = GameObject.Find("Main Camera").GetComponent<Camera>();
		trCam = cam1.transform;
			
		#region - truck selection -
		// Truck3 puts the camera 15 back and 9 up; any other truck uses 12 and 7.
		if(TruckSelection.selectedTruck == TruckSelection.Truck.Truck3) 
			{
				distance = 15.0f;
				camYPos = 9.0f;
			} 
			else 
			{
				distance = 12.0f;
				camYPos = 7.0f;
			}
		#endregion
		
		mycontroller = GameObject.Find("playertruck").transform;

		
		cam=0;
		
	}
	
	
	
	void Update () 
	{
		
		#region - gameover -
		if(carscript.isGameOver) 
		{ 
			return;
		}
		#endregion
		
		
		// x eases from this object's own x toward 0 by 2×deltaTime, while y and z hold fixed
		// offsets from the truck.
		trCam.position = new Vector3(Mathf.Lerp(transform.position.x, 0.0f, 2.0f*Time.deltaTime), camYPos, mycontroller.position.z + distance);
		trCam.rotation = Quaternion.Euler(new Vector3(18.0f,180f,0.0f));
	}
    
}
