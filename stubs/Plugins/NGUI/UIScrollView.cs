// Stand-in for NGUI's UIScrollView (outside package); not NGUI's code.
using UnityEngine;

/// <summary>
/// A scrolled area; scrolling moves its transform. ResetPosition brings the content back to
/// where it was when the view was made.
/// </summary>
public class UIScrollView : MonoBehaviour
{
	private Vector3 mStartPosition;

	void Awake()
	{
		mStartPosition = transform.localPosition;
	}

	public void ResetPosition()
	{
		transform.localPosition = mStartPosition;
	}
}
