// Stand-in for NGUI's UIRoot (outside package); not NGUI's code.
using UnityEngine;

/// <summary>
/// The top of an NGUI tree. It scales the interface to a fixed height in UI units whatever the
/// screen is, so activeHeight is that height.
/// </summary>
public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	public int activeHeight { get { return manualHeight; } }

	// As NGUI's root does, its scale makes activeHeight UI units two world units tall, so the
	// interface is small beside the game's world (a ray in the world meets its colliders only
	// near the origin and over a tiny span).
	void Start()
	{
		transform.localScale = Vector3.one * (2f / activeHeight);
	}
}
