/*
 * Counts down time seconds from each enable. It then either returns a pooled object to its
 * inactive state, with rotation, velocity and particle emission reset, or destroys an object that
 * is not pooled.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour {
	public float time;
	float tempTime;
	public bool isFromPool;
	public bool isExplosion;
	// Use this for initialization
	void OnEnable () {
		tempTime=time;
		if (isExplosion)
		{
			gameObject.GetComponentInChildren<ParticleEmitter>().emit=true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		tempTime-=Time.deltaTime;
		// The test is strict, so a time of 0 still lasts one frame.
		if (tempTime<0)
		{
			if (isFromPool)
			{
				gameObject.transform.rotation=Quaternion.Euler(Vector3.zero);
			    if (gameObject.GetComponent<Rigidbody>()!=null)
			    {
			        gameObject.GetComponent<Rigidbody>().velocity=Vector3.zero;
			    }
			    if (isExplosion)
			        {
			            gameObject.GetComponentInChildren<ParticleEmitter>().emit=false;
			        }
				gameObject.SetActiveRecursively(false);
			}else
			{
				Destroy(gameObject);
			}

		}
	}
}
