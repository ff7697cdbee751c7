// Stand-in for NGUI's TweenAlpha (outside package); not NGUI's code.
using UnityEngine;

/// <summary>
/// Fades from "from" to "to" the alpha of the object's panel, or else of its widget (the first
/// widget below it when the object has none).
/// </summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		float a = from + (to - from) * factor;
		UIPanel[] panels = GetComponents<UIPanel>();
		if (panels.Length > 0)
		{
			panels[0].alpha = a;
			return;
		}
		UIWidget widget = GetComponentInChildren<UIWidget>(true);
		if (widget != null) widget.alpha = a;
	}
}
