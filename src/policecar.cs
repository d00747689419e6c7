using UnityEngine;
using System;


public class policecar : MonoBehaviour {
	public int enemyResistance = 3;
	int countResistance = 0;
	Vector3 actualPosition;
	Quaternion actualRotation;
	Color effectColor;
	Color effectSpecColor;
	Color effectEmissionColor;
	Color actualColor;
	Color actualSpecColor;
	Color actualEmissionColor;
	public bool hasAdjascent = false;
	public GameObject explosion = null;
	public GameObject collisionExplosion = null;
	public float DetonationDelay = 0.2f;
	public bool changeColorAfterCrash = true;
	public float forceVolume = 4000;
	private bool ObjectDetonated = false;
	private GameObject enemyExp = null;
	private float actualDetonationDelay;
	private GameObject objCreateTrack;
	public GameObject[] weaponList;
	
	public GameObject[] cameraShot;
	private Camera camGUI;
	private GameObjectPool smallExpPool;
	private int cameraNo;

    void OnEnable()
	{
		// Each activation from the pool restores full resistance, the detonation delay and the
		// spawn position, rotation and colour.
		countResistance = enemyResistance;
		DetonationDelay = actualDetonationDelay;
		actualRotation = gameObject.transform.rotation;
		actualPosition = gameObject.transform.position;
		ObjectDetonated = false;
		if(changeColorAfterCrash) {
			if(transform.GetComponent<Renderer>()) {
				actualColor = transform.GetComponent<Renderer>().material.GetColor("_Color");
			}
		}
	}
	
	
	// ON DISABLE
	void OnDisable()
	{
		ResetObject();
	}

	void Awake() {
		objCreateTrack = GameObject.Find("scriptObject");
		actualDetonationDelay = DetonationDelay;
	}

	void Start()
	{
		camGUI = GameObject.Find("camGUI").GetComponent<Camera>();
		smallExpPool = objCreateTrack.GetComponent<createtrack>().smallExpPool;
	}
	
	void FixedUpdate () {
		if(enemyExp != null) {
			enemyExp.transform.position = transform.position;
		}
	}
	
	void FireBullet() {
		gameObject.SendMessage("Fire_Primary");
	}
	
	void OnTriggerEnter(Collider collision) {
		switch(collision.gameObject.name) {
			case "playerbullet":
				// Damage is bullet 1, grenade 3, rocket 5, missile 10; resistance can go below
				// zero.
				if(countResistance > 0) {
					countResistance -= 1;
				}
			break;
			case "playergrenade":
				if(countResistance > 0) {
					countResistance -= 3;
				}
			break;
			case "playerrocket":
				if(countResistance > 0) {
					countResistance -= 5;
				}			
			break;
			case "playermissile":
				if(countResistance > 0) {
					countResistance -= 10;
				}			
			break;
			case "stormeffectcoll":
			case "playertruck":
				// While shielded or blinking the player takes no damage and the enemy is not
				// destroyed.
				if(carscript.hollowstatus == carscript.HollowStatus.running || carscript.hollowstatus == carscript.HollowStatus.blinking || 
				carscript.stromstatus == carscript.StromStatus.blinking ||  carscript.jumbostatus == carscript.JumboStatus.blinking) return;
				if(collision.gameObject.name == "playertruck" && carscript.isTruckCrashed == false) carscript.isTruckCrashed = true;
				collision.gameObject.SendMessage("DecreasePlayerLife", 1);
				/// Instantiate an explosive gameobject
				if(collisionExplosion != null) {
					Instantiate(collisionExplosion, this.transform.position, this.transform.rotation); 
				}
				// A ram destroys the enemy at once, with no detonation delay.
				countResistance = 0;
				// OnEnable restores the delay for the next reuse from the pool.
				DetonationDelay = 0;
				break;
		}
		// The flag makes sure detonation is scheduled only once per activation.
		if (countResistance <= 0 && !ObjectDetonated) {
            Invoke("DetonateObject", DetonationDelay);
			ObjectDetonated = true;
		}
	}
	
	void DetonateObject()
	{
        // Kept in PlayerPrefs, so the count of destroyed enemies lasts between sessions.
        PlayerPrefs.SetInt("enemiesdestroyed", PlayerPrefs.GetInt("enemiesdestroyed") + 1);
        // disable collider
        gameObject.GetComponent<Collider>().enabled = false;
		// stop firing
		for(int cnt = 0; cnt < weaponList.Length; cnt++) {
			weaponList[cnt].GetComponent<MachineGun>().StopFiring();
		}
			
		Debug.Log(transform.name);
		
		// Generate an explosion effect at the tank's position, with the tank's rotation
		if(explosion != null) {
			// Only the presence of explosion is checked; the effect actually comes from the pool,
			// and FixedUpdate keeps it on the vehicle.
			enemyExp = smallExpPool.SpawnRandom (new Vector3(transform.position.x, transform.position.y + 5, transform.position.z), transform.rotation);
		}
		
		if(gameObject.GetComponent<AudioSource>() != null) {
			gameObject.GetComponent<AudioSource>().Play();
		}
		
		// With adjacent children, those children fly off and the body stays as it is.
		if(hasAdjascent) {
			for (int cnt = 0; cnt < gameObject.transform.childCount; cnt++) {
				if(gameObject.transform.GetChild(cnt).GetComponent<AdjascentObject>() != null){
					gameObject.transform.GetChild(cnt).SendMessage("DetonateChild");
				}
			}
		} else {
			if(changeColorAfterCrash) {
				if(transform.GetComponent<Renderer>()) {
					effectColor = new Color(0.22f,0.22f,0.22f);
					transform.GetComponent<Renderer>().material.SetColor("_Color", effectColor);
				}
			}
			// Enable constraints on the rigidbody component
			gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			// Disable animation component if exists
			if(gameObject.GetComponent<Animation>()) {
				gameObject.GetComponent<Animation>().enabled = false;
			}
			// Move the tank into the sky using AddForce on the rigidbody` 
			gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * forceVolume);
			// spin the tank about randomly by calling the rotation script.
			gameObject.transform.GetComponent<RotateObject>().enabled = true;
		}
	}
	
	void ChangeCameraShot() {
		int countRandom = UnityEngine.Random.Range(0,2);
		if(countRandom == 0 && cameraShot.Length > 0) {
			cameraNo = UnityEngine.Random.Range(0,cameraShot.Length);
			cameraShot[cameraNo].GetComponent<Camera>().enabled = true;
			Invoke("StopCameraShot",1.2f);
		}
	}
	
	void StopCameraShot() {
		if(cameraShot.Length > 0) {
			for(int cnt = 0; cnt < cameraShot.Length; cnt++) {
				cameraShot[cnt].GetComponent<Camera>().enabled = false;
			}
		}
	}
	
	void ResetObject() {
        // Runs on disable so the pooled vehicle comes back with its collider, position and frozen
        // body restored, and no longer holds the explosion that the pool hands out again.
        gameObject.GetComponent<Collider>().enabled = true;
        enemyExp = null;
        gameObject.transform.position = actualPosition;
		if(!hasAdjascent) {
			if(gameObject.GetComponent<Animation>()) {
				gameObject.GetComponent<Animation>().enabled = true;
			}
			// reset force
			gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
			// reset rotation
			gameObject.transform.rotation = actualRotation;
			// disable script
			gameObject.transform.GetComponent<RotateObject>().enabled = false;
			// freeze position
			gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		}
		// reset color
		if(changeColorAfterCrash) {
			if(transform.GetComponent<Renderer>()) {
				transform.GetComponent<Renderer>().material.SetColor("_Color", actualColor);
			}
		}
	}
}
