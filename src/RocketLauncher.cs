/*
 * Launches rigidbody projectiles from the scene object named shoot_point, with a cooldown and a
 * limited ammo count.
 */
using UnityEngine;

public class RocketLauncher : MonoBehaviour {
	public Rigidbody projectile;
	private Transform trSpawnPoint;
	public float initialSpeed = 10f;
	public float reloadTime = 0.5f;
	public float ammoCount = 100f;

	private float lastShot = -10f;
	// Use this for initialization
	void Start () {
		trSpawnPoint = GameObject.Find("shoot_point").transform;
	}
	
	
	public void Fire()
	{
		// A shot needs more than reloadTime since lastShot and ammo left. lastShot starts at -10,
		// so the first shot is allowed at once.
		if(Time.time > reloadTime + lastShot && ammoCount > 0)
		{
			Rigidbody rocketclone = Instantiate(projectile,new Vector3(trSpawnPoint.position.x,trSpawnPoint.position.y,trSpawnPoint.position.z+.1F),trSpawnPoint.rotation) as Rigidbody;
					// The rocket flies along the launcher's forward at initialSpeed.
					rocketclone.velocity = transform.TransformDirection(new Vector3(0, 0, initialSpeed));
					trSpawnPoint.GetComponent<AudioSource>().Play();
					// The rocket ignores the launcher root's collider, so it does not hit its own
					// vehicle when spawned 0.1 along world z from the spawn point.
					Physics.IgnoreCollision(rocketclone.GetComponent<Collider>(),transform.root.GetComponent<Collider>());
			lastShot = Time.time;
			ammoCount--;
		}
	}	
}
