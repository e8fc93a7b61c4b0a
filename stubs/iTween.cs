// Working replacement for the iTween tween plug-in, which no registry serves: MoveTo, RotateBy,
// PunchScale and PunchPosition, each a component on the object it moves, run by the engine's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear }
	public enum LoopType { none, loop, pingPong }

	static List<iTween> tweens = new List<iTween>();
	string kind;
	Hashtable args;
	float delay, time;
	int frames;
	bool running, backwards;
	Vector3 from, by;

	/// <summary>Keys are taken in lower case, so "onComplete" and "oncomplete" are one key.</summary>
	public static Hashtable Hash(params object[] pairs) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) hash[((string) pairs[i]).ToLower()] = pairs[i + 1];
		return hash;
	}

	/// <summary>To the absolute x, y, z given; the axes not given stay.</summary>
	public static void MoveTo(GameObject target, Hashtable args) {
		Launch(target, "move", args);
	}

	/// <summary>By x, y, z whole turns.</summary>
	public static void RotateBy(GameObject target, Hashtable args) {
		Launch(target, "rotate", args);
	}

	public static void PunchScale(GameObject target, Hashtable args) {
		Launch(target, "punchscale", args);
	}

	public static void PunchPosition(GameObject target, Hashtable args) {
		Launch(target, "punchposition", args);
	}

	public static void Stop(GameObject target) {
		foreach (iTween tween in tweens.Where(t => t.gameObject == target).ToList()) Destroy(tween);
	}

	public static void StopByName(string name) {
		foreach (iTween tween in tweens.Where(t => (string) t.args["name"] == name).ToList()) Destroy(tween);
	}

	/// <summary>An identical tween that runs on the object is kept; one of the same kind with other values is replaced.</summary>
	static void Launch(GameObject target, string kind, Hashtable args) {
		foreach (iTween old in tweens.Where(t => t.gameObject == target && t.kind == kind).ToList()) {
			if (old.args.Count == args.Count && args.Keys.Cast<object>().All(key => Equals(old.args[key], args[key]))) return;
			Destroy(old);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.delay = tween.Get("delay", 0);
		tween.time = tween.Get("time", 1);
		tweens.Add(tween);
	}

	float Get(string key, float otherwise) {
		return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	Vector3 Value {
		get { return kind == "rotate" ? transform.eulerAngles : kind == "punchscale" ? transform.localScale : transform.position; }
		set {
			if (kind == "rotate") transform.eulerAngles = value;
			else if (kind == "punchscale") transform.localScale = value;
			else transform.position = value;
		}
	}

	void Update() {
		float elapsed = ++frames * Time.deltaTime - delay;
		if (elapsed < 0) return;
		if (!running) {
			running = true;
			from = Value;
			Vector3 amount = new Vector3(Get("x", 0), Get("y", 0), Get("z", 0));
			by = kind == "move" ? new Vector3(Get("x", from.x), Get("y", from.y), Get("z", from.z)) - from : kind == "rotate" ? amount * 360 : amount;
		}
		float done = Math.Min(elapsed / time, 1), part = backwards ? 1 - done : done;
		// A punch wobbles three times, dying away, and ends where it started.
		Value = from + by * (kind.StartsWith("punch") ? (float) (Math.Sin(part * 6 * Math.PI) * (1 - part)) : part);
		if (done < 1) return;
		string loop = args.Contains("looptype") ? args["looptype"].ToString().ToLower() : "none";
		if (loop == "none") {
			Destroy(this);
			if (args.Contains("oncomplete")) ((GameObject) (args["oncompletetarget"] ?? gameObject)).SendMessage((string) args["oncomplete"]);
			return;
		}
		frames = 0;
		delay = 0;
		backwards = loop == "pingpong" && !backwards;
	}

	void OnDestroy() {
		tweens.Remove(this);
	}
}
