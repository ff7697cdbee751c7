// Stand-in for NGUI's TweenPosition (outside package); not NGUI's code.
using UnityEngine;

/// <summary>Moves the object's local position from "from" to "to".</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = from + (to - from) * factor;
	}

	/// <summary>Starts moving go from where it is now to pos over duration seconds.</summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		tween.EndAtOnceIfNoDuration();
		return tween;
	}
}
