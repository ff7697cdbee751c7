// Stand-in for NGUI's UITweener (outside package); not NGUI's code.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base of NGUI's tweens. While enabled it moves a factor from 0 to 1 (forward) or back
/// (reverse) over duration seconds of real time, so a paused game (timeScale 0) still animates
/// its interface. Each frame the eased factor is handed to the tween, which sets its target's
/// value. At the end the tween switches itself off and runs its onFinished callbacks.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseInOut, BounceIn }

	public Method method = Method.Linear;
	/// <summary>Seconds the tween takes. On a placeholder the prefab's time is missing art: until the code sets
	/// one, such a tween ends at its first step.</summary>
	public float duration
	{
		get { return mDurationSet || !gameObject.isPlaceholder ? mDuration : EngineHost.FixedStep; }
		set { mDuration = value; mDurationSet = true; }
	}
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	/// <summary>NGUI sends this message to an event receiver at the end; no receiver is ever set here, so it is only kept.</summary>
	public string callWhenFinished;

	private float mDuration = 1f;
	private bool mDurationSet;
	private float mFactor;
	private int mDirection = 1;

	void Update()
	{
		float delta = Time.unscaledDeltaTime;
		mFactor += duration > 0f ? mDirection * delta / duration : mDirection;
		bool finished = mDirection > 0 ? mFactor >= 1f : mFactor <= 0f;
		if (mFactor < 0f) mFactor = 0f;
		if (mFactor > 1f) mFactor = 1f;
		Sample(mFactor);

		if (finished)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	private void Play(bool forward)
	{
		mDirection = forward ? 1 : -1;
		enabled = true;
		Sample(mFactor);
	}

	/// <summary>Puts the target back at the start of the current direction (from when forward, to when reverse).</summary>
	public void ResetToBeginning()
	{
		mFactor = mDirection > 0 ? 0f : 1f;
		Sample(mFactor);
	}

	/// <summary>Replaces every finish callback with this one.</summary>
	public void SetOnFinished(EventDelegate del)
	{
		EventDelegate.Set(onFinished, del);
	}

	public void SetOnFinished(EventDelegate.Callback callback)
	{
		EventDelegate.Set(onFinished, new EventDelegate(callback));
	}

	private void Sample(float factor)
	{
		OnUpdate(Ease(factor));
	}

	private float Ease(float f)
	{
		switch (method)
		{
			case Method.EaseInOut:
				return 0.5f - 0.5f * MathF.Cos(MathF.PI * f);
			case Method.BounceIn:
				return Bounce(f);
			default:
				return f;
		}
	}

	/// <summary>Arrives like a dropped ball: a long fall, then three ever smaller hops that settle at 1.</summary>
	private static float Bounce(float f)
	{
		const float g = 7.5625f;
		if (f < 1f / 2.75f) return g * f * f;
		if (f < 2f / 2.75f) { f -= 1.5f / 2.75f; return g * f * f + 0.75f; }
		if (f < 2.5f / 2.75f) { f -= 2.25f / 2.75f; return g * f * f + 0.9375f; }
		f -= 2.625f / 2.75f;
		return g * f * f + 0.984375f;
	}

	/// <summary>Sets the target's value for the eased factor (0 = from, 1 = to).</summary>
	protected abstract void OnUpdate(float factor);

	/// <summary>The tween of type T on go (added when missing), set to play forward from the start over duration.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.mFactor = 0f;
		tween.mDirection = 1;
		tween.callWhenFinished = null;
		tween.enabled = true;
		return tween;
	}

	/// <summary>For a zero duration Begin jumps straight to the end value and stays off.</summary>
	protected void EndAtOnceIfNoDuration()
	{
		if (duration > 0f) return;
		Sample(1f);
		enabled = false;
	}
}
