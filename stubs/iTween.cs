// Stand-in for the iTween tweening library: a small working replacement written from this game's
// calls. Every ease runs on a linear curve.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>One running move or scale of an object, kept on it as a component until it lands.</summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutQuint, easeInBounce, easeInBack, linear }

	private bool isScale, isPaused;
	private Hashtable args;
	private Vector3 from, to;
	private float duration, elapsed;

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true); }

	public static void Pause(GameObject target, bool includechildren) { SetPaused(target, includechildren, true); }
	public static void Resume(GameObject target, bool includechildren) { SetPaused(target, includechildren, false); }

	public static void Stop(GameObject target, bool includechildren)
	{
		foreach (iTween tween in Tweens(target, includechildren)) {
			Destroy(tween);
		}
	}

	static iTween[] Tweens(GameObject target, bool includechildren)
	{
		return includechildren ? target.GetComponentsInChildren<iTween>() : target.GetComponents<iTween>();
	}

	static void SetPaused(GameObject target, bool includechildren, bool paused)
	{
		foreach (iTween tween in Tweens(target, includechildren)) {
			tween.isPaused = paused;
		}
	}

	// A tween identical to a running one of the same kind is dropped; one that differs replaces it.
	static void Launch(GameObject target, Hashtable args, bool isScale)
	{
		foreach (iTween running in target.GetComponents<iTween>()) {
			if (running.isScale != isScale) {
				continue;
			}
			if (running.args.Count == args.Count && running.args.Keys.Cast<object>().All(key => args.Contains(key) && Equals(args[key], running.args[key]))) {
				return;
			}
			Destroy(running);
		}

		iTween tween = target.AddComponent<iTween>();
		tween.isScale = isScale;
		tween.args = args;
		tween.from = isScale ? target.transform.localScale : target.transform.position;
		string key = isScale ? "scale" : "position";
		tween.to = args.Contains(key) ? (Vector3)args[key] : tween.from;
		if (args.Contains("x")) tween.to.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) tween.to.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) tween.to.z = Convert.ToSingle(args["z"]);
		tween.duration = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
	}

	void Update()
	{
		if (isPaused) {
			return;
		}
		elapsed += Time.deltaTime;
		float t = Math.Min(1f, elapsed / duration);
		Vector3 value = t < 1f ? new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t) : to;
		if (isScale) {
			transform.localScale = value;
		} else {
			transform.position = value;
		}
		if (t < 1f) {
			return;
		}

		Destroy(this);
		GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		if (args.Contains("oncomplete")) {
			target.SendMessage((string)args["oncomplete"]);
		}
	}
}
