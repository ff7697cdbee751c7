/*
 * Runs one tutorial overlay made of pages under a "Pages" child. Start raises its panel, reads the
 * tutorial ID from the object name, collects and wires the pages, and shows the first. Clicking a
 * page advances to the next; clicking the last one, or swiping the right way in tutorials 111 and
 * 112, reports finish to TutorialManager and destroys the object. For IDs up to DiffTypeSplit, a
 * copy of TutorialManager's target is placed on the first page, and the page collider and hand
 * pointer are fitted around it.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialItem : MonoBehaviour
{
	private bool m_bInit = false;
	/// <summary>
	/// Stays -1 until Start parses the real ID from the object name.
	/// </summary>
	private int m_iTutorialID = -1;

	private Vector3 preTouchPos;
	private Vector3 curTouchPos;

	private UIPanel m_Panel;
	private List<GameObject> m_TutorialPageList;
	/// <summary>
	/// This is an ID threshold. SetSingleInfo copies the target when the ID is at or below it. The
	/// tween, collider and button disabling and the collider size apply only strictly below it, so
	/// an ID of exactly 100 gets the copy without those steps.
	/// </summary>
	private readonly int DiffTypeSplit = 100;

	void Start()
	{
		if(!m_bInit)
		{
			m_bInit = true;

			m_Panel = gameObject.GetComponent<UIPanel>();
			// A depth and sorting order of 5000 put the overlay above panels with lower values.
			m_Panel.depth = 5000;
			m_Panel.sortingOrder = 5000;

			// The ID is the object name after its first nine characters. Those remaining
			// characters must parse as an integer, or int.Parse throws.
			m_iTutorialID = int.Parse(gameObject.name.Substring(9));
			m_TutorialPageList = new List<GameObject>();
			Transform pageParentTrans = transform.FindChild("Pages");
			// The "Pages" object's panel, if it has one, gets an order one above this panel.
			SetSubPanelDepth(pageParentTrans.gameObject);

			for(int i = 0; i < pageParentTrans.childCount; i++)
				m_TutorialPageList.Add(pageParentTrans.FindChild("Page_" + i).gameObject);
			for(int i = 0 ; i < m_TutorialPageList.Count; ++i)
				UIEventListener.Get(m_TutorialPageList[i]).onClick = OnClickTutorial;

			// turn on tutorial and its first page
			TutorialManager.Instance.CurrentTutorialID = m_iTutorialID;
			m_TutorialPageList[0].SetActive(true);
		}
	}
	
	void Update()
	{
		// TutorialManager is updated every frame while this overlay exists.
		TutorialManager.Instance.TutorialUpdate();
		SwipeOperation();
	}

	public void TXCEventReport(string text, int pageID = 0)
	{
		// Empty text or a negative page ID leaves the label unchanged.
		if(text == null || text == string.Empty || text == string.Empty || pageID < 0)
			return;

		if(!m_bInit)
			Start();

		UILabel labelText = m_TutorialPageList[pageID].transform.FindChild("Message/Description").GetComponent<UILabel>();
		labelText.text = text;
	}

	public void SetJeepSingleInfo()
	{
		if(!m_bInit)
			Start();

		TutorialManager.Instance.SetSwipeDirection(m_TutorialPageList[0].transform.FindChild("Guide"));
		// Only tutorials 108 and 109 copy the target. All others only set the swipe direction from
		// the first page's Guide.
		if(m_iTutorialID != 108 && m_iTutorialID != 109)
			return;

		GameObject originalObj = TutorialManager.Instance.GetOriginalTrans();
		Transform targetTrans = m_TutorialPageList[0].transform.FindChild("Target");
		GameObject targetObj = CommonFuns.InstantiateObject(originalObj, targetTrans);
		targetObj.transform.position = originalObj.transform.position;
		targetObj.SetActive(true);
	}

	public void SetSingleInfo()
	{
		if(!m_bInit)
			Start();

		if(m_iTutorialID <= DiffTypeSplit)
		{
			GameObject originalObj = TutorialManager.Instance.GetOriginalTrans();
			Transform targetTrans = m_TutorialPageList[0].transform.FindChild("Target");
			GameObject targetObj = CommonFuns.InstantiateObject(originalObj, targetTrans);

			// The world position is copied so the clone appears over the original even under a
			// different parent.
			targetObj.transform.position = originalObj.transform.position;
			targetObj.SetActive(true);

			// 設置這個複製出來的目標Target用於顯示在小一點的tutorial上
			SetTargetSetting(targetObj);

			Vector3 colliderSize = GetColliderSize(originalObj);
			SetTargetCollider(colliderSize, targetObj.transform);
			SetHandTransform(targetObj.transform);

			// close effect then can avoid the click event isn't sequenced.
			TutorialManager.Instance.CloseOriginalEffect();
		}	
	}

	private void SetTargetSetting(GameObject targetObj)
	{
		if(targetObj == null)
			return;

		// 設置tutorial object的相關script
		if (m_iTutorialID < DiffTypeSplit) 
		{
			BoxCollider boxCollider = targetObj.GetComponent<BoxCollider>();
			UIButton btn = targetObj.GetComponent<UIButton>();
			TweenScale scaleTween = targetObj.GetComponent<TweenScale>();
			TweenPosition posTween = targetObj.GetComponent<TweenPosition>();
			TweenColor colorTween = targetObj.GetComponent<TweenColor>();
			TweenAlpha alphaTween = targetObj.GetComponent<TweenAlpha>();

			if (scaleTween != null) 
				scaleTween.enabled = false;
			if (posTween != null)
				posTween.enabled = false;
			if (colorTween != null)
				colorTween.enabled = false;
			if (alphaTween != null) 
				alphaTween.enabled = false;
			if (boxCollider != null) 
				boxCollider.enabled = false;
			if (btn != null) 
				btn.enabled = false;

		}
	}

	private Vector3 GetColliderSize(GameObject originalObj)
	{
		if(originalObj == null)
			return Vector3.zero;

		Vector3 colliderSize = Vector3.zero;
		if(m_iTutorialID < DiffTypeSplit)
		{
			BoxCollider boxCollider = originalObj.GetComponent<BoxCollider>();
			if(boxCollider != null)
				colliderSize = boxCollider.size;
		}
		return colliderSize;
	}
		
	private void SetTargetCollider(Vector3 colliderSize, Transform targetTrans)
	{
		if(targetTrans == null)
			return;

		// The first page's collider is moved over the copy and given the original's collider size.
		// This makes that area the page's click region.
		BoxCollider tutorialCollider = m_TutorialPageList[0].GetComponent<BoxCollider>();
		if(tutorialCollider != null)
		{
			tutorialCollider.center = targetTrans.localPosition;
			tutorialCollider.size = colliderSize;
		}

		if(m_iTutorialID < DiffTypeSplit)
		{
			UISprite sprite = targetTrans.GetComponent<UISprite>();
			if(sprite != null)
				sprite.color = Color.white;
		}
	}

	private void SetHandTransform(Transform targetTrans)
	{
		if(targetTrans == null)
			return;

		Transform handTrans = m_TutorialPageList[0].transform.FindChild("Dommy/sp_Hand");
		// default position
		handTrans.localPosition = targetTrans.localPosition;
		// For IDs 0, 1, 4, 7, 10, 14, 17 and 18, the hand sits 40 units below the target and is
		// turned 180 degrees. For all other IDs it sits 40 units above, with its rotation
		// unchanged.
		switch(m_iTutorialID)
		{
		case 0: case 1: case 4: case 7: case 14: 
		case 17: case 18:
		case 10:
		{
			// rotate toword up
			handTrans.localPosition = new Vector3(targetTrans.localPosition.x, targetTrans.localPosition.y - 40, targetTrans.localPosition.z);
			handTrans.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
		}
			break;
		default:
		{
			handTrans.localPosition = new Vector3(targetTrans.localPosition.x, targetTrans.localPosition.y + 40, targetTrans.localPosition.z);			
		}
			break;
		}
	}

	private void SetSubPanelDepth(GameObject grd, int nPlus = 1)
	{ 
		// This applies only when the object has its own UIPanel. The default nPlus of 1 puts it
		// one step above the parent panel.
		if(grd.GetComponent<UIPanel>() != null && m_Panel != null)
		{
			UIPanel subPanel = grd.GetComponent<UIPanel>();

			subPanel.sortingOrder = m_Panel.sortingOrder + nPlus;
			subPanel.depth = m_Panel.depth + nPlus;
			subPanel.renderQueue = UIPanel.RenderQueue.Automatic;
		}
	}

	private void OnClickTutorial(GameObject obj)
	{
		// The page number is the name after "Page_", which is five characters. In a four-page
		// tutorial, clicking Page_2 hides page 2 and shows page 3, while clicking Page_3 finishes
		// the tutorial.
		int index = int.Parse(obj.name.Substring(5));
		if(index < m_TutorialPageList.Count-1)
		{
			m_TutorialPageList[index].SetActive(false);
			m_TutorialPageList[index+1].SetActive(true);
		}
		else
		{
			TutorialFinish();
		}
	}

	private void SwipeOperation()
	{
		// Only tutorial 111, with a left swipe, and tutorial 112, with a right swipe, finish by
		// swiping.
		if(m_iTutorialID != 111 && m_iTutorialID != 112)
			return;

		SwipeControllerCS.SwipeDirection _swipeDirection = GameDataManager.Instance.hSwipeControllerCS.getSwipeDirection();
		if(_swipeDirection == SwipeControllerCS.SwipeDirection.Left && m_iTutorialID == 111 ||
		   _swipeDirection == SwipeControllerCS.SwipeDirection.Right && m_iTutorialID == 112)
		{
			TutorialFinish();
		}
	}

	private void TutorialFinish()
	{
		// The manager is told about the finish before the overlay object is destroyed.
		TutorialManager.Instance.OnClickFinish();
		Destroy(gameObject);
	}
}
