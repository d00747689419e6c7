/*
 * A bullet launched along negative world Z that, on first contact, spawns an explosion,
 * deactivates the hit object unless it is ground, road or playertruck, then destroys itself.
 */
using UnityEngine;

public class sentryBullets : MonoBehaviour {
	public GameObject explosion;
	
	void Start () {
		 GetComponent<Rigidbody>().AddForce(-Vector3.forward * Random.Range(5000,7000));

	}
	
	void  OnCollisionEnter ( Collision collision  ){
		carscript.carInitialSpeed = 50;
		var contact = collision.contacts[0];
		var rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
		Instantiate(explosion, contact.point, rotation);

		if(collision.gameObject.name=="ground" || collision.gameObject.name=="road" || collision.gameObject.name=="playertruck"){
		}else {
			collision.gameObject.SetActiveRecursively(false);
		}
		Kill ();
	}
	
	void  Kill (){
		ParticleEmitter emitter = GetComponentInChildren<ParticleEmitter>();
		if (emitter)
			emitter.emit = false;

		// Bullets without the tagBullet tag switch the view from "Camera" back to "Main Camera".
		if(gameObject.tag!="tagBullet"){
			GameObject.Find ("Camera").GetComponent<Camera>().enabled=false;	
			GameObject.Find ("Main Camera").GetComponent<Camera>().enabled=true;
		}
		Destroy (gameObject);
	}
}
