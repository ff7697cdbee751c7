/*
 * Shows one level button on the level-select map. The owner calls SetLevel, SetLevelSign, SetStar,
 * SetUnlock and SetStageMap to fill its number, skin, mission badge, earned stars, lock overlay
 * and map background, and each finds and caches its widgets on first call. A click only works once
 * the level-select manager reports init finished and the current scene is not on its first entry.
 * A locked level then shows a prompt. An unlocked level is recorded in TeamManager and passed to
 * the level-condition screen, which is shown while scene touch scrolling stops.
 */
using UnityEngine;
using System;

/// <summary>
/// Relative to script "SelectLevelUIMgr"
/// </summary>
public class Level : MonoBehaviour {
    private UISprite levelItemSprite = null;
    private UIButton levelItemButton = null;
    private GameObject levelValue = null;
    private UILabel levelValueLabel = null;
	private UISprite levelSign = null;
    private GameObject levelStarFg_01 = null;
    private GameObject levelStarFg_02 = null;
    private GameObject levelStarFg_03 = null;
    private UISprite stageMap = null;
	private GameObject levelUnLock = null;
    private GameObject starObj = null;

	/// <summary>
	/// Level number from SetLevel; the click handler uses it to choose which level to open.
	/// </summary>
	private int m_nLevel =0;
	private int m_nStar =0;
	/// <summary>
	/// SetUnlock stores its argument here unchanged; true lets a click open the level.
	/// </summary>
	private bool isUnlock = false;

	void Start ()
	{
		// Registered in Start, so clicks are only handled after this object has started.
		UIEventListener.Get(this.gameObject).onClick = OnClickEnterLevel;
	}
	
	#region Function

	public void SetLevel(int level,int scene)
	{
		m_nLevel = level;
		if (levelValue == null)
		{
			levelValue = transform.FindChild("Value").gameObject;
		}
		if (levelValueLabel == null)
		{
			levelValueLabel = transform.FindChild("Value").GetComponent<UILabel>();
		}
		if (levelItemSprite == null)
		{
			levelItemSprite = transform.GetComponent<UISprite>();
		}
		if (levelItemButton == null)
		{
			levelItemButton = transform.GetComponent<UIButton>();
		}
		levelValueLabel.text = level.ToString();
		string sprite = string.Empty;
		// Scenes 1 and 3 share one button skin and label offset; every other scene uses the second
		// skin and offset.
		if(scene ==1 || scene ==3)
		{
			sprite = "btn_select_level";
			levelValue.transform.localPosition = new Vector3(0,15,0);
		}
		else
		{
			sprite = "btn_select_level02";
			levelValue.transform.localPosition = new Vector3(-3,3,0);
		}
		levelItemSprite.spriteName = sprite;
		// Setting the button's normal sprite as well keeps its idle state on the new skin.
		levelItemButton.normalSprite = sprite;
		levelItemSprite.MakePixelPerfect();
	}
	
	public void SetLevelSign(MissionModule.MissionPreview preview)
	{
		if(levelSign == null)
		{
			levelSign = transform.FindChild("Sign").GetComponent<UISprite>();
		}
		// Checks run in this order, so a name holding both "Break" and "Time" gets the break
		// badge; a name matching none also falls back to the break badge.
		if( preview.name.Contains("Break"))
		{
			levelSign.spriteName = "target_break";
		}
		else if(preview.name.Contains("Avoid"))
		{
			levelSign.spriteName = "target_avoid";
		}
		else if(preview.name.Contains("Distance"))
		{
			levelSign.spriteName = "target_distance";
		}
		else if(preview.name.Contains("Time"))
		{
			levelSign.spriteName = "target_time";
		}
		else if(preview.name.Contains("Collect"))
		{
			levelSign.spriteName = "target_collect";
		}
		else
		{
			levelSign.spriteName = "target_break";
		}
	}

	public void SetStar(MissionModule.MissionPreview preview)
	{
		if (levelStarFg_01 == null)
		{
			levelStarFg_01 = transform.FindChild("Star/StarFg_01").gameObject;
		}
		if (levelStarFg_02 == null)
		{
			levelStarFg_02 = transform.FindChild("Star/StarFg_02").gameObject;
		}
		if (levelStarFg_03 == null)
		{
			levelStarFg_03 = transform.FindChild("Star/StarFg_03").gameObject;
		}
		m_nStar = preview.currentStar;
		// Stars are only switched on here, never off; a count of 0 changes nothing, and any count
		// above 3 lights all three.
		if (m_nStar >= 1)
		{
			levelStarFg_01.SetActive(true);
		}
		if (m_nStar >= 2 )
		{
			levelStarFg_02.SetActive(true);
		}
		if (m_nStar >= 3 )
		{
			levelStarFg_03.SetActive(true);
		}
	}

	public void SetUnlock(bool isLock)
	{
    	isUnlock = isLock;
        if (levelUnLock == null)
        {
			levelUnLock = transform.FindChild("UnLock").gameObject;
        }
		// A locked level shows the lock overlay and hides the whole star group.
		if(!isUnlock)
		{
			levelUnLock.SetActive(true);
			SetStarShow();
		}
		else
		{
			levelUnLock.SetActive(false);
		}
	}
    
    public void SetStageMap(int scene)
    {
        if(stageMap == null)
        {
            stageMap = transform.FindChild("StageMap01").GetComponent<UISprite>();
        }
        // D2 pads the scene to two digits, so scene 2 gives "BG_stage_map02".
        stageMap.spriteName = "BG_stage_map" + scene.ToString("D2");
    }

	private void SetStarShow()
	{
		if (starObj == null)
		{
			starObj = transform.FindChild("Star").gameObject;
		}
		starObj.SetActive(false);
	}

	#endregion
	
	private void OnClickEnterLevel(GameObject go)
	{
        if (UISystem.Instance.selectLevelUIMgr.InitFinish == false)
        {
            return;
        }
		// getScene is 1-based and the array is 0-based, hence the minus one.
		if(GlobalConst.isFirstEnterMap[UISystem.Instance.selectLevelUIMgr.getScene() -1])
		{
			return;
		}
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0);
        if (!isUnlock)
        {
            UISystem.Instance.selectLevelUIMgr.SetPromptText("通关上一关卡解锁");
        }
        else
        {
            UISystem.Instance.levelConditionUIMgr.Level(UISystem.Instance.selectLevelUIMgr.getScene(), m_nLevel);
			TeamManager.CurrentLevel = m_nLevel;
			TeamManager.CurrentSceneLevel = m_nLevel;
			UISystem.Instance.ShowUI("LevelConditionUI");
            UISystem.Instance.selectLevelUIMgr.StopTouchScene();
        }
	}	
}
