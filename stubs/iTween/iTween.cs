// Stand-in for iTween: a small tween component that moves, rotates, scales and counts values and calls back by message.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutQuad, linear }

	enum Kind { Move, Rotate, Scale, Value }

	Kind kind;
	Hashtable args;
	bool local, fixedEnds, started, done;
	Vector3 from, to;
	float time = 1f, delay, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// A trailing unpaired argument is dropped here, whereas iTween logs an error and returns
		// null.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString().ToLower()] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }

	public static void MoveFrom(GameObject target, Vector3 position, float time) { Launch(target, Hash("position", position, "time", time), Kind.Move, true); }

	public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, true); }

	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true); }

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value, true); }

	// A punch ends where it starts, so it leaves the object as it is.
	public static void PunchPosition(GameObject target, Hashtable args) { }

	// Sets the volume at once (no fade, no pitch).
	public static void AudioTo(GameObject target, float volume, float pitch, float time)
	{
		AudioSource source = target.GetComponent<AudioSource>();
		if (source != null) source.volume = volume;
	}

	public static void DrawLine(Transform[] line, Color color) { }

	public static void DrawPath(Transform[] path, Color color) { }

	static void Launch(GameObject target, Hashtable args, Kind kind, bool fixedEnds)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.fixedEnds = fixedEnds;
		t.local = args["islocal"] is bool && (bool)args["islocal"];
		if (args.Contains("time")) t.time = Num(args["time"]);
		if (args.Contains("delay")) t.delay = Num(args["delay"]);
		if (kind == Kind.Value) { t.from.x = Num(args["from"]); t.to.x = Num(args["to"]); }
		else if (fixedEnds) { t.to = t.Get(); t.from = t.Goal(t.to); t.Set(t.from); }
	}

	static float Num(object o) { return System.Convert.ToSingle(o); }

	void Update()
	{
		if (done) return;
		if (delay > 0f) { delay -= Time.deltaTime; if (delay > 0f) return; }
		if (!started)
		{
			started = true;
			if (!fixedEnds) { from = Get(); to = Goal(from); }
			if (args.Contains("speed") && !args.Contains("time"))
			{
				float speed = Num(args["speed"]);
				time = speed > 0f ? Vector3.Distance(from, to) / speed : 0f;
			}
		}
		elapsed += Time.deltaTime;
		float p = (time <= 0f || elapsed >= time) ? 1f : elapsed / time;
		float e = Ease(p);
		Set(new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e));
		if (p >= 1f)
		{
			done = true;
			Call("oncomplete", null);
			Destroy(this);
		}
	}

	float Ease(float p)
	{
		string name = args["easetype"] == null ? "" : args["easetype"].ToString();
		if (name == "easeInQuad") return p * p;
		if (name == "easeOutQuad") return p * (2f - p);
		// With no ease type given, this stub eases linearly, whereas iTween defaults to
		// easeOutExpo.
		return p;
	}

	Vector3 Goal(Vector3 v)
	{
		// Rotate and scale goals are read from position and x, y, z here too, whereas iTween reads
		// its rotation and scale keys for them.
		object p = args["position"];
		if (p is Transform) p = local ? ((Transform)p).localPosition : ((Transform)p).position;
		if (p is Vector3) v = (Vector3)p;
		if (args.Contains("x")) v.x = Num(args["x"]);
		if (args.Contains("y")) v.y = Num(args["y"]);
		if (args.Contains("z")) v.z = Num(args["z"]);
		return v;
	}

	Vector3 Get()
	{
		Transform t = transform;
		if (kind == Kind.Move) return local ? t.localPosition : t.position;
		if (kind == Kind.Rotate) return local ? t.localEulerAngles : t.eulerAngles;
		return t.localScale;
	}

	void Set(Vector3 v)
	{
		Transform t = transform;
		if (kind == Kind.Value) Call("onupdate", v.x);
		else if (kind == Kind.Scale) t.localScale = v;
		else if (kind == Kind.Rotate) { if (local) t.localEulerAngles = v; else t.eulerAngles = v; }
		else if (local) t.localPosition = v; else t.position = v;
	}

	void Call(string key, object value)
	{
		string method = args[key] as string;
		if (method == null) return;
		GameObject target = args[key + "target"] as GameObject;
		if (target == null) target = gameObject;
		// This stub ignores oncompleteparams and sends oncomplete with no argument, whereas iTween
		// passes that value along.
		if (value == null) target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}
}
