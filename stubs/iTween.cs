// Stand-in for the iTween plug-in and its MoveTo extension: tweens of position, rotation and scale,
// shakes, and the oncomplete callback sent by name, run on the engine's steps.
using System;
using System.Collections;
using UnityEngine;

public enum EaseType { linear, easeInBack, easeOutBack }

/// <summary>
/// One tween is one of these components on the tweened object. After its delay it takes its start
/// values, then each step (Update, in scaled time) applies the eased fraction; at the end it goes
/// and sends oncomplete by name. Stop or the object's destruction ends it early.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutSine, easeInCubic, easeInOutQuint, easeOutElastic }

	private enum Kind { MoveTo, MoveBy, RotateTo, RotateBy, ScaleTo, ShakePosition, ShakeRotation }

	private Kind kind;
	private Hashtable args = new Hashtable();
	private float time;
	private float delay;
	private float waited;
	private float running;
	private bool begun;
	private Vector3 start;
	private Vector3 end;
	// What a relative tween (By, shake) has added so far.
	private Vector3 applied;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.MoveTo, args); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.MoveBy, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.RotateTo, args); }
	public static void RotateBy(GameObject target, Vector3 amount, float time) { Launch(target, Kind.RotateBy, Hash("amount", amount, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.ScaleTo, args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.ShakePosition, args); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, Kind.ShakeRotation, args); }

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
			Destroy(tween);
		}
	}

	private static void Launch(GameObject target, Kind kind, Hashtable given)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		// Keys match whatever their case: "onComplete" is "oncomplete".
		foreach (DictionaryEntry e in given) tween.args[e.Key.ToString().ToLowerInvariant()] = e.Value;
		tween.time = tween.Arg("time", 1);
		tween.delay = tween.Arg("delay", 0);
	}

	private float Arg(string key, float fallback)
	{
		return args[key] == null ? fallback : Convert.ToSingle(args[key]);
	}

	private Vector3 Current()
	{
		if (kind == Kind.RotateTo) return transform.eulerAngles;
		if (kind == Kind.ScaleTo) return transform.localScale;
		return transform.position;
	}

	// Targets are taken once the delay is over; an axis not given keeps its value (or moves by 0).
	private void Begin()
	{
		begun = true;
		start = Current();
		bool absolute = kind == Kind.MoveTo || kind == Kind.RotateTo || kind == Kind.ScaleTo;
		Vector3 keep = absolute ? start : Vector3.zero;
		end = new Vector3(Arg("x", keep.x), Arg("y", keep.y), Arg("z", keep.z));
		if (kind == Kind.RotateBy) end = (Vector3)args["amount"] * 360;
		if (kind == Kind.RotateTo)
			end = start + new Vector3(Turn(end.x - start.x), Turn(end.y - start.y), Turn(end.z - start.z));
	}

	// The shortest way round, within -180..180 degrees.
	private static float Turn(float degrees) { return ((degrees % 360) + 540) % 360 - 180; }

	private void Update()
	{
		if (!begun)
		{
			waited += Time.deltaTime;
			if (waited + 1e-4f < delay) return;
			Begin();
		}
		running += Time.deltaTime;
		float t = running + 1e-4f >= time ? 1 : running / time;
		Apply(t);
		if (t < 1) return;
		enabled = false;
		Destroy(this);
		if (args["oncomplete"] == null) return;
		GameObject receiver = args["oncompletetarget"] as GameObject;
		if (receiver == null) receiver = gameObject;
		receiver.SendMessage(args["oncomplete"].ToString());
	}

	private void Apply(float t)
	{
		float e = Ease(args["easetype"] == null ? "" : args["easetype"].ToString(), t);
		Vector3 now = start + (end - start) * e;
		Vector3 by = end * e;
		if (kind == Kind.ShakePosition || kind == Kind.ShakeRotation)
		{
			// Random offsets within the amount, dying away to none at the end.
			float left = 1 - t;
			by = new Vector3(UnityEngine.Random.Range(-end.x, end.x), UnityEngine.Random.Range(-end.y, end.y), UnityEngine.Random.Range(-end.z, end.z)) * left;
		}
		Vector3 delta = by - applied;
		applied = by;
		switch (kind)
		{
			case Kind.MoveTo: transform.position = now; break;
			case Kind.RotateTo: transform.rotation = Quaternion.Euler(now); break;
			case Kind.ScaleTo: transform.localScale = now; break;
			case Kind.MoveBy: transform.Translate(delta); break;
			case Kind.ShakePosition: transform.position = transform.position + delta; break;
			default: transform.rotation = transform.rotation * Quaternion.Euler(delta); break;
		}
	}

	// The curves by name, of either EaseType; none given is iTween's default, easeOutExpo.
	private static float Ease(string name, float t)
	{
		if (t >= 1) return 1;
		switch (name)
		{
			case "linear": return t;
			case "easeOutSine": return (float)Math.Sin(t * Math.PI / 2);
			case "easeInCubic": return t * t * t;
			case "easeInOutQuint": return t < 0.5f ? 16 * (float)Math.Pow(t, 5) : 1 - (float)Math.Pow(2 - 2 * t, 5) / 2;
			case "easeOutElastic": return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3)) + 1;
			case "easeInBack": return t * t * (2.70158f * t - 1.70158f);
			case "easeOutBack": t -= 1; return t * t * (2.70158f * t + 1.70158f) + 1;
			default: return 1 - (float)Math.Pow(2, -10 * t);
		}
	}
}

public static class MoveToExtension
{
	public static void MoveTo(this GameObject target, Vector3 position, float time, float delay, EaseType easeType)
	{
		iTween.MoveTo(target, iTween.Hash("x", position.x, "y", position.y, "z", position.z, "time", time, "delay", delay, "easetype", easeType));
	}
}
