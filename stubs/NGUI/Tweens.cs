// Stand-in for NGUI (renders nothing): tweens that move their value to the end over their duration in the player loop and then run onFinished.
using System;
using System.Collections.Generic;
using UnityEngine;

// Not abstract here, so that a blank placeholder asked for its tweener gets one that plays and finishes.
public class UITweener : MonoBehaviour
{
	/// <summary>
	/// Only two of NGUI's easing methods are here (it also has EaseIn, EaseOut, BounceIn and
	/// BounceOut), and the Style enum has no Loop.
	/// </summary>
	public enum Method { Linear, EaseInOut }
	public enum Style { Once, PingPong }

	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mStartTime;
	float mDuration;
	float mAmountPerDelta = 1000f;
	float mFactor;

	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

	float amountPerDelta
	{
		get
		{
			if (duration == 0f) return 1000f;
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(1f / duration) * Mathf.Sign(mAmountPerDelta);
			}
			return mAmountPerDelta;
		}
	}

	void Start() { Update(); }

	void Update()
	{
		// The tween always runs on scaled game time here, while NGUI tweens by default ignore the
		// time scale (ignoreTimeScale is true) and so keep moving while the game is paused.
		float delta = Time.deltaTime, time = Time.time;
		if (!mStarted)
		{
			delta = 0f;
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime) return;
		mFactor += duration == 0f ? (mAmountPerDelta < 0f ? -1f : 1f) : amountPerDelta * delta;
		if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}
		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			if (current == this) return;
			// Callbacks may add themselves again; one-shot ones are dropped.
			var list = onFinished;
			onFinished = new List<EventDelegate>();
			EventDelegate.Execute(list, ref current, this);
			foreach (var ed in list)
				if (ed != null && !ed.oneShot) EventDelegate.Add(onFinished, ed, ed.oneShot);
		}
		else Sample(mFactor, false);
	}

	void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		if (method == Method.EaseInOut) val -= Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
		OnUpdate(val, isFinished);
	}

	protected virtual void OnUpdate(float factor, bool isFinished) { }

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		if (!enabled)
		{
			enabled = true;
			mStarted = false;
		}
		Update();
	}

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	public void Toggle()
	{
		if (mFactor > 0f) mAmountPerDelta = -amountPerDelta;
		else mAmountPerDelta = Mathf.Abs(amountPerDelta);
		enabled = true;
	}

	public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

	public void RemoveOnFinished(EventDelegate del)
	{
		if (onFinished != null) onFinished.Remove(del);
	}

	// Starts the tween from the object's current value (set by setFromTo); a zero-length one lands on the end value at once.
	protected static T Begin<T>(GameObject go, float duration, float delay, Action<T> setFromTo) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.duration = duration;
		comp.mDuration = duration;
		comp.delay = delay;
		comp.mAmountPerDelta = duration > 0f ? Mathf.Abs(1f / duration) : 1000f;
		comp.style = Style.Once;
		comp.onFinished.Clear();
		comp.enabled = true;
		setFromTo(comp);
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	UIRect mRect;

	public float value
	{
		get { Cache(); return mRect != null ? mRect.alpha : 1f; }
		set { Cache(); if (mRect != null) mRect.alpha = value; }
	}

	void Cache()
	{
		// Only a UIRect is looked for here, while NGUI's TweenAlpha also drives a SpriteRenderer,
		// Light or material before it falls back to a rect among the children.
		if (mRect == null) mRect = GetComponent<UIRect>() ?? GetComponentInChildren<UIRect>();
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
	{
		return Begin<TweenAlpha>(go, duration, delay, t => { t.from = t.value; t.to = alpha; });
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;
	UIWidget mWidget;

	public Color value
	{
		get { Cache(); return mWidget != null ? mWidget.color : Color.white; }
		set { Cache(); if (mWidget != null) mWidget.color = value; }
	}

	void Cache()
	{
		// Only a widget on this object itself is used here, while NGUI's TweenColor also tries a
		// SpriteRenderer, renderer material or Light, then a widget among the children.
		if (mWidget == null) mWidget = GetComponent<UIWidget>();
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		return Begin<TweenColor>(go, duration, 0f, t => { t.from = t.value; t.to = color; });
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		return Begin<TweenScale>(go, duration, 0f, t => { t.from = t.value; t.to = scale; });
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Quaternion.Euler(new Vector3(Mathf.Lerp(from.x, to.x, factor), Mathf.Lerp(from.y, to.y, factor), Mathf.Lerp(from.z, to.z, factor)));
	}
}
