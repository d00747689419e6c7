/*
 * Retires objects once they are 56 units behind the camera. Pooled ones stop their child guns and
 * are deactivated, which returns them to the position captured on enable. Other objects are
 * destroyed.
 */
using UnityEngine;

public class removeobjects : MonoBehaviour {
	
	public GameObjectPool pool;
	public bool isFromPool = false;
	private Vector3 actualPosition;
	
	void OnEnable()
	{
		actualPosition = gameObject.transform.position;
	}
	
	void OnDisable()
	{
		if (isFromPool) {
			gameObject.transform.position = actualPosition;
		}
	}
	
	void Start () {
		
	}
	
	void Update () {
		// if is is start game scenario, do not remove anything
		if (carscript.isStartingScenario == true) return;
		
		// Nothing is retired during the starting scenario. Spawns sit at negative z offsets, so a
		// growing z means the object has fallen behind the camera.
		if (this.transform.position.z >=  Camera.main.transform.position.z + 56)
		{
			if (isFromPool) {
				if(gameObject.GetComponentInChildren<MachineGun>()) {
					MachineGun[] weaponList = gameObject.GetComponentsInChildren<MachineGun>();
					foreach(MachineGun wps in weaponList) {
						wps.StopFiring();
					}				
				}
				gameObject.SetActiveRecursively(false);
			} else {
				Destroy(gameObject);
			}
		}
    }
}
