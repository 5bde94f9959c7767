// Stand-in for the iTween plug-in: the tweens that the game starts (MoveTo, ScaleTo, ValueTo), run as
// a component on their object. Each frame a tween moves its value and sends "onupdate" with it; at
// its end it sends "oncomplete". A new tween of the same kind (for ValueTo, the same "onupdate") on
// the same object replaces the running one, unless it asks for exactly the same.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static readonly List<iTween> running = new List<iTween>();

	string kind;
	Hashtable args;
	float time, elapsed;
	Vector3 fromVector;
	float fromValue;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value " + args["onupdate"], args); }

	/// <summary>Ends every running tween.</summary>
	public static void Stop()
	{
		foreach (iTween tween in running.ToArray()) tween.Finish();
	}

	public static void Destructor() { Stop(); }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween other in running.ToArray())
		{
			if (other.gameObject != target || other.kind != kind) continue;
			if (Same(other.args, args)) return;
			other.Finish();
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
		tween.fromVector = kind == "move" ? target.transform.position : target.transform.localScale;
		tween.fromValue = args.ContainsKey("from") ? Convert.ToSingle(args["from"]) : 0;
		running.Add(tween);
	}

	static bool Same(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in a)
			if (!b.ContainsKey(e.Key) || !Equals(e.Value, b[e.Key])) return false;
		return true;
	}

	float Ease(float t)
	{
		switch ((string)(args["easeType"] ?? args["easetype"]))
		{
			case "linear": return t;
			case "easeInExpo": return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
			default: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
		}
	}

	float Axis(string key, float from, float now, float eased)
	{
		return args.ContainsKey(key) ? from + (Convert.ToSingle(args[key]) - from) * eased : now;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1, eased = Ease(t);
		if (kind == "move" || kind == "scale")
		{
			Vector3 now = kind == "move" ? transform.position : transform.localScale;
			Vector3 v = new Vector3(Axis("x", fromVector.x, now.x, eased), Axis("y", fromVector.y, now.y, eased), Axis("z", fromVector.z, now.z, eased));
			if (kind == "move") transform.position = v;
			else transform.localScale = v;
		}
		else
		{
			SendMessage((string)args["onupdate"], fromValue + (Convert.ToSingle(args["to"]) - fromValue) * eased);
		}
		if (t < 1) return;
		Finish();
		if (args.ContainsKey("oncomplete")) SendMessage((string)args["oncomplete"]);
	}

	void Finish()
	{
		running.Remove(this);
		Destroy(this);
	}

	void OnDestroy() { running.Remove(this); }
}
