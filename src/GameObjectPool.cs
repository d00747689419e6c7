using UnityEngine;

/// <summary>
/// A fixed set of scene objects handed out again and again. An inactive object is free; an object
/// goes back to the pool by being deactivated, through Destroy or by its own script.
/// </summary>
public class GameObjectPool {
	private GameObject[] objects;

	/// <summary>
	/// With deactivateAll every object is hidden now, children included, so the whole set starts
	/// free.
	/// </summary>
	public GameObjectPool(GameObject[] objects, bool deactivateAll) {
		this.objects = objects;
		if (deactivateAll) {
			foreach (GameObject obj in objects) {
				obj.SetActiveRecursively(false);
			}
		}
	}

	/// <summary>
	/// Places and activates the first free object. With activateChildren its children come back
	/// too; otherwise only the object itself is switched on. Returns null when none is free.
	/// </summary>
	public GameObject Spawn(Vector3 position, Quaternion rotation, bool activateChildren) {
		for (int i = 0; i < objects.Length; i++) {
			if (!objects[i].active) {
				return Activate(objects[i], position, rotation, activateChildren);
			}
		}
		return null;
	}

	/// <summary>
	/// Places and activates, children included, a free object picked at random, or returns null
	/// when none is free.
	/// </summary>
	public GameObject SpawnRandom(Vector3 position, Quaternion rotation) {
		int free = 0;
		foreach (GameObject obj in objects) {
			if (!obj.active) free++;
		}
		if (free == 0) return null;
		// Random.Range leaves the max out, so pick is 0 to free-1.
		int pick = Random.Range(0, free);
		foreach (GameObject obj in objects) {
			if (!obj.active && pick-- == 0) {
				return Activate(obj, position, rotation, true);
			}
		}
		return null;
	}

	/// <summary>
	/// Hands an object back: it is deactivated with its children, not destroyed.
	/// </summary>
	public void Destroy(GameObject obj) {
		obj.SetActiveRecursively(false);
	}

	private GameObject Activate(GameObject obj, Vector3 position, Quaternion rotation, bool activateChildren) {
		obj.transform.position = position;
		obj.transform.rotation = rotation;
		if (activateChildren) {
			obj.SetActiveRecursively(true);
		} else {
			obj.active = true;
		}
		return obj;
	}
}
