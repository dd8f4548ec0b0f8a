// Small working replacement of the iTween tweening plug-in, written from its callers in src/: a
// tween really moves, scales or rotates its object over its time (a linear ease) and then sends
// its onComplete message. A new tween of the same kind on the same object replaces the running
// one, and a tween ends with its object.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class iTween
{
	enum Kind { Move, Scale, Rotate, Punch }

	sealed class Tween
	{
		public GameObject target;
		public Kind kind;
		public bool local;
		public Vector3 from, to;
		public float time, elapsed;
		public string onComplete;
		public GameObject onCompleteTarget;
	}

	static readonly List<Tween> tweens = new List<Tween>();

	static iTween()
	{
		Engine.AfterUpdate += Step;
	}

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Add(target, Kind.Move, args, false);

	/// <summary>Jumps to the values given and tweens back to where the object was.</summary>
	public static void MoveFrom(GameObject target, Hashtable args) => Add(target, Kind.Move, args, true);

	public static void ScaleTo(GameObject target, Hashtable args) => Add(target, Kind.Scale, args, false);

	public static void RotateTo(GameObject target, Hashtable args) => Add(target, Kind.Rotate, args, false);

	/// <summary>Wobbles the scale by the amounts given and ends at the scale it started from.</summary>
	public static void PunchScale(GameObject target, Hashtable args) => Add(target, Kind.Punch, args, false);

	static void Add(GameObject target, Kind kind, Hashtable args, bool from)
	{
		if (!target) return;
		tweens.RemoveAll(t => t.target == target && t.kind == kind);
		Tween tween = new Tween
		{
			target = target,
			kind = kind,
			local = args["islocal"] is bool local && local,
			time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1,
			onComplete = args["onComplete"] as string,
			onCompleteTarget = args["onCompleteTarget"] as GameObject,
		};
		Vector3 current = Read(tween);
		Vector3 given = kind == Kind.Punch ? Vector3.zero : current;
		if (args.ContainsKey("x")) given.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) given.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) given.z = Convert.ToSingle(args["z"]);
		// A punch keeps its amounts in from and wobbles around where the object is.
		bool back = from || kind == Kind.Punch;
		tween.from = back ? given : current;
		tween.to = back ? current : given;
		if (from) Write(tween, tween.from);
		tweens.Add(tween);
	}

	static Vector3 Read(Tween tween)
	{
		Transform transform = tween.target.transform;
		switch (tween.kind)
		{
			case Kind.Move: return tween.local ? transform.localPosition : transform.position;
			case Kind.Rotate: return transform.rotation.eulerAngles;
			default: return transform.localScale;
		}
	}

	static void Write(Tween tween, Vector3 value)
	{
		Transform transform = tween.target.transform;
		switch (tween.kind)
		{
			case Kind.Move:
				if (tween.local) transform.localPosition = value;
				else transform.position = value;
				break;
			case Kind.Rotate:
				transform.rotation = Quaternion.Euler(value.x, value.y, value.z);
				break;
			default:
				transform.localScale = value;
				break;
		}
	}

	static void Step()
	{
		foreach (Tween tween in tweens.ToArray())
		{
			if (!tweens.Contains(tween)) continue;
			if (!tween.target)
			{
				tweens.Remove(tween);
				continue;
			}
			tween.elapsed += Time.deltaTime;
			float t = tween.time > 0 ? Math.Min(tween.elapsed / tween.time, 1) : 1;
			if (tween.kind == Kind.Punch)
				Write(tween, tween.to + tween.from * ((float)Math.Sin(t * 4 * Math.PI) * (1 - t)));
			else
				Write(tween, Vector3.Lerp(tween.from, tween.to, t));
			if (t < 1) continue;
			tweens.Remove(tween);
			if (tween.onComplete != null) (tween.onCompleteTarget ? tween.onCompleteTarget : tween.target).SendMessage(tween.onComplete);
		}
	}
}
