// Stand-in for iTween (the single-file tween library): each tween is an iTween component on its GameObject that advances every frame and sends its callbacks by method name.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only these ease names exist here; iTween has more, such as spring and easeOutBounce, and any
	/// other name makes Enum.Parse throw in this stub.
	/// </summary>
	public enum EaseType { easeOutQuad, easeOutCubic, easeInOutCubic, easeOutQuart, easeOutSine, easeInExpo, easeOutExpo, linear, easeInBack, easeOutBack }

	public enum LoopType { none, loop, pingPong }

	Hashtable args;
	string type, method;
	float time = 1f, delay, elapsed, current;
	EaseType easeType = EaseType.easeOutExpo;
	LoopType loopType = LoopType.none;
	bool realTime, isLocal, running, reverse, disposed;
	Vector3 from, to, applied;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable(args.Length / 2);
		for (var i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { launch(target, args, "move", "to"); }
	public static void MoveAdd(GameObject target, Hashtable args) { launch(target, args, "move", "add"); }
	public static void MoveAdd(GameObject target, Vector3 amount, float time) { MoveAdd(target, Hash("amount", amount, "time", time)); }
	public static void MoveBy(GameObject target, Hashtable args) { launch(target, args, "move", "by"); }
	public static void ScaleTo(GameObject target, Hashtable args) { launch(target, args, "scale", "to"); }
	public static void ScaleAdd(GameObject target, Hashtable args) { launch(target, args, "scale", "add"); }
	public static void RotateTo(GameObject target, Hashtable args) { launch(target, args, "rotate", "to"); }
	public static void ValueTo(GameObject target, Hashtable args) { launch(target, args, "value", "to"); }

	/// <summary>Stops and removes every tween on the object (not its children).</summary>
	public static void Stop(GameObject target)
	{
		foreach (var tween in target.GetComponents<iTween>()) tween.dispose();
	}

	// Keys are matched without case and whole numbers count as floats, as iTween's argument cleaning does.
	static void launch(GameObject target, Hashtable raw, string type, string method)
	{
		var args = new Hashtable();
		foreach (DictionaryEntry e in raw)
		{
			var v = e.Value;
			if (v is int) v = (float)(int)v;
			else if (v is double) v = (float)(double)v;
			args[e.Key.ToString().ToLowerInvariant()] = v;
		}
		var tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.type = type;
		tween.method = method;
		if (args.Contains("time")) tween.time = (float)args["time"];
		if (args.Contains("delay")) tween.delay = (float)args["delay"];
		if (args.Contains("easetype")) tween.easeType = args["easetype"] is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)args["easetype"]) : (EaseType)args["easetype"];
		if (args.Contains("looptype")) tween.loopType = args["looptype"] is string ? (LoopType)Enum.Parse(typeof(LoopType), (string)args["looptype"]) : (LoopType)args["looptype"];
		tween.realTime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
	}

	void Update()
	{
		if (disposed) return;
		var dt = realTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!running)
		{
			delay -= dt;
			if (delay > 0f) return;
			begin();
			if (disposed) return;
		}
		else elapsed += dt;
		var p = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		apply(reverse ? 1f - p : p);
		callBack("onupdate");
		if (p >= 1f) complete();
	}

	// Takes the start and end values when the delay is over; a running tween of the same kind on the object gives way.
	void begin()
	{
		running = true;
		if (type != "value")
			foreach (var other in GetComponents<iTween>())
				if (other != this && other.running && !other.disposed && other.type == type && other.method == method) other.dispose();
		switch (type)
		{
			case "move":
				if (method == "to")
				{
					from = isLocal ? transform.localPosition : transform.position;
					to = pick("position", from);
				}
				else
				{
					from = Vector3.zero;
					to = pick("amount", Vector3.zero);
				}
				if (args.Contains("speed")) time = Vector3.Distance(from, to) / (float)args["speed"];
				break;
			case "scale":
				from = transform.localScale;
				to = method == "to" ? pick("scale", from) : from + pick("amount", Vector3.zero);
				break;
			case "rotate":
				from = isLocal ? transform.localRotation.eulerAngles : transform.rotation.eulerAngles;
				to = pick("rotation", from);
				break;
			case "value":
				from = new Vector3((float)args["from"], 0f, 0f);
				to = new Vector3((float)args["to"], 0f, 0f);
				break;
		}
		applied = from;
	}

	// The full vector under `key`, else `start` with any of "x", "y", "z" put in.
	Vector3 pick(string key, Vector3 start)
	{
		var v = args[key];
		if (v is Vector3) return (Vector3)v;
		if (v is Transform) return key == "rotation" ? ((Transform)v).rotation.eulerAngles : key == "scale" ? ((Transform)v).localScale : ((Transform)v).position;
		if (args.Contains("x")) start.x = (float)args["x"];
		if (args.Contains("y")) start.y = (float)args["y"];
		if (args.Contains("z")) start.z = (float)args["z"];
		return start;
	}

	void apply(float p)
	{
		var e = p <= 0f ? 0f : p >= 1f ? 1f : ease(easeType, p);
		var value = from + (to - from) * e;
		switch (type)
		{
			case "move":
				// Add and by tweens move along world axes here; iTween translates them in the
				// object's own space by default, so results differ once the object is rotated.
				if (method != "to") transform.position += value - applied;
				else if (isLocal) transform.localPosition = value;
				else transform.position = value;
				break;
			case "scale":
				transform.localScale = value;
				break;
			case "rotate":
				value = new Vector3(lerpAngle(from.x, to.x, e), lerpAngle(from.y, to.y, e), lerpAngle(from.z, to.z, e));
				if (isLocal) transform.localRotation = Quaternion.Euler(value);
				else transform.rotation = Quaternion.Euler(value);
				break;
			case "value":
				current = value.x;
				break;
		}
		applied = value;
	}

	static float ease(EaseType ease, float t)
	{
		const float s = 1.70158f;
		switch (ease)
		{
			case EaseType.easeOutQuad: return -t * (t - 2f);
			case EaseType.easeOutCubic: t--; return t * t * t + 1f;
			case EaseType.easeInOutCubic: t *= 2f; if (t < 1f) return 0.5f * t * t * t; t -= 2f; return 0.5f * (t * t * t + 2f);
			case EaseType.easeOutQuart: t--; return -(t * t * t * t - 1f);
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case EaseType.easeInExpo: return Mathf.Pow(2f, 10f * (t - 1f));
			case EaseType.easeOutExpo: return 1f - Mathf.Pow(2f, -10f * t);
			case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
			case EaseType.easeOutBack: t--; return t * t * ((s + 1f) * t + s) + 1f;
			default: return t;
		}
	}

	static float lerpAngle(float a, float b, float t)
	{
		var d = ((b - a) % 360f + 540f) % 360f - 180f;
		return a + d * t;
	}

	void complete()
	{
		if (loopType == LoopType.none) dispose();
		else
		{
			if (loopType == LoopType.pingPong) reverse = !reverse;
			elapsed = 0f;
		}
		callBack("oncomplete");
	}

	// Sends the named method to on*target (default: the tweened object) with on*params; ValueTo's onupdate gets the value.
	void callBack(string kind)
	{
		var name = args[kind];
		if (name == null) return;
		var target = args[kind + "target"] as GameObject;
		if (target == null) target = gameObject;
		var param = kind == "onupdate" && type == "value" ? current : args[kind + "params"];
		if (name is string) target.SendMessage((string)name, param);
		else if (name is Action<object>) ((Action<object>)name)(param);
	}

	void dispose()
	{
		disposed = true;
		Destroy(this);
	}
}
