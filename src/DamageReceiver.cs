/*
 * Tracks hit points and, once they reach zero, starts a child fire emitter and after
 * detonationDelay seconds broadcasts Detonate, which darkens the material, launches the body
 * upward, enables spinning, plays a sound and detaches the fire.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class DamageReceiver : MonoBehaviour
{
	public float hitPoints = 100;
	public float detonationDelay;
	public Transform explosion;
	private Color effectColor;
	private Color effectSpecColor;
	private Color effectEmissionColor;

	void ApplyDamage(float damage) 
	{
		// Ignores hits after death so Invoke is scheduled only once; e.g. 100 hit points and two
		// hits of 60 give 40, then -20, which triggers.
		if (hitPoints <= 0) return;
		hitPoints -= damage;
		if (hitPoints <= 0) {
			ParticleEmitter fireEmitter = GetComponentInChildren<ParticleEmitter>();
			if (fireEmitter) {
				fireEmitter.emit = true;
			}
			
			Invoke("DelayedDetonate", detonationDelay);
		}
	}
	
	void DelayedDetonate()
	{
		// Reaches Detonate on every component of this object and its children, this one included.
		BroadcastMessage("Detonate");
	}
	
	void Detonate()
	{

		effectColor = new Color(0.585f, 0.585f, 0.585f);
		effectSpecColor = new Color(0.196f, 0.196f, 0.196f);
		effectEmissionColor = new Color(0.000f, 0.000f, 0.000f);
		gameObject.transform.GetComponent<Renderer>().material.SetColor("_Color", effectColor);
		gameObject.transform.GetComponent<Renderer>().material.SetColor("_SpecColor", effectSpecColor);
		gameObject.transform.GetComponent<Renderer>().material.SetColor("_Emission", effectEmissionColor);
		gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 2000);
		gameObject.transform.GetComponent<RotateObject>().enabled = true;
		gameObject.transform.GetComponent<AudioSource>().Play();

		ParticleEmitter fireEmitter = GetComponentInChildren<ParticleEmitter>();
		if (fireEmitter) {
			fireEmitter.emit = false;
			// Unparenting leaves the stopped emitter behind instead of flying off with the body.
			fireEmitter.transform.parent = null;
		}
	}
}
