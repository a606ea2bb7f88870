// Stand-in for iTween, the tween library that no registry serves: a small working replacement written
// from the game's calls. Tweens move, scale or turn an object frame by frame in the engine's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A move, scale or turn ends at "x", "y" and "z" or at a "position" vector. The tween runs for
/// "time" seconds, or for the distance divided by "speed", and otherwise for one second.
/// </summary>
public class iTween
{
	public enum EaseType { linear, spring, easeOutQuad, easeOutSine, easeInOutBack, easeOutElastic }
	public enum LoopType { none, loop, pingPong }

	static readonly List<iTween> tweens = new List<iTween>();

	readonly GameObject target;
	readonly string kind;
	readonly Hashtable args;
	readonly bool local;
	readonly EaseType ease;
	readonly LoopType loop;
	float elapsed, time;
	bool begun, paused, back;
	Vector3 from, to;

	iTween(GameObject target, string kind, Hashtable args)
	{
		this.target = target;
		this.kind = kind;
		this.args = args;
		local = args["islocal"] is bool b && b;
		// Without an "easetype", this stub eases linearly, unlike iTween, whose default is
		// easeOutExpo.
		ease = args["easetype"] is EaseType e ? e : EaseType.linear;
		loop = args["looptype"] is LoopType l ? l : LoopType.none;
	}

	/// <summary>Pairs of key and value; keys are read without regard to case.</summary>
	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		// An odd last argument is dropped here, unlike iTween, which logs an error and returns
		// null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) => tweens.Add(new iTween(target, "move", args));
	public static void ScaleTo(GameObject target, Hashtable args) => tweens.Add(new iTween(target, "scale", args));
	public static void RotateTo(GameObject target, Hashtable args) => tweens.Add(new iTween(target, "rotate", args));

	public static void Stop(GameObject target) => tweens.RemoveAll(t => t.target == target);
	public static void Pause(GameObject target) => tweens.ForEach(t => t.paused |= t.target == target);
	public static void Resume(GameObject target) => tweens.ForEach(t => t.paused &= t.target != target);

	internal static void Clear() => tweens.Clear();

	internal static void Tick()
	{
		foreach (iTween t in tweens.ToArray())
			if (tweens.Contains(t))
				t.Step();
	}

	static float Number(object value) => Convert.ToSingle(value);

	Vector3 Value
	{
		get => kind == "scale" ? target.transform.localScale : kind == "rotate" ? target.transform.localEulerAngles
			: local ? target.transform.localPosition : target.transform.position;
		set
		{
			if (kind == "scale") target.transform.localScale = value;
			else if (kind == "rotate") target.transform.localEulerAngles = value;
			else if (local) target.transform.localPosition = value;
			else target.transform.position = value;
		}
	}

	/// <summary>Starts from the value the object has now, after the delay.</summary>
	void Begin()
	{
		begun = true;
		from = Value;
		// Only "position" is read as a target vector for every kind, so a "scale" or "rotation"
		// vector given to ScaleTo or RotateTo is ignored here, unlike iTween.
		to = args["position"] is Vector3 p ? p : from;
		if (args.ContainsKey("x")) to.x = Number(args["x"]);
		if (args.ContainsKey("y")) to.y = Number(args["y"]);
		if (args.ContainsKey("z")) to.z = Number(args["z"]);
		time = args.ContainsKey("time") ? Number(args["time"])
			: args.ContainsKey("speed") ? (to - from).magnitude / Number(args["speed"]) : 1f;
	}

	void Step()
	{
		if (!target)
		{
			tweens.Remove(this);
			return;
		}
		if (paused || !target.activeInHierarchy)
			return;
		elapsed += Time.deltaTime;
		if (!begun)
		{
			float delay = args.ContainsKey("delay") ? Number(args["delay"]) : 0f;
			if (elapsed < delay)
				return;
			elapsed -= delay;
			Begin();
		}
		float t = time <= 0 ? 1 : Math.Min(elapsed / time, 1);
		float eased = Ease(t);
		Vector3 a = back ? to : from, b = back ? from : to;
		Value = t >= 1 ? b : a + (b - a) * eased;
		if (t < 1)
			return;
		elapsed = 0;
		if (loop == LoopType.pingPong)
			back = !back;
		if (loop != LoopType.none)
			return;
		tweens.Remove(this);
		if (args["oncomplete"] is string method && method != "")
		{
			GameObject receiver = args["oncompletetarget"] as GameObject ?? target;
			if (receiver)
				receiver.SendMessage(method, args["oncompleteparams"]);
		}
	}

	/// <summary>The share of the way done at t, from 0 to 1; spring, elastic and back overshoot.</summary>
	float Ease(float t)
	{
		double u = 1 - t;
		switch (ease)
		{
			case EaseType.spring: return (float)(1 - Math.Cos(t * Math.PI * 3) * u * u);
			case EaseType.easeOutElastic: return (float)(1 - Math.Cos(t * Math.PI * 5) * u * u * u);
			case EaseType.easeOutQuad: return (float)(1 - u * u);
			case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
			case EaseType.easeInOutBack:
				const double s = 2.6;
				return (float)(t < 0.5 ? 2 * t * t * ((s + 1) * 2 * t - s) : 1 - 2 * u * u * ((s + 1) * 2 * u - s));
			default: return t;
		}
	}
}
