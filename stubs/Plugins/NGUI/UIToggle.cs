// Stand-in for NGUI's UIToggle (outside package); not NGUI's code.
using UnityEngine;

/// <summary>A check box: a tap flips value (not when the component or its collider is off).</summary>
public class UIToggle : MonoBehaviour
{
	public bool value;

	void OnClick()
	{
		if (!enabled) return;
		Collider[] cols = GetComponents<Collider>();
		if (cols.Length > 0 && !cols[0].enabled) return;
		value = !value;
	}
}
