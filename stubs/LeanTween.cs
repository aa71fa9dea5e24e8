// Stand-in for the LeanTween tween library: the tweens the scripts start, run frame by frame by
// the engine stand-in, with their eases.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only six of LeanTween's many ease types are declared here.
/// </summary>
public enum LeanTweenType { linear, easeInQuad, easeOutQuad, easeOutBack, easeOutElastic, punch }

public class LTRect {
	public Rect rect;
	public LTRect(float x, float y, float width, float height) { rect = new Rect(x, y, width, height); }
}

public class LTDescr {
	internal GameObject obj;
	internal float time, passed;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal bool useEstimatedTime, orientToPath, begun;
	internal Action begin;
	internal Action<float> apply;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setUseEstimatedTime(bool useEstimatedTime) { this.useEstimatedTime = useEstimatedTime; return this; }
	public LTDescr setOrientToPath(bool orientToPath) { this.orientToPath = orientToPath; return this; }
}

public static class LeanTween {
	static List<LTDescr> tweens = new List<LTDescr>();

	/// <summary>
	/// init ignores its argument here, while LeanTween uses it to size its pool of tweens.
	/// </summary>
	public static void init(int maxSimultaneousTweens) { }

	static LTDescr Add(GameObject obj, float time, Action begin, Action<float> apply) {
		if (Engine.update == null) { tweens.Clear(); Engine.update = Update; }
		var d = new LTDescr { obj = obj, time = time, begin = begin, apply = apply };
		tweens.Add(d);
		return d;
	}

	public static LTDescr value(GameObject obj, Action<float> callOnUpdate, float from, float to, float time) =>
		Add(obj, time, null, r => callOnUpdate(from + (to - from) * r));

	public static LTDescr rotate(GameObject obj, Vector3 to, float time) {
		Vector3 from = Vector3.zero;
		return Add(obj, time, () => from = obj.transform.eulerAngles, r => obj.transform.eulerAngles = from + (to - from) * r);
	}

	static LTDescr TweenRect(Vector2 to, float time, Func<Vector2> get, Action<Vector2> set) {
		Vector2 from = Vector2.zero;
		return Add(null, time, () => from = get(), r => set(from + (to - from) * r));
	}

	public static LTDescr scale(LTRect rect, Vector2 to, float time) =>
		TweenRect(to, time, () => new Vector2(rect.rect.width, rect.rect.height), v => { rect.rect.width = v.x; rect.rect.height = v.y; });

	public static LTDescr move(LTRect rect, Vector2 to, float time) =>
		TweenRect(to, time, () => new Vector2(rect.rect.x, rect.rect.y), v => { rect.rect.x = v.x; rect.rect.y = v.y; });

	// The path is read as cubic bezier segments of four points: start, two controls, end.
	public static LTDescr moveLocal(GameObject obj, Vector3[] path, float time) {
		LTDescr d = null;
		d = Add(obj, time, null, r => {
			Vector3 p = PointOnPath(path, r);
			if (d.orientToPath) {
				Vector3 ahead = PointOnPath(path, Mathf.Clamp(r + 0.001f, 0, 1)) - p;
				if (ahead.sqrMagnitude > 1e-12f) obj.transform.localRotation = Quaternion.LookRotation(ahead);
			}
			obj.transform.localPosition = p;
		});
		return d;
	}

	public static LTDescr delayedCall(float delayTime, Action callback) => Add(null, delayTime, null, null).setOnComplete(callback);

	internal static Vector3 PointOnPath(Vector3[] pts, float r) {
		int segments = pts.Length / 4;
		float s = Mathf.Clamp(r, 0, 1) * segments;
		int i = Math.Min((int)s, segments - 1);
		float t = s - i, u = 1 - t;
		return pts[i * 4] * (u * u * u) + pts[i * 4 + 1] * (3 * u * u * t) + pts[i * 4 + 2] * (3 * u * t * t) + pts[i * 4 + 3] * (t * t * t);
	}

	public static float Ease(LeanTweenType type, float t) {
		switch (type) {
			case LeanTweenType.easeInQuad: return t * t;
			case LeanTweenType.easeOutQuad: return 1 - (1 - t) * (1 - t);
			case LeanTweenType.easeOutBack:
				const float s = 1.70158f;
				return 1 + (s + 1) * (t - 1) * (t - 1) * (t - 1) + s * (t - 1) * (t - 1);
			case LeanTweenType.easeOutElastic:
				return t <= 0 ? 0 : t >= 1 ? 1 : Mathf.Pow(2, -10 * t) * (float)Math.Sin((t * 10 - 0.75f) * 2 * Math.PI / 3) + 1;
			case LeanTweenType.punch:
				// Out to the target and back, swinging past the start a little less each time.
				return (float)(Math.Sin(t * 5 * Math.PI) * Math.Pow(1 - t, 6) / Math.Pow(0.9, 6));
		}
		return t;
	}

	static void Update() {
		foreach (var d in tweens.ToArray()) {
			if (!ReferenceEquals(d.obj, null) && d.obj == null) { tweens.Remove(d); continue; }
			if (!d.begun) { d.begun = true; d.begin?.Invoke(); }
			d.passed += d.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
			float t = d.time > 0 ? Mathf.Clamp(d.passed / d.time, 0, 1) : 1;
			d.apply?.Invoke(Ease(d.ease, t));
			if (t >= 1) {
				tweens.Remove(d);
				d.onComplete?.Invoke();
			}
		}
	}
}
