// Stand-in for NGUI's TweenColor (outside package); not NGUI's code.
using UnityEngine;

/// <summary>Changes the color of the object's widget from "from" to "to".</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor)
	{
		UIWidget[] widgets = GetComponents<UIWidget>();
		if (widgets.Length == 0) return;
		widgets[0].color = new Color(
			from.r + (to.r - from.r) * factor,
			from.g + (to.g - from.g) * factor,
			from.b + (to.b - from.b) * factor,
			from.a + (to.a - from.a) * factor);
	}
}
