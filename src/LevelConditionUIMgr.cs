/*
 * Drives the panel shown before a level starts. Level stores the scene and level. Open then
 * fetches that level's mission preview, slides the panel in, fills in the stars, rewards and
 * next-goal text, and may show an ad strip or swap the two buttons depending on the play count.
 * The enter button either starts the mission or, for players past the endless tutorial, sometimes
 * shows a pet gift panel instead. The close and intensify buttons hand control to the level select
 * screen or to the intensify screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelConditionUIMgr : BaseUIMgr
{
	LevelConditionUI levelConditionUI;
	/// <summary>
	/// Scene and level set by Level before Open. Open, EnterGame and the goal text all read them.
	/// </summary>
	int m_nLevelScene;
	int m_nLevel;
	int m_nEvaluateStar;

    /// <summary>
    /// Candidate gift pet ids. RandomGiftOrEnterGame offers a gift only for ids that exist in the
    /// pet config and that the player doesn't own.
    /// </summary>
    private int[] id = new int[] { 20003 };

    /// <summary>
    /// Button positions captured only when the play count is exactly 5, then reused by every later
    /// swap on a multiple of 5.
    /// </summary>
    private Vector3 enterGamePos;
    private Vector3 intensifyPos;

    /// <summary>
    /// Scratch list, cleared and rebuilt from id on each gift roll.
    /// </summary>
    private List<int> IdList = new List<int>();
	
    private GameObject monthCardItemPreb;

	/// <summary>
	/// Preview of the current level, refreshed on every Open and returned by getPreview.
	/// </summary>
	private MissionModule.MissionPreview preview;
    private MonthCardConfig monthCardConfig;

	/// <summary>
	/// Registers under LevelConditionUI.UIName so UISystem can reach this manager by that name.
	/// </summary>
	public LevelConditionUIMgr()
	{
		UISystem.Instance.RegisterUIMgr(LevelConditionUI.UIName, this);
	}
	
	public override void Init()
	{
		// The view must exist before the click handlers below, since they bind to its button
		// objects.
		levelConditionUI = new LevelConditionUI();
        // Loaded once here; every Open after the endless tutorial is finished instantiates it.
        monthCardItemPreb = Resources.Load("UI/Item/MonthCardItem") as GameObject;
        UIEventListener.Get(levelConditionUI.enterGameBtn).onClick = OnClickEnterGame;
        UIEventListener.Get(levelConditionUI.levelConditionClose).onClick = OnClickClose;
        UIEventListener.Get(levelConditionUI.intensifyBtn).onClick = OnClickIntensify;

        UISystem.Instance.ResetUITween(levelConditionUI.intensifyXin_01);
        UISystem.Instance.ResetUITween(levelConditionUI.intensifyXin_02);
	}

	public override void Open()
	{
        SetAndroidBack();
		m_nEvaluateStar = 0;
		// Level must be called first, because the preview is looked up with the stored scene and
		// level. EvaluateStar, SetUI and SetQuestTitle all read it.
		preview = MissionModule.GetInstance().GetMissionPreview(m_nLevelScene, m_nLevel);
		// Stays on until the slide-in tween finishes; PanelAnim's finish callback turns it off.
		levelConditionUI.waitCollider.SetActive(true);
        // Slides the panel from x = -400 to its rest position over 0.4 seconds.
        PanelAnim(levelConditionUI.tLevelCondition.gameObject, 0.4f, new Vector3(-400f, 0f, 0f), Vector3.zero);
        // Finished players get a month card item at (10, 32). Others get SetKeyType's layout with
        // the intensify button hidden.
        if (TutorialManager.Instance.CheckEndLessTutorialFinish)
        {
            GameObject monthCardItem = CommonFuns.InstantiateObject(monthCardItemPreb, levelConditionUI.tLevelCondition);
            monthCardItem.transform.localPosition = new Vector3(10, 32, 0);
        }
        else
        {
            SetKeyType();
        }
		EvaluateStar();
		SetUI();
	}

	public override void Close()
	{
	}

	public override void Destroy()
	{
	}
	
	public void Level(int iLevelScene, int iLevel)
	{
		m_nLevelScene = iLevelScene;
		m_nLevel = iLevel;
	}
	
	public MissionModule.MissionPreview getPreview()
	{
		return preview;
	}

	private void EvaluateStar()
	{
		// Turns on the filled star and its reward marker for each threshold reached. For example,
		// currentStar 2 lights stars one and two and leaves the third as it is.
		m_nEvaluateStar = preview.currentStar;
		if(m_nEvaluateStar >= 1)
		{
			levelConditionUI.evaluateStarFg_01.SetActive(true);
			levelConditionUI.evaluateStarBg_01.SetActive(false);
			levelConditionUI.rewardStateY_01.SetActive(true);
		}
		if(m_nEvaluateStar >= 2)
		{
			levelConditionUI.evaluateStarFg_02.SetActive(true);
			levelConditionUI.evaluateStarBg_02.SetActive(false);
			levelConditionUI.rewardStateY_02.SetActive(true);
		}
		if(m_nEvaluateStar >= 3)
		{
			levelConditionUI.evaluateStarFg_03.SetActive(true);
			levelConditionUI.evaluateStarBg_03.SetActive(false);
			levelConditionUI.rewardStateY_03.SetActive(true);
		}
	}
	
	private void SetUI()
	{
		levelConditionUI.levelNum.text = m_nLevel.ToString();
		// starReward must hold at least three entries, one per star.
		levelConditionUI.reward_Star01.text = "x "+preview.starReward[0].ToString();
		levelConditionUI.reward_Star02.text = "x "+preview.starReward[1].ToString();
		levelConditionUI.reward_Star03.text = "x "+preview.starReward[2].ToString();

        SetQuestTitle();

        // Runs only when the pay key flag is set and the endless tutorial is finished.
        if (GlobalConst.PayKeyFlag && TutorialManager.Instance.CheckEndLessTutorialFinish)
        {
            // The integer Range excludes its upper bound, so upOrAd is 0 or 1: an even split
            // between the ad strip and the plain bottom background.
            int upOrAd = Random.Range(0, 2);

            if (upOrAd == 0)
            {
                levelConditionUI.Ad.SetActive(true);
                levelConditionUI.downBg.SetActive(false);
            }
            else
            {
                levelConditionUI.Ad.SetActive(false);
                levelConditionUI.downBg.SetActive(true);
            }      

            // At count 5 the swap below also runs, so the saved values are the layout before any
            // swap.
            if (GlobalConst.iPlayNum == 5)
            {
                enterGamePos = levelConditionUI.enterGameBtn.transform.localPosition;
                intensifyPos = levelConditionUI.intensifyBtn.transform.localPosition;
            }

            // Swaps the enter and intensify buttons on every nonzero multiple of 5, such as 5, 10
            // and 15. Count 0 is excluded even though 0 % 5 is 0.
            if (GlobalConst.iPlayNum != 0 && GlobalConst.iPlayNum % 5 == 0)
            {
                levelConditionUI.enterGameBtn.transform.localPosition = intensifyPos;
                levelConditionUI.intensifyBtn.transform.localPosition = enterGamePos;
            }
        }
	}

	private void SetQuestTitle()
    {
        // The quest icon is chosen by preview id; for example, id 12 gives Icon_sign_12.
        levelConditionUI.questTitleFg.spriteName = "Icon_sign_" + preview.Id;
        levelConditionUI.questTitleFg.MakePixelPerfect();

        // At three or more stars the text uses the third threshold, starNeedCount[2]. Otherwise it
        // names the next star: currentStar 1 formats starNeedCount[1] and shows 2.
        if (preview.currentStar >= 3)
        {
            // The target text is chosen by language code. Any code other than these five leaves
            // the label unchanged.
            if (LanguageManager.Instance.GetLanguage().Equals("CHIJ"))
            {
                levelConditionUI.currentGoal.text = preview.missionTarget_chij + string.Format(preview.starTarget, preview.starNeedCount[2]) + "就能获得三星奖励";
            }

            else if(LanguageManager.Instance.GetLanguage().Equals("CHIF"))
            {
                levelConditionUI.currentGoal.text = preview.missionTarget_chif + string.Format(preview.starTarget, preview.starNeedCount[2]) + "就能获得三星奖励";
            }
            else if (LanguageManager.Instance.GetLanguage().Equals("ENG"))
            {
                levelConditionUI.currentGoal.text = preview.missionTarget_eng + string.Format(preview.starTarget, preview.starNeedCount[2]) + "就能获得三星奖励";
            }

            else if (LanguageManager.Instance.GetLanguage().Equals("JAP"))
            {
                levelConditionUI.currentGoal.text = preview.missionTarget_jap + string.Format(preview.starTarget, preview.starNeedCount[2]) + "就能获得三星奖励";
            }
            else if (LanguageManager.Instance.GetLanguage().Equals("KOR"))
            {
                levelConditionUI.currentGoal.text = preview.missionTarget_kor + string.Format(preview.starTarget, preview.starNeedCount[2]) + "就能获得三星奖励";
            }
        }
        else
        {
            if (LanguageManager.Instance.GetLanguage().Equals("CHIJ"))
            {
                levelConditionUI.currentGoal.text = preview.missionTarget_chij + string.Format(preview.starTarget, preview.starNeedCount[preview.currentStar]) + "就能获得" + (preview.currentStar + 1) + "星奖励";
            }

            else if (LanguageManager.Instance.GetLanguage().Equals("CHIF"))
            {
                levelConditionUI.currentGoal.text = preview.missionTarget_chif + string.Format(preview.starTarget, preview.starNeedCount[preview.currentStar]) + "就能获得" + (preview.currentStar + 1) + "星奖励";
            }
            else if (LanguageManager.Instance.GetLanguage().Equals("ENG"))
            {
                levelConditionUI.currentGoal.text = preview.missionTarget_eng + string.Format(preview.starTarget, preview.starNeedCount[preview.currentStar]) + "就能获得" + (preview.currentStar + 1) + "星奖励";
            }

            else if (LanguageManager.Instance.GetLanguage().Equals("JAP"))
            {
                levelConditionUI.currentGoal.text = preview.missionTarget_jap + string.Format(preview.starTarget, preview.starNeedCount[preview.currentStar]) + "就能获得" + (preview.currentStar + 1) + "星奖励";
            }
            else if (LanguageManager.Instance.GetLanguage().Equals("KOR"))
            {
                levelConditionUI.currentGoal.text = preview.missionTarget_kor + string.Format(preview.starTarget, preview.starNeedCount[preview.currentStar]) + "就能获得" + (preview.currentStar + 1) + "星奖励";
            }
        }
    }

    public void OnClickEnterGame(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_start_game, false, 0);
        AudioManager.Instance.StopMusic();
        // On direct entry the current level advances by one, and the flag is cleared so the
        // advance happens once.
        if (UISystem.Instance.selectLevelUIMgr.bDirectEnterLevelCondition)
        {
            TeamManager.CurrentLevel++;
            UISystem.Instance.selectLevelUIMgr.bDirectEnterLevelCondition = false;
        }
        // Either starts the mission or opens a gift panel; both UIs below are removed in either
        // case.
        RandomGiftOrEnterGame();
        UISystem.Instance.DelUI("LevelConditionUI");
        UISystem.Instance.DelUI(SelectLevelUI.UIName);

        // Incremented after SetUI has used it, so the next Open sees the new count for the ad and
        // swap checks.
        GlobalConst.iPlayNum++;
    }

    /// <summary>
    /// 随机产生一个宠物礼包界面或进入游戏
    /// </summary>
    private void RandomGiftOrEnterGame()
    {
        if (TutorialManager.Instance.CheckEndLessTutorialFinish)
        {
            // Range(0, 100) yields 0 to 99, so values below 30 give a 30 percent chance of a gift
            // offer.
            int i = Random.Range(0, 100);

            if (i >= 0 && i < 30)
            {
                IdList.Clear();
                // 概率产生宠物礼包
                for (int t = 0; t < id.Length; t++)
                {
                    // A pet qualifies when the config knows its id and the player does not have
                    // it.
                    if (PetModule.Instance.petConfig.GetDic().ContainsKey(id[t]) && PetModule.Instance.HasPet(id[t]) == false)
                    {
                        IdList.Add(id[t]);
                    }
                }
                // With no qualifying id, the game starts only if pets 20001 and 20002 are both
                // owned; otherwise the pet gift panel opens.
                if (IdList.Count <= 0)
                {
                    if (PetModule.Instance.HasPet(20001) && PetModule.Instance.HasPet(20002))
                    {
                        EnterGame();
                    }
                    else
                    {
                        UISystem.Instance.ShowUI("PetGiftUI");
                        UISystem.Instance.petGiftUIMgr.enterType = PetGiftUIMgr.EnterPetGiftType.SelectLevel;
                    }
                }
                else
                {
                    // Even split between the two gift panels. Both paths mark the entry as coming
                    // from level select.
                    int s = Random.Range(0, 2);
                    if (s == 0)
                    {
                        UISystem.Instance.ShowUI("PetGiftUI");
                    }
                    else if (s == 1)
                    {
                        UISystem.Instance.ShowUI("GoodGiftPetUI");
                    }
                    UISystem.Instance.petGiftUIMgr.enterType = PetGiftUIMgr.EnterPetGiftType.SelectLevel;
                }
            }
            else
            {
                EnterGame();
            }
        }
        else
        {
            EnterGame();
        }
    }

    public void EnterGame()
    {
        // Starts the mission for the scene and level stored by Level.
        ModeSelector.GetInstance().SelectMission(m_nLevelScene, m_nLevel);
        DeviceManager.Instance.AndroidBackEvent = null;
    }

    /// <summary>
    /// Returns to level select: removes this panel, turns touch back on for the select screen,
    /// clears the direct-entry flag and restores that screen's back handler.
    /// </summary>
    private void OnClickClose(GameObject go)
    {
        UISystem.Instance.DelUI("LevelConditionUI");
        UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
        UISystem.Instance.selectLevelUIMgr.bDirectEnterLevelCondition = false;
        UISystem.Instance.selectLevelUIMgr.SetAndroidBack();
    }

    private void OnClickIntensify(GameObject go)
    {
        // Hides only the panel object, so this manager keeps its state. enterState tells
        // IntensifyUI it was entered from here.
        levelConditionUI.levelCondition.SetActive(false);
        UISystem.Instance.CloseUI(SelectLevelUI.UIName);
        UISystem.Instance.ShowUI("IntensifyUI");
        UISystem.Instance.intensifyUIMgr.enterState = IntensifyUIMgr.EnterState.LevelCondition;
    }

    public GameObject GetLevelCondition()
    {
        return levelConditionUI.levelCondition;
    }

    private void SetKeyType()
    {
        levelConditionUI.intensifyBtn.SetActive(false);
        // With the intensify button gone, the start button moves to (0, -293) and gets a
        // start-game caption.
        levelConditionUI.enterGameBtn.transform.localPosition = new Vector3(0, -293, 0);
        levelConditionUI.enterGameValue.text = "开始游戏";
    }

    /// <summary>
    /// A back press takes the same path as the close button.
    /// </summary>
    private void OnClickAndroidBackButton()
    {
        OnClickClose(levelConditionUI.levelConditionClose);
    }

    private void PanelAnim(GameObject go, float time, Vector3 start, Vector3 end)
    {
        // Snaps to the start position first, so the tween always covers the full path.
        go.transform.localPosition = start;
        TweenPosition tween = TweenPosition.Begin(go, time, end);
        tween.method = UITweener.Method.BounceIn;
        // On finish, the wait collider is released, and this panel's tutorial step runs if one is
        // pending.
        tween.SetOnFinished(new EventDelegate(delegate()
        {
            levelConditionUI.waitCollider.SetActive(false);
            if (TutorialManager.Instance.NextTutorialState)
            {
                TutorialManager.Instance.LevelConditionTutorial();
            }
        }));
    }

    public void SetAndroidBack()
    {
        // Clears DeviceManager's Android back event, as EnterGame also does.
        DeviceManager.Instance.AndroidBackEvent = null;
    }

    public GameObject GetEnterGameBtnObj()
    {
        return levelConditionUI.enterGameBtn;
    }

    public GameObject GetUpBgObj()
    {
        return levelConditionUI.upBgObj;
    }
}
