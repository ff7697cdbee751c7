// Stand-in for NGUI's UIRoot (outside package); not NGUI's code.
using UnityEngine;

/// <summary>
/// The top of an NGUI tree. It scales the interface to a fixed height in UI units whatever the
/// screen is, so activeHeight is that height.
/// </summary>
public class UIRoot : MonoBehaviour
{
	int manualHeight = 720;

	public int activeHeight { get { return manualHeight; } }
}
