// Replacement for the iTween plug-in, written from the game's calls to it: not the plug-in's code.
// Each tween is a component on the tweened object that moves it in Update by scaled time; a new
// tween of the same kind replaces the running one.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutExpo }

	string kind;
	Hashtable args;
	bool begun;
	float time, elapsed;
	Vector3 from, to;
	EaseType ease;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) table [args [i]] = args [i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Vector3 position, float time)
	{
		MoveTo (target, Hash ("x", position.x, "y", position.y, "z", position.z, "time", time));
	}

	/// <summary>x, y, z (a missing axis stays), time (1 s by default) or speed, easetype, oncomplete and oncompletetarget.</summary>
	public static void MoveTo (GameObject target, Hashtable args) { Launch (target, "move", args); }

	/// <summary>The shortest way round.</summary>
	public static void RotateTo (GameObject target, Vector3 rotation, float time)
	{
		Launch (target, "rotate", Hash ("x", rotation.x, "y", rotation.y, "z", rotation.z, "time", time));
	}

	/// <summary>A random shake within x, y, z degrees that fades out over the time and ends where it began.</summary>
	public static void ShakeRotation (GameObject target, Hashtable args) { Launch (target, "shake", args); }

	public static void Stop (GameObject target)
	{
		foreach (iTween tween in target.components.OfType<iTween> ().ToList ()) tween.End ();
	}

	static void Launch (GameObject target, string kind, Hashtable args)
	{
		foreach (iTween running in target.components.OfType<iTween> ().Where (t => t.kind == kind).ToList ()) running.End ();
		iTween tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.args = args;
	}

	void End ()
	{
		gameObject.components.Remove (this);
		destroyed = true;
	}

	float Number (string key, float otherwise) => args.ContainsKey (key) ? Convert.ToSingle (args [key]) : otherwise;

	Vector3 Current {
		get => kind == "move" ? transform.position : transform.eulerAngles;
		set { if (kind == "move") transform.position = value; else transform.eulerAngles = value; }
	}

	void Update ()
	{
		if (!begun) {
			begun = true;
			from = Current;
			to = new Vector3 (Number ("x", from.x), Number ("y", from.y), Number ("z", from.z));
			if (kind == "rotate") to = from + new Vector3 (Turn (to.x - from.x), Turn (to.y - from.y), Turn (to.z - from.z));
			time = Number ("time", 1);
			if (args.ContainsKey ("speed")) time = Vector3.Distance (from, to) / Number ("speed", 1);
			ease = args ["easetype"] is EaseType e ? e : EaseType.linear;
		}
		elapsed += Time.deltaTime;
		float t = time > 0 ? Mathf.Clamp (elapsed / time, 0, 1) : 1;
		if (kind == "shake") {
			Vector3 amount = new Vector3 (Number ("x", 0), Number ("y", 0), Number ("z", 0)) * (1 - t);
			Current = from + new Vector3 (amount.x * UnityEngine.Random.Range (-1f, 1f), amount.y * UnityEngine.Random.Range (-1f, 1f), amount.z * UnityEngine.Random.Range (-1f, 1f));
		} else {
			Current = Vector3.Lerp (from, to, Ease (t));
		}
		if (t < 1) return;
		Current = kind == "shake" ? from : to;
		End ();
		if (args ["oncomplete"] is string message)
			(args ["oncompletetarget"] as GameObject ?? gameObject).SendMessage (message);
	}

	static float Turn (float degrees) => ((degrees % 360) + 540) % 360 - 180;

	float Ease (float t)
	{
		if (ease == EaseType.linear || t <= 0 || t >= 1) return t;
		return t < 0.5f ? (float)Math.Pow (2, 20 * t - 10) / 2 : 1 - (float)Math.Pow (2, -20 * t + 10) / 2;
	}
}
