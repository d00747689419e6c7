// Stand-in for the Unity engine's built-in components and assets: renderers and materials,
// cameras, colliders, rigidbodies, contacts and line casts, audio, lights, text meshes, particle
// emitters and animations. Nothing is drawn, simulated or heard: each keeps the state that the
// scripts set and read, and the host prints it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Material : Object
	{
		internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture mainTexture;

		internal Material(string name) { this.name = name; }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : new Color(1, 1, 1, 1); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		internal Material shared;
		bool instanced;

		/// <summary>Reading makes this renderer's own copy, named "NAME (Instance)".</summary>
		public Material material
		{
			get
			{
				if (!instanced && shared != null) { shared = new Material(shared) { name = shared.name + " (Instance)" }; instanced = true; }
				return shared;
			}
			set { shared = value; instanced = false; }
		}

		public Bounds bounds { get { return new Bounds { center = transform.position, extents = Vector3.Scale(transform.localScale, new Vector3(0.5f, 0.5f, 0.5f)) }; } }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float aspect { get { return Screen.width / (float)Screen.height; } }
		public static Camera main { get { return Engine.MainCamera(); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = (float)System.Math.Tan(fieldOfView * System.Math.PI / 360) * p.z, w = h * aspect;
			return new Vector3((p.x / w + 1) / 2 * Screen.width, (p.y / h + 1) / 2 * Screen.height, p.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public enum RigidbodyConstraints { None = 0, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool freezeRotation;
		public RigidbodyConstraints constraints;
		/// <summary>One physics step of the force on a unit mass, kept as velocity; nothing moves.</summary>
		public void AddForce(Vector3 force)
		{
			if ((constraints & RigidbodyConstraints.FreezePosition) == 0) velocity += force * Time.fixedDeltaTime;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			Engine.ignored.Add((collider1, collider2));
			Engine.ignored.Add((collider2, collider1));
		}

		/// <summary>The nearest enabled collider of an active object that the segment enters, each
		/// taken as an upright box of its object's scale. One that holds the start is not hit.</summary>
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject g in Engine.scene)
			{
				Collider c = g.GetComponent<Collider>();
				if (c == null || !c.enabled || !g.activeInHierarchy) continue;
				Vector3 from = start - g.transform.position, d = end - start, half = g.transform.localScale * 0.5f;
				float enter = 0, exit = 1;
				Slab(from.x, d.x, half.x, ref enter, ref exit);
				Slab(from.y, d.y, half.y, ref enter, ref exit);
				Slab(from.z, d.z, half.z, ref enter, ref exit);
				if (enter > 0 && enter <= exit && enter < nearest) { nearest = enter; hitInfo.transform = g.transform; }
			}
			return hitInfo.transform != null;
		}

		/// <summary>Narrows the part of the segment, enter to exit, that lies between two faces.</summary>
		static void Slab(float from, float d, float half, ref float enter, ref float exit)
		{
			if (d == 0) { if (System.Math.Abs(from) > half) exit = -1; return; }
			float t1 = (-half - from) / d, t2 = (half - from) / d;
			enter = System.Math.Max(enter, System.Math.Min(t1, t2));
			exit = System.Math.Min(exit, System.Math.Max(t1, t2));
		}
	}

	public class AudioClip : Object
	{
		internal float length;
		internal AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		internal float startedAt = -1;

		public void Play() { startedAt = Time.realtime; }
		public void Stop() { startedAt = -1; }
		/// <summary>True from Play for the clip's length in real time, or until Stop when looping.</summary>
		public bool isPlaying { get { return startedAt >= 0 && clip != null && (loop || Time.realtime - startedAt < clip.length); } }
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Animation : Behaviour { }

	[System.AttributeUsage(System.AttributeTargets.Class)]
	public class RequireComponent : System.Attribute
	{
		public RequireComponent(System.Type requiredComponent) { }
	}
}
