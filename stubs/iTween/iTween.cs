// Stand-in for the iTween library: Hash and the tweens the game calls, each a component on its target run over simulated time, then oncomplete.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInOutCubic, easeOutExpo, easeInOutExpo, easeInBack, easeOutBack, easeInOutBack }
	public enum LoopType { none, loop, pingPong }

	/// <summary>Name/value pairs; names match without regard to case ("onComplete" is "oncomplete").</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString()] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	/// <summary>To "position" (or "x"/"y"/"z"), or along "path" (Vector3[] or Transform[]) from where it is; world space
	/// unless "islocal"; "orienttopath" turns it along the way.</summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", "to", args); }
	public static void MoveFrom(GameObject target, Vector3 position, float time) { MoveFrom(target, Hash("position", position, "time", time)); }
	/// <summary>Jumps to the given position now and moves back to where it was.</summary>
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, "move", "from", args); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "move", "by", args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", "to", args); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, "scale", "from", args); }
	/// <summary>To the Euler angles, the short way round.</summary>
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", "to", args); }
	/// <summary>By the amounts in whole turns.</summary>
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, "rotate", "by", args); }
	/// <summary>By the amounts in degrees.</summary>
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, "rotate", "add", args); }
	/// <summary>Random offsets up to the amount, dying away, then back where it was.</summary>
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, "shake", "position", Hash("amount", amount, "time", time)); }
	/// <summary>The alpha of its GUITexture and of the renderers' materials at and below it.</summary>
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", "to", args); }
	/// <summary>Its AudioSource's volume and pitch.</summary>
	public static void AudioTo(GameObject target, float volume, float pitch, float time) { Launch(target, "audio", "to", Hash("volume", volume, "pitch", pitch, "time", time)); }
	/// <summary>Sends each step's value between "from" and "to" (numbers, Vector2, Vector3, Color) to "onupdate".</summary>
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", "to", args); }

	/// <summary>What it tweens (move, scale, rotate, shake, fade, audio, value) and how (to, from, by, add, position).</summary>
	public string type, method;
	bool local, unscaled, begun, stopped, orient;
	Hashtable args;
	float duration, delay, elapsed;
	EaseType ease;
	LoopType loop;
	Vector3 a, b;
	Vector3[] path;
	float fa, fb, pa, pb;
	static readonly System.Random shake = new System.Random(1);

	string Group { get { return type == "value" ? "value:" + args["onupdate"] : type; } }
	static float F(object o) { return Convert.ToSingle(o); }
	bool Has(string key) { return args.ContainsKey(key); }
	T Parse<T>(string key, T fallback) where T : struct
	{
		object v = args[key];
		if (v is T e) return e;
		return v != null && Enum.TryParse(v.ToString(), true, out T r) ? r : fallback;
	}

	static void Launch(GameObject target, string type, string method, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.type = type; t.method = method;
		t.args = new Hashtable(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in args) t.args[e.Key.ToString()] = e.Value;
		t.duration = t.Has("time") ? F(t.args["time"]) : 1f;
		t.delay = t.Has("delay") ? F(t.args["delay"]) : 0f;
		t.ease = t.Parse("easetype", EaseType.easeOutExpo);
		t.loop = t.Parse("looptype", LoopType.none);
		t.local = t.args["islocal"] is bool l && l;
		t.unscaled = t.args["ignoretimescale"] is bool u && u;
		t.orient = t.args["orienttopath"] is bool o && o;
		foreach (iTween other in target.GetComponents<iTween>())
			if (other != t && !other.stopped && other.Group == t.Group) other.Stop();
		t.Aim();
	}

	Vector3 Current()
	{
		if (type == "scale") return transform.localScale;
		if (type == "rotate") return local ? transform.localEulerAngles : transform.eulerAngles;
		return local ? transform.localPosition : transform.position;
	}
	void Set(Vector3 v)
	{
		if (type == "scale") transform.localScale = v;
		else if (type == "rotate") { if (local) transform.localEulerAngles = v; else transform.eulerAngles = v; }
		else if (local) transform.localPosition = v;
		else transform.position = v;
	}

	/// <summary>The goal (or, for the By forms, the amount) from the arguments; a From form jumps to it now.</summary>
	void Aim()
	{
		bool relative = method == "by" || method == "add";
		if (type == "shake" || type == "fade" || type == "audio" || type == "value" || Has("path")) return;
		Vector3 cur = Current(), goal = relative ? Vector3.zero : cur;
		object whole = args["position"] ?? args["scale"] ?? args["rotation"] ?? args["amount"];
		if (whole is Transform tr) whole = type == "scale" ? tr.localScale : type == "rotate" ? tr.eulerAngles : tr.position;
		if (whole is Vector3 v) goal = v;
		if (Has("x")) goal.x = F(args["x"]);
		if (Has("y")) goal.y = F(args["y"]);
		if (Has("z")) goal.z = F(args["z"]);
		if (type == "rotate" && method == "by") goal *= 360f;
		if (method == "from") { b = cur; Set(goal); }
		else b = goal;
	}

	/// <summary>Takes the start values when the tween starts (after its delay).</summary>
	void Begin()
	{
		switch (type)
		{
			case "fade": fa = Alpha(); fb = F(args["alpha"] ?? args["amount"] ?? 0f); break;
			case "audio":
				AudioSource s = GetComponent<AudioSource>();
				if (s != null) { fa = s.volume; pa = s.pitch; }
				fb = F(args["volume"]); pb = F(args["pitch"]);
				break;
			case "value": break;
			default:
				a = Current();
				if (type == "shake") { b = (Vector3)args["amount"]; break; }
				if (Has("path"))
				{
					object p = args["path"];
					Vector3[] pts = p as Vector3[] ?? ((Transform[])p).Select(x => local ? x.localPosition : x.position).ToArray();
					path = pts.Length > 0 && pts[0] == a ? pts : new[] { a }.Concat(pts).ToArray();
				}
				else if (method == "by" || method == "add") b = a + b;
				else if (type == "rotate") b = new Vector3(a.x + Turn(a.x, b.x), a.y + Turn(a.y, b.y), a.z + Turn(a.z, b.z));
				break;
		}
	}
	static float Turn(float from, float to) { float d = Mathf.Repeat(to - from, 360f); return d > 180f ? d - 360f : d; }

	void Update()
	{
		if (stopped) return;
		elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) { begun = true; Begin(); Callback("onstart", null); }
		float t = duration > 0f ? (elapsed - delay) / duration : 1f;
		if (loop == LoopType.none && t >= 1f)
		{
			Apply(1f);
			Stop();
			Callback("oncomplete", null);
			return;
		}
		if (loop == LoopType.loop) t %= 1f;
		else if (loop == LoopType.pingPong) { t %= 2f; if (t > 1f) t = 2f - t; }
		Apply(t);
	}

	void Stop() { stopped = true; Destroy(this); }

	void Apply(float t)
	{
		float p = Ease(ease, t);
		switch (type)
		{
			case "shake":
				Set(t < 1f ? a + Vector3.Scale(b, new Vector3(R(), R(), R())) * (1f - t) : a);
				break;
			case "fade": Fade(fa + (fb - fa) * p); break;
			case "audio":
				AudioSource s = GetComponent<AudioSource>();
				if (s != null) { s.volume = fa + (fb - fa) * p; s.pitch = pa + (pb - pa) * p; }
				break;
			case "value": Callback("onupdate", Mix(args["from"], args["to"], t >= 1f ? 1f : p)); break;
			default:
				if (path == null) { Set(a + (b - a) * p); break; }
				Vector3 at = PathAt(p);
				if (orient && !local && t < 1f) { Vector3 ahead = PathAt(p + 0.01f); if ((ahead - at).sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(ahead - at); }
				Set(at);
				break;
		}
	}
	static float R() { return (float)shake.NextDouble() * 2f - 1f; }

	Vector3 PathAt(float p)
	{
		int n = path.Length - 1;
		if (n <= 0) return path[0];
		float s = Mathf.Clamp01(p) * n;
		int i = Mathf.Min((int)s, n - 1);
		return path[i] + (path[i + 1] - path[i]) * (s - i);
	}

	float Alpha()
	{
		GUITexture g = GetComponent<GUITexture>();
		if (g != null) return g.color.a;
		Renderer r = GetComponentInChildren<Renderer>();
		return r != null ? r.material.color.a : 1f;
	}
	void Fade(float x)
	{
		GUITexture g = GetComponent<GUITexture>();
		if (g != null) { Color c = g.color; c.a = x; g.color = c; }
		foreach (Renderer r in GetComponentsInChildren<Renderer>()) { Color c = r.material.color; c.a = x; r.material.color = c; }
	}

	/// <summary>The value p of the way from x to y; numbers come out as float.</summary>
	static object Mix(object x, object y, float p)
	{
		if (p == 1f && !(y is IConvertible)) return y;
		if (x is Vector3 v) return v + ((Vector3)y - v) * p;
		if (x is Vector2 w) return w + ((Vector2)y - w) * p;
		if (x is Color c) { Color d = (Color)y; return new Color(c.r + (d.r - c.r) * p, c.g + (d.g - c.g) * p, c.b + (d.b - c.b) * p, c.a + (d.a - c.a) * p); }
		float fx = F(x), fy = F(y);
		return p == 1f ? fy : fx + (fy - fx) * p;
	}

	/// <summary>Sends args[key] (a method name) to args[key + "target"] or this object, with args[key + "params"]; for
	/// onupdate, the value, as the number type the receiver takes.</summary>
	void Callback(string key, object value)
	{
		string method = args[key] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject to = args[key + "target"] as GameObject ?? gameObject;
		if (to == null) return;
		object arg = key == "onupdate" ? Fit(to, method, value) : args[key + "params"];
		to.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
	}
	static object Fit(GameObject to, string method, object v)
	{
		if (!(v is float f)) return v;
		foreach (Component c in to.GetComponents<Component>())
		{
			ParameterInfo[] ps = StandIn.Messages.Find(c.GetType(), method)?.GetParameters();
			if (ps != null && ps.Length == 1 && ps[0].ParameterType.IsPrimitive && ps[0].ParameterType != typeof(float))
				return Convert.ChangeType(Math.Round(f), ps[0].ParameterType);
		}
		return v;
	}

	static float Ease(EaseType e, float t)
	{
		const float s = 1.70158f, s2 = s * 1.525f;
		float u;
		switch (e)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return t * (2f - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			case EaseType.easeInOutExpo: return t <= 0f ? 0f : t >= 1f ? 1f : t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : 1f - Mathf.Pow(2f, 10f - 20f * t) / 2f;
			case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
			case EaseType.easeOutBack: u = t - 1f; return 1f + u * u * ((s + 1f) * u + s);
			case EaseType.easeInOutBack:
				u = 2f * t;
				if (u < 1f) return u * u * ((s2 + 1f) * u - s2) / 2f;
				u -= 2f; return (u * u * ((s2 + 1f) * u + s2) + 2f) / 2f;
			default: return t;
		}
	}
}
