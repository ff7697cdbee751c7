// Stand-in for NGUI's TweenRotation (outside package); not NGUI's code.
using UnityEngine;

/// <summary>Turns the object (local rotation) from the Euler angles "from" to "to".</summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localRotation = Quaternion.Euler(from + (to - from) * factor);
	}
}
