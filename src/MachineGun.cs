/*
 * Fires pooled projectiles from a vehicle weapon, either for the player or for an enemy. Start
 * takes the shared object pools from the scriptObject's createtrack component and, for primary and
 * secondary guns, takes the starting ammo from GameplayUI. StartFiring repeatedly calls
 * Fire_Primary, which picks the shoot point and starts the Weapon_Fire coroutine. Weapon_Fire
 * spends ammo in bursts, calling FireOneShot for each round and updating the UI counter.
 * FireOneShot spawns and pushes the projectile, records the frame and re-enables the component, so
 * LateUpdate can show the muzzle flash on that frame and, when a flash is assigned, switch itself
 * off again afterwards.
 */
using UnityEngine;
using System.Collections;

public class MachineGun : MonoBehaviour {
	
	public enum GunType { machinegun, turretgun, sentrygun, grenadelauncher, rocketlauncher , missilelauncher};
	private ParticleEmitter hitParticles;
	public Renderer muzzleFlash;
	public float range = 1000f;
	public int bulletsLeft;
	private float nextFireTime;
	public int roundsPerShot;
	public float fireRate = 0.05F;
	public float force = 10f;
	public float damage = 5f;
	public int bulletsPerClip = 5;
	public int clips = 5;
	public float reloadTime = 0.2f;
	private float m_LastFrameShot = -1f;
	public int shotsFired;
	public float lagBetweenShots = 0.5f;
	public Transform ejectPoint;	
	public Rigidbody shell;
	public GameObject bullet;
	public Transform PrimaryShootPoint,SecondaryShootPoint;
	public GunType guntype;
	public bool isPlayerBullet = true;
	private Transform playerT;
	private Vector3 vBulletPosition;
	public float WaitBetweenBullets= 1;
	private bool pauseFiring = false;
	private GameObject objGamePlayUI;
	private GameObjectPool bulletPool,shellPool,grenadesPool,missilesPool, rocketsPool;
	private Transform trSpoint;

	void OnEnable()
	{
		// Enemy guns refill to 20 rounds each time they are enabled, so a reused enemy starts with
		// full ammo; FireOneShot's re-enable for the muzzle flash, on the frame of the shot, does not.
		if(!isPlayerBullet && m_LastFrameShot != Time.frameCount){
			bulletsLeft =20;
		}
	}
	
	void Awake ()
	{
	}
	
	void Start ()
	{
		objGamePlayUI = GameObject.Find("scriptObject");
		bulletPool = objGamePlayUI.GetComponent<createtrack>().bulletPool;
		shellPool = objGamePlayUI.GetComponent<createtrack>().shellPool;
		grenadesPool = objGamePlayUI.GetComponent<createtrack>().grenadesPool;
		rocketsPool = objGamePlayUI.GetComponent<createtrack>().rocketsPool;
		missilesPool = objGamePlayUI.GetComponent<createtrack>().missilesPool;
		hitParticles = GetComponentInChildren<ParticleEmitter> ();
		if (hitParticles) {
			hitParticles.emit = false;
		}
		
		// The part of the object's name after its first seven characters must equal "Primary" or
		// "Secondary" exactly for ammo to be loaded from the UI. A name shorter than seven
		// characters makes Substring throw.
		if(gameObject.name.Substring(7).Equals("Primary"))
			bulletsLeft = GameObject.Find("scriptObject").GetComponent<GameplayUI>().rightsideAmmos;
		else if(gameObject.name.Substring(7).Equals("Secondary"))
			bulletsLeft = GameObject.Find("scriptObject").GetComponent<GameplayUI>().leftsideAmmos;

		// Only the three gun types set roundsPerShot and lagBetweenShots here. The launcher types
		// keep their inspector values, and a roundsPerShot of 0 fires nothing.
		switch (guntype) {
		case GunType.machinegun:
			roundsPerShot = 1;
			lagBetweenShots = 0.2F;
			break;
		case GunType.turretgun:
			roundsPerShot = 2;
			lagBetweenShots = 0.2F;
			break;
		case GunType.sentrygun:
			roundsPerShot = 4;
			lagBetweenShots = 0.2F;
			break;
		}
	}
	
	
	public void StartFiring()
	{
		// The first call comes after 0.15 s, then one every WaitBetweenBullets seconds.
		// CancelInvoke by name in StopFiring cancels every pending Fire_Primary repeat.
		InvokeRepeating("Fire_Primary",.15F,WaitBetweenBullets);
	}
	
	public void StopFiring()
	{
		CancelInvoke("Fire_Primary");
	}
	
	private void PauseFiring()
	{
		pauseFiring = true;
	}
	
	private void ResumeFiring()
	{
		pauseFiring = false;
	}
	
	private void AddBullets(int bullets)
	{
		bulletsLeft += bullets;
	}
	
	void FixedUpdate()
	{
		
	}
	
	void LateUpdate ()
	{
		// While the game is paused or over, the flash and the component's enabled state stay as
		// they are.
		if (carscript.isGameOver || carscript.blnPause) {
			return;
		}

		if (muzzleFlash) {
			// On a shot frame the flash gets a random spin about its forward axis, and the gun's
			// AudioSource, if any, plays.
			if (m_LastFrameShot == Time.frameCount) {
				muzzleFlash.transform.localRotation = Quaternion.AngleAxis (Random.value * 360, Vector3.forward);
				muzzleFlash.enabled = true;
				
				if (GetComponent<AudioSource> ()) {
					GetComponent<AudioSource> ().Play ();
				}
			} else {
				muzzleFlash.enabled = false;
				enabled = false;
			}
		}
	}
	
	void Fire ()
	{
		StartCoroutine("Weapon_Fire");
	}	
	
	void Fire_Primary ()
	{
		if(carscript.blnPause || !(gameObject.active))
			return;
		
		trSpoint = PrimaryShootPoint;
		vBulletPosition = PrimaryShootPoint.position;
		StartCoroutine("Weapon_Fire");
	}	
	
	void Fire_Secondary ()
	{
		trSpoint = SecondaryShootPoint;
		vBulletPosition = SecondaryShootPoint.position;
		StartCoroutine("Weapon_Fire");
	}	
	
	IEnumerator Weapon_Fire ()
	{
		int shotCounter = 0;
		if (bulletsLeft <= 0)
		{
			bulletsLeft = 0;
			yield break;
		}
		
		if (carscript.isGameOver || pauseFiring)
		{
			yield break;
		}		
		
		// If nextFireTime has fallen more than one fireRate behind, it jumps to just before now,
		// so no backlog is replayed. Example: fireRate 0.05, Time.time 10 and nextFireTime 2 give
		// nextFireTime = 10 - deltaTime.
		if ((Time.time - fireRate) > nextFireTime)
		{
			nextFireTime = Time.time - Time.deltaTime;
		}
		
		// shotCounter is never reset, so one coroutine fires at most roundsPerShot rounds. The
		// later passes of the outer loop only advance nextFireTime until it reaches Time.time,
		// which has moved on during the yields.
		while (nextFireTime < Time.time)
		{
			while (shotCounter < roundsPerShot && bulletsLeft > 0)
			{
				FireOneShot();
				shotCounter += 1;
				shotsFired += 1;
				bulletsLeft--;
				
				if (bulletsLeft <= 0)
				{
					bulletsLeft = 0;
				}
				
				// The UI counter is refreshed after every single round, not once per burst.
				objGamePlayUI.SendMessage("UpdateBulletCounter");
				
				if (ejectPoint)
				{
					EjectShell();
				}
				// The wait also follows the last round of a burst. For the three bullet guns it is
				// 0.2 s per round.
				yield return new WaitForSeconds(lagBetweenShots);
			}
			nextFireTime += fireRate;
		}
	}
	
	void EjectShell ()
	{
		Vector3 position = ejectPoint.position;
		if (shell)
		{
			GameObject clone = shellPool.Spawn(position, Quaternion.identity,false);
			// The shell object comes from shellPool; the shell field only acts as a switch. The
			// integer Random.Range excludes its maximum, so the local velocity is x from -5 to -2,
			// y from 2 to 4 and z from 0 to 3, turned into world space by the gun's rotation.
			clone.GetComponent<Rigidbody>().velocity = transform.TransformDirection(Random.Range(-2,2) - 3, Random.Range(-1,2) + 3, - Random.Range( -2,2) + 1);
		}
	}
	
	void FireOneShot ()
	{
		GameObject clone=null;
		if(isPlayerBullet)
		{
			// vBulletPosition is reset only by Fire_Primary or Fire_Secondary. Within a burst,
			// each player round therefore spawns further along -z: the first at -2.5 and the
			// second at -2.5 - 15.5 - 2.5 = -20.5.
			vBulletPosition +=  new Vector3(0,0,-2.5f);
			// Random.Range(0,2) returns 0 or 1, so about half of player rockets and missiles
			// switch on their child Camera.
			int cameravalue = Random.Range(0,2);
			switch (guntype) {
			case GunType.machinegun:
			case GunType.turretgun:
			case GunType.sentrygun:
				clone = bulletPool.Spawn(vBulletPosition, Quaternion.Euler(0, 180, 0),true);
				clone.name = "playerbullet";
				break;
			case GunType.grenadelauncher:
				clone = grenadesPool.Spawn(vBulletPosition, Quaternion.Euler(0, 180, 0),true);
				clone.name = "playergrenade";
				break;
			case GunType.rocketlauncher:
				clone = rocketsPool.Spawn(vBulletPosition, Quaternion.Euler(0, 180, 0),true);
				clone.name = "playerrocket";
				if(cameravalue == 0)
					clone.transform.FindChild("Camera").GetComponent<Camera>().enabled=true;
				break;
			case GunType.missilelauncher:
				clone = missilesPool.Spawn(vBulletPosition, Quaternion.Euler(0, 180, 0),true);
				clone.name = "playermissile";
				if(cameravalue == 0)
					clone.transform.FindChild("Camera").GetComponent<Camera>().enabled=true;
				break;
			}
			
			clone.GetComponent<Rigidbody>().freezeRotation = true;
			// Player rounds are turned 180° about Y and pushed along the shoot point's forward
			// with 15000. Enemy rounds are pushed the opposite way with 7000. trSpoint keeps
			// whichever shoot point Fire_Primary or Fire_Secondary set last.
			clone.GetComponent<Rigidbody>().AddForce(trSpoint.forward * 15000);
			//setting unseen value to be higher so that.. we can never see destroying gameobject
			vBulletPosition +=  new Vector3(0,0,-15.5f);
		}
		else
		{
			// Subtracting a -2.5 z offset moves enemy rounds toward +z. Two steps per shot put
			// successive rounds at +2.5, +7.5 and so on.
			vBulletPosition -=  new Vector3(0,0,-2.5f);
			switch (guntype) {
			case GunType.machinegun:
			case GunType.turretgun:
			case GunType.sentrygun:
				clone = bulletPool.Spawn(vBulletPosition, Quaternion.Euler(0, 0, 0),true);
				clone.name = "enemybullet";
				break;
			case GunType.grenadelauncher:
				clone = grenadesPool.Spawn(vBulletPosition, Quaternion.Euler(0, 0, 0),true);
				clone.name = "enemygrenade";
				break;
			case GunType.rocketlauncher:
				clone = rocketsPool.Spawn(vBulletPosition, Quaternion.Euler(0, 0, 0),true);
				clone.name = "enemyrocket";
				clone.transform.FindChild("Camera").GetComponent<Camera>().enabled=false;
				break;
			case GunType.missilelauncher:
				clone = missilesPool.Spawn(vBulletPosition, Quaternion.Euler(0, 0, 0),true);
				clone.name = "enemymissile";
				clone.transform.FindChild("Camera").GetComponent<Camera>().enabled=false;
				break;
			}
			clone.GetComponent<Rigidbody>().freezeRotation = true;
			clone.GetComponentInChildren<Rigidbody>().AddForce(-trSpoint.forward * 7000);
			vBulletPosition -=  new Vector3(0,0,-2.5f);
		}
		
		// The recorded frame lets LateUpdate show the flash on this frame. It also lets OnEnable
		// tell this re-enable apart from a real activation.
		m_LastFrameShot = Time.frameCount;
		enabled = true;
	}
}
