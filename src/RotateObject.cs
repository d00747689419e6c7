/*
 * Spins the object at rotationSpeed degrees per second about the local axis named in rotaionAxis
 * ("X", "Y" or "Z", either case). Any other value leaves it still.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {
	public float rotationSpeed;
	public string rotaionAxis;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(rotaionAxis=="X" || rotaionAxis=="x")
		{
			transform.Rotate(new Vector3(rotationSpeed,0,0) * Time.deltaTime);
		}else if(rotaionAxis=="Y" || rotaionAxis=="y")
		{
			transform.Rotate(new Vector3(0,rotationSpeed,0) * Time.deltaTime);
		}else if(rotaionAxis=="Z" || rotaionAxis=="z")
		{
			transform.Rotate(new Vector3(0,0,rotationSpeed) * Time.deltaTime);
		}
	}
}
