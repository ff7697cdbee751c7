// Stand-in for NGUI's TweenScale (outside package); not NGUI's code.
using UnityEngine;

/// <summary>Scales the object (local scale) from "from" to "to".</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = from + (to - from) * factor;
	}

	/// <summary>Starts scaling go from its scale now to scale over duration seconds.</summary>
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		tween.EndAtOnceIfNoDuration();
		return tween;
	}
}
