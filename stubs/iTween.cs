// Stand-in for the iTween tweening library, written from the calls the game's scripts make. Each call
// adds an iTween component to the object, which moves the value in a straight line over the engine's
// frames, whatever the ease type.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInOutBounce,
		easeOutBounce,
		easeOutBack,
		easeInBack,
		easeInElastic,
		easeInExpo
	}

	string kind;

	Hashtable args;

	float elapsed;

	bool running;

	Vector3 from, to;

	/// <summary>
	/// Keys are matched case aside, as the callers spell them both ways.
	/// </summary>
	public static Hashtable Hash (params object[] args)
	{
		var hash = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (var i = 0; i < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		Launch (target, "move", args);
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Launch (target, "scale", args);
	}

	public static void RotateTo (GameObject target, Hashtable args)
	{
		Launch (target, "rotate", args);
	}

	/// <summary>
	/// A new tween of the same kind on the same object replaces the old one.
	/// </summary>
	static void Launch (GameObject target, string kind, Hashtable args)
	{
		foreach (var old in target.GetComponents<iTween> ()) {
			if (old.kind == kind) {
				old.enabled = false;
				Destroy (old);
			}
		}
		var tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.args = args;
	}

	float Number (string key, float otherwise)
	{
		return args.Contains (key) ? Convert.ToSingle (args [key]) : otherwise;
	}

	/// <summary>
	/// Waits the delay, then goes from the value it finds to the target over the time: MoveTo and
	/// RotateTo only on the axes given. A loop starts over, a pingpong turns back, else it ends.
	/// </summary>
	void Update ()
	{
		elapsed += Time.deltaTime;
		var delay = Number ("delay", 0);
		if (elapsed < delay)
			return;
		if (!running) {
			running = true;
			from = kind == "move" ? transform.position : kind == "scale" ? transform.localScale : transform.rotation.eulerAngles;
			to = kind == "scale" ? (Vector3)args ["scale"] : new Vector3 (Number ("x", from.x), Number ("y", from.y), Number ("z", from.z));
		}
		var done = Math.Min ((elapsed - delay) / Number ("time", 1), 1);
		var value = from + (to - from) * done;
		if (kind == "move")
			transform.position = value;
		else if (kind == "scale")
			transform.localScale = value;
		else
			transform.rotation = Quaternion.Euler (value.x, value.y, value.z);
		if (done < 1)
			return;
		elapsed = delay;
		if ("pingpong".Equals (args ["looptype"])) {
			to = from;
			from = value;
		} else if (!"loop".Equals (args ["looptype"])) {
			Destroy (this);
		}
	}
}
