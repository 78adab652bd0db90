// Stand-in for NGUI's tweens (UITweener and TweenPosition/Scale/Rotation/Alpha/Color/Transform): each
// runs in Update on the simulated clock (unscaled when ignoreTimeScale), applies the value between
// from and to at the eased factor, and on reaching the end (style Once) disables itself and runs
// onFinished with UITweener.current set.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	/// <summary>The tween whose onFinished list is running.</summary>
	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mStartTime;
	float mFactor;
	float mDirection = 1f;

	float amountPerDelta { get { return (duration > 0f ? 1f / duration : 1000f) * mDirection; } }

	/// <summary>How far along the tween is, 0 to 1 (before easing).</summary>
	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
		if (!mStarted)
		{
			// The frame it starts on does not count.
			delta = 0f;
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime) return;

		mFactor += amountPerDelta * delta;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= (float)Math.Floor(mFactor);
			else if (mFactor < 0f) mFactor += 1f - (float)Math.Floor(mFactor + 1f);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - (float)Math.Floor(mFactor));
				mDirection = -mDirection;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= (float)Math.Floor(mFactor);
				mDirection = -mDirection;
			}
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			UITweener before = current;
			current = this;
			EventDelegate.Execute(onFinished);
			current = before;
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	/// <summary>Applies the value at the given factor, eased by the method.</summary>
	public void Sample(float factor, bool isFinished)
	{
		float f = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn: f = 1f - (float)Math.Sin(0.5 * Math.PI * (1f - f)); break;
			case Method.EaseOut: f = (float)Math.Sin(0.5 * Math.PI * f); break;
			case Method.EaseInOut: f = f - (float)(Math.Sin(2.0 * Math.PI * f) / (2.0 * Math.PI)); break;
		}
		OnUpdate(f, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	/// <summary>Runs on from the current factor in the given direction.</summary>
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>Back to the start for the current direction (factor 0 forward, 1 reversed), applied now.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	public void SetOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Set(onFinished, del);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void OnUpdate(float f, bool isFinished) { value = from * (1f - f) + to * f; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float f, bool isFinished) { value = from * (1f - f) + to * f; }
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }

	protected override void OnUpdate(float f, bool isFinished) { value = Quaternion.Euler(from * (1f - f) + to * f); }
}

/// <summary>Fades the UIRect (widget or panel) on the same object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	float value
	{
		get { UIRect r = GetComponent<UIRect>(); return r != null ? r.alpha : 1f; }
		set { UIRect r = GetComponent<UIRect>(); if (r != null) r.alpha = value; }
	}

	protected override void OnUpdate(float f, bool isFinished) { value = Mathf.Lerp(from, to, f); }
}

/// <summary>Colours the widget on the same object.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	Color value
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : Color.white; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
	}

	protected override void OnUpdate(float f, bool isFinished) { value = Color.Lerp(from, to, f); }
}

/// <summary>Moves, turns and scales between two transforms' world placements (from the object's own start when from is null).</summary>
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	bool mHaveStart;
	Vector3 mPos, mScale;
	Quaternion mRot;

	protected override void OnUpdate(float f, bool isFinished)
	{
		if (to == null) return;
		Transform t = transform;
		if (from == null && !mHaveStart)
		{
			mPos = t.position;
			mRot = t.rotation;
			mScale = t.localScale;
			mHaveStart = true;
		}
		Vector3 p0 = from != null ? from.position : mPos;
		Quaternion r0 = from != null ? from.rotation : mRot;
		Vector3 s0 = from != null ? from.localScale : mScale;
		t.position = p0 * (1f - f) + to.position * f;
		t.rotation = Nlerp(r0, to.rotation, f);
		t.localScale = s0 * (1f - f) + to.localScale * f;
	}

	// Normalised blend of two rotations along the shorter way.
	static Quaternion Nlerp(Quaternion a, Quaternion b, float f)
	{
		float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0f ? -1f : 1f;
		float x = a.x * (1f - f) + b.x * f * sign, y = a.y * (1f - f) + b.y * f * sign;
		float z = a.z * (1f - f) + b.z * f * sign, w = a.w * (1f - f) + b.w * f * sign;
		float len = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
		return len > 0f ? new Quaternion(x / len, y / len, z / len, w / len) : b;
	}
}
