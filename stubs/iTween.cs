// Stand-in for the iTween animation plugin (iTween, iTweenPath): a working replacement written from
// the scripts' calls. Tweens advance every frame, wait their delay, ease and end on the target.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// In this stub a tween is a plain object in a static list that the engine advances; the iTween
/// plugin instead adds a MonoBehaviour component to the target GameObject.
/// </summary>
public class iTween
{
	internal static readonly List<iTween> tweens = new List<iTween>();

	internal GameObject target;
	string kind;
	Hashtable args;
	float delay, duration = 1, elapsed;
	bool realTime, running;
	/// <summary>
	/// Defaults to linear here; the plugin's default ease type is easeOutExpo.
	/// </summary>
	string ease = "linear";
	Func<Vector3> read;
	Action<Vector3> write;
	Vector3 from, to;
	Vector3[] path;
	Color colorFrom, colorTo;
	bool fromMode, relative;

	public static Hashtable Hash(params object[] pairs)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
		return h;
	}

	static object Arg(Hashtable h, string key)
	{
		foreach (DictionaryEntry e in h) if (string.Equals(e.Key as string, key, StringComparison.OrdinalIgnoreCase)) return e.Value;
		return null;
	}

	static float? Num(Hashtable h, string key) => Arg(h, key) is object v ? Convert.ToSingle(v) : (float?)null;

	static Hashtable Vec(string key, Vector3 v, float time) => Hash(key, v, "time", time);

	static void Add(GameObject target, string kind, Hashtable args, Func<Vector3> read, Action<Vector3> write, bool fromMode = false, bool relative = false)
	{
		if (target == null) return;
		var t = new iTween { target = target, kind = kind, args = args, read = read, write = write, fromMode = fromMode, relative = relative };
		t.delay = Num(args, "delay") ?? 0;
		t.duration = Num(args, "time") ?? 1;
		t.realTime = Arg(args, "ignoretimescale") is bool b && b;
		// Only a string easetype is read; the plugin also accepts its EaseType enum, which this
		// stub ignores in favour of linear.
		t.ease = Arg(args, "easetype") as string ?? "linear";
		if (fromMode) t.Resolve();
		tweens.Add(t);
	}

	static Func<Vector3> Position(GameObject g) => () => g.transform.position;
	static Action<Vector3> SetPosition(GameObject g) => v => g.transform.position = v;
	static Func<Vector3> Scale(GameObject g) => () => g.transform.localScale;
	static Action<Vector3> SetScale(GameObject g) => v => g.transform.localScale = v;
	static Func<Vector3> Euler(GameObject g) => () => g.transform.eulerAngles;
	static Action<Vector3> SetEuler(GameObject g) => v => g.transform.eulerAngles = v;

	public static void MoveTo(GameObject target, Hashtable args) => Add(target, "move", args, Position(target), SetPosition(target));
	public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Vec("position", position, time));
	public static void MoveBy(GameObject target, Vector3 amount, float time) => Add(target, "move", Vec("amount", amount, time), Position(target), SetPosition(target), relative: true);
	public static void MoveFrom(GameObject target, Vector3 position, float time) => Add(target, "move", Vec("position", position, time), Position(target), SetPosition(target), fromMode: true);
	public static void ScaleTo(GameObject target, Hashtable args) => Add(target, "scale", args, Scale(target), SetScale(target));
	public static void ScaleTo(GameObject target, Vector3 scale, float time) => ScaleTo(target, Vec("scale", scale, time));
	public static void ScaleFrom(GameObject target, Hashtable args) => Add(target, "scale", args, Scale(target), SetScale(target), fromMode: true);
	public static void ScaleFrom(GameObject target, Vector3 scale, float time) => ScaleFrom(target, Vec("scale", scale, time));
	public static void RotateBy(GameObject target, Hashtable args) => Add(target, "rotate", args, Euler(target), SetEuler(target), relative: true);
	public static void RotateFrom(GameObject target, Vector3 rotation, float time) => Add(target, "rotate", Vec("rotation", rotation, time), Euler(target), SetEuler(target), fromMode: true);

	public static void ShakeRotation(GameObject target, Vector3 amount, float time) => Add(target, "shake", Vec("amount", amount, time), Euler(target), SetEuler(target));

	public static void ColorTo(GameObject target, Color color, float time) => ColorTo(target, Hash("color", color, "time", time));

	public static void ColorTo(GameObject target, Hashtable args)
	{
		if (target == null || target.renderer == null) return;
		Add(target, "color", args, null, null);
	}

	public static void ValueTo(GameObject target, Hashtable args) => Add(target, "value", args, null, null);

	public static void Stop(GameObject target) => tweens.RemoveAll(t => ReferenceEquals(t.target, target));

	/// <summary>Starts the tween when the delay is over; a running tween of the same kind is
	/// replaced, unless the new one is the same call again.</summary>
	bool Begin()
	{
		foreach (var other in tweens.Where(o => o != this && o.running && ReferenceEquals(o.target, target) && o.kind == kind && kind != "value").ToList())
		{
			if (Same(other.args, args)) return false;
			tweens.Remove(other);
		}
		running = true;
		if (kind == "value") return true;
		if (kind == "color")
		{
			colorFrom = target.renderer.material.color;
			var c = Arg(args, "color") is Color given ? given : colorFrom;
			colorTo = new Color(Num(args, "r") ?? c.r, Num(args, "g") ?? c.g, Num(args, "b") ?? c.b, Num(args, "a") ?? c.a);
			return true;
		}
		if (!fromMode) Resolve();
		return true;
	}

	/// <summary>Takes the start and end values; a from-tween does so, and shows its start, when it
	/// is added.</summary>
	void Resolve()
	{
		var now = read();
		var amount = Arg(args, "amount") is Vector3 a ? a : new Vector3(Num(args, "x") ?? 0, Num(args, "y") ?? 0, Num(args, "z") ?? 0);
		if (kind == "shake") { from = now; to = amount; return; }
		Vector3 goal;
		if (relative) goal = now + (kind == "rotate" ? amount * 360 : amount);
		else
		{
			var v = Arg(args, "position") ?? Arg(args, "scale") ?? Arg(args, "rotation");
			goal = v is Vector3 given ? given : new Vector3(Num(args, "x") ?? now.x, Num(args, "y") ?? now.y, Num(args, "z") ?? now.z);
		}
		if (Arg(args, "path") is Vector3[] nodes && nodes.Length > 0) { path = new[] { now }.Concat(nodes).ToArray(); goal = nodes[nodes.Length - 1]; }
		if (fromMode) { from = goal; to = now; write(from); }
		else { from = now; to = goal; }
	}

	static bool Same(Hashtable a, Hashtable b) => a.Count == b.Count && a.Keys.Cast<object>().All(k => b.ContainsKey(k) && Equals(a[k], b[k]));

	/// <summary>Called by the engine every frame with scaled and real time.</summary>
	internal static void Advance(float scaled, float real)
	{
		foreach (var t in tweens.ToList())
		{
			if (!tweens.Contains(t)) continue;
			if (!t.target) { tweens.Remove(t); continue; }
			float dt = t.realTime ? real : scaled;
			if (!t.running)
			{
				t.delay -= dt;
				if (t.delay > 0) continue;
				if (!t.Begin()) { tweens.Remove(t); continue; }
				dt = -t.delay;
			}
			t.elapsed += dt;
			float p = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
			t.Apply(p);
			// A finished tween is only removed; oncomplete, onstart and their targets are never
			// sent here, unlike the plugin, which sends these messages.
			if (p >= 1) tweens.Remove(t);
		}
	}

	/// <summary>
	/// This stub knows only two curves and eases every other name linearly, while the plugin
	/// implements its full set of ease types.
	/// </summary>
	static float Ease(string name, float p)
	{
		switch (name)
		{
			case "easeInOutQuad": return p < 0.5f ? 2 * p * p : 1 - 2 * (1 - p) * (1 - p);
			case "easeInOutBounce": return p < 0.5f ? (1 - BounceOut(1 - 2 * p)) / 2 : (1 + BounceOut(2 * p - 1)) / 2;
		}
		return p;
	}

	static float BounceOut(float p)
	{
		if (p < 1 / 2.75f) return 7.5625f * p * p;
		if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
		if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
		p -= 2.625f / 2.75f;
		return 7.5625f * p * p + 0.984375f;
	}

	void Apply(float p)
	{
		float e = p >= 1 ? 1 : Ease(ease, p);
		if (kind == "value")
		{
			float a = Num(args, "from") ?? 0, b = Num(args, "to") ?? 0;
			var method = Arg(args, "onupdate") as string;
			if (method != null) foreach (var c in target.components.OfType<MonoBehaviour>().ToList()) Engine.Send(c, method, (object)(a + (b - a) * e));
		}
		else if (kind == "color")
		{
			if (target.renderer != null) target.renderer.material.color = Color.Lerp(colorFrom, colorTo, e);
		}
		else if (kind == "shake")
		{
			float left = 1 - p;
			write(p >= 1 ? from : from + new Vector3(to.x * Rnd() * left, to.y * Rnd() * left, to.z * Rnd() * left));
		}
		else if (path != null) write(p >= 1 ? to : AlongPath(e));
		else write(p >= 1 ? to : Vector3.Lerp(from, to, e));
	}

	static float Rnd() => UnityEngine.Random.Range(-1f, 1f);

	Vector3 AlongPath(float e)
	{
		var lengths = path.Zip(path.Skip(1), (a, b) => Length(b - a)).ToArray();
		float goal = lengths.Sum() * e;
		for (int i = 0; i < lengths.Length; i++)
		{
			if (goal <= lengths[i] && lengths[i] > 0) return Vector3.Lerp(path[i], path[i + 1], goal / lengths[i]);
			goal -= lengths[i];
		}
		return to;
	}

	static float Length(Vector3 v) => (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
}

/// <summary>A named path of nodes that iTween can follow.</summary>
public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	public static Vector3[] GetPath(string requestedName)
	{
		var found = Engine.Find<iTweenPath>().FirstOrDefault(p => string.Equals(p.pathName, requestedName, StringComparison.OrdinalIgnoreCase));
		return found == null ? null : found.nodes.ToArray();
	}
}
