using UnityEngine;

/// <summary>
/// Listeners of a button's touches; source says which collider was touched.
/// </summary>
public delegate void ObserverColliderTouchEventHandler(ObserverTouch source);

/// <summary>
/// One touch on a button's collider.
/// </summary>
public class ObserverTouch {
	public Collider TouchCollider;

	public ObserverTouch(Collider touchCollider) {
		TouchCollider = touchCollider;
	}
}

/// <summary>
/// Sits on each button's collider and tells the listeners when it is touched and released. Unity
/// sends OnMouseDown and OnMouseUp for a touch too, and only while the object is active and its
/// collider enabled.
/// </summary>
public class ObserverCollider : MonoBehaviour {
	public event ObserverColliderTouchEventHandler TouchDown;
	public event ObserverColliderTouchEventHandler TouchUp;

	void OnMouseDown() {
		if (TouchDown != null) {
			TouchDown(new ObserverTouch(GetComponent<Collider>()));
		}
	}

	void OnMouseUp() {
		if (TouchUp != null) {
			TouchUp(new ObserverTouch(GetComponent<Collider>()));
		}
	}
}
