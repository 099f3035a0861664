// Working replacement for the LeanTween tweening library: value tweens on a game object, advanced each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutExpo }

public class LTDescr
{
	internal Action<float> onUpdate;
	internal Action onComplete;
	internal float from, to, time, delay, passed;
	internal LeanTweenType ease = LeanTweenType.linear;

	public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
	public LTDescr setDelay(float d) { delay = d; return this; }
	public LTDescr setOnComplete(Action action) { onComplete = action; return this; }

	internal bool Step(float dt)
	{
		if (delay > 0f) { delay -= dt; return false; }
		passed += dt;
		float t = time <= 0f ? 1f : Mathf.Clamp01(passed / time);
		float k = ease == LeanTweenType.easeOutExpo ? (t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t)) : t;
		if (onUpdate != null) onUpdate(from + (to - from) * k);
		if (t < 1f) return false;
		if (onComplete != null) onComplete();
		return true;
	}
}

public static class LeanTween
{
	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
	{
		var d = new LTDescr { onUpdate = callOnUpdate, from = from, to = to, time = time };
		// Tweens run from a component on the given object, so they stop while it is inactive;
		// LeanTween itself runs every tween from one object of its own.
		var runner = gameObject.GetComponent<LeanTweenRunner>() ?? gameObject.AddComponent<LeanTweenRunner>();
		runner.tweens.Add(d);
		return d;
	}

	public static void cancel(GameObject gameObject)
	{
		var runner = gameObject.GetComponent<LeanTweenRunner>();
		if (runner != null) runner.tweens.Clear();
	}
}

public class LeanTweenRunner : MonoBehaviour
{
	internal readonly List<LTDescr> tweens = new List<LTDescr>();

	void Update()
	{
		foreach (var d in tweens.ToArray())
			if (d.Step(Time.deltaTime)) tweens.Remove(d);
	}
}
