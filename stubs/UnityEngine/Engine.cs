// Stand-in for the Unity engine's player loop: the scene's objects, the lifecycle messages
// (Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnGUI, OnDisable), SendMessage,
// invokes, coroutines, Instantiate, Destroy and scene loading. The host (example/) builds the
// scenes and drives the frames through the internal members here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Invocation { internal MonoBehaviour owner; internal string method; internal float at, repeat; }

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Object> doomed = new List<Object>();
		internal static bool building, quit;
		static int prefabDepth;
		static float fixedTime;
		internal static string pendingLevel, clickedButton;
		/// <summary>The player's input of this frame, run after FixedUpdate and before Update.</summary>
		internal static Action input;
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		/// <summary>Builds the scene of that name; false when there is none. Set by the host.</summary>
		internal static Func<string, bool> sceneBuilder = name => false;
		/// <summary>Hands out the prefab at a Resources path, or null. Set by the host.</summary>
		internal static Func<string, Object> resourceLoader = path => null;
		internal static TextWriter output = Console.Out;

		internal static void Print(string line) { output.WriteLine(line); output.Flush(); }

		internal static void Register(GameObject go)
		{
			go.inScene = prefabDepth == 0;
			if (go.inScene) scene.Add(go);
		}

		/// <summary>Builds a prefab: an object that is not in the scene, neither found nor updated.</summary>
		internal static GameObject Prefab(Func<GameObject> build)
		{
			prefabDepth++;
			try { return build(); } finally { prefabDepth--; }
		}

		// ---- lifecycle ----

		internal static void Refresh(MonoBehaviour b)
		{
			GameObject go = b.gameObject;
			bool on = go.inScene && !b.destroyed && go.activeInHierarchy;
			if (on && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
			bool shouldLive = on && b.enabled && !b.destroyed;
			if (shouldLive && !b.live) { b.live = true; Call(b, "OnEnable"); }
			else if (!shouldLive && b.live) { b.live = false; Call(b, "OnDisable"); }
			if (!on) routines.RemoveAll(r => ReferenceEquals(r.owner, b));
		}

		internal static void Refresh(GameObject root)
		{
			foreach (GameObject g in root.Tree(false).ToArray())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) Refresh(b);
		}

		internal static void SetActive(GameObject go, bool state, bool recursive)
		{
			foreach (GameObject g in recursive ? go.Tree(false).ToArray() : new[] { go }) g.activeSelf = state;
			if (go.inScene && !building) Refresh(go);
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return scene.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());
		}

		/// <summary>Sends a frame message to every live script, starting first any that has not started.</summary>
		static void Each(string message)
		{
			foreach (MonoBehaviour b in Live())
			{
				if (b.live && !b.started && !b.destroyed) { b.started = true; Call(b, "Start", null, false, true); }
				if (message != null && b.live && !b.destroyed) Call(b, message);
			}
		}

		/// <summary>Runs one frame of dt seconds of real time.</summary>
		internal static void Frame(float dt)
		{
			Time.frameCount++;
			Time.realtime += dt;
			Time.unscaledDeltaTime = dt;
			float gameDt = dt * Time.timeScale;
			Time.deltaTime = gameDt;
			Each(null);
			fixedTime += gameDt;
			// All whole fixed steps in the accumulated game time run, uncapped, where Unity limits
			// a frame's time by Time.maximumDeltaTime; with a 0.02 step and a 0.05 frame, two
			// steps run and 0.01 carries over.
			while (fixedTime >= Time.fixedDeltaTime)
			{
				fixedTime -= Time.fixedDeltaTime;
				// Time.time keeps the last frame's value during FixedUpdate, where Unity's
				// Time.time there reads Time.fixedTime.
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
			}
			Time.deltaTime = gameDt;
			Time.time += gameDt;
			Action act = input;
			input = null;
			if (act != null) act();
			Each("Update");
			RunInvokes();
			RunRoutines();
			Each("LateUpdate");
			// OnGUI gets one call a frame; Unity calls it once per GUI event, usually a layout and
			// a repaint pass per frame plus one per input event.
			Each("OnGUI");
			clickedButton = null;
			EndOfFrame();
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				while (invokes.Contains(i) && i.at <= Time.time)
				{
					if (i.owner.destroyed) { invokes.Remove(i); break; }
					if (i.repeat < 0) invokes.Remove(i); else i.at += Math.Max(i.repeat, 0.0001f);
					Call(i.owner, i.method, null, true);
				}
			}
		}

		internal static void EndOfFrame()
		{
			while (doomed.Count > 0)
			{
				Object o = doomed[0];
				doomed.RemoveAt(0);
				if (o is GameObject g) Remove(g); else if (o is Component c && !c.destroyed) RemoveComponent(c);
			}
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; Load(level); }
		}

		internal static void RemoveComponent(Component c)
		{
			Retire(c);
			c.gameObject.components.Remove(c);
		}

		/// <summary>Marks a component destroyed: OnDisable if it was live, and its invokes and coroutines go.</summary>
		static void Retire(Component c)
		{
			c.destroyed = true;
			// Only OnDisable is sent; Unity also sends OnDestroy to a script on an object that had
			// been active.
			if (c is MonoBehaviour b && b.live) { b.live = false; Call(b, "OnDisable"); }
			invokes.RemoveAll(i => ReferenceEquals(i.owner, c));
			routines.RemoveAll(r => ReferenceEquals(r.owner, c));
		}

		static void Remove(GameObject root)
		{
			if (root.destroyed) return;
			root.transform.SetParent(null);
			foreach (GameObject g in root.Tree(false).ToArray())
			{
				foreach (Component c in g.components.ToArray()) Retire(c);
				g.destroyed = true;
				scene.Remove(g);
			}
		}

		internal static void Destroy(Object obj)
		{
			if (obj is null) return;
			// An object outside the scene, such as a prefab, is marked destroyed at once with its
			// tree; Unity refuses to destroy an asset and logs an error.
			if (obj is GameObject g && !g.inScene) { foreach (GameObject t in g.Tree(false)) t.destroyed = true; return; }
			if (!doomed.Contains(obj)) doomed.Add(obj);
		}

		/// <summary>Loads a scene: every object but those kept goes, then the host builds the new one.</summary>
		internal static void Load(string level)
		{
			Print("Scene: loading " + level);
			List<GameObject> old = scene.Where(g => g.transform.parentT == null && !g.kept).ToList();
			building = true;
			bool built;
			try { built = sceneBuilder(level); } finally { building = false; }
			if (!built)
			{
				Print("Error: Level '" + level + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			List<GameObject> fresh = scene.Where(g => g.transform.parentT == null && !old.Contains(g)).ToList();
			foreach (GameObject g in old) Remove(g);
			foreach (GameObject g in fresh) Refresh(g);
		}

		// ---- messages ----

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = m;
		}

		/// <summary>Calls a script's method by name, printing what it throws; a returned
		/// IEnumerator is run as a coroutine where asked.</summary>
		internal static object Call(MonoBehaviour b, string name, object arg = null, bool complain = false, bool asRoutine = false)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null)
			{
				if (complain) Print("Error: Trying to Invoke method: " + b.GetType().Name + "." + name + " couldn't be called.");
				return null;
			}
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) };
				object result = m.Invoke(b, args);
				if (asRoutine && result is IEnumerator e) StartRoutine(b, e);
				return result;
			}
			catch (TargetInvocationException ex) { Report(b, name, ex.InnerException); }
			catch (Exception ex) { Report(b, name, ex); }
			return null;
		}

		static object Convert(object arg, Type type)
		{
			if (arg == null || type.IsInstanceOfType(arg)) return arg;
			if (arg is string s && type.IsEnum) return Enum.Parse(type, s);
			return System.Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static void Report(MonoBehaviour b, string where, Exception ex)
		{
			Print("Exception in " + b.GetType().Name + "." + where + ": " + ex.GetType().Name + ": " + ex.Message);
		}

		internal static void Send(GameObject[] targets, string method, object arg)
		{
			bool received = false;
			foreach (GameObject g in targets)
			{
				if (!g.activeInHierarchy) continue;
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
					if (Method(b.GetType(), method) != null) { received = true; Call(b, method, arg, false, true); }
			}
			if (!received && targets.Any(g => g.activeInHierarchy)) Print("Error: SendMessage " + method + " has no receiver!");
		}

		// ---- coroutines ----

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			if (routine == null) return c;
			if (!owner.gameObject.activeInHierarchy)
			{
				Print("Error: Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return c;
			}
			c.stack.Push(routine);
			routines.Add(c);
			Advance(c);
			return c;
		}

		static void RunRoutines()
		{
			foreach (Coroutine c in routines.ToArray())
				if (routines.Contains(c) && (c.waitFor == null || c.waitFor.done) && Time.time >= c.until && Time.frameCount > c.frame) Advance(c);
		}

		static void Advance(Coroutine c)
		{
			c.waitFor = null;
			while (c.stack.Count > 0)
			{
				bool more;
				try { more = c.stack.Peek().MoveNext(); }
				catch (Exception ex) { Report(c.owner, "coroutine", ex); c.stack.Clear(); break; }
				if (!more) { c.stack.Pop(); continue; }
				object y = c.stack.Peek().Current;
				if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
				c.frame = Time.frameCount;
				// Any other yield, null included, resumes at the next frame's coroutine pass after
				// Update; Unity resumes some instructions, such as WaitForFixedUpdate, elsewhere
				// in the frame.
				c.until = y is WaitForSeconds w ? Time.time + w.seconds : Time.time;
				c.waitFor = y as Coroutine;
				return;
			}
			c.done = true;
			routines.Remove(c);
		}

		// ---- finding and copying ----

		internal static GameObject Find(string path, bool activeOnly = true)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject g in scene)
			{
				if (g.name != parts[parts.Length - 1] || (activeOnly && !g.activeInHierarchy)) continue;
				Transform t = g.transform;
				int i = parts.Length - 2;
				for (; i >= 0 && (t = t.parentT) != null && t.name == parts[i]; i--) { }
				if (i < 0 && (!path.StartsWith("/") || t.parentT == null)) return g;
			}
			return null;
		}

		internal static Camera MainCamera()
		{
			foreach (GameObject g in scene)
				if (g.tag == "MainCamera" && g.activeInHierarchy)
					foreach (Camera c in g.components.OfType<Camera>()) if (c.enabled) return c;
			return null;
		}

		/// <summary>Copies an object with its children and components. References inside the
		/// copied hierarchy point at the copies; the copy wakes when it is active.</summary>
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject copy;
			try { copy = Clone(source, null, map); } finally { building = wasBuilding; }
			foreach (Component c in map.Values.OfType<Component>()) Rewire(c, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!building) Refresh(copy);
			return map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			map[source] = copy;
			copy.components.Clear();
			foreach (Component c in source.components)
			{
				Component d = c is MonoBehaviour ? CopyScript((MonoBehaviour)c) : c.Copy();
				d.destroyed = false;
				copy.Attach(d);
				map[c] = d;
			}
			copy.transform.SetParent(parent);
			foreach (Transform child in source.transform.children) Clone(child.gameObject, copy.transform, map);
			return copy;
		}

		static IEnumerable<FieldInfo> Fields(Type type, Type stop)
		{
			for (Type t = type; t != null && t != stop; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		/// <summary>A new script of the same class with the inspector's (public) fields copied.</summary>
		static MonoBehaviour CopyScript(MonoBehaviour b)
		{
			MonoBehaviour d = (MonoBehaviour)Activator.CreateInstance(b.GetType(), true);
			// Every public field is copied whatever its type, and no private one; Unity copies
			// serialized fields, which include private ones marked SerializeField and leave out
			// public ones of types it cannot serialize.
			foreach (FieldInfo f in Fields(b.GetType(), typeof(MonoBehaviour)).Where(f => f.IsPublic)) f.SetValue(d, f.GetValue(b));
			d.isEnabled = b.isEnabled;
			return d;
		}

		static void Rewire(Component c, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(c.GetType(), typeof(Component)))
			{
				object v = f.GetValue(c);
				// A field holding one Object or an array of them is pointed at the copies, but a
				// List of them is not, where Unity remaps serialized lists too.
				if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
				else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
				{
					Array n = (Array)a.Clone();
					for (int i = 0; i < n.Length; i++)
						if (n.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) n.SetValue(m, i);
					f.SetValue(c, n);
				}
			}
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float until;
		internal int frame;
		internal Coroutine waitFor;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
