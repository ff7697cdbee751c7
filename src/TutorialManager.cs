/*
 * Drives the game's numbered guide overlays. A single shared instance decides which step to show,
 * loads its prefab into the UI and, when the player taps through, records the step and carries out
 * the action the guide pointed at. Screen hooks such as MenuTutorial, CheckSelectLevelTutorial,
 * LevelConditionTutorial and the result methods pick the next unseen step from the player's saved
 * record string. LevelTutorial and EndlessPetForTutorial are fed the runner's position and pause
 * play inside fixed x ranges. CurrentTutorialID must be set for the shown step before
 * TutorialUpdate and OnClickFinish run, because both act on it, and many finish cases open the
 * following step so guides chain. OpenTutorial, OpenTutorialOnce and OpenTutorialMore do nothing
 * when GlobalConst.TUTORIAL_KEY is false.
 */
using UnityEngine;

public class TutorialManager
{
    private Transform parentTran;
    /// <summary>
    /// Raised by OnClickFinish after steps 0, 2, 5 and 8, and cleared at the start of every
    /// OnClickFinish; CharacterSelectTutorial reads it to open step 1.
    /// </summary>
    private bool m_bNextTutorial = false;
    /// <summary>
    /// True from TutorialUpdate until the end of OnClickFinish; while it is set, CheckLevelTutorial
    /// and CheckEndlessTutorial report no pending in-game guide.
    /// </summary>
    private bool m_bCurrentTutorial = false;
    /// <summary>
    /// ID of the most recently finished step, compared by CheckLastTutorial; starts at 0.
    /// </summary>
    private int m_iLastTutorialID = 0;
    /// <summary>
    /// The step currently on screen, written only through the CurrentTutorialID setter;
    /// OnClickFinish, GetOriginalTrans, CloseOriginalEffect, SetSwipeDirection and the camera reset
    /// all branch on it.
    /// </summary>
    private int m_iCurrentTutorialID = 0;

    //Player
    private ControllerScriptCS hControllerScriptCS;
    /// <summary>
    /// Both player script references are looked up on the object named "Player" the first time they
    /// are needed and then reused.
    /// </summary>
    private InGameScriptCS hInGameScriptCS;
    /// <summary>
    /// Created on the first read of Instance and reused afterwards, so every screen reaches the
    /// same state.
    /// </summary>
    private static TutorialManager instance = null;
    public static TutorialManager Instance
    {
        get
        {
            if(null == instance)
            {
                instance = new TutorialManager();
            }
            return instance;
        }
    }


    public bool CurrentTutorialState
    {
    	get{return m_bCurrentTutorial;}
    }
    public bool NextTutorialState
    {
    	get{return m_bNextTutorial;}
    }
    public int CurrentTutorialID
    {
    	set{m_iCurrentTutorialID = value;}
    }

    /// <summary>
    /// Accepts zero and any positive ID; a negative ID logs an error and returns false.
    /// </summary>
    public bool CheckTutorialID(int tutorialID)
    {
        if (tutorialID < 0)
        {
			Debug.LogError("ID不能为负~!");
    		return false;
        }
    	return true;
    }

    /// <summary>
    /// True only when tutorialID equals the last finished step; always false while tutorials are
    /// disabled.
    /// </summary>
    public bool CheckLastTutorial(int tutorialID)
    {
        if (!GlobalConst.TUTORIAL_KEY)
        {
            return false;
        }

    	if(!CheckTutorialID(tutorialID))
    	{
    		return false;
    	}

    	if(m_iLastTutorialID==tutorialID)
    	{
    		return true;
    	}
    	return false;
    }

    /// <summary>
    /// Returns true when the step still needs showing, meaning the record lacks the marker
    /// "Tuto_&lt;id&gt;/". For ID 2 it searches for "Tuto_2/", and the trailing slash keeps a
    /// recorded "Tuto_20/" from counting as step 2. Returns false when tutorials are disabled or
    /// the ID is negative.
    /// </summary>
    public bool CheckTutorialState(int tutorialID)
    {
        if (!GlobalConst.TUTORIAL_KEY)
        {
            return false;
        }

    	if(!CheckTutorialID(tutorialID))
    	{
    		return false;
    	}

    		string record = PlayerModule.Instance.GetTutorialRecord();
    		bool IsExist = record.Contains("Tuto_" + tutorialID + "/");
    		if(string.IsNullOrEmpty(record)||!IsExist)
    		{
    			return true;
    		}

    		return false;
    }

    /// <summary>
    /// Shows a step and records it as seen straight away, but only if a new overlay was created; a
    /// step that is already on screen is not recorded here.
    /// </summary>
    public void OpenTutorialOnce(int tutorialID)
    {
        if (!GlobalConst.TUTORIAL_KEY)
        {
            return ;
        }

    	if(!CheckTutorialID(tutorialID))
    	{
    		return ;
    	}


    	if(LoadTutorial(tutorialID) == true)
		{
			PlayerModule.Instance.SetTutorialRecord(tutorialID);
		}


    	return ;
    }
    /// <summary>
    /// Shows a step without recording it, so the same step can come back until OnClickFinish
    /// records it; returns whether a new overlay was created.
    /// </summary>
    public bool OpenTutorialMore(int tutorialID)
    {
        if (!GlobalConst.TUTORIAL_KEY)
        {
            return false;
        }

    	if(!CheckTutorialID(tutorialID))
    	{
    		return false;
    	}


		return LoadTutorial(tutorialID);
    }
    /// <summary>
    /// Loads the step only when the record lacks it. Returns true whenever the step was unrecorded,
    /// even if LoadTutorial found no prefab or the overlay already existed.
    /// </summary>
    public bool OpenTutorial(int tutorialID)
    {
        if (!GlobalConst.TUTORIAL_KEY)
        {
            return false;
        }

    	if(!CheckTutorialID(tutorialID))
    	{
    		return false;
    	}


		string record = PlayerModule.Instance.GetTutorialRecord();

		bool IsExist = record.Contains("Tuto_" + tutorialID + "/");
		if(string.IsNullOrEmpty(record)||!IsExist)
		{
            LoadTutorial(tutorialID);
			return true;
		}

		return false;

    }

    //for prefab
    public bool LoadTutorial(int tutorialID)
    {
    	// The new overlay is named "Tutorial_<id>" below, so finding that name means the step is
    	// already showing and nothing new is created.
    	if(GameObject.Find("Tutorial_" + tutorialID))
    	{
    		return false;
    	}
		// Several steps share one prefab. Step 105 resolves to prefab 101, so
		// "Tutorial/Tutorial_101" is loaded while the instance is still named "Tutorial_105".
		int samePrebID = LoadSamePrebID(tutorialID);
		GameObject m_objPrefab = Resources.Load("Tutorial/Tutorial_" + samePrebID) as GameObject;
		if(m_objPrefab)
		{
			// Parented under the scene parent that UISystem reports, falling back to the object
			// named "Root" when there is none.
			parentTran = UISystem .Instance .GetSceneParent ();
			if(parentTran ==null)
			{
				parentTran = GameObject.Find ("Root").transform;
			}
			GameObject newObj = CommonFuns .InstantiateObject(m_objPrefab, parentTran);
			newObj.name = "Tutorial_" + tutorialID;
			newObj.transform.localPosition = Vector3.zero;

			TutorialItem hTutorialItem = newObj.GetComponent<TutorialItem>();
			// Steps above 100 also get a localized text looked up under the key "Tutorial_<id>".
			if(IsExistMessage(tutorialID))
			{
                string message = LanguageManager.Instance.XMLGetText("Tutorial_" + tutorialID);

				hTutorialItem.TXCEventReport(message, 0);
			}


			// Steps above 100 and steps below 100 get different setup calls on TutorialItem; step
			// 100 gets neither.
			if(tutorialID > 100)
			{
				hTutorialItem.SetJeepSingleInfo();
			}
			else if(tutorialID < 100)
			{
				hTutorialItem.SetSingleInfo();
			}
			return true;
		}
		return false;
    }
    //最后两个预设一样，共用
    private int LoadSamePrebID(int tutorialID)
    {
	    if(!CheckTutorialID(tutorialID))
		{
			return 0;
		}

		// Every ID below 100 uses prefab 0; 108, 109 and 111 keep their own; 112 reuses 111; every
		// other ID above 100 uses 101; 100 stays 100. A negative ID yields 0.
		int samePrebID = tutorialID;

		if(samePrebID<100)
		{
			samePrebID = 0;
		}
		else if(samePrebID>100)
		{
			switch(samePrebID)
			{
				case 112:
					samePrebID = 111;
					break;
				case 108:
				case 109:	
				case 111:
					break;
				default:
					samePrebID = 101;
					break;
			}
		}
		return samePrebID;
    }

    /// <summary>
    /// True only for IDs above 100, the steps that LoadTutorial gives a localized message.
    /// </summary>
    private bool IsExistMessage(int tutorialID)
    {
    	if(!CheckTutorialID(tutorialID))
    	{
    		return false;
    	}

		if(tutorialID > 100)
		{
			return true;
		}
		return false;
    }

    /// <summary>
    /// Marks a guide as active, clears DeviceManager's Android back handler, and recenters the
    /// level-select camera for the steps that need it.
    /// </summary>
    public void TutorialUpdate()
    {
    	if(!m_bCurrentTutorial)
    	{
    		m_bCurrentTutorial = true;
    	}
    	if(DeviceManager.Instance .AndroidBackEvent!=null)
		{
			DeviceManager.Instance.AndroidBackEvent = null;
		}
		ResetSelectLevelCamera();
    }

    private void ResetSelectLevelCamera()
    {
		// For steps 2, 5, 8, 15, 102 and 106, a camera that has left its original position has its
		// touch scrolling stopped and is moved back.
		if(m_iCurrentTutorialID==2 || m_iCurrentTutorialID==5 || m_iCurrentTutorialID==8 ||
		m_iCurrentTutorialID==15 || m_iCurrentTutorialID==102 || m_iCurrentTutorialID==106)
		{
			if(!LevelPoint.IsOriginalPosForCamera())
			{
				UISystem.Instance.selectLevelUIMgr.StopTouchScene();
				LevelPoint.ResetCameraPos();
			}
		}
    }

    public void OnClickFinish()
    {
    	// The finished step is stored and recorded before the switch, so CheckTutorialState
    	// already treats it as done when a case opens the next step.
    	m_iLastTutorialID = m_iCurrentTutorialID;
    	m_bNextTutorial = false;
    	PlayerModule.Instance.SetTutorialRecord(m_iCurrentTutorialID);
    	// Each case either performs the action of the highlighted control or opens the follow-up
    	// step. For example, finishing 104 opens 11, finishing 11 opens 12, and finishing 12
    	// closes the upgrade screen and revives. IDs without a case are only recorded.
    	switch(m_iCurrentTutorialID)
    	{
    		case 0://主界面引导，打开飞车模式
    			// Steps 0, 2, 5 and 8 raise the next flag, which CharacterSelectTutorial uses to
    			// open step 1.
    			m_bNextTutorial = true;
    			BackgroundChar.bCanSwiep = false;
    			#region
    			
    			UISystem.Instance.menuUIMgr.OnClickMissionEnterGame(null);
    			#endregion
    			break;
    		case 1://飞车模式，选角界面
    		case 18://无尽模式，选角界面
    			BackgroundChar.bCanSwiep = true;
    			#region
    			UISystem.Instance.characterSelectUIMgr.StartEnterGame();
    			#endregion
    			break;
    		case 2://飞车模式，选关界面
    			m_bNextTutorial = true;
    			#region
    			EnterGameLevel(1);
    			#endregion
    			break;
    		case 3://飞车模式，第一关条件界面
    		case 6://飞车模式，第二关条件界面
    		case 9://飞车模式，第三关条件界面
    			#region
				UISystem.Instance.levelConditionUIMgr.OnClickEnterGame(null);
    			#endregion
				break;
    		case 4://飞车模式，第一关结算界面
    		case 7://飞车模式，第二关结算界面
    		case 10://飞车模式，第三关结算界面
    		case 14://飞车模式，失败结算界面
    			#region
    			UISystem.Instance.missionResultUIMgr.ContinueButtonClicked(null);
    			#endregion
    			break;
    		case 5://选关引导，第二关
    			m_bNextTutorial = true;
    			#region
    			EnterGameLevel(2);
    			#endregion
    			break;
    		case 8://选关引导，第三关
    			m_bNextTutorial = true;
    			#region
    			EnterGameLevel(3);
    			#endregion
    			break;
    		case 11://飞车模式结算，打开扩容界面
    			#region
    			UISystem.Instance.intensifyUIMgr.GuideUpdatePlayer();
    			OpenTutorial(12);
    			#endregion
    			break;
    		case 12://识扩容界面，关闭按钮
    			#region
    			UISystem.Instance.intensifyUIMgr.CloseIntensifyUI();
    			UISystem.Instance.gameUIMgr.Revive();
    			#endregion
    			break;
    		case 13://游戏界面，复活请求界面
    			#region
    			UISystem.Instance.gameUIMgr.RevivePlayerEvent();
    			UISystem.Instance.gameUIMgr.SetReviveConfirmBtnTweenState(true);
    			#endregion
    			break;
    		case 15://角色选择界面，退出按钮
    			m_iLastTutorialID = 15;
    			BackgroundChar.bCanSwiep = false;
    			#region
    			UISystem.Instance.selectLevelUIMgr.OnClickExit(null);
    			#endregion
    			break;
    		case 16://大章选择界面，角色选择界面，退出按钮
    			m_iLastTutorialID = 16;
    			#region
    			UISystem.Instance.characterSelectUIMgr.CloseCharacterSelectUI();
    			#endregion
    			break;
    		case 17://角色选择界面，无尽模式，开始按钮
    			m_iLastTutorialID = 17;
    			BackgroundChar.bCanSwiep = false;
    			#region
    			UISystem.Instance.menuUIMgr.OnClickEndlessEnterGame(null);
    			#endregion
    			break;
    		case 19://加体力道具引导
    			#region
    			UISystem.Instance.gameUIMgr.PlaySpinachEffect();
    			#endregion
    			break;
    		case 20://无敌护盾道具引导
    			#region
    			UISystem.Instance.gameUIMgr.PlayProtectiveCapEffect();
    			#endregion
    			break;
    		case 21://磁铁道具引导
    			#region
    			UISystem.Instance.gameUIMgr.PlayMagnetEffect();
    			#endregion
    			break;
    		case 101://大厅界面
    			#region
    			// Finishing the hall step 101 shows step 0 at once; step 0 is not recorded until
    			// it is finished itself.
    			OpenTutorialMore(0);
    			#endregion
    			break;
    		case 102://选关界面
    			#region
    			CheckSelectLevelTutorial();
    			#endregion
    			break;
    		case 103://结算界面，失败过关成功时
    			#region
    			LevelSuccessResultTutorial();
    			#endregion
    			break;
    		case 104://飞车模式扩容界面，车身加速玩达
    			#region
    			OpenTutorial(11);
    			#endregion
    			break;
    		case 105://游戏界面，复活请求界面
    			#region
    			OpenTutorial(13);
    			#endregion
    			break;
    		case 106://大章选择界面
    			m_iLastTutorialID = 106;
    			#region
    			OpenTutorial(15);
    			#endregion
    			break;
    		case 107://飞车模式失败过关，失败结算界面
    			#region
    			OpenTutorial(14);
    			#endregion
    			break;
    		case 108://飞车模式条件界面
    			#region
    			OpenTutorialMore(3);
    			#endregion
    			break;
    		case 109://游戏界面，关卡目标信息
    			#region
    			UISystem.Instance.gameLevelUIMgr.ContinueLevelGoalAni();
    			#endregion
    			break;
    		case 110://游戏界面，目标位置
    			#region
    			InGameResumeGame();
    			#endregion
    			break;
    		case 111://游戏界面，变道，左API
    			#region
    			SwipeOnFinish(true);
    			#endregion
    			break;
    		case 112://游戏界面，变道，右API
    			#region
    			SwipeOnFinish(false);
    			#endregion
    			break;
    		case 113://游戏界面，斜坡
    			#region
    			InGameResumeGame();
    			#endregion
    			break;
    		case 115://游戏界面，无敌状态
    			#region
    			OpenTutorialMore(20);
    			#endregion
    			break;
    		case 116://游戏界面，加体力状态
    			#region
    			OpenTutorialMore(19);
    			#endregion
    			break;
    		case 117://游戏界面，磁铁状态
    			#region
    			OpenTutorialMore(21);
    			#endregion
    			break;
    		case 118://游戏界面，水壶
    			#region
    			GameDataManager.Instance.hPetControllerCS .AddPet("pet_001",20001);
    			InGameResumeGame();
    			#endregion
    			break;
    		case 119://游戏界面，翅膀     
    			#region
    			GameDataManager.Instance.hPetControllerCS .AddPet("pet_002",20002);
    			InGameResumeGame();
    			#endregion
    			break;
    		case 120://游戏界面，吸铁石(无尽黑啥)
    			#region
    			GameDataManager.Instance.hPetControllerCS .AddPet("pet_003",20003);
    			InGameResumeGame();
    			#endregion
    			break;
    			
    	}
    	// Cleared last so that the in-game checks stay blocked while the case actions run.
    	m_bCurrentTutorial = false;
    }
    /// <summary>
    /// true for step 111, which moves to the center lane, and false for 112, which moves right; in
    /// both cases play resumes after the lane change.
    /// </summary>
    private void SwipeOnFinish(bool bToCenter)
    {
		if(hControllerScriptCS == null)
		{
			hControllerScriptCS = (ControllerScriptCS)GameObject.Find("Player").GetComponent(typeof(ControllerScriptCS));
		}
		if(bToCenter)
		{
			hControllerScriptCS.ChangeLaneToCenterTutorial();
		}
		else
		{
			hControllerScriptCS.ChangeLaneToRightTutorial();
		}
		InGameResumeGame();
    }

    private void InGameResumeGame()
    {
		if(hInGameScriptCS == null)
		{
			hInGameScriptCS = (InGameScriptCS)GameObject.Find("Player").GetComponent(typeof(InGameScriptCS));
		}
		hInGameScriptCS.TutorialResumeGame();
    }
    private void EnterGameLevel(int levelID)
    {
		// Sets up the condition screen for the current select-level scene and the given level, and
		// stores the level in TeamManager.CurrentLevel, which the in-game checks and
		// IsPreLevelThreeResultGuide read, before showing that screen.
		UISystem.Instance.levelConditionUIMgr.Level(UISystem.Instance.selectLevelUIMgr.getScene(),levelID);
		TeamManager.CurrentLevel = levelID;
		UISystem.Instance.ShowUI("LevelConditionUI");
		UISystem.Instance.selectLevelUIMgr.StopTouchScene();
    }

    //针对两个指定时间点的引导
    public GameObject GetOriginalTrans()
    {
    	// Returns the UI object that the current step highlights; steps 100 to 107 and 110 to 120
    	// have no case and give null.
    	GameObject originalTrans = null;
    	switch(m_iCurrentTutorialID)
    	{
    		case 0://主界面引导，打开飞车模式
    			originalTrans = UISystem.Instance.menuUIMgr.GetMissionBtnObj();
    			break;
    		case 1://飞车模式，选角界面
    		case 18://无尽模式，选角界面
    			originalTrans = UISystem.Instance.characterSelectUIMgr.GetEnterBtnObj();
    			break;
    		case 2://飞车模式，选关界面
    			originalTrans = UISystem.Instance.selectLevelUIMgr.GetLevelItemObj(1);
    			break;
    		case 3://飞车模式，第一关条件界面
    		case 6://飞车模式，第二关条件界面
    		case 9://飞车模式，第三关条件界面
				originalTrans = UISystem.Instance.levelConditionUIMgr.GetEnterGameBtnObj();
    			break;
    		case 4://飞车模式，第一关结算界面
    		case 7://飞车模式，第二关结算界面
    		case 10://飞车模式，第三关结算界面
				originalTrans = UISystem.Instance.missionResultUIMgr.GetContinueObj(true);
    			break;
    		case 5://选关引导，第二关
    			originalTrans = UISystem.Instance.selectLevelUIMgr.GetLevelItemObj(2);
    			break;
    		case 8://选关引导，第三关
    			originalTrans = UISystem.Instance.selectLevelUIMgr.GetLevelItemObj(3);
    			break;
    		case 11://飞车模式结算，打开扩容界面
    			originalTrans = UISystem.Instance.intensifyUIMgr.GetTutorialUpBtnObj();
    			break;
    		case 12://识扩容界面，关闭按钮
    			originalTrans = UISystem.Instance.topStatusUIMgr.GetBackButton();
    			break;
    		case 13://游戏界面，复活请求界面
    			originalTrans = UISystem.Instance.gameUIMgr.GetReviveConfirmBtnObj();
    			break;
    		case 14://飞车模式，失败结算界面
    			originalTrans = UISystem.Instance.missionResultUIMgr.GetContinueObj(false);
    			break;
    		case 15://角色选择界面，退出按钮
    			originalTrans = UISystem.Instance.selectLevelUIMgr.GetExitBtnObj();
    			break;
    		case 16://大章选择界面，退出按钮
    			originalTrans = UISystem.Instance.topStatusUIMgr.GetBackButton();
    			break;
    		case 17://角色选择界面，无尽模式，开始按钮
    			originalTrans = UISystem.Instance.menuUIMgr.GetEndLessBtnObj();
    			break;
    		case 19://加体力道具
    			originalTrans = UISystem.Instance.gameUIMgr.GetPropSpinachObj();
    			break;
    		case 20://无敌护盾道具
    			originalTrans = UISystem.Instance.gameUIMgr.GetPropProtectiveCapObj();
    			break;
    		case 21://磁铁道具
    			originalTrans = UISystem.Instance.gameUIMgr.GetPropMagnetObj();
    			break;
    		case 108://飞车模式条件界面
    			originalTrans = UISystem.Instance.levelConditionUIMgr.GetUpBgObj();
    			break;
    		case 109://游戏界面，关卡目标信息
    			originalTrans = UISystem.Instance.gameLevelUIMgr.GetLevelGoalInfoObj();
    			break;
    	}
    	return originalTrans;
    }
    public void CloseOriginalEffect()
    {
    	// Stops the attention tween on the control for step 0 or step 13; other steps are left
    	// unchanged.
    	switch(m_iCurrentTutorialID)
    	{
    		case 0://主界面引导，打开飞车模式
    			UISystem.Instance.menuUIMgr.SetMissionBtnTween(false);
    			break;
    		case 13:
    			UISystem.Instance.gameUIMgr.SetReviveConfirmBtnTweenState(false);
    			break;
    	}
		return ;
    }

    public void SetSwipeDirection(Transform guideTran)
    {
    	// Only the lane-change steps 111 and 112 adjust the guide.
    	if(m_iCurrentTutorialID != 111 && m_iCurrentTutorialID != 112)
    	{
    		return;
    	}
    	if(hControllerScriptCS == null)
		{
			hControllerScriptCS = (ControllerScriptCS)GameObject.Find("Player").GetComponent(typeof(ControllerScriptCS));
		}

    	GameObject lgObj = guideTran .FindChild("Left").gameObject ;
    	GameObject rgObj = guideTran .FindChild("Right").gameObject ;
    	TweenPosition fgObj = guideTran .FindChild("Finger").GetComponent<TweenPosition>();
    	// For 112 outside lane 1, the right arrow shows and the finger tween runs from its current
    	// local position to 100 units right; for 111 outside lane 0, the left arrow shows and the
    	// tween runs 100 units left. Otherwise from and to keep their previous values before
    	// PlayForward.
    	if(hControllerScriptCS.LanePosition != 1 && m_iCurrentTutorialID == 112)
    	{
    		lgObj.SetActive(false);
    		rgObj.SetActive(true);
    		fgObj.from = fgObj .transform .localPosition;
    		fgObj.to = new Vector3(fgObj .transform .localPosition .x  + 100,fgObj .transform .localPosition .y,fgObj .transform .localPosition .z);
    	}
    	else if(hControllerScriptCS.LanePosition != 0 && m_iCurrentTutorialID == 111)
    	{
    		rgObj.SetActive(false);
    		lgObj.SetActive(true);
    		fgObj.from = fgObj .transform .localPosition;
    		fgObj.to = new Vector3(fgObj .transform .localPosition .x  - 100,fgObj .transform .localPosition .y,fgObj .transform .localPosition .z);
    	}
    	fgObj.PlayForward();
    }

    public void CheckSelectLevelTutorial()
    {
    	//每个都播
    	if(CheckTutorialState(102))
		{
			UISystem.Instance.selectLevelUIMgr.StopTouchScene();
			OpenTutorialOnce(102);
			return;
		}
    	#region 优先播放触发
    	// While level three has no stars in Mission mode, points at the first of levels 1, 2 and 3
    	// not yet passed, using step 2, 5 or 8. After that, shows 106 once, then step 15 while any
    	// of steps 15 to 18 is still unrecorded.
    	if(!IsPreLevelThreeOpen)
    	{
			if(!IsCurrentLevelPass(1))
			{
				OpenSelectLevelTutorial(2);
			}
			else if(!IsCurrentLevelPass(2))
    		{
    			OpenSelectLevelTutorial(5);
    		}
    		else if(!IsCurrentLevelPass(3))
    		{
    			OpenSelectLevelTutorial(8);
    		}
    		
    	}
    	else
    	{
			if(CheckTutorialState(106))
			{
				UISystem.Instance.selectLevelUIMgr.StopTouchScene();
				OpenTutorialOnce(106);
			}
			else if(CheckTutorialState(15) || CheckTutorialState(16) ||
				CheckTutorialState(17) || CheckTutorialState(18))
			{
				OpenSelectLevelTutorial(15);
			}
    	}

    	#endregion

    }

    private void OpenSelectLevelTutorial(int tutorialNumber)
    {
        if (!GlobalConst.TUTORIAL_KEY)
        {
            return;
        }

    	UISystem.Instance.selectLevelUIMgr.StopTouchScene();
		OpenTutorialMore(tutorialNumber);
    }

    //是否解锁第三关
    public bool IsPreLevelThreeOpen
    {
    	get
    	{
			// Fetched before the mode check; outside Mission mode the result is true regardless of
			// stars. In Mission mode it is true when preview (1, 3) has at least one star.
			MissionModule.MissionPreview missionPreview = MissionModule.GetInstance().GetMissionPreview(1,3);
			if(ModeSelector.GetInstance().Mode != ParkourMode.Mission)
			{
	    		return true;
			}
			if(missionPreview.currentStar > 0)
			{
	    		return true;
			}
			return false;
    	}
    }
    private bool IsPreLevelThreeOpenForMenu
    {
    	get
    	{
			// Same star test as IsPreLevelThreeOpen but without the Mission-mode shortcut, so
			// MenuTutorial judges by saved stars in any mode.
			MissionModule.MissionPreview missionPreview = MissionModule.GetInstance().GetMissionPreview(1,3);
			if(missionPreview.currentStar > 0)
			{
	    		return true;
			}
			return false;
    	}
    }
    //是否解锁第四关
    public bool IsPreLevelThreeResultGuide
    {
    	get
    	{
			// True outside Mission mode, when the current level is beyond 3, or when preview (1,
			// 4) has a star; LevelSuccessResultTutorial offers steps 4, 7 and 10 only while this
			// is false.
			MissionModule.MissionPreview missionPreview = MissionModule.GetInstance().GetMissionPreview(1,4);
			if(ModeSelector.GetInstance().Mode != ParkourMode.Mission)
			{
	    		return true;
			}
			if(TeamManager.CurrentLevel > 3)
			{
	    		return true;
			}
			if(missionPreview.currentStar > 0)
			{
	    		return true;
			}
			return false;
    	}
    }



    public bool IsCurrentLevelPass(int level)
    {
        // Only levels 1 to 3 of select-level scene 1, in Mission mode with tutorials enabled, can
        // count as not passed; everything else returns true. For example, level 2 in scene 1 with
        // zero stars returns false.
        if (!GlobalConst.TUTORIAL_KEY)
        {
            return true;
        }

    	if(ModeSelector.GetInstance().Mode != ParkourMode.Mission)
		{
    		return true;
		}
    	if(level > 3 || UISystem.Instance.selectLevelUIMgr.getScene() > 1)
    	{
    		return true;
    	}
    	MissionModule.MissionPreview missionPreview = MissionModule.GetInstance().GetMissionPreview(1,level);
    	if(missionPreview.currentStar > 0)
		{
    		return true;
		}
    	return false;
    }


    //------------------ The branch of tutorial system ------------->

    //条件界面引导
    public void LevelConditionTutorial()
    {
    	#region
		// Step 108 once, then the enter-game guide 3, 6 or 9 for the first of levels 1 to 3
		// without stars.
		if(CheckTutorialState(108))
		{
			OpenTutorialOnce(108);
			return;
		}
		if(!IsCurrentLevelPass(1))
		{
			OpenTutorialMore(3);
		}
		else if(!IsCurrentLevelPass(2))
		{
			OpenTutorialMore(6);
		}
		else if(!IsCurrentLevelPass(3))
		{
			OpenTutorialMore(9);
		}
		#endregion
    }

    public void MenuTutorial()
    {
    	// Step 101 comes first. After it, step 0 reopens while level three has no stars or any of
    	// steps 106, 15, 16, 17 and 18 is still unrecorded.
    	if(CheckTutorialState(101))
		{
			OpenTutorialOnce(101);
			return ;
		}
    	if(!IsPreLevelThreeOpenForMenu  ||
    		CheckTutorialState(106) || CheckTutorialState(15) ||
			CheckTutorialState(16) ||	CheckTutorialState(17) ||
			CheckTutorialState(18))
		{
			OpenTutorialMore(0);
		}
    }
    public void CharacterSelectTutorial()
    {
    	// Decides by the last finished step: 15 leads to 16 and 17 leads to 18; otherwise the next
    	// flag set by steps 0, 2, 5 or 8 leads to step 1.
    	if(TutorialManager.Instance.CheckLastTutorial(15))
		{
			TutorialManager.Instance.OpenTutorialMore(16);
		}
		else if(TutorialManager.Instance.CheckLastTutorial(17))
		{
			TutorialManager.Instance.OpenTutorialMore(18);
		}
		else if(TutorialManager.Instance.NextTutorialState)
		{
			TutorialManager.Instance.OpenTutorialMore(1);
		}
    }


    //失败过关
    public void LevelFailResultTutorial(int level)
    {
		// On an unpassed level, the first failure shows 107, which records itself; later failures
		// show step 14 each time until it is finished.
		if(!IsCurrentLevelPass(level))
		{
			if(CheckTutorialState(107))
			{
				OpenTutorialOnce(107);
			}
			else
			{
				OpenTutorialMore(14);
			}
		}
    }



    //胜利过关
    public void LevelSuccessResultTutorial()
    {
    	// After 103, the first unrecorded of steps 4, 7 and 10 is shown while level four is not
    	// reached.
    	if(CheckTutorialState(103))
		{
			OpenTutorialOnce(103);
			return ;
		}
		if(!IsPreLevelThreeResultGuide)
		{
			if(CheckTutorialState(4))
			{
				OpenTutorialMore(4);
			}
			else if(CheckTutorialState(7))
			{
				OpenTutorialMore(7);
			}
			else if(CheckTutorialState(10))
			{
				OpenTutorialMore(10);
			}
		}
    }

    //车身加速引导
    public void ShowGuideIntensify()
    {
		// The upgrade screen is shown and its scroll view reset before any overlay. Step 104 is
		// shown once, and after it step 11 appears only while it is unrecorded.
		UISystem.Instance.ShowUI("IntensifyUI");
		UISystem.Instance.intensifyUIMgr.ResetScrollView();
		if(CheckTutorialState(104))
		{
			OpenTutorialOnce(104);
		}
		else
		{
			OpenTutorial(11);
		}
    }


	#region NEW ADD GAME TUTORIAL

	public bool CheckEndlessTutorial()
	{
		// Reports no endless guide while another guide is active or outside Endless mode;
		// otherwise it is true until step 120 is recorded.
		if(m_bCurrentTutorial  || ModeSelector.GetInstance().Mode != ParkourMode.Endless)
		{
			return false;
		}
		if(CheckTutorialState(120))
		{
			return true;
		}
		return false;
	}
	public void EndlessPetForTutorial(InGameScriptCS scriptInGame)
	{
		// Between x 800 and just under 850 the game pauses for step 120. OpenTutorialOnce records
		// the step on load, so later frames in the same range fail CheckTutorialState and do not
		// pause again.
		if(scriptInGame .transform .position .x >=800)
		{
			if(scriptInGame .transform .position .x <850)
			{
				if(CheckTutorialState(120))
				{
					InGamePauseGameTutorialOnce(scriptInGame ,120);
				}
			}
		}
	}

    public bool CheckLevelTutorial()
    {
		// Limited to Mission mode in select-level scene 1 with no guide active; true while any
		// listed in-game step is unrecorded.
		if(m_bCurrentTutorial  || ModeSelector.GetInstance().Mode != ParkourMode.Mission || UISystem.Instance.selectLevelUIMgr.getScene() != 1)
		{
			return false;
		}

		if(CheckTutorialState(19)||CheckTutorialState(20)||
    		CheckTutorialState(21)||CheckTutorialState(110)||
    		CheckTutorialState(111)||CheckTutorialState(112)||
    		CheckTutorialState(113)||CheckTutorialState(117)||
    		CheckTutorialState(118)||CheckTutorialState(119))
		{
    		return true;
		}
		return false;
    }

    public void LevelTutorial(InGameScriptCS scriptInGame,ControllerScriptCS scriptController)
    {
		// Each level method returns unless TeamManager.CurrentLevel matches, so at most one of
		// them acts per call.
		LevelOneForTutorial(scriptInGame);
		LevelTwoForTutorial(scriptInGame,scriptController);
		LevelThreeForTutorial(scriptInGame);
		LevelFourForTutorial(scriptInGame);
    }
    private void LevelOneForTutorial(InGameScriptCS scriptInGame)
    {
    	if(TeamManager.CurrentLevel != 1)
    	{
    		return;
    	}
    	if(scriptInGame .transform .position .x >=860)
		{
			if(scriptInGame .transform .position .x < 870)
			{
				if(CheckTutorialState(113))
				{
					InGamePauseGameTutorialOnce(scriptInGame ,113);
				}
			}
		}
    }
    private void LevelTwoForTutorial(InGameScriptCS scriptInGame,ControllerScriptCS scriptController)
    {
    	if(TeamManager.CurrentLevel != 2)
    	{
    		return ;
    	}
    	// Trigger windows along x are 55 to 80 for 118, 100 to 110 for 115 then 20, 1300 to 1305
    	// for 110, 1850 to 1860 for 111 and 8680 to 8730 for 112. Upper bounds are exclusive
    	// except 1305. Returning after a trigger keeps two guides from opening in one call.
    	if(scriptInGame .transform .position .x >=55)
		{
			if(scriptInGame .transform .position .x < 80)
			{
				if(CheckTutorialState(118))
				{
					InGamePauseGameTutorialOnce(scriptInGame ,118);
					return;
				}
			}
		}
    	if(scriptInGame .transform .position .x >=100)
		{
			if(scriptInGame .transform .position .x < 110)
			{
				// Step 115 is shown once. If 115 is done but 20 is not, 20 is reopened on each
				// pass through the window until it is recorded.
				if((CheckTutorialState(115) || CheckTutorialState(20)) )
				{
					if(CheckTutorialState(115))
					{
						InGamePauseGameTutorialOnce(scriptInGame ,115);
					}
					else if(CheckTutorialState(20))
					{
						InGamePauseGameTutorialMore(scriptInGame,20);
					}

					return;
				}
			}
		}
    	if(scriptInGame .transform .position .x >=1300)
		{
			if(scriptInGame .transform .position .x <= 1305)
			{
				if(CheckTutorialState(110))
				{
					InGamePauseGameTutorialOnce(scriptInGame ,110);
					return;
				}
			}
		}
    	if(scriptInGame .transform .position .x >=1850)
		{
			if(scriptInGame .transform .position .x < 1860)
			{
				// The lane-change guides need y of at least 90 and the runner outside the target
				// lane: 111 is skipped in lane 0 and 112 in lane 1.
				if(scriptInGame .transform .position .y  >= 90 && scriptController .LanePosition != 0)
				{	
					if(CheckTutorialState(111))
					{
						InGamePauseGameTutorialOnce(scriptInGame ,111);
						return;
					}
				}
			}
		}
    	if(scriptInGame .transform .position .x >=8680)
		{
			if(scriptInGame .transform .position .x < 8730)
			{
				if(scriptInGame .transform .position .y  >= 90 && scriptController .LanePosition != 1)
				{	
					if(CheckTutorialState(112))
					{
						InGamePauseGameTutorialOnce(scriptInGame ,112);
					}
				}
			}
		}
    }
    private void LevelThreeForTutorial(InGameScriptCS scriptInGame)
    {
    	if(TeamManager.CurrentLevel != 3)
    	{
    		return ;
    	}
    	// Level 3 windows are 55 to 80 for 119, and 100 to 110 for 116 and then 19, in the same
    	// pattern as level 2.
    	if(scriptInGame .transform .position .x >=55)
		{
			if(scriptInGame .transform .position .x < 80)
			{
				if(CheckTutorialState(119))
				{
					InGamePauseGameTutorialOnce(scriptInGame ,119);
					return;
				}
			}
		}
    	if(scriptInGame .transform .position .x >=100)
		{
			if(scriptInGame .transform .position .x < 110)
			{
				if(CheckTutorialState(19)||CheckTutorialState(116) )
				{
					if(CheckTutorialState(116))
					{
						InGamePauseGameTutorialOnce(scriptInGame ,116);
					}
					else if(CheckTutorialState(19))
					{
						InGamePauseGameTutorialMore(scriptInGame,19);
					}
				}
			}
		}
    }
    private void LevelFourForTutorial(InGameScriptCS scriptInGame)
    {
    	if(TeamManager.CurrentLevel != 4)
    	{
    		return ;
    	}
    	// Level 4 shows 117 once between x 7100 and 7110, then 21 until it is recorded.
    	if(scriptInGame .transform .position .x >=7100)
		{
			if(scriptInGame .transform .position .x < 7110)
			{
				if(CheckTutorialState(117)||CheckTutorialState(21) )
				{
					if(CheckTutorialState(117))
					{				
						InGamePauseGameTutorialOnce(scriptInGame ,117);
					}
					else if(CheckTutorialState(21))
					{
						InGamePauseGameTutorialMore(scriptInGame,21);
					}
				}
			}
		}
    }

	private void InGamePauseGameTutorialOnce(InGameScriptCS scriptInGame ,int tutorialNumber)
	{
		// Pauses first, whether or not the overlay loads.
		scriptInGame .TutorialPauseGame();
		OpenTutorialOnce(tutorialNumber);
	}
	private void InGamePauseGameTutorialMore(InGameScriptCS scriptInGame ,int tutorialNumber)
	{

		// Pauses only when a new overlay was created. While the step is already on screen
		// LoadTutorial returns false, so repeated frames in the window do not pause again.
		if(OpenTutorialMore(tutorialNumber))
		{
			scriptInGame .TutorialPauseGame();
		}
	}

	public bool CheckEndLessTutorialFinish
	{
		get{
			// True once step 120 is recorded, and also whenever tutorials are disabled, because
			// CheckTutorialState then returns false.
			if(!CheckTutorialState(120))
			{
				return true;
			}
			return false;
		}
	}
	#endregion
}
