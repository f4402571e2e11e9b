// Stand-in for iTween: MoveTo and ValueTo over scaled time, with callbacks by name.
// As the real one, each tween is an iTween component on its object (argument names in any case);
// it starts after its delay, eases (easeOutExpo when no easeType is given, iTween's default), calls
// onupdate with the value every frame and oncomplete once at the end, by SendMessage on the object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBack, easeInOutBack, easeOutExpo }

	Hashtable args;
	bool move, running, done;
	double elapsed;
	float time, delay;
	EaseType ease = EaseType.easeOutExpo;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>Moves to x, y, z (axes not given stay), in local space when islocal.</summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, true); }

	/// <summary>Runs a float from "from" to "to", handing each value to onupdate.</summary>
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, false); }

	/// <summary>Stops and removes every tween on the object.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.Dispose();
	}

	static void Launch(GameObject target, Hashtable args, bool move)
	{
		iTween t = target.AddComponent<iTween>();
		t.args = new Hashtable();
		foreach (DictionaryEntry a in args) t.args[a.Key.ToString().ToLowerInvariant()] = a.Value;
		args = t.args;
		t.move = move;
		t.time = Arg(args, "time", 1f);
		t.delay = Arg(args, "delay", 0f);
		object e = args["easetype"];
		if (e != null) t.ease = e is EaseType et ? et : (EaseType)Enum.Parse(typeof(EaseType), e.ToString(), true);
	}

	static float Arg(Hashtable args, string key, float missing)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : missing;
	}

	void Dispose()
	{
		done = true;
		Destroy(this);
	}

	bool IsLocal { get { return args.Contains("islocal") && (bool)args["islocal"]; } }
	Vector3 Position { get { return IsLocal ? transform.localPosition : transform.position; } }

	void Begin()
	{
		running = true;
		if (move)
		{
			// A new move stops the moves already running on the object, as iTween's conflict check.
			foreach (iTween t in GetComponents<iTween>()) if (t != this && t.move && t.running && !t.done) t.Dispose();
			from = Position;
			to = new Vector3(Arg(args, "x", from.x), Arg(args, "y", from.y), Arg(args, "z", from.z));
		}
		else
		{
			from = new Vector3(Arg(args, "from", 0f), 0, 0);
			to = new Vector3(Arg(args, "to", 0f), 0, 0);
		}
	}

	void Update()
	{
		if (args == null || done) return;
		elapsed += Time.deltaTime;
		double t = elapsed - delay;
		if (t < -1e-6) return;
		if (!running) Begin();
		float p = t + 1e-6 >= time ? 1f : (float)(t / time);
		float e = Ease(ease, p);
		Vector3 v = from + (to - from) * e;
		if (move)
		{
			if (IsLocal) transform.localPosition = v; else transform.position = v;
		}
		else if (args["onupdate"] is string onupdate) Engine.SendMessage(gameObject, onupdate, v.x);
		if (p < 1f) return;
		Dispose();
		if (args["oncomplete"] is string oncomplete) Engine.SendMessage(gameObject, oncomplete, null);
	}

	/// <summary>Robert Penner's easing of a 0..1 progress, as iTween computes it.</summary>
	static float Ease(EaseType type, float p)
	{
		float s = 1.70158f;
		switch (type)
		{
			case EaseType.easeOutBack:
				p -= 1f;
				return p * p * ((s + 1f) * p + s) + 1f;
			case EaseType.easeInOutBack:
				s *= 1.525f;
				p *= 2f;
				if (p < 1f) return 0.5f * (p * p * ((s + 1f) * p - s));
				p -= 2f;
				return 0.5f * (p * p * ((s + 1f) * p + s) + 2f);
			case EaseType.easeOutExpo:
				return -Mathf.Pow(2f, -10f * p) + 1f;
			default:
				return p;
		}
	}
}
