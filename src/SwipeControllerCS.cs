using UnityEngine;

/// <summary>
/// Turns player input into one swipe direction per frame: a touch or mouse drag longer than
/// fMinSwipeLength (its larger axis decides), or an arrow key. A drag gives one swipe only, even if
/// the finger keeps moving. The direction holds for the frame it was made in.
/// </summary>
public class SwipeControllerCS : MonoBehaviour
{
	public enum SwipeDirection
	{
		Null,
		Jump,
		Duck,
		Left,
		Right
	}

	private const float fMinSwipeLength = 30f;
	private SwipeDirection swipeDirection = SwipeDirection.Null;
	private Vector3 v3StartPosition;
	private bool bTracking;

	void Start()
	{
		GameDataManager.Instance.hSwipeControllerCS = this;
	}

	void Update()
	{
		swipeDirection = SwipeDirection.Null;

		if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			swipeDirection = SwipeDirection.Left;
		}
		else if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			swipeDirection = SwipeDirection.Right;
		}
		else if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			swipeDirection = SwipeDirection.Jump;
		}
		else if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			swipeDirection = SwipeDirection.Duck;
		}
		else if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began)
			{
				BeginDrag(touch.position);
			}
			else
			{
				TrackDrag(touch.position);
				if (touch.phase == TouchPhase.Ended)
				{
					bTracking = false;
				}
			}
		}
		else if (Input.GetMouseButtonDown(0))
		{
			BeginDrag(Input.mousePosition);
		}
		else if (Input.GetMouseButton(0))
		{
			TrackDrag(Input.mousePosition);
		}
		else if (Input.GetMouseButtonUp(0))
		{
			TrackDrag(Input.mousePosition);
			bTracking = false;
		}
	}

	private void BeginDrag(Vector3 v3Position)
	{
		v3StartPosition = v3Position;
		bTracking = true;
	}

	private void TrackDrag(Vector3 v3Position)
	{
		if (!bTracking)
		{
			return;
		}
		float dx = v3Position.x - v3StartPosition.x;
		float dy = v3Position.y - v3StartPosition.y;
		if (Mathf.Abs(dx) < fMinSwipeLength && Mathf.Abs(dy) < fMinSwipeLength)
		{
			return;
		}
		if (Mathf.Abs(dx) > Mathf.Abs(dy))
		{
			swipeDirection = dx > 0 ? SwipeDirection.Right : SwipeDirection.Left;
		}
		else
		{
			swipeDirection = dy > 0 ? SwipeDirection.Jump : SwipeDirection.Duck;
		}
		// One drag gives one swipe.
		bTracking = false;
	}

	public SwipeDirection getSwipeDirection()
	{
		return swipeDirection;
	}
}
