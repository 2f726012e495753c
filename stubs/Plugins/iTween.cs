// Stand-in for the iTween tweening plug-in: each call adds an iTween component to the target GameObject, which
// runs the tween on Time.deltaTime in Update, sends its callbacks with SendMessage and removes itself when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutExpo, easeInBack, easeOutBack, bounce, elastic }

	enum Kind { Move, Scale, Rotate, Value, PunchScale, PunchRotation, ShakeRotation }

	Kind kind;
	Hashtable args;
	EaseType ease;
	float time, elapsed, fromValue, toValue;
	bool islocal;
	Vector3 from, to;

	/// <summary>Builds the argument table from name/value pairs.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
	/// <summary>Tweens "from" to "to" and sends each value to "onupdate"; the object itself is not changed.</summary>
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, Kind.PunchScale, args); }
	public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, Kind.PunchRotation, args); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, Kind.ShakeRotation, args); }

	/// <summary>Stops and removes every tween on the target (not on its children), without callbacks.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>())
			t.Dispose();
	}

	/// <summary>A new tween replaces a running one of the same kind on the object; value tweens run side by side.</summary>
	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		if (kind != Kind.Value)
			foreach (iTween t in target.GetComponents<iTween>())
				if (t.kind == kind)
					t.Dispose();
		iTween tw = target.AddComponent<iTween>();
		tw.kind = kind;
		tw.args = args;
		tw.time = tw.Num("time", 1f);
		tw.islocal = args.Contains("islocal") && (bool)args["islocal"];
		tw.ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
	}

	/// <summary>Start values are taken when the tween starts, as iTween does.</summary>
	void Start()
	{
		switch (kind)
		{
			case Kind.Move:
				from = islocal ? transform.localPosition : transform.position;
				to = Target("position", from);
				break;
			case Kind.Scale:
				from = transform.localScale;
				to = Target("scale", from);
				break;
			case Kind.Rotate:
				from = islocal ? transform.localEulerAngles : transform.eulerAngles;
				to = from + Shortest(from, Target("rotation", from));
				break;
			case Kind.Value:
				fromValue = Num("from", 0f);
				toValue = Num("to", 0f);
				break;
			default:
				from = kind == Kind.PunchScale ? transform.localScale : transform.localEulerAngles;
				to = Target("amount", Vector3.zero);
				break;
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float p = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		float e = Ease(ease, p);
		switch (kind)
		{
			case Kind.Move:
				if (islocal) transform.localPosition = from + (to - from) * e;
				else transform.position = from + (to - from) * e;
				break;
			case Kind.Scale:
				transform.localScale = from + (to - from) * e;
				break;
			case Kind.Rotate:
				if (islocal) transform.localEulerAngles = from + (to - from) * e;
				else transform.eulerAngles = from + (to - from) * e;
				break;
			case Kind.PunchScale:
				transform.localScale = from + to * Punch(p);
				break;
			case Kind.PunchRotation:
				transform.localEulerAngles = from + to * Punch(p);
				break;
			case Kind.ShakeRotation:
				Vector3 r = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
				transform.localEulerAngles = from + Vector3.Scale(to, r) * (1f - p);
				break;
		}
		Send("onupdate", kind == Kind.Value ? fromValue + (toValue - fromValue) * e : args["onupdateparams"]);
		if (p >= 1f)
		{
			Send("oncomplete", args["oncompleteparams"]);
			Dispose();
		}
	}

	void Send(string key, object param)
	{
		if (!args.Contains(key))
			return;
		GameObject target = args.Contains(key + "target") ? (GameObject)args[key + "target"] : gameObject;
		target.SendMessage((string)args[key], param, SendMessageOptions.DontRequireReceiver);
	}

	void Dispose()
	{
		enabled = false;
		Destroy(this);
	}

	float Num(string key, float fallback)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	/// <summary>The vector under vecKey (or start), with any single "x", "y", "z" given overriding its component.</summary>
	Vector3 Target(string vecKey, Vector3 start)
	{
		Vector3 v = args.Contains(vecKey) ? (Vector3)args[vecKey] : start;
		return new Vector3(Num("x", v.x), Num("y", v.y), Num("z", v.z));
	}

	static Vector3 Shortest(Vector3 a, Vector3 b)
	{
		return new Vector3(Angle(b.x - a.x), Angle(b.y - a.y), Angle(b.z - a.z));
	}

	static float Angle(float d)
	{
		return ((d % 360f) + 540f) % 360f - 180f;
	}

	/// <summary>Damped oscillation that starts and ends at 0.</summary>
	static float Punch(float p)
	{
		return p >= 1f ? 0f : Mathf.Pow(2f, -10f * p) * Mathf.Sin(p * 2f * Mathf.PI / 0.3f);
	}

	/// <summary>Robert Penner's easing equations for the fraction p in [0, 1].</summary>
	static float Ease(EaseType type, float p)
	{
		const float s = 1.70158f;
		switch (type)
		{
			case EaseType.easeOutExpo:
				return p >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * p);
			case EaseType.easeInBack:
				return p * p * ((s + 1f) * p - s);
			case EaseType.easeOutBack:
				p -= 1f;
				return p * p * ((s + 1f) * p + s) + 1f;
			case EaseType.bounce:
				if (p < 1f / 2.75f) return 7.5625f * p * p;
				if (p < 2f / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
				if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
				p -= 2.625f / 2.75f;
				return 7.5625f * p * p + 0.984375f;
			case EaseType.elastic:
				return p <= 0f || p >= 1f ? p : Mathf.Pow(2f, -10f * p) * Mathf.Sin((p - 0.075f) * 2f * Mathf.PI / 0.3f) + 1f;
			default:
				return p;
		}
	}
}
