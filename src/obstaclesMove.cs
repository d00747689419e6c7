/*
 * Moves the object each frame at speed units per second along the axis named by MoveDirection, one
 * of x, y, z, -x, -y or -z in either case.
 */
using UnityEngine;

public class obstaclesMove : MonoBehaviour {
	
	public float speed = 0;
	private float translation = 0;
	private Transform trObject = null;
	public string MoveDirection;
	// Use this for initialization
	
	void Start () {
		trObject = transform;
	}
	
	
	// Update is called once per frame
	void Update () {
		// Translate works in local space by default, so the axis turns with the object. An
		// unmatched MoveDirection leaves the object still.
		translation = Time.deltaTime * speed;

        if (MoveDirection == "X" || MoveDirection == "x")
        {
            trObject.Translate(translation, 0, 0);
        }
        else if (MoveDirection == "Y" || MoveDirection == "y")
        {
            trObject.Translate(0, translation, 0);
        }
        else if (MoveDirection == "Z" || MoveDirection == "z")
        {
            trObject.Translate(0, 0, translation);
        }
        else if (MoveDirection == "-X" || MoveDirection == "-x")
        {
            trObject.Translate(-translation, 0, 0);
        }
        else if (MoveDirection == "-Y" || MoveDirection == "-y")
        {
            trObject.Translate(0, -translation, 0);
        }
        else if (MoveDirection == "-Z" || MoveDirection == "-z")
        {
            trObject.Translate(0, 0, -translation);
        }
    }
}
