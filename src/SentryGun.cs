using UnityEngine;

public class SentryGun : MonoBehaviour {
	
	public Transform target;
	public float attackRange = 100.0f;
	public float shootAngleDistance = 10.0f;
	
	// Use this for initialization
	void Start () {
	
		if(target == null)
		if(GameObject.FindWithTag("Player")){
	
			target = GameObject.FindWithTag("Player").transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(target == null){
		
			return;
		}
		
		//fire
		
		Vector3 targetPos = target.position;
		
		Quaternion lookAtRotation = Quaternion.LookRotation((targetPos - transform.position), Vector3.up);
		
		// Turns only part of the way each frame, about 2x the frame time of the remaining angle,
		// so the gun eases toward the target rather than snapping.
		transform.rotation = Quaternion.Slerp(transform.rotation, lookAtRotation, Time.deltaTime * 2.0f);
		
		Vector3 targetDir = transform.TransformDirection(Vector3.forward);
				
		Vector3 targetRelativePos = target.position - transform.position; 
		
		// Fires only once the barrel is within shootAngleDistance degrees of the target, and the
		// target is within attackRange and in line of sight.
		if(Vector3.Angle(targetDir,targetRelativePos) < shootAngleDistance && CanSeeTarget())
		{
			// SendMessage needs a Fire receiver on this same object and logs an error if none
			// exists.
			SendMessage("Fire");
			
		}
	}
	
	bool CanSeeTarget()
	{
		if(Vector3.Distance(transform.position, target.position) > attackRange)
		{
			return false;
		}
		
		Debug.DrawLine(transform.position, target.position);
		
		RaycastHit hit;
		
		// A hit on any other collider in between counts as not seen.
		if(Physics.Linecast(transform.position, target.position, out hit)){
			
			return hit.transform == target;
		}
		
		return false;
	}
}
