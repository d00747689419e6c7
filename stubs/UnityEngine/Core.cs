// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, behaviours and
// transforms, as the game's scripts use them. The frame loop behind them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		/// <summary>
		/// Equals compares references only, so a destroyed object does not equal null here, unlike
		/// ==; Unity's Equals treats a destroyed object as null, as its == does.
		/// </summary>
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DestroyObject(Object obj) { Engine.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target) { ((target as GameObject) ?? ((Component)target).gameObject).kept = true; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, awake, inScene, kept;
		public string tag { get; set; } = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		internal bool activeInHierarchy
		{
			get { for (Transform t = transform; t != null; t = t.parentT) if (!t.gameObject.activeSelf) return false; return true; }
		}

		/// <summary>Unity 4: reads whether the object is active in the hierarchy, sets it alone.</summary>
		public bool active { get { return activeInHierarchy; } set { Engine.SetActive(this, value, false); } }
		public void SetActiveRecursively(bool state) { Engine.SetActive(this, state, true); }

		internal T Attach<T>(T c) where T : Component
		{
			c.go = this;
			components.Add(c);
			return c;
		}

		internal T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			if (inScene && !Engine.building && c is MonoBehaviour b) Engine.Refresh(b);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		internal IEnumerable<GameObject> Tree(bool activeOnly)
		{
			if (activeOnly && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject g in child.gameObject.Tree(activeOnly)) yield return g;
		}

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return Tree(true).SelectMany(g => g.components.OfType<T>()).ToArray(); }

		public void SendMessage(string methodName, object value = null) { Engine.Send(new[] { this }, methodName, value); }
		public void BroadcastMessage(string methodName, object value = null) { Engine.Send(Tree(true).ToArray(), methodName, value); }

		public static GameObject Find(string name) { return Engine.Find(name); }
		/// <summary>
		/// An unknown or undefined tag gives null here, while Unity throws an exception for a tag
		/// that is not defined.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Engine.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
		public void BroadcastMessage(string methodName, object value = null) { go.BroadcastMessage(methodName, value); }
		/// <summary>A copy of the component's own state, for Instantiate.</summary>
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; if (this is MonoBehaviour b && go.inScene && !Engine.building) Engine.Refresh(b); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate }); }
		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == (object)this); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(Engine.Call(this, methodName, null, true) as IEnumerator); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos, localScl = new Vector3(1, 1, 1);
		Quaternion localRot = Quaternion.identity;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		Vector3 ParentScale { get { Vector3 s = new Vector3(1, 1, 1); for (Transform t = parentT; t != null; t = t.parentT) s = Vector3.Scale(s, t.localScl); return s; } }

		public Vector3 position
		{
			// The scales of all ancestors are multiplied and applied along the local axes before
			// any rotation; Unity applies each ancestor's scale after the rotations below it, so
			// the results match only where those scales are uniform or the rotations in between
			// are identity.
			get { return parentT == null ? localPos : parentT.position + parentT.rotation * Vector3.Scale(localPos, ParentScale); }
			set { localPos = parentT == null ? value : Vector3.Unscale(Quaternion.Inverse(parentT.rotation) * (value - parentT.position), ParentScale); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform parent
		{
			get { return parentT; }
			set
			{
				// World position and rotation are kept, but localScale is left as it was, so the
				// world scale follows the new parent; Unity's parent setter keeps the world scale
				// as well.
				Vector3 p = position; Quaternion r = rotation;
				SetParent(value);
				position = p; rotation = r;
			}
		}

		internal void SetParent(Transform p)
		{
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
		}

		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>A child by name or by path of names, active or not.</summary>
		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
				if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
			return t;
		}

		public void DetachChildren() { foreach (Transform c in children.ToArray()) c.parent = null; }
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 eulerAngles) { localRot = localRot * Quaternion.Euler(eulerAngles); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public Vector3 TransformDirection(float x, float y, float z) { return TransformDirection(new Vector3(x, y, z)); }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
		internal override Component Copy() { Transform t = new Transform(); t.localPos = localPos; t.localRot = localRot; t.localScl = localScl; return t; }
	}
}
