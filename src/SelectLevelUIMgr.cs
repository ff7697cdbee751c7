/*
 * Runs the chapter and level selection screen. The constructor registers the manager with
 * UISystem, Init binds the buttons, and Open chooses a chapter, rebuilds its level items on the
 * chapter map, refreshes the chapter tabs and title, and recomputes the star reward panel. The
 * current chapter is held in m_nScene (1 to 4), which almost every method reads. Chapter switches
 * go through ChooseScene, which rebuilds the map after a delay behind a sliding cover. Star
 * rewards sit at thresholds 10 stars apart in groups of three, read from the mission module's
 * receive records. StopTouchScene freezes the map points while a popup is open, and OpenTouchScene
 * releases them.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Manager for the level selection UI. Init must run before Open, because nearly every method
/// dereferences selectLevelUI, which only Init creates.
/// </summary>
public class SelectLevelUIMgr : BaseUIMgr
{
    /// <summary>
    /// Current chapter, 1-based. Code indexes missionMap and isFirstEnterMap with m_nScene - 1, so
    /// it must stay within 1..4. The `new` modifier hides an inherited member of the same name, so
    /// base class code that reads m_nScene sees its own field, not this one.
    /// </summary>
    private new int m_nScene = 1;
    /// <summary>
    /// Character ids checked in ChoosePlayer. CreatGiftBag and OnClickGiftBagBtn test the same two
    /// values as literals.
    /// </summary>
    private int[] id = { 10002, 10003 };//泡泡、菜菜
    /// <summary>
    /// Rebuilt on every promo roll in ChoosePlayer. It holds the ids from `id` that exist in config
    /// but are not owned, and whether it is empty decides if GoodGiftPlayer is among the choices.
    /// </summary>
    private List<int> IdList = new List<int>();

    private SelectLevelUI selectLevelUI;

    private GameObject levelPreb; //关卡预制
    private GameObject adventureItemPreb;//宝箱预制

    private GameObject mapSelect; //地图显示
    private GameObject promptTextObj;

    /// <summary>
    /// Reassigned from the current map each time StopTouchScene or OpenTouchScene runs.
    /// </summary>
    private GameObject stageBox; //星星集合
  
    /// <summary>
    /// Threshold of the first claimable star reward found by SortStarReward. OnClickReceivedReward
    /// claims this value.
    /// </summary>
    private int noReceivedStarCount; //未领取的星星数
    /// <summary>
    /// Used by Creatlevel to mark that the first zero-star level has already been made the playable
    /// frontier. It is cleared only for chapter 1 or when the previous chapter's level 10 has
    /// stars; otherwise it keeps the value left by an earlier build.
    /// </summary>
    private bool isLock;
    /// <summary>
    /// Set true by SortStarReward when a reward is claimable and set false by
    /// OnClickReceivedReward. Open reads it after calling SortStarReward to show or hide the star
    /// button badge.
    /// </summary>
    private bool isShowIcon; //星星按钮ICON 
    /// <summary>
    /// After SetScene sets this, later SetScene calls do nothing until SetChangeScene(false) clears
    /// it.
    /// </summary>
    private bool bChangeMap;
    /// <summary>
    /// Set when the gift bag click opens the good gift selection. Other code reads and clears it
    /// through GetShowGoodGift and SetShowGoodGift.
    /// </summary>
    private bool bShowGoodGift;
    /// <summary>
    /// Cleared in Open and set in the exit button tween callback. The exit, endless, star reward,
    /// chapter and gift bag click handlers ignore clicks while it is false.
    /// </summary>
    public bool InitFinish;
    /// <summary>
    /// Set by EnterLevelCondition when the level condition popup is opened automatically from Open.
    /// </summary>
    public bool bDirectEnterLevelCondition;
    /// <summary>
    /// Consumed by Open: when set, and the other conditions hold, Open jumps straight to the next
    /// level's condition popup and then clears it.
    /// </summary>
    public bool bClickNextLevel;

    /// <summary>
    /// Holds the last roll made in ChoosePlayer.
    /// </summary>
    private int random = 0;

    /// <summary>
    /// ChoosePlayer only rolls a promo when this is set. It is cleared after one check, so at most
    /// one roll happens per return from a game.
    /// </summary>
    public bool bEnterFromInGame;

    /// <summary>
    /// Registers the manager under SelectLevelUI.UIName when it is constructed, so UISystem can
    /// route ShowUI and CloseUI for that name to it.
    /// </summary>
    public SelectLevelUIMgr()
    {
        UISystem.Instance.RegisterUIMgr(SelectLevelUI.UIName, this);
    }
	
	/// <summary>
	/// Creates the view and binds all click handlers. The seven chapter tab backgrounds share
	/// OnClickChooseScene, which tells chapters apart by the tab's parent name. The two item
	/// prefabs are loaded once here and reused on every Creatlevel.
	/// </summary>
	public override void Init()
    {
        selectLevelUI = new SelectLevelUI();
        UIEventListener.Get(selectLevelUI.exitBtn).onClick = OnClickExit;
        UIEventListener.Get(selectLevelUI.enterEndlessBtn).onClick = OnClickEnterEndless;
        UIEventListener.Get(selectLevelUI.starRewardBtn).onClick = OnClickStarRewardBtn;
        UIEventListener.Get(selectLevelUI.starConfirmBtn).onClick = OnClickReceivedReward;
        UIEventListener.Get(selectLevelUI.starCloseBtn).onClick = OnClickCloseStarReward;
        UIEventListener.Get(selectLevelUI.tipsConfirmBtn).onClick = OnClickCloseTipsPanel;
        UIEventListener.Get(selectLevelUI.scene01_Bg01).onClick = OnClickChooseScene;
        UIEventListener.Get(selectLevelUI.scene02_Bg01).onClick = OnClickChooseScene;
        UIEventListener.Get(selectLevelUI.scene03_Bg01).onClick = OnClickChooseScene;
        UIEventListener.Get(selectLevelUI.scene04_Bg01).onClick = OnClickChooseScene;
        UIEventListener.Get(selectLevelUI.scene02_Bg03).onClick = OnClickChooseScene;
        UIEventListener.Get(selectLevelUI.scene03_Bg03).onClick = OnClickChooseScene;
        UIEventListener.Get(selectLevelUI.scene04_Bg03).onClick = OnClickChooseScene;

        UIEventListener.Get(selectLevelUI.giftBagBtn).onClick = OnClickGiftBagBtn;

        // Stretches the background texture and the tips shadow to cover the whole screen.
        UISystem.Instance.SetSpriteFullScreen(selectLevelUI.backgroundTex);
        UISystem.Instance.SetSpriteFullScreen(selectLevelUI.tipsShadow);
        levelPreb = Resources.Load("UI/Item/LevelItem") as GameObject;
        adventureItemPreb = Resources.Load("UI/Item/AdventureItem") as GameObject;
	}

    /// <summary>
    /// The call order matters. InitScene settles m_nScene before Creatlevel, SetSceneTitle and
    /// ChangeUI build for it, and SortStarReward must run before isShowIcon is read for the badge.
    /// </summary>
    public override void Open()
    {
        SetAndroidBack();

        // Hides the main lobby while this screen is up.
        if (GameDataManager.Instance.mainLobby != null)
        {
            GameDataManager.Instance.mainLobby.SetActive(false);
        }

        InitScene();
        Creatlevel();
        SetSceneTitle();
        ChangeUI();
        SortStarReward();       
        if (isShowIcon) { selectLevelUI.starBtnIcon.SetActive(true); }
        else { selectLevelUI.starBtnIcon.SetActive(false); }

        //无尽按钮
        if (MissionModule.GetInstance().GetMissionPreview(1, 3).currentStar > 0 || GlobalConst.Endless_Debug)
            selectLevelUI.enterEndlessBtn.SetActive(true);
        else
            selectLevelUI.enterEndlessBtn.SetActive(false);

        // The wait collider blocks input and InitFinish stays false until the exit button tween in
        // OpenAnimSelectLevel finishes.
        selectLevelUI.waitCollider.SetActive(true);
        InitFinish = false;

        // Auto-opens the condition popup for the next level when there is no pay key, CurrentLevel
        // is 1..9, the player arrived through the next-level button and the endless tutorial is
        // done. Example: CurrentLevel 3 opens the popup for level 4 of chapter m_nScene.
        if (!GlobalConst.PayKeyFlag && TeamManager.CurrentLevel < 10 && bClickNextLevel && TeamManager.CurrentLevel != 0 && TutorialManager.Instance.CheckEndLessTutorialFinish)
        {
            EnterLevelCondition();
            bClickNextLevel = false;
        }

        // The entry animation runs as a coroutine started on Boot.Instance.
        Boot.Instance.StartCoroutine(SelectLevelAnim());      
    }

    /// <summary>
    /// After a return from a game, and once the tutorial is done with a nonzero play count, rolls a
    /// 30% chance to show one promo popup. Which popups can appear depends on month card days,
    /// HaveAllChar and IdList. Example: no month card, not every character owned and IdList
    /// non-empty gives CharGift, GoodGiftPlayer or MonthCard at 1/3 each. With a month card, every
    /// character owned and IdList empty, nothing is shown.
    /// </summary>
    public void ChoosePlayer()
    {
        if (TutorialManager.Instance.CheckEndLessTutorialFinish && bEnterFromInGame && GlobalConst.iPlayNum != 0)
        {
            // The int overload of Random.Range excludes its maximum, so iActive is 0..99 and the
            // branch below fires for 30 of the 100 values.
            int iActive = UnityEngine.Random.Range(0, 100);
            if (iActive >= 0 && iActive < 30)
            {
                IdList.Clear();
                for (int i = 0; i < id.Length; i++)
                {
                    if (CharacterModule.Instance.FindCharacterFromConfig(id[i]) && !CharacterModule.Instance.FindCharacter(id[i]))
                    {
                        IdList.Add(id[i]);
                    }
                }

                // No active month card: MonthCard is one of the candidates in every sub-branch
                // here.
                if (ShopModule.Instance.GetMonthCardDays() <= 0)
                {
                    if (!UISystem.Instance.characterSelectUIMgr.HaveAllChar())
                    {
                        if (IdList.Count > 0)
                        {
                            // Range(0, 3) yields 0, 1 or 2, one per popup.
                            random = UnityEngine.Random.Range(0, 3);
                            if (random == 0)
                            {
                                CharGift();
                            }
                            else if (random == 1)
                            {
                                GoodGiftPlayer();
                            }
                            else if (random == 2)
                            {
                                MonthCard();
                            }
                        }
                        else
                        {
                            random = UnityEngine.Random.Range(0, 2);
                            if (random == 0)
                            {
                                CharGift();
                            }
                            else if (random == 1)
                            {
                                MonthCard();
                            }
                        }
                    }
                    else
                    {
                        if (IdList.Count > 0)
                        {
                            random = UnityEngine.Random.Range(0, 2);
                            if (random == 0)
                            {
                                GoodGiftPlayer();
                            }
                            else if (random == 1)
                            {
                                MonthCard();
                            }
                        }
                        else
                        {
                            MonthCard();
                        }
                    }
                }
                else
                {
                    if (!UISystem.Instance.characterSelectUIMgr.HaveAllChar())
                    {
                        if (IdList.Count > 0)
                        {
                            random = UnityEngine.Random.Range(0, 2);
                            if (random == 0)
                            {
                                GoodGiftPlayer();
                            }
                            else if (random == 1)
                            {
                                CharGift();
                            }
                        }
                        else
                        {
                            CharGift();
                        }
                    }
                    else
                    {
                        if (IdList.Count > 0)
                        {
                            GoodGiftPlayer();
                        }
                    }
                }
            }
            // Cleared whether or not the roll fired, so the next Open does not roll again until a
            // game sets the flag.
            bEnterFromInGame = false;
        }
    }

    /// <summary>
    /// Shows the character gift popup and tags it as opened from level select. StopTouchScene keeps
    /// map drags from reaching the level points behind it.
    /// </summary>
    private void CharGift()
    {
        UISystem.Instance.ShowUI("CharGiftUI");
        UISystem.Instance.charGiftUIMgr.enterType = CharGiftUIMgr.EnterCharGiftType.SelectLevel;
        StopTouchScene();
    }

    private void GoodGiftPlayer()
    {
        UISystem.Instance.ShowUI("GoodGiftPlayerUI");
        UISystem.Instance.goodGiftPlayerUIMgr.enterType = GoodGiftPlayerUIMgr.EnterPlayerGiftType.SelectLevel;
        StopTouchScene();
    }

    private void MonthCard()
    {
        UISystem.Instance.ShowUI("MonthCardTipUI");
        UISystem.Instance.monthCardTipUIMgr.enterMonthCardTipUIType = MonthCardTipUIMgr.EnterMonthCardTipUIType.eSelectLevel;
        StopTouchScene();
    }

    /// <summary>
    /// Clears the old level items, switches to the chapter map, then creates one item per level, up
    /// to ten, stopping at the first level whose preview has no name. Each item is attached to its
    /// map point and given its unlock state, stars and sign, and a bonus box item is placed last.
    /// </summary>
    public void Creatlevel()
    {
        //加载地图
        int index = selectLevelUI.levelParent.childCount;
        // Destroys from the last child backwards. DestroyImmediate removes the child at once, so
        // deleting forwards would shift the indexes still to be visited.
        for (int i = index; i > 0; i--)
        {
            GameObject.DestroyImmediate(selectLevelUI.levelParent.GetChild(i - 1).gameObject);
        }

        CreatBackground();

        // Chapter 1 always starts unlocked. A later chapter clears isLock only when the previous
        // chapter's level 10 has stars.
        if (m_nScene == 1) { isLock = false; }
        else
        {
            if (MissionModule.GetInstance().GetMissionPreview(m_nScene - 1, 10).currentStar > 0)
                isLock = false;
        }

        // Zero-based index of the frontier level, the first zero-star level, handed to every
        // LevelPoint and to the bonus box. It stays 0 if every level has stars or unlocking is
        // disabled.
        int iLock = 0;

        MapSelect map = mapSelect.transform.GetComponent<MapSelect>();

        for (int n = 0; n < 10; n++)
        {
            MissionModule.MissionPreview preview = MissionModule.GetInstance().GetMissionPreview(m_nScene, n + 1);
            // A preview with a null name marks the end of the chapter's levels.
            if (preview.name == null) break;

            GameObject go = CommonFuns.InstantiateObject(levelPreb, selectLevelUI.levelParent);
            // Starting local position for the new item before it is handed to its map point.
            go.transform.localPosition = new Vector3(0, 600, 0);
            // Renames "LevelItem(Clone)" to "LevelItem01", "LevelItem02" and so on.
            // GetLevelItemObj looks items up by this name pattern.
            go.name = go.name.Replace("(Clone)", (n+1).ToString("D2"));
            Level level = go.GetComponent<Level>();
       
            //判断是否解锁
            if (GlobalConst.isUnLock)
            {
                // Levels with stars are open, and the first zero-star level is also opened as the
                // frontier. Example: stars 3, 2, 0, 0 opens levels 1 to 3, records iLock = 2 and
                // locks level 4.
                if (preview.currentStar <= 0)
                {
                    if (!isLock)
                    {
                        isLock = true;
                        level.SetUnlock(true);
                        iLock = n;                  
                    }
                    else { level.SetUnlock(false); }
                }
                else { level.SetUnlock(true); }
            }
            else { level.SetUnlock(true); }

            SetLevelPointPos(n + 1, go.transform, iLock);
                        
            level.SetLevel(n + 1, m_nScene);
            level.SetStar(preview);
            level.SetLevelSign(preview);

            // Chapters 1 to 3 use stage map style 1 and chapter 4 uses style 4.
            if (m_nScene < 4)  level.SetStageMap(1);
            else level.SetStageMap(4);

            // The first five items go to MapSelect and start hidden. For each later item on a
            // chapter's first entry, the map's show animation starts and map touches are frozen.
            if (n < 5)
            {
                map.SetItemObj(n, go);
                go.SetActive(false);
            }
            else
            {
                if (GlobalConst.isFirstEnterMap[m_nScene - 1])
                {
                    Boot.Instance.StartCoroutine(map.PlayShowAnim());
                    StopTouchScene();
                }
            }
        }
        
        GameObject goBox;
        goBox = CommonFuns.InstantiateObject(adventureItemPreb, selectLevelUI.levelParent);
        goBox.transform.localPosition = new Vector3(0, 600, 0);
        SetBounsboxPos(goBox.transform, iLock);

        // When this is not the chapter's first entry, the map is initialised now and a promo may
        // be rolled. On a first entry, only the show animation started above runs.
        if (!GlobalConst.isFirstEnterMap[m_nScene - 1])
        {
            map.Init();
            ChoosePlayer();
        }

        //周末活动
        if (GlobalConst.PayKeyFlag && TutorialManager.Instance.CheckEndLessTutorialFinish)
        {
            CreatGiftBag();
        }   
    }

    /// <summary>
    /// Deactivates the previously shown map and activates the one for m_nScene from
    /// GameDataManager.missionMap, indexed from 0.
    /// </summary>
    private void CreatBackground()
    {
        if (mapSelect != null) { mapSelect.SetActive(false); }
        mapSelect = GameDataManager.Instance.missionMap[m_nScene - 1];
        mapSelect.SetActive(true);
    }

    public GameObject GetMapSelect()
    {
        return mapSelect;
    }

    public GameObject GetSelectLevelPanel()
    {
        return selectLevelUI.selectLevelPanel;
    }

    //返回主
    public void OnClickExit(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        if (!UISystem.Instance.selectLevelUIMgr.InitFinish)
        {
            return;
        }
        if (GlobalConst.isFirstEnterMap[UISystem.Instance.selectLevelUIMgr.getScene() - 1])
        {
            return;
        }
        mapSelect.SetActive(false);

        UISystem.Instance.ShowUI(CharacterSelectUI.UIName);
        UISystem.Instance.CloseUI(SelectLevelUI.UIName);
        UISystem.Instance.characterSelectUIMgr.ct = CharacterSelectUIMgr.choiceType.SelectLevel;
    }

    /// <summary>
    /// Switches to endless mode and starts the game through the character select manager, then
    /// removes this UI with DelUI rather than CloseUI.
    /// </summary>
    private void OnClickEnterEndless(GameObject go)
    {
        if (!UISystem.Instance.selectLevelUIMgr.InitFinish)
        {
            return;
        }
        if (GlobalConst.isFirstEnterMap[UISystem.Instance.selectLevelUIMgr.getScene() - 1])
        {
            return;
        }
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        selectLevelUI.selectLevelPanel.SetActive(false);
        mapSelect.SetActive(false);

        ModeSelector.GetInstance().Mode = ParkourMode.Endless;
        UISystem.Instance.characterSelectUIMgr.SetEnterEndlessLevel(true);       
        UISystem.Instance.characterSelectUIMgr.StartEnterGame();
        UISystem.Instance.DelUI(SelectLevelUI.UIName);
    }

    //返回当前章节
    public int getScene() { return m_nScene; }
    //设置当前章节
    public void SetScene(int scene)
    {
        if (!bChangeMap)
        {
            //设置章节
            if (GlobalConst.isOBT && scene > 2) { return; }
            if (GlobalConst.isSceneUnLock)
            {
                if (MissionModule.GetInstance().GetMissionPreview(scene - 1, 10).currentStar <= 0)
                {
                    //提示
                    UISystem.Instance.selectLevelUIMgr.SetPromptText("获得" + 24 * (scene - 1) + "颗星星且通关上一章解锁");
                    bChangeMap = true;
                    return;
                }
                else
                {
                    int starCount = 0;
                    // Sums the stars of chapters 1 to scene - 1 for the 24-per-chapter rule.
                    for (int i = 0; i < scene - 1; i++)
                    {
                        starCount += MissionModule.GetInstance().GetStarPerChapter(i+1);
                    }

                    if (starCount < 24 * (scene - 1))
                    {
                        UISystem.Instance.selectLevelUIMgr.SetPromptText("获得" + 24 * (scene - 1) + "颗星星且通关上一章解锁");
                        bChangeMap = true;
                        return;
                    }
                }
            }

            m_nScene = scene;
            // A scene above 4 is clamped to 4 and returns before LastScene is saved, ChooseScene
            // runs or bChangeMap is set.
            if (m_nScene > 4) { m_nScene = 4; return; }
            //选择地图
            PlayerPrefs.SetInt("LastScene", m_nScene);
            ChooseScene();
            bChangeMap = true;
        }
    }

    //章节确定
    private void InitScene()
    {
        int sceneMax = 0;
        //章节确定
        if (GlobalConst.isOBT) { sceneMax = 3; }
        else { sceneMax = 5; }
        for (int scene = 1; scene < sceneMax; scene++)
        {
            MissionModule.MissionPreview previewLast = MissionModule.GetInstance().GetMissionPreview(scene, 10);
            if (previewLast.currentStar <= 0)
            {
                m_nScene = scene;
                break;
            }
            else
            {
                int iStarCount = 0;
                for (int i = 0; i < scene; i++)
                {
                    iStarCount += MissionModule.GetInstance().GetStarPerChapter(i + 1);
                }

                // iStarCount covers chapters 1..scene, so the check compares it with 24 * scene,
                // the amount the next chapter requires.
                if (iStarCount < 24 * scene)
                {
                    UISystem.Instance.selectLevelUIMgr.SetPromptText("获得" + 24 * scene + "颗星星且通关上一章解锁");
                    m_nScene = scene;
                    break;
                }
            }
        }

        //若解锁了地图，则进入上次停留的关卡
        if (PlayerPrefs.HasKey("UnLockScene"))
        {
            if (m_nScene != PlayerPrefs.GetInt("UnLockScene"))
            {
                PlayerPrefs.SetInt("UnLockScene", m_nScene);

                PlayerPrefs.SetInt("LastScene", m_nScene);
            }
            else 
            { 
                m_nScene = PlayerPrefs.GetInt("LastScene"); 
            }
            
        }
        else { PlayerPrefs.SetInt("UnLockScene", 1); }
        // Guarantees LastScene exists before anything reads it.
        if (!PlayerPrefs.HasKey("LastScene")) { PlayerPrefs.SetInt("LastScene", m_nScene); }
    }

    //enter level condition
    private void EnterLevelCondition()
    {
        bDirectEnterLevelCondition = true;
        UISystem.Instance.levelConditionUIMgr.Level(m_nScene, TeamManager.CurrentLevel + 1);

        UISystem.Instance.ShowUI("LevelConditionUI");
        UISystem.Instance.selectLevelUIMgr.StopTouchScene();
    }

    public void SetChangeScene(bool bChange)
    {
        bChangeMap = bChange;
    }

    public bool GetChangeScene()
    {
        return bChangeMap;
    }

    //点击星星奖励按钮
    void OnClickStarRewardBtn(GameObject go)
    {
        if (!UISystem.Instance.selectLevelUIMgr.InitFinish)
        {
            return;
        }
        if (GlobalConst.isFirstEnterMap[UISystem.Instance.selectLevelUIMgr.getScene() - 1])
        {
            return;
        }
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        SetAndroidBack();
        if (!selectLevelUI.starRewardPanel.activeSelf)
        {
            selectLevelUI.starRewardPanel.SetActive(true);
            PanelAnim(selectLevelUI.starReward.gameObject, 0.4f, new Vector3(-400, 0, 0), Vector3.zero);
        }
        SortStarReward();
        StopTouchScene();
    }

    //点击关卡进入章节
    public void OnClickChooseScene(GameObject go)
    {
        if (!UISystem.Instance.selectLevelUIMgr.InitFinish)
        {
            return;
        }
        // Unlike the other guarded handlers, this guard indexes with m_nScene directly.
        if (GlobalConst.isFirstEnterMap[m_nScene - 1])
        {
            return;
        }
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        switch (go.transform.parent.name)
        {
            case "Scene_01":
                if (m_nScene != 1)
                {
                    m_nScene = 1;
                    ChooseScene();
                }
                break;
            case "Scene_02":
                if (m_nScene != 2)
                {
                    if (GlobalConst.isSceneUnLock)
                    {
                        if (MissionModule.GetInstance().GetStarPerChapter(1) < 24)
                        {
                            UISystem.Instance.selectLevelUIMgr.SetPromptText("获得24颗星星且通关上一章解锁");
                        }
                        else
                        {
                            if (MissionModule.GetInstance().GetMissionPreview(1, 10).currentStar > 0)
                            {
                                m_nScene = 2;
                                ChooseScene();
                            }
                            else
                            {
                                UISystem.Instance.selectLevelUIMgr.SetPromptText("获得24颗星星且通关上一章解锁");
                            }
                        }
                    }
                    else
                    {
                        m_nScene = 2;
                        ChooseScene();
                    }                    
                }
                break;
            case "Scene_03":
                if (!GlobalConst.isOBT)
                {
                    if (m_nScene != 3)
                    {
                        if (GlobalConst.isSceneUnLock)
                        {
                            if (MissionModule.GetInstance().GetStarPerChapter(1) + MissionModule.GetInstance().GetStarPerChapter(2) < 48)
                            {
                                UISystem.Instance.selectLevelUIMgr.SetPromptText("获得48颗星星且通关上一章解锁");
                            }
                            else
                            {
                                if (MissionModule.GetInstance().GetMissionPreview(2, 10).currentStar > 0)
                                {
                                    m_nScene = 3;
                                    ChooseScene();
                                }
                                else
                                {
                                    UISystem.Instance.selectLevelUIMgr.SetPromptText("获得48颗星星且通关上一章解锁");
                                }
                            }
                        }
                        else
                        {
                            m_nScene = 3;
                            ChooseScene();
                        }                        
                    }
                }
                else
                {
                    UISystem.Instance.ShowUI(MsgBoxUI.UIName);
                    UISystem.Instance.msgBoxUIMgr.SetDialogInfo("公测开启");
                }
                break;
             case "Scene_04":
                if (!GlobalConst.isOBT)
                {
                    if (m_nScene != 4)
                    {
                        if (GlobalConst.isSceneUnLock)
                        {
                            if (MissionModule.GetInstance().GetStarPerChapter(1) + MissionModule.GetInstance().GetStarPerChapter(2) + MissionModule.GetInstance().GetStarPerChapter(3) < 72)
                            {
                                UISystem.Instance.selectLevelUIMgr.SetPromptText("获得72颗星星且通关上一章解锁");
                            }
                            else
                            {
                                if (MissionModule.GetInstance().GetMissionPreview(3, 10).currentStar > 0)
                                {
                                    m_nScene = 4;
                                    ChooseScene();
                                }
                                else
                                {
                                    UISystem.Instance.selectLevelUIMgr.SetPromptText("获得72颗星星且通关上一章解锁");
                                }
                            }
                        }
                        else
                        {
                            m_nScene = 4;
                            ChooseScene();
                        }
                    }
                }
                else
                {
                    UISystem.Instance.ShowUI(MsgBoxUI.UIName);
                    UISystem.Instance.msgBoxUIMgr.SetDialogInfo("公测开启");
                }
                break;
            default:
                break;
        }
        // LastScene is saved on every accepted click, including when the chapter was refused or
        // unchanged.
        PlayerPrefs.SetInt("LastScene", m_nScene);
    }

    /// <summary>
    /// Rebuilds the tabs, title and levels 0.45 s into the 0.8 s cover tween that ChooseScene
    /// starts.
    /// </summary>
    IEnumerator CreatScene()
    {
        yield return new WaitForSeconds(0.45f);
        ChangeUI();
        SetSceneTitle();
        Creatlevel();
    }

    /// <summary>
    /// After 0.8 s, when the cover tween has ended, parks the cover back at x -1600 and re-enables
    /// the chapter tab colliders that ChooseScene disabled.
    /// </summary>
    IEnumerator SetPos()
    {
        yield return new WaitForSeconds(0.8f);
        selectLevelUI.waitingBg.transform.localPosition = new Vector3(-1600, 0, 0);
        selectLevelUI.scene01_Bg01.transform.GetComponent<BoxCollider>().enabled = true;
        selectLevelUI.scene02_Bg01.transform.GetComponent<BoxCollider>().enabled = true;
        selectLevelUI.scene03_Bg01.transform.GetComponent<BoxCollider>().enabled = true;
        selectLevelUI.scene04_Bg01.transform.GetComponent<BoxCollider>().enabled = true;
    }

    //选择地图
    private void ChooseScene()
    {
        //启动协程
        Boot.Instance.StartCoroutine(CreatScene());
        TweenPosition.Begin(selectLevelUI.waitingBg, 0.8f, new Vector3(1600,0,0));

        Boot.Instance.StartCoroutine(SetPos());

        // Resets the per-chapter level selection when the chapter changes.
        TeamManager.CurrentSceneLevel = 0;

        selectLevelUI.scene01_Bg01.transform.GetComponent<BoxCollider>().enabled = false;
        selectLevelUI.scene02_Bg01.transform.GetComponent<BoxCollider>().enabled = false;
        selectLevelUI.scene03_Bg01.transform.GetComponent<BoxCollider>().enabled = false;
        selectLevelUI.scene04_Bg01.transform.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Writes each chapter's star count onto both its tab states. Bg02 is shown for the current
    /// chapter and Bg01 for the others. With unlocking on, a locked chapter shows Bg03 and hides
    /// Bg01 and Bg02. If m_nScene is outside 1..4, the tab states are left as they were.
    /// </summary>
    private void ChangeUI()
    {
        selectLevelUI.scene01Bg01SatrValue.text = MissionModule.GetInstance().GetStarPerChapter(1).ToString();
        selectLevelUI.scene01Bg02SatrValue.text = MissionModule.GetInstance().GetStarPerChapter(1).ToString();
        selectLevelUI.scene02Bg01SatrValue.text = MissionModule.GetInstance().GetStarPerChapter(2).ToString();
        selectLevelUI.scene02Bg02SatrValue.text = MissionModule.GetInstance().GetStarPerChapter(2).ToString();
        selectLevelUI.scene03Bg01SatrValue.text = MissionModule.GetInstance().GetStarPerChapter(3).ToString();
        selectLevelUI.scene03Bg02SatrValue.text = MissionModule.GetInstance().GetStarPerChapter(3).ToString();
        selectLevelUI.scene04Bg01SatrValue.text = MissionModule.GetInstance().GetStarPerChapter(4).ToString();
        selectLevelUI.scene04Bg02SatrValue.text = MissionModule.GetInstance().GetStarPerChapter(4).ToString();
        if (m_nScene == 1)
        {
            selectLevelUI.scene01_Bg01.SetActive(false);
            selectLevelUI.scene02_Bg01.SetActive(true);
            selectLevelUI.scene03_Bg01.SetActive(true);
            selectLevelUI.scene04_Bg01.SetActive(true);

            selectLevelUI.scene01_Bg02.SetActive(true);
            selectLevelUI.scene02_Bg02.SetActive(false);
            selectLevelUI.scene03_Bg02.SetActive(false);
            selectLevelUI.scene04_Bg02.SetActive(false);
        }
        else if (m_nScene == 2)
        {
            selectLevelUI.scene01_Bg01.SetActive(true);
            selectLevelUI.scene02_Bg01.SetActive(false);
            selectLevelUI.scene03_Bg01.SetActive(true);
            selectLevelUI.scene04_Bg01.SetActive(true);

            selectLevelUI.scene01_Bg02.SetActive(false);
            selectLevelUI.scene02_Bg02.SetActive(true);
            selectLevelUI.scene03_Bg02.SetActive(false);
            selectLevelUI.scene04_Bg02.SetActive(false);
        }
        else if (m_nScene == 3)
        {
            selectLevelUI.scene01_Bg01.SetActive(true);
            selectLevelUI.scene02_Bg01.SetActive(true);
            selectLevelUI.scene03_Bg01.SetActive(false);
            selectLevelUI.scene04_Bg01.SetActive(true);

            selectLevelUI.scene01_Bg02.SetActive(false);
            selectLevelUI.scene02_Bg02.SetActive(false);
            selectLevelUI.scene03_Bg02.SetActive(true);
            selectLevelUI.scene04_Bg02.SetActive(false);
        }
        else if (m_nScene == 4)
        {
            selectLevelUI.scene01_Bg01.SetActive(true);
            selectLevelUI.scene02_Bg01.SetActive(true);
            selectLevelUI.scene03_Bg01.SetActive(true);
            selectLevelUI.scene04_Bg01.SetActive(false);

            selectLevelUI.scene01_Bg02.SetActive(false);
            selectLevelUI.scene02_Bg02.SetActive(false);
            selectLevelUI.scene03_Bg02.SetActive(false);
            selectLevelUI.scene04_Bg02.SetActive(true);
        }

        if (GlobalConst.isSceneUnLock)
        {
            // Chapter 2 unlocks at 24 chapter-1 stars plus a star on chapter 1 level 10. Chapter 3
            // needs 48 and chapter 4 needs 72 cumulative stars, each with the previous level 10
            // cleared.
            if (MissionModule.GetInstance().GetStarPerChapter(1) >= 24 && MissionModule.GetInstance().GetMissionPreview(1, 10).currentStar > 0)
            {
                selectLevelUI.scene02_Bg03.SetActive(false);
            }
            else
            {
                selectLevelUI.scene02_Bg01.SetActive(false);
                selectLevelUI.scene02_Bg02.SetActive(false);
                selectLevelUI.scene02_Bg03.SetActive(true);
            }  

            if (!GlobalConst.isOBT)
            {
                if (MissionModule.GetInstance().GetStarPerChapter(1) + MissionModule.GetInstance().GetStarPerChapter(2) >= 48 && MissionModule.GetInstance().GetMissionPreview(2, 10).currentStar > 0)
                {
                    selectLevelUI.scene03_Bg03.SetActive(false);
                }
                else
                {
                    selectLevelUI.scene03_Bg01.SetActive(false);
                    selectLevelUI.scene03_Bg02.SetActive(false);
                    selectLevelUI.scene03_Bg03.SetActive(true);
                }

                if (MissionModule.GetInstance().GetStarPerChapter(1) + MissionModule.GetInstance().GetStarPerChapter(2) + MissionModule.GetInstance().GetStarPerChapter(3) >= 72 && MissionModule.GetInstance().GetMissionPreview(3, 10).currentStar > 0)
                {
                    selectLevelUI.scene04_Bg03.SetActive(false);
                }
                else
                {
                    selectLevelUI.scene04_Bg01.SetActive(false);
                    selectLevelUI.scene04_Bg02.SetActive(false);
                    selectLevelUI.scene04_Bg03.SetActive(true);
                }
            }
            else
            {
                selectLevelUI.scene03_Bg01.SetActive(false);
                selectLevelUI.scene03_Bg02.SetActive(false);
                selectLevelUI.scene03_Bg03.SetActive(true);
                selectLevelUI.scene03_Bg03Star.SetActive(false);
                selectLevelUI.scene03_Bg03TipsValue.SetActive(true);

                selectLevelUI.scene04_Bg01.SetActive(false);
                selectLevelUI.scene04_Bg02.SetActive(false);
                selectLevelUI.scene04_Bg03.SetActive(true);
                selectLevelUI.scene04_Bg03Star.SetActive(false);
                selectLevelUI.scene04_Bg03TipsValue.SetActive(true);
            }
        }   
    }

    //改变章节标题
    private void SetSceneTitle()
    {
        if (m_nScene == 1 || m_nScene == 3) { selectLevelUI.sceneTitleSprite.spriteName="BG_map01_title"; selectLevelUI.sceneTitleValue.color = new Color(253/255f, 39/255f, 5/255f);}
        else { selectLevelUI.sceneTitleSprite.spriteName = "BG_map02_title"; selectLevelUI.sceneTitleValue.color = new Color(254/255f,88/255f,13/255f);}
        if (m_nScene == 1) { selectLevelUI.sceneTitleLabel.text = "幸福街道"; }
        if (m_nScene == 2) { selectLevelUI.sceneTitleLabel.text = "开心超市"; }
        if (m_nScene == 3) { selectLevelUI.sceneTitleLabel.text = "幸福社区"; }
        if (m_nScene == 4) { selectLevelUI.sceneTitleLabel.text = "开心百货"; }
    }

    //设置位置
    private void SetLevelPointPos(int level, Transform pointTra, int iLock)
    {
        GameObject goLevelItemMap = mapSelect.transform.Find("stage_box/" + level).gameObject;
        LevelPoint lp = goLevelItemMap.GetComponent<LevelPoint>();
        lp.SetUI(pointTra,iLock);
    }

    /// <summary>
    /// Same as SetLevelPointPos, but for the map point named "bounsbox" under stage_box.
    /// </summary>
    private void SetBounsboxPos(Transform pointTra, int iLock)
    {
        GameObject goLevelItemMap = mapSelect.transform.Find("stage_box/bounsbox").gameObject;
        LevelPoint lp = goLevelItemMap.GetComponent<LevelPoint>();
        lp.SetUI(pointTra,iLock);
    }

    //结束触摸界面
    public void StopTouchScene()
    {       
        stageBox = mapSelect.transform.FindChild("stage_box").gameObject;
        for (int i = 0; i < stageBox.transform.childCount; i++)
        {
            LevelPoint lp = stageBox.transform.GetChild(i).GetComponent<LevelPoint>();
            lp.SetTouchMove(true);
        }
    }

    //开始触摸界面
    public void OpenTouchScene()
    {
        stageBox = mapSelect.transform.FindChild("stage_box").gameObject;
        for (int i = 0; i < stageBox.transform.childCount; i++)
        {
            LevelPoint lp = stageBox.transform.GetChild(i).GetComponent<LevelPoint>();
            lp.SetTouchMove(false);
            lp.SetTouchMouse(true);
        }
    }

    //set PromptText
    public void SetPromptText(string label)
    {
        GameObject.DestroyImmediate(promptTextObj);
        promptTextObj = CommonFuns.InstantiateObject(Resources.Load("UI/Item/PromptText") as GameObject, selectLevelUI.selectLevelPanel.transform);
        PromptText prompt = promptTextObj.GetComponent<PromptText>();
        prompt.SetPromptTextLabel(label);
    }

    //星星奖励排序
    private void SortStarReward()
    {
        Dictionary<int, bool> dic = new Dictionary<int, bool>();

        dic = GetRcvRecordDic;
        //难点  除去残留数据
        //查找已领取的记录中是否有值大于当前星星数
        int maxReceivedStar = 0;
        // Finds the highest claimed threshold. If it exceeds the current star total, for example
        // 60 claimed with 45 stars, the records are reset and read again.
        foreach (int current in dic.Keys)
        {
            if (dic[current] == true)
            {
                if (maxReceivedStar < current)
                { maxReceivedStar = current; }
            }
        }

        //若有，重置领取记录和值
        int TotalStarCount = MissionModule.GetInstance().GetTotalStar();
        if (maxReceivedStar > TotalStarCount)
        {
            MissionModule.GetInstance().starRewardConfig.ResetReceivedRecord();
            if (dic.Count != 0)
                dic.Clear();
            dic = GetRcvRecordDic;
        }


        int groupCount = 3;//每组数量
        int starPower = 10;//基数
        int groups = 4; //总组数
        int n = 0;
        int StarTotalCount = 0;

        // Example with 45 stars and 10, 20, 30 claimed: group 0 is fully claimed, so the loop
        // moves on. Group 1 (45 >= 30) lights 40 but not 50 or 60 and finds 40 unclaimed, so it
        // breaks with n = 1 and StarTotalCount = 30. If every reached group is fully claimed, the
        // last reached group stays shown.
        for (int group = 0; group < groups; group++)
        {
            // A group is reached when the total is at least its base, 30 * group. Higher groups
            // have higher bases, so once one is unreached, every later group is too.
            if (TotalStarCount >= starPower * groupCount * group)
            {
                //SetAllItemStatus
                for (int i = 0; i < groupCount; i++)
                {
                    selectLevelUI.starRewardUpStar[i].SetActive(false);
                    selectLevelUI.starRewardUpStarBg[i].SetActive(true);
                }

                bool temp = false;
                n = group; //当前组数
                //SetCurrentStarCount
                for (int i = 0; i < groupCount; i++)
                {
                    int SubStarCount = starPower * (groupCount * group + (i + 1));
                    if (TotalStarCount >= SubStarCount)
                    {
                        selectLevelUI.starRewardUpStar[i].SetActive(true);
                        selectLevelUI.starRewardUpStarBg[i].SetActive(false);
                    }
                }

                //查找是否当前组有需要领取的物品
                for (int j = 0; j < groupCount; j++)
                {
                    int SubStarCount = starPower * (groupCount * group + (j + 1));
                    if (!dic[SubStarCount])
                    {
                        temp = true;
                        break;
                    }
                }
                // Base of the displayed group: 0, 30, 60 or 90.
                StarTotalCount = starPower * groupCount * group;
                if (temp) { break; }
            }
        }

        for (int n1 = 0; n1 < groupCount; n1++)
        {
            // Slot thresholds of the displayed group, such as 40, 50 and 60 for base 30.
            int SubStarCount = StarTotalCount + starPower * (n1 + 1);
            selectLevelUI.starCurrentStar[n1].text = "x" + string.Empty + SubStarCount;

            Dictionary<string, RewardInfo> dicReward = MissionModule.GetInstance().starRewardConfig.GetRewardInfo(SubStarCount);
            StarRewardItem item = selectLevelUI.starRewardItem[n1].GetComponent<StarRewardItem>();
            // Only the first reward entry for each threshold is shown.
            foreach (string type in dicReward.Keys)
            {
                item.SetIcon(type.ToLower());
                item.SetNum(dicReward[type].num);
                item.SetName(RewardTools.GetSingleRewardName(type));
                item.SetReceived(dic[SubStarCount]);
                break;
            }
        }        
        // End of the displayed group, for example 60 for n = 1. With 45 stars the bar shows (45 -
        // 30) / 30 = 0.5, and it fills completely once the total reaches 60.
        int sunStar = starPower * groupCount * (n + 1);
       
        if (TotalStarCount >= sunStar)
        {
           
            UpdateStartRewardProgress(1, 1);
        }
        else
        {
            UpdateStartRewardProgress(TotalStarCount - StarTotalCount, starPower * groupCount);    
        }

        //item动画
        for (int i = 0; i < groupCount; i++)
        {
            selectLevelUI.starRewardItemAnim[i].SetActive(false);
        }

        // Lights slot j's animation when that slot position is claimable in any reached group up
        // to n, not only in the displayed group.
        for (int group1 = 0; group1 < n + 1; group1++)
        {
            for (int j = 0; j < groupCount; j++)
            {
                int SubStarCount1 = starPower * (groupCount * group1 + (j + 1));
                if (TotalStarCount >= SubStarCount1 && !dic[SubStarCount1])
                {
                    selectLevelUI.starRewardItemAnim[j].SetActive(true);
                }
            }
        }

        // Scans thresholds in ascending order and stops at the first claimable one, 40 in the
        // example, enabling the confirm button and setting the badge flag.
        for (int group1 = 0; group1 < n + 1; group1++)
        {
            for (int j = 0; j < groupCount; j++)
            {
                int SubStarCount1 = starPower * (groupCount * group1 + (j + 1));
                if (TotalStarCount >= SubStarCount1 && !dic[SubStarCount1])
                {
                    isShowIcon = true;
                    selectLevelUI.starRewardItemAnim[j].SetActive(true);
                    noReceivedStarCount = SubStarCount1;
                    RefStarRewardButton(true);
                   

                    return;
                }
            }
        }
        // Nothing is claimable, so the confirm button is disabled. isShowIcon is left unchanged.
        RefStarRewardButton(false);
    }

    //刷新星星按钮
    private void RefStarRewardButton(bool isReceived)
    {
        string[] spName = { "cm_btn_04", "cm_btn_01" };
        Color[] effectColor = { new Color(0xFF / 255f, 0xFF / 255f, 0xFF / 255f), new Color(0x4e / 255f, 0x68 / 255f, 0x16 / 255f) };
        Color[] valueColor = { new Color(0x6A / 255f, 0x6A / 255f, 0x6A / 255f), new Color(0xFF / 255f, 0xFF / 255f, 0xFF / 255f) };
        UIButton button = selectLevelUI.starConfirmBtn.GetComponent<UIButton>();
        BoxCollider col = selectLevelUI.starConfirmBtn.GetComponent<BoxCollider>();
        //更改领取按钮可领取与不可领取
        if (isReceived)
        {
            if (!button.isEnabled)
                button.enabled = true;
            if (!col.enabled)
                col.enabled = true;
        }
        else
        {
            if (button.isEnabled)
                button.enabled = false;
            if (col.enabled)
                col.enabled = false;
        }

        selectLevelUI.starConfirmBtnSprite.spriteName = spName[Convert.ToInt32(isReceived)];
        selectLevelUI.starConfirmBtnValue.effectColor = effectColor[Convert.ToInt32(isReceived)];
        selectLevelUI.starConfirmBtnValue.color = valueColor[Convert.ToInt32(isReceived)];
    }

    /// <summary>
    /// Fills the progress bar with current / total. Both calls in SortStarReward pass a total of 30
    /// or 1, never 0.
    /// </summary>
    private void UpdateStartRewardProgress(int current, int total)
    {
        selectLevelUI.starRewardProgress.value = Convert.ToSingle(current) / Convert.ToSingle(total);
    }

    //获取星星领取记录字典
    private Dictionary<int, bool> GetRcvRecordDic
    {
        get
        {
            Dictionary<int, bool> dic = new Dictionary<int, bool>();
            Dictionary<int, ReceiveRecord> ReceiveDic = MissionModule.GetInstance().starRewardConfig.ReceiveRecordDic;
            foreach (int starCount in ReceiveDic.Keys)
            {
                bool isreceive = false;
                isreceive = ReceiveDic[starCount].isReceived;
                dic.Add(starCount, isreceive);
            }
            return dic;
        }
    }

    //点击领取奖励
    void OnClickReceivedReward(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        MissionModule.GetInstance().starRewardConfig.AddRewardInfo(noReceivedStarCount);
        MissionModule.GetInstance().starRewardConfig.UpdateReceiveRecord(noReceivedStarCount, true);
        isShowIcon = false;
        if (isShowIcon) { selectLevelUI.starBtnIcon.SetActive(true); }
        else { selectLevelUI.starBtnIcon.SetActive(false); }
        SetTipsPanelDesc(true, noReceivedStarCount);
        SortStarReward();//刷新
    }

    //点击关闭按钮
    void OnClickCloseStarReward(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        if (selectLevelUI.starRewardPanel.activeSelf)
        { selectLevelUI.starRewardPanel.SetActive(false); }
        OpenTouchScene();
    }

    //设置tip界面
    private void SetTipsPanelDesc(bool isActive, int count)
    {
        PanelScale(selectLevelUI.tipsPanel.gameObject);
        if (!selectLevelUI.tipsPanel.activeSelf)
            selectLevelUI.tipsPanel.SetActive(isActive);

        Dictionary<string, RewardInfo> reward = MissionModule.GetInstance().starRewardConfig.GetRewardInfo(count);
        foreach (string name in reward.Keys)
        {
            selectLevelUI.starRewardIcon.spriteName = gFunction.GetIconSpriteName(reward[name].type);
            selectLevelUI.starRewardNum.text = "x " + reward[name].num;
            break;
        }
    }

    //关闭tips
    void OnClickCloseTipsPanel(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        if (selectLevelUI.tipsPanel.activeSelf)
        {
            selectLevelUI.tipsPanel.SetActive(false);
        }
    }

    //设置安卓返回委托回调
    public void SetAndroidBack()
    {
        DeviceManager.Instance.AndroidBackEvent = OnClickAndroidBackButton;
    }

    //添加安卓返回响应
    private void OnClickAndroidBackButton()
    {
        if (selectLevelUI.starRewardPanel.activeSelf)
        {
            OnClickCloseStarReward(selectLevelUI.starCloseBtn);
        }
        else if (selectLevelUI.tipsPanel.activeSelf)
        {
            OnClickCloseTipsPanel(selectLevelUI.tipsConfirmBtn);
        }
        else
        {
            OnClickExit(selectLevelUI.exitBtn);
        }
    }

    /// <summary>
    /// Waits a frame, resets the UI start positions, then waits another frame so the tweens begin
    /// from those reset positions.
    /// </summary>
    IEnumerator SelectLevelAnim()
    {
        //等待一帧
        yield return new WaitForEndOfFrame();

        //重置UI初始位置
        ResetSpritesPos();

        //等待一帧
        yield return new WaitForEndOfFrame();

        //开启动画
        OpenAnimSelectLevel(0.6f);
    }

    //重置UI初始位置
    private void ResetSpritesPos()
    {
        selectLevelUI.exitBtn.transform.localPosition = new Vector3(-272, 130, 0);
        selectLevelUI.enterEndlessBtn.transform.localPosition = new Vector3(245, 130, 0);
        selectLevelUI.sceneTitle.transform.localPosition = new Vector3(-17, 130, 0);
        selectLevelUI.starRewardBtn.transform.localPosition = new Vector3(400, 169, 0);

        selectLevelUI.selectSceneBg.transform.localPosition = new Vector3(0, -130, 0);

        selectLevelUI.levelScene_01.transform.localPosition = new Vector3(0, -130, 0);
        selectLevelUI.levelScene_02.transform.localPosition = new Vector3(0, -130, 0);
        selectLevelUI.levelScene_03.transform.localPosition = new Vector3(0, -130, 0);
        selectLevelUI.levelScene_04.transform.localPosition = new Vector3(0, -130, 0);   
    }

    //动画-底部按钮和背景
    private void OpenAnimSelectLevel(float time)
    {
        TweenPosition tweenPos0 = TweenPosition.Begin(selectLevelUI.exitBtn, time, new Vector3(-250, -20, 0));
        tweenPos0.method = UITweener.Method.BounceIn;

        TweenPosition tweenPos1 = TweenPosition.Begin(selectLevelUI.enterEndlessBtn, time, new Vector3(245, -25, 0));
        tweenPos1.method = UITweener.Method.BounceIn;
         
        TweenPosition tweenPos2 = TweenPosition.Begin(selectLevelUI.sceneTitle, time, new Vector3(-17, -5, 0));
        tweenPos2.method = UITweener.Method.BounceIn;
         
         TweenPosition tweenPos3 = TweenPosition.Begin(selectLevelUI.starRewardBtn, time, new Vector3(225,169,0));
         tweenPos3.method = UITweener.Method.BounceIn;

         TweenPosition tweenPos4 = TweenPosition.Begin(selectLevelUI.selectSceneBg, time, new Vector3(0, 72, 0));
         tweenPos4.method = UITweener.Method.BounceIn;

         TweenPosition tweenPos5 = TweenPosition.Begin(selectLevelUI.levelScene_01, time, new Vector3(0, 0, 0));
         tweenPos5.method = UITweener.Method.BounceIn;
         TweenPosition tweenPos6 = TweenPosition.Begin(selectLevelUI.levelScene_02, time, new Vector3(0, 0, 0));
         tweenPos6.method = UITweener.Method.BounceIn;
         TweenPosition tweenPos7 = TweenPosition.Begin(selectLevelUI.levelScene_03, time, new Vector3(0, 0, 0));
         tweenPos7.method = UITweener.Method.BounceIn;
         TweenPosition tweenPos8 = TweenPosition.Begin(selectLevelUI.levelScene_04, time, new Vector3(0, 0, 0));
         tweenPos8.method = UITweener.Method.BounceIn;

         // When the entry animation ends, clicks are accepted and the blocker is removed. The
         // selection tutorial check runs if MapSelect has finished; otherwise map touches are
         // frozen.
         tweenPos0.SetOnFinished(new EventDelegate(delegate()
         {
             InitFinish = true;
             selectLevelUI.waitCollider.SetActive(false);
             if (MapSelect.m_bFinish)
             {
                 TutorialManager.Instance.CheckSelectLevelTutorial();
             }
             else
             {
                 StopTouchScene();
             }
         }));
    }



    //panel动画-通用
    private void PanelAnim(GameObject go, float time, Vector3 start, Vector3 end)
    {
        go.transform.localPosition = start;
        TweenPosition tweenPos0 = TweenPosition.Begin(go, time, end);
        tweenPos0.method = UITweener.Method.BounceIn;
    }

    //周年礼包-宝箱
    private void CreatGiftBag()
    {
        if (ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag == GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeGet && CharacterModule.Instance.FindCharacter(10002) && CharacterModule.Instance.FindCharacter(10003))
        {
            selectLevelUI.giftBagBtn.SetActive(false);
        }
        else
        {
            int iActive = UnityEngine.Random.Range(0, 100);
            if (iActive < 30)
            {
                selectLevelUI.giftBagBtn.SetActive(true);
                selectLevelUI.giftBagBtn.transform.localPosition = new Vector3(-135, 540, 0);
                TweenPosition tweenPos0 = TweenPosition.Begin(selectLevelUI.giftBagBtn, 1f, new Vector3(-135, 0, 0));
                tweenPos0.method = UITweener.Method.BounceIn;
            }
            else
            {
                selectLevelUI.giftBagBtn.SetActive(false);
            }
        }
    }

    /// <summary>
    /// With state OneGetTwoGetThreeGet, opens the player gift popup. If both characters are owned,
    /// opens the good gift selection. Otherwise it picks one of the two at 50% each.
    /// </summary>
    private void OnClickGiftBagBtn(GameObject go)
    {
        if (!UISystem.Instance.selectLevelUIMgr.InitFinish)
        {
            return;
        }
        if (GlobalConst.isFirstEnterMap[UISystem.Instance.selectLevelUIMgr.getScene() - 1])
        {
            return;
        }
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        StopTouchScene();
        if (ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag == GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeGet)
        {
            UISystem.Instance.ShowUI("GoodGiftPlayerUI");
            UISystem.Instance.goodGiftPlayerUIMgr.enterType = GoodGiftPlayerUIMgr.EnterPlayerGiftType.SelectLevel;
        }      
        else if (CharacterModule.Instance.FindCharacter(10002) && CharacterModule.Instance.FindCharacter(10003))
        {
            ChooseGoodGift();
            bShowGoodGift = true;
        }
        
        else
        {
            int index = UnityEngine.Random.Range(0, 2);
            if (index == 0)
            {
                ChooseGoodGift();
                bShowGoodGift = true;
            }
            else
            {
                UISystem.Instance.ShowUI("GoodGiftPlayerUI");
                UISystem.Instance.goodGiftPlayerUIMgr.enterType = GoodGiftPlayerUIMgr.EnterPlayerGiftType.SelectLevel;
            }
        }
    }

    /// <summary>
    /// Picks the gift index to show from the gift state flag. NoGetNoGetNoGet gives 1 to 3 at
    /// random. Each mixed state gives one of the two indexes its flag marks "No", at random, or the
    /// single one when only one is marked. Any other flag, such as OneGetTwoGetThreeGet, leaves
    /// index at 0.
    /// </summary>
    private void ChooseGoodGift()
    {
        int index = 0;
        if (ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag == GoodGiftConfig.GoodGiftStat.NoGetNoGetNoGet)
        {
            int temp1 = UnityEngine.Random.Range(0, 3);
            index = temp1 + 1;
        }
        else if (ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag == GoodGiftConfig.GoodGiftStat.OneGetTwoNoThreeNo)
        {
            int temp1 = UnityEngine.Random.Range(0, 2);
            index = temp1 + 2;
        }
        else if (ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag == GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeNo)
        {
            int temp1 = UnityEngine.Random.Range(0, 2);
            if (temp1 == 0)
            {
                index = 1;
            }
            else
            {
                index = 3;
            }
        }
        else if (ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag == GoodGiftConfig.GoodGiftStat.OneNoTwoNoThreeGet)
        {
            int temp1 = UnityEngine.Random.Range(0, 2);
            if (temp1 == 0)
            {
                index = 1;
            }
            else
            {
                index = 2;
            }
        }
        else if (ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag == GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeNo)
        {
            index = 3;
        }
        else if (ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag == GoodGiftConfig.GoodGiftStat.OneGetTwoNoThreeGet)
        {
            index = 2;
        }
        else if (ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag == GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeGet)
        {
            index = 1;
        }
        ShopModule.Instance.goodGiftConfig.ShowGoodGiftSelectLV(index);
    }

    public bool GetShowGoodGift()
    {
        return bShowGoodGift;
    }

    public void SetShowGoodGift(bool bGift)
    {
        bShowGoodGift = bGift;
    }

    public GameObject GetGiftBagBtn()
    {
        return selectLevelUI.giftBagBtn;
    }

    /// <summary>
    /// Scales the object from 0.1 to full size in local space with iTween, easeOutBack over 0.2 s.
    /// </summary>
    private void PanelScale(GameObject go)
    {
        go.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        iTween.ScaleTo(go, iTween.Hash("easeType", iTween.EaseType.easeOutBack, "time", 0.2f, "scale", new Vector3(1, 1, 1), "islocal", true));
    }

    /// <summary>
    /// Finds a level item by the name Creatlevel gives it. Prefixing "LevelItem0" to id matches
    /// those names only for single-digit ids.
    /// </summary>
    public GameObject GetLevelItemObj(int id)
    {
        GameObject go = selectLevelUI.levelParent.FindChild("LevelItem0" + id).gameObject;
        return go;
    }

    public GameObject GetExitBtnObj()
    {
        return selectLevelUI.exitBtn;
    }
}
