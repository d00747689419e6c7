/*
 * On its first collision the rocket sets the shared carscript.carInitialSpeed to 50 and spawns the
 * explosion at the contact point at height 0.7. Kill then stops particle emission and, unless
 * tagged tagBullet, switches from the "Camera" object back to "Main Camera".
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Rocket : MonoBehaviour {
	public GameObject explosion;
	void OnCollisionEnter(Collision collision)
	{
		carscript.carInitialSpeed =50;
		ContactPoint cp = collision.contacts[0];
		Instantiate(explosion,new Vector3(cp.point.x,.7F,cp.point.z) , Quaternion.identity);

		Kill();
	}
	
	void Kill()
	{
		ParticleEmitter pe = GetComponentInChildren<ParticleEmitter>();
		if (pe) {
			pe.emit = false;
		}
		if(gameObject.tag !="tagBullet") {
			GameObject.Find("Camera").GetComponent<Camera>().enabled=false;
			GameObject.Find("Main Camera").GetComponent<Camera>().enabled=true;
		}
		Destroy(gameObject);
	}
}
