/*
 * Drives a pooled projectile. On each activation it names itself by bulletType and reads the
 * explosion pool from the createtrack on scriptObject. On hitting anything whose root is not
 * tagged tagObstacles, it spawns a small explosion at the first contact point and deactivates
 * itself back into the pool, with emission stopped and rotation and velocity cleared. Disabling it
 * also turns off any child camera.
 */
using UnityEngine;

public class playerBullet : MonoBehaviour {
	
	// play hit animation
	public GameObject explosion;
	private Camera camRocket;	
	private GameObjectPool smallExpPool;
	private GameObject objCreateTrack;

	public bulletType bullettype = bulletType.player_bullet;
   
	public enum bulletType {
		player_bullet,
		player_grenade,
		player_rocket,
		player_missile,
		enemy_bullet,
        enemy_grenade,
        enemy_rocket,
        enemy_missile
	}
	
	void Awake() {
		objCreateTrack = GameObject.Find("scriptObject");
	}
	
    /*
     * Dissable childs
     */ 
    private void OnDisable() {         
		if(transform.gameObject.transform.FindChild("Camera")) {
			transform.gameObject.transform.FindChild("Camera").GetComponent<Camera>().enabled = false;		
		}
    }

	/*
	 * ON ENABLE: the round is named by its type each time the pool hands it out, so the gun that
	 * fires it can name it after that.
	 */
	void OnEnable () {
		// createtrack builds smallExpPool in its Start, so the pool is read here on each enable
		// rather than once in Awake.
		smallExpPool = objCreateTrack.GetComponent<createtrack>().smallExpPool;
		switch(bullettype) {
			case bulletType.player_bullet:
				gameObject.name = "playerbullet";
				break;
			case bulletType.player_grenade:
				gameObject.name = "playergrenade";
				break;
			case bulletType.player_rocket:
				gameObject.name = "playerrocket";
				break;
			case bulletType.player_missile:
				gameObject.name = "playermissile";
				break;
			case bulletType.enemy_bullet:
				gameObject.name = "enemybullet";
				break;
			case bulletType.enemy_grenade:
				gameObject.name = "enemygrenade";
				break;
			case bulletType.enemy_rocket:
				gameObject.name = "enemyrocket";
				break;
			case bulletType.enemy_missile:
				gameObject.name = "enemymissile";
				break;
		}
    }
	
	void OnCollisionEnter (Collision collision) {
		// Hits on objects whose root is tagged tagObstacles are ignored here, so the round stays
		// active.
		if(collision.gameObject.transform.root.tag != "tagObstacles") {
			Vector3 contactPoint = collision.contacts[0].point;
			smallExpPool.SpawnRandom(contactPoint,Quaternion.identity);
			Kill();
		}		
	} 
	
		
	//Return to the pool
	private void Kill(){	 
		ParticleEmitter em = GetComponentInChildren<ParticleEmitter>();
		if(em)	
			em.emit = false;

		gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
		gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
		// Deactivating rather than destroying lets the pool hand the round out again, starting
		// from zero velocity and identity rotation.
		gameObject.SetActiveRecursively(false);
	}
}
