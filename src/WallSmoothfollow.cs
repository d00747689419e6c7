/*
 * Keeps this object's x and y but pins its z 300 units below the player truck's z, after each
 * frame's movement.
 */
using UnityEngine;

public class WallSmoothfollow : MonoBehaviour {
	private Transform mycontroller;
	private Transform trWall;
	// Use this for initialization
	void Start () {
		trWall = transform;
		mycontroller = GameObject.Find("playertruck").transform;

	}
	
	
	void  LateUpdate () 
	{
		trWall.position = new Vector3(trWall.position.x, trWall.position.y, mycontroller.position.z - 300);
	}
}
