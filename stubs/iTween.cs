// Tween replacement (not the tween plugin): a small working stand-in with the calls that the scripts make.
// Each call adds its own tween to the target, run side by side with others and ending with the target;
// it moves the value from where it is now to the given end over "time" seconds on the "easetype" curve.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutBack, easeOutBounce, easeOutCirc, easeOutExpo }

	const string FadeName = "iTween Camera Fade";

	public string method;
	public float time;
	public float elapsed;
	EaseType easeType;
	Vector3 from, to;
	bool single;
	string onupdate, oncomplete;
	Action<Vector3> apply;

	/// <summary>The screen fade's opacity, on the object that CameraFadeAdd puts into the scene.</summary>
	public class CameraFade : MonoBehaviour {
		public float amount;
	}

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>To "position", or to "x" and "y", in world space.</summary>
	public static void MoveTo(GameObject target, Hashtable args) {
		Transform t = target.transform;
		Add(target, "MoveTo", args, t.position, End(t.position, args, "position"), v => t.position = v);
	}

	/// <summary>To "scale", or one axis "x", "y" or "z", local.</summary>
	public static void ScaleTo(GameObject target, Hashtable args) {
		Transform t = target.transform;
		Add(target, "ScaleTo", args, t.localScale, End(t.localScale, args, "scale"), v => t.localScale = v);
	}

	/// <summary>To the angles "x", "y", "z" in degrees, the short way round.</summary>
	public static void RotateTo(GameObject target, Hashtable args) {
		Transform t = target.transform;
		Vector3 start = t.rotation.eulerAngles, end = End(start, args, "rotation");
		for (int i = 0; i < 3; i++) end[i] = start[i] + Mathf.DeltaAngle(start[i], end[i]);
		Add(target, "RotateTo", args, start, end, v => t.rotation = Quaternion.Euler(v));
	}

	/// <summary>From "from" to "to" (float, int or Vector3), sent to "onupdate" each frame.</summary>
	public static void ValueTo(GameObject target, Hashtable args) {
		iTween tween = Add(target, "ValueTo", args, Value(args["from"]), Value(args["to"]), null);
		tween.single = !(args["from"] is Vector3);
		tween.onupdate = args["onupdate"] as string;
	}

	public static void Stop(GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>()) Destroy(tween);
	}

	public static void CameraFadeAdd() {
		if (GameObject.Find(FadeName) == null) new GameObject(FadeName).AddComponent<CameraFade>();
	}

	public static void CameraFadeTo(float amount, float time) {
		GameObject fade = GameObject.Find(FadeName);
		if (fade == null) return;
		CameraFade f = fade.GetComponent<CameraFade>();
		Add(fade, "CameraFadeTo", Hash("time", time), Value(f.amount), Value(amount), v => f.amount = v.x);
	}

	static Vector3 End(Vector3 now, Hashtable args, string whole) {
		if (args.ContainsKey(whole)) return (Vector3)args[whole];
		string[] axes = { "x", "y", "z" };
		for (int i = 0; i < 3; i++) {
			if (args.ContainsKey(axes[i])) now[i] = Convert.ToSingle(args[axes[i]]);
		}
		return now;
	}

	static Vector3 Value(object value) {
		return value is Vector3 v ? v : new Vector3(Convert.ToSingle(value), 0, 0);
	}

	static iTween Add(GameObject target, string method, Hashtable args, Vector3 from, Vector3 to, Action<Vector3> apply) {
		iTween tween = target.AddComponent<iTween>();
		tween.method = method;
		tween.time = Convert.ToSingle(args["time"] ?? 1f);
		tween.easeType = (EaseType)(args["easetype"] ?? EaseType.linear);
		tween.from = from;
		tween.to = to;
		tween.apply = apply;
		tween.oncomplete = args["oncomplete"] as string;
		return tween;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float done = time <= 0 ? 1 : Math.Min(elapsed / time, 1);
		Vector3 v = from + (to - from) * Ease(easeType, done);
		if (apply != null) apply(v);
		if (onupdate != null) gameObject.SendMessage(onupdate, single ? (object)v.x : v);
		if (done >= 1) {
			Destroy(this);
			if (oncomplete != null) gameObject.SendMessage(oncomplete);
		}
	}

	static float Ease(EaseType type, float t) {
		switch (type) {
			case EaseType.easeOutBack:
				return 1 + (t - 1) * (t - 1) * (2.70158f * (t - 1) + 1.70158f);
			case EaseType.easeOutBounce:
				if (t < 1 / 2.75f) return 7.5625f * t * t;
				if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
				if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
				return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
			case EaseType.easeOutCirc:
				return MathF.Sqrt(1 - (t - 1) * (t - 1));
			case EaseType.easeOutExpo:
				return t >= 1 ? 1 : 1 - MathF.Pow(2, -10 * t);
			default:
				return t;
		}
	}
}
