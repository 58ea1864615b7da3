// Stand-in for the iTween tweening plug-in: MoveTo, ScaleTo and ValueTo as components that reach
// their exact end values and then remove themselves. Easing is linear. ValueTo's onupdate gets a
// float, even for int from/to values.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBack, easeOutCubic, easeInOutQuad, easeOutSine }

	string kind;
	Hashtable args;
	float time, delay, elapsed;
	bool begun;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length - 1; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
	}

	bool IsLocal { get { return args.Contains("islocal") && (bool)args["islocal"]; } }

	void Begin()
	{
		begun = true;
		if (kind == "move")
		{
			from = IsLocal ? transform.localPosition : transform.position;
			// Only x, y and z entries set the target. A position entry, which iTween accepts, is
			// ignored here.
			to = new Vector3(Axis("x", from.x), Axis("y", from.y), Axis("z", from.z));
		}
		else if (kind == "scale")
		{
			from = transform.localScale;
			to = (Vector3)args["scale"];
		}
		else
		{
			from = new Vector3(Convert.ToSingle(args["from"]), 0, 0);
			to = new Vector3(Convert.ToSingle(args["to"]), 0, 0);
		}
	}

	float Axis(string key, float current) { return args.Contains(key) ? Convert.ToSingle(args[key]) : current; }

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) Begin();
		float t = time <= 0 ? 1f : Math.Min(1f, (elapsed - delay) / time);
		Vector3 value = t >= 1f ? to : from + (to - from) * t;
		if (kind == "move")
		{
			if (IsLocal) transform.localPosition = value; else transform.position = value;
		}
		else if (kind == "scale")
		{
			transform.localScale = value;
		}
		else if (args.Contains("onupdate"))
		{
			GameObject target = args.Contains("onupdatetarget") ? (GameObject)args["onupdatetarget"] : gameObject;
			target.SendMessage((string)args["onupdate"], value.x);
		}
		// Finishing sends no oncomplete message, unlike iTween.
		if (t >= 1f) Destroy(this);
	}
}
