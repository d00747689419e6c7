// Stand-in for the iTween tweening plug-in: one iTween component on the target per tween, which
// moves, rotates, scales, punches or fades it over time (linearly, whatever the ease type) and
// then sends oncomplete to oncompletetarget with oncompleteparams.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutBounce }
	public enum LoopType { none, loop, pingPong }

	public bool isRunning = true;
	string kind;
	Hashtable args;
	float duration = 1, elapsed;
	bool local, realtime;
	LoopType loopType;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punch", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }

	static float Number(object value) { return Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture); }

	/// <summary>A new tween of the same kind on the target replaces the old one; one with the
	/// same arguments as the old one is dropped, and the old one runs on.</summary>
	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween old in target.components.OfType<iTween>().Where(t => t.kind == kind).ToArray())
		{
			if (old.args.Count == args.Count && args.Keys.Cast<object>().All(k => old.args.Contains(k) && Equals(old.args[k], args[k]))) return;
			Engine.RemoveComponent(old);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		if (args.Contains("time")) tween.duration = Number(args["time"]);
		tween.local = args.Contains("islocal") && (bool)args["islocal"];
		tween.realtime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		if (args.Contains("looptype")) tween.loopType = (LoopType)args["looptype"];
		tween.from = tween.Current();
		tween.to = tween.from;
		if (kind == "fade") tween.to.x = Number(args["alpha"]);
		else if (kind == "punch") tween.to = Vector3.zero;
		foreach (string axis in new[] { "x", "y", "z" })
			if (kind != "fade" && args.Contains(axis))
			{
				float v = Number(args[axis]);
				if (axis == "x") tween.to.x = v; else if (axis == "y") tween.to.y = v; else tween.to.z = v;
			}
	}

	Vector3 Current()
	{
		Transform t = transform;
		switch (kind)
		{
			case "move": return local ? t.localPosition : t.position;
			case "rotate": return t.eulerAngles;
			case "fade": Renderer r = GetComponentsInChildren<Renderer>().FirstOrDefault(); return new Vector3(r != null && r.shared != null ? r.material.color.a : 1, 0, 0);
			default: return t.localScale;
		}
	}

	void Apply(float f)
	{
		Transform t = transform;
		Vector3 v = Vector3.Lerp(from, to, f);
		switch (kind)
		{
			case "move": if (local) t.localPosition = v; else t.position = v; break;
			case "rotate":
				t.eulerAngles = new Vector3(Mathf.Lerp(from.x, from.x + Angle(to.x - from.x), f), Mathf.Lerp(from.y, from.y + Angle(to.y - from.y), f), Mathf.Lerp(from.z, from.z + Angle(to.z - from.z), f));
				break;
			case "scale": t.localScale = v; break;
			// Swells once along half a sine wave and settles back, unlike iTween, whose punch
			// wobbles back and forth as it dies away.
			case "punch": t.localScale = from + to * (float)Math.Sin(Math.PI * f); break;
			case "fade":
				foreach (Renderer r in gameObject.Tree(false).SelectMany(g => g.components.OfType<Renderer>()).Where(r => r.shared != null))
				{
					Color c = r.material.color;
					c.a = v.x;
					r.material.color = c;
				}
				break;
		}
	}

	static float Angle(float delta) { delta %= 360; return delta > 180 ? delta - 360 : delta < -180 ? delta + 360 : delta; }

	void Update()
	{
		if (!isRunning) return;
		elapsed += realtime ? Time.unscaledDeltaTime : Time.deltaTime;
		float f = duration <= 0 ? 1 : Mathf.Clamp(elapsed / duration, 0, 1);
		Apply(f);
		if (f < 1) return;
		if (loopType == LoopType.loop) { elapsed = 0; Apply(0); return; }
		if (loopType == LoopType.pingPong) { elapsed = 0; Vector3 swap = from; from = to; to = swap; return; }
		if (kind == "punch") transform.localScale = from;
		Engine.RemoveComponent(this);
		if (args.Contains("oncomplete"))
		{
			GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			target.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
		}
	}
}
