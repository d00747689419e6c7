/*
 * Turns the object to face target each frame, either easing with Slerp at damping × deltaTime
 * (about 0.1 per frame at 60 fps with damping 6) or snapping with LookAt. It freezes rigidbody
 * rotation so physics does not fight the turn.
 */
using UnityEngine;

public class ObjectLookAt : MonoBehaviour
{
	public Transform target;
	public float damping = 6.0f;
	public bool smooth = true;

	void Start ()
	{
		if (GetComponent<Rigidbody>()) {
			GetComponent<Rigidbody>().freezeRotation = true;
		}
	}
	
	void Update ()
	{
		if (target)
		{
			if (smooth)
			{
				Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
			}
			else
			{
				transform.LookAt(target);
			}
		}
	}
}
