// Stand-in for NGUI's TweenAlpha (outside package); not NGUI's code.
using UnityEngine;

/// <summary>Fades the alpha of the object's widget, or of its panel, from "from" to "to".</summary>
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
		UIWidget[] widgets = GetComponents<UIWidget>();
		if (widgets.Length > 0) widgets[0].alpha = a;
	}
}
