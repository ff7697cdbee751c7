// Stand-in for NGUI's UIEventListener (outside package); not NGUI's code.
using UnityEngine;

/// <summary>
/// Receives the "OnClick" message NGUI's camera sends to a tapped object and hands it to onClick.
/// A tap on an object whose collider is switched off is ignored.
/// </summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	void OnClick()
	{
		Collider[] cols = GetComponents<Collider>();
		if (cols.Length > 0 && !cols[0].enabled) return;
		if (onClick != null) onClick(gameObject);
	}

	/// <summary>The listener on the object, added when it has none.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
