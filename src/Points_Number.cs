/*
 * Moves the object upward at speed units per second and destroys it destroyTime seconds after
 * Start.
 */
using UnityEngine;
using System.Collections;

public class Points_Number : MonoBehaviour {
	public float speed;
	public float destroyTime;
	void Start () {
		StartCoroutine("DestroyGO");
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.up * speed * Time.smoothDeltaTime);
	}
	
	IEnumerator DestroyGO()
	{
		yield return new WaitForSeconds(destroyTime);
		Destroy(gameObject);
	}
}
