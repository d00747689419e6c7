// The example host: loads a scene (Story unless one is named), then reads a player's commands,
// one a line, from standard input and runs frames of 1/60 s. See README.md for the commands.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
	/// <summary>
	/// One frame is 1/60 s, and wait converts seconds to frames with this value.
	/// </summary>
	const float FrameTime = 1f / 60;

	static void Main(string[] args)
	{
		// Both hooks are set before the first Load, so scene building and Resources.Load go
		// through Scenes.
		Engine.sceneBuilder = Scenes.Build;
		Engine.resourceLoader = Scenes.Load;
		Engine.Load(args.Length > 0 ? args[0] : "Story");
		string line;
		// Reading stops when a frame sets Engine.quit or when ReadLine returns null at the end of
		// input.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// RemoveEmptyEntries lets words be separated by several spaces. A blank line gives no
			// words and is skipped.
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0) Execute(words);
		}
	}

	/// <summary>
	/// The invariant culture makes 0.5 parse as a half whatever the machine's locale.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static void Frames(int count)
	{
		// Stops before the requested count once a frame sets Engine.quit.
		for (int i = 0; i < count && !Engine.quit; i++) Engine.Frame(FrameTime);
	}

	/// <summary>Runs one frame with the player's input taken inside it, after FixedUpdate.</summary>
	static void DuringFrame(Action input)
	{
		Engine.input = input;
		Frames(1);
	}

	static GameObject Active(string name)
	{
		// Prints a notice and returns null when nothing is found; every caller then does nothing.
		GameObject go = Engine.Find(name);
		if (go == null) Engine.Print("Nothing active is named " + name);
		return go;
	}

	static void Execute(string[] w)
	{
		// Commands index their words directly, so a missing argument throws
		// IndexOutOfRangeException.
		switch (w[0])
		{
			case "load": Engine.Load(w[1]); break;
			case "screen": Screen.width = int.Parse(w[1]); Screen.height = int.Parse(w[2]); break;
			case "wait":
				// Seconds are rounded to frames, with at least one: wait 0.5 runs 30 frames, and
				// wait 0.001 rounds to 0 but still runs 1.
				Frames(Math.Max(1, (int)Math.Round(Number(w[1]) / FrameTime)));
				// Keys added with key stay held through the frames of the next wait and are
				// released when it ends.
				Input.held.Clear();
				break;
			case "tilt": Input.acceleration = new Vector3(Number(w[1]), Number(w[2]), Number(w[3])); break;
			// The word must name a KeyCode member exactly, or Enum.Parse throws ArgumentException.
			case "key": Input.held.Add((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
			case "tap":
				DuringFrame(() =>
				{
					GameObject button = Active(w[1]);
					// Down and up are sent within one frame, so a tap is a whole press.
					if (button != null) { Touch(button, "OnMouseDown"); Touch(button, "OnMouseUp"); }
				});
				break;
			case "hit":
			case "leave":
				DuringFrame(() =>
				{
					GameObject a = Active(w[1]), b = Active(w[2]);
					// The command word picks enter for hit and exit for leave.
					if (a != null && b != null) Contact(a, b, w[0] == "hit");
				});
				break;
			case "send":
				DuringFrame(() =>
				{
					GameObject target = Active(w[1]);
					// An optional fourth word becomes the message's argument; without it, null is
					// passed.
					if (target != null) target.SendMessage(w[2], w.Length > 3 ? w[3] : null);
				});
				break;
			case "click":
				// The rest of the line is joined back with spaces, so a button name may contain
				// spaces.
				Engine.clickedButton = string.Join(" ", w.Skip(1));
				Frames(1);
				break;
			case "show":
				string name = string.Join(" ", w.Skip(1));
				// Engine.Find(name) is tried first and Engine.Find(name, false) only when it
				// returns null.
				GameObject shown = Engine.Find(name) ?? Engine.Find(name, false);
				if (shown == null) Engine.Print("Nothing is named " + name); else Show(shown);
				break;
			case "prefs":
				foreach (var e in PlayerPrefs.Entries) Engine.Print("  " + e.Key + " = " + Format(e.Value));
				break;
			default: Engine.Print("Unknown command " + w[0]); break;
		}
	}

	/// <summary>Unity sends OnMouseDown and OnMouseUp only to an active object whose collider is enabled.</summary>
	static void Touch(GameObject go, string message)
	{
		Collider collider = go.GetComponent<Collider>();
		if (!go.activeInHierarchy || collider == null || !collider.enabled) return;
		// The component list is copied first, so a handler that adds or removes components does
		// not change the sequence being walked.
		foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) Engine.Call(b, message);
	}

	/// <summary>Two colliders touch or part: triggers get OnTriggerEnter/Exit, solid bodies
	/// OnCollisionEnter with a contact; both objects hear it while both colliders are enabled.</summary>
	static void Contact(GameObject a, GameObject b, bool enter)
	{
		Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
		// Only the ordered pair (ca, cb) is looked up in Engine.ignored.
		if (ca == null || cb == null || !ca.enabled || !cb.enabled || Engine.ignored.Contains((ca, cb))) return;
		// A trigger on either side turns the whole contact into trigger messages for both objects.
		bool trigger = ca.isTrigger || cb.isTrigger;
		foreach ((GameObject self, GameObject other, Collider otherCollider) in new[] { (a, b, cb), (b, a, ca) })
		{
			// Trigger handlers receive the other object's collider; solid contacts receive a
			// Collision instead.
			object arg = otherCollider;
			if (!trigger)
			{
				// The normal points from the other object to self, at the midpoint. With a at (0,
				// 0, 0) and b at (0, 0, 2), a gets (0, 0, -1), b gets (0, 0, 1), and both get
				// point (0, 0, 1).
				Vector3 normal = (self.transform.position - other.transform.position).normalized;
				arg = new Collision { gameObject = other, contacts = new[] { new ContactPoint { point = (a.transform.position + b.transform.position) / 2, normal = normal } } };
			}
			string message = trigger ? (enter ? "OnTriggerEnter" : "OnTriggerExit") : (enter ? "OnCollisionEnter" : "OnCollisionExit");
			foreach (MonoBehaviour m in self.components.OfType<MonoBehaviour>().ToArray()) Engine.Call(m, message, arg, false, true);
		}
	}

	static string Format(object value)
	{
		// A UnityEngine.Object that tests false prints null, as a real null does.
		if (value == null || (value is UnityEngine.Object o && !o)) return "null";
		// Strings are handled before the IEnumerable case, which would otherwise list their
		// characters. Newlines are escaped so each entry stays on one line.
		if (value is string s) return "\"" + s.Replace("\n", "\\n") + "\"";
		if (value is UnityEngine.Object obj) return obj.name;
		// Up to three decimals without trailing zeros: 1.23456 prints 1.235 and 2 prints 2.
		if (value is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
		// Collections print recursively, so a list holding 1 and a string a prints [1, "a"].
		if (value is IEnumerable list) return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	static void Show(GameObject go)
	{
		Engine.Print(go.name + ": active " + go.activeInHierarchy + ", tag " + go.tag + ", position " + go.transform.position
			+ ", local " + go.transform.localPosition + ", rotation " + go.transform.eulerAngles + ", scale " + go.transform.localScale);
		if (go.transform.childCount > 0)
			Engine.Print("  children " + string.Join(" ", go.transform.children.Select(c => c.name + (c.gameObject.activeSelf ? "+" : "-"))));
		foreach (Component c in go.components.Skip(1))
		{
			string line = c.GetType().Name + ":";
			// Specific types are tested before Behaviour, so a component matched here shows only
			// these properties and never its public fields.
			if (c is Renderer r) line += " enabled " + r.enabled + ", material " + (r.shared == null ? "none" : r.shared.name + " " + r.shared.color);
			else if (c is TextMesh t) line += " text " + Format(t.text);
			else if (c is Camera cam) line += " enabled " + cam.enabled + ", fieldOfView " + Format(cam.fieldOfView);
			else if (c is AudioSource au) line += " clip " + Format(au.clip) + ", playing " + au.isPlaying;
			else if (c is Light l) line += " enabled " + l.enabled + ", intensity " + Format(l.intensity);
			else if (c is Rigidbody rb) line += " velocity " + rb.velocity + ", constraints " + rb.constraints;
			else if (c is Collider col) line += " enabled " + col.enabled + ", trigger " + col.isTrigger;
			else if (c is ParticleEmitter pe) line += " emit " + pe.emit;
			else if (c is Behaviour be)
			{
				line += " enabled " + be.enabled;
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) line += "; " + f.Name + " " + Format(f.GetValue(c));
				// Const fields are left out; static values are read with a null instance.
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => !f.IsLiteral)) line += "; static " + f.Name + " " + Format(f.GetValue(null));
			}
			Engine.Print("  " + line);
		}
	}
}
