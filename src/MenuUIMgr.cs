/*
 * Runs the main menu screen of a runner game. It registers with UISystem when constructed; Init
 * then loads item prefabs and wires every button to its handler. Open shows the lobby scene and
 * plays an intro tween, and most buttons are ignored until that tween finishes. The rest of the
 * class fills and closes the menu's sub-panels: rankings, achievements, redeem codes, month card,
 * activities, help, about and exit. The month-card flow keeps shared state in monthCardConfig and
 * eMonthCardFrom, so a purchase finished elsewhere can refresh the right screen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Menu manager built on BaseUIMgr. The constructor must run first so UISystem knows the manager,
/// then Init, then Open; Close undoes the event subscriptions made in Open.
/// </summary>
public class MenuUIMgr : BaseUIMgr
{
    //菜单面板
    public MenuUI menuUI;
    //排行榜预制件
    GameObject rankItemPreb;
    //成就预制件
    GameObject achievementItemPreb;
    //成就完成面板
    GameObject achievementRewardItemPreb;
    //活动条目预制件
    GameObject activityItemPreb;
    //奖励预制件
    GameObject rewardItemPreb;
    //奖励物品预制件
    GameObject lotteryPrizeItemPreb;
    //月卡预制件
    GameObject monthCardPreb;
    //摄像机
    GameObject camera;
    //菜单场景
    GameObject sceneZJM;
    //重生tip预制件
    GameObject reviveTipPreb;
    //配置
    ActivityConfig activityConfig;
    /// <summary>
    /// Month-card state (remaining days, FirstLanding, LastLandingTime). Init takes it from
    /// ShopModule, and the claim, buy and panel-refresh methods here read and change it directly.
    /// </summary>
    MonthCardConfig monthCardConfig;
    //是否设置开关打开
    private bool isSetting = false;
    //是否显示动画结束
    private bool bAnimationFinish = false;
    //选择的活动名字
    private string selectActivityName = string.Empty;
    private bool isShowAd = false;
    //成就面板中获得的所有成就
    public List<Achievement> achievementList_AccessButNoGet = new List<Achievement>();
    //成就面板中尚未完成的不同类型的成就
    public Dictionary<AchievementType, Dictionary<int, Achievement>> achievementDict_NoAccess = new Dictionary<AchievementType, Dictionary<int, Achievement>>();
    //完成之后的成就Item
    public List<Achievement> achievementList_Get = new List<Achievement>();

    /// <summary>
    /// Holds the list returned by AchievementModlue for the achievement panel; SortAchievement
    /// clears it and then replaces it on each rebuild.
    /// </summary>
    List<Achievement> userList = new List<Achievement>();

    //月卡治疗Id列表
    private List<MonthCardIdAndCount> monthCardList = new List<MonthCardIdAndCount>();

    //月卡唤起界面
    public enum EMonthCardFrom
    {
        Menu,//从菜单
        MonthCardTip,//从月卡提示界面
        MonthCardItem,//从购买道具弹出
        /// <summary>
        /// Default value; BuyMonthCardSuccess refreshes nothing when the source is None or
        /// MonthCardItem.
        /// </summary>
        None,
    }
    /// <summary>
    /// Records which screen opened the month card. OnClickPlayerInfo sets it to Menu, and
    /// BuyMonthCardSuccess reads it after a purchase to choose which screen to refresh.
    /// </summary>
    public EMonthCardFrom eMonthCardFrom = EMonthCardFrom.None;


    //构造函数
    public MenuUIMgr()
    {
        // Registration happens at construction, before Init, so UISystem can look this manager up
        // by MenuUI.UIName.
        UISystem.Instance.RegisterUIMgr(MenuUI.UIName, this);
    }

    //初始化
    public override void Init()
    {
        // Creates the panel wrapper first, because every later line in Init reads button objects
        // from menuUI.
        this.menuUI = new MenuUI();

        // Each prefab loads by Resources path with an "as GameObject" cast, so an asset that is
        // missing or of another type leaves the field null until an instantiation uses it.
        this.rankItemPreb = Resources.Load("UI/Item/PartnerRankItem") as GameObject;
        this.rewardItemPreb = Resources.Load("UI/Item/RewardItem") as GameObject;
        this.activityItemPreb = Resources.Load("UI/Item/ActivityItem") as GameObject;

        this.achievementItemPreb = Resources.Load("UI/Item/AchievementItem") as GameObject;
        this.lotteryPrizeItemPreb = Resources.Load("UI/Item/LotteryPrizeItem") as GameObject;
        this.achievementRewardItemPreb = Resources.Load("UI/Item/ACHVRewardItem") as GameObject;
        this.monthCardPreb = Resources.Load("UI/Item/MonthCardReward") as GameObject;
        this.reviveTipPreb = Resources.Load("UI/Item/RewardValue") as GameObject;
        // Keeps a reference to the shop's month-card config; month-card changes made here are made
        // on that same object.
        monthCardConfig = ShopModule.Instance.monthCardConfig;
        // The help button starts fully transparent; the alpha tweens in OpenAnimMain and
        // OnClickStackOnButton fade it from there.
        this.menuUI.helpButton.GetComponent<UISprite>().alpha = 0;

        // All clicks come through NGUI's UIEventListener, and each handler gets the clicked
        // GameObject. Assigning onClick replaces any earlier handler, so running Init again does
        // not stack handlers.
        UIEventListener.Get(this.menuUI.playerInfoBtn).onClick = this.OnClickPlayerInfo;
        UIEventListener.Get(this.menuUI.actGiftBtn).onClick = this.OnClickActivityGift;
        UIEventListener.Get(this.menuUI.broadcastBtn).onClick = this.OnClickBroadcast;
        UIEventListener.Get(this.menuUI.achvBtn).onClick = this.OnClickAchievement;
        UIEventListener.Get(this.menuUI.vipBtn).onClick = this.OnClickVipInfo;
        UIEventListener.Get(this.menuUI.exchangeBtn).onClick = this.OnClickExchangeGift;
        UIEventListener.Get(this.menuUI.exchangeGiftBtn).onClick = this.OnClickGiftCenterBtn;
        UIEventListener.Get(this.menuUI.lotteryBtn).onClick = this.OnClickLottery;
        UIEventListener.Get(this.menuUI.moreGameBtn).onClick = this.OnClickMoreGameBtn;
        UIEventListener.Get(this.menuUI.everyDaySignBtn).onClick = this.OnClickEveryBtn;
        UIEventListener.Get(this.menuUI.rankingBtn).onClick = this.OnClickRanking;
        UIEventListener.Get(menuUI.endlessEnterGameBtn).onClick = OnClickEndlessEnterGame;
        UIEventListener.Get(menuUI.endlessNoEnterBtn).onClick = OnClickEndlessEnterGame; // the locked button gives the locked message
        UIEventListener.Get(menuUI.missionEnterGameBtn).onClick = OnClickMissionEnterGame;

        UIEventListener.Get(this.menuUI.rankCloseBtn).onClick = this.OnClickCloseRank;
        UIEventListener.Get(this.menuUI.achievementCloseBtn).onClick = this.OnClickCloseAchievement;
        UIEventListener.Get(this.menuUI.achievementSuccessBtn).onClick = OnClickAchievementSuccess;
        UIEventListener.Get(this.menuUI.stackOnButton).onClick = this.OnClickStackOnButton;
        UIEventListener.Get(this.menuUI.musicOffButton).onClick = this.OnClickMusicOffButton;
        UIEventListener.Get(this.menuUI.efxButton).onClick = this.OnClickEfxButton;
        UIEventListener.Get(this.menuUI.helpButton).onClick = this.OnClickHelpButton;
        UIEventListener.Get(this.menuUI.aboutButton).onClick = this.OnClickAboutButton;
        UIEventListener.Get(this.menuUI.exchangeConfirmBtn).onClick = this.OnClickExchangeConfirm;
        UIEventListener.Get(this.menuUI.exchangeSuccessBtn).onClick = OnClickExchangeSuccess;
        UIEventListener.Get(this.menuUI.exchangeFailureBtn).onClick = OnClickExchangeFailure;
        UIEventListener.Get(this.menuUI.exchangeGiftCloseBtn).onClick = this.OnClickExchangeClose;
        UIEventListener.Get(this.menuUI.monthCardCloseButton).onClick = OnClickMonthCardClose;
        UIEventListener.Get(this.menuUI.monthCardGetButton).onClick = OnClickMonthCardGet;
        UIEventListener.Get(this.menuUI.getSuccessConfirmButton).onClick = OnClickGetSuccessConfirm;
        UIEventListener.Get(this.menuUI.activityCloseBtn).onClick = this.OnClickCloseActivityPanel;
		UIEventListener.Get(this.menuUI.activityTipsCloseBtn).onClick = this.OnClickCloseActivityTipsPanel;
		UIEventListener.Get(this.menuUI.activityTipsReceiveBtn).onClick = this.OnClickReceiveActivityReward;
        UIEventListener.Get(this.menuUI.helpCloseBtn).onClick = OnClickCloseHelp;
        UIEventListener.Get(this.menuUI.aboutCloseBtn).onClick = OnClickCloseAbout;
        UIEventListener.Get(this.menuUI.exitGameSureButton).onClick = OnClickExitGameSureBtn;
        UIEventListener.Get(this.menuUI.exitGameCancelButton).onClick = OnClickExitGameCancelBtn;

        UIEventListener.Get(menuUI.monthcardBg).onClick = OnClickMonthCardBg;

        // Resets the tweens on the two star objects of the mission button so they start from their
        // initial state.
        UISystem.Instance.ResetUITween(menuUI.missionEnterGameXin_01);
        UISystem.Instance.ResetUITween(menuUI.missionEnterGameXin_02);

        // On the UC platform aboutQQGroup is hidden from the about panel.
        if (SDKManager.Instance.sdkPlatform == SDKPlatform.UC)
        {
            menuUI.aboutQQGroup.SetActive(false);
        }
    }

    /// <summary>
    /// Handler for the static MecanimControl end event, so it fires for any animated object; it
    /// filters on the clip name only. When "IdleDown" ends, the player character goes back to the
    /// "Idle_3" loop.
    /// </summary>
    void OnAnimationEnd(AnimationData animData)
    {
        if (animData.clipName.Equals("IdleDown"))
        {
            MecanimControl mecanim = TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl)) as MecanimControl;
            mecanim.Play("Idle_3");

        }
    }
    void OnAnimationBegin(AnimationData animData)
    {
    }

    /// <summary>
    /// Writes the best distance to the lobby high-score text: a newline, the number padded left to
    /// six characters, then a fixed unit suffix. Example: 1234 becomes "\n  1234" plus the suffix.
    /// </summary>
    void SetMaxSocreTextMesh()
    {
        int distance = PlayerModule.Instance.GetBestDistanceRecord();
        GameDataManager.Instance.HandleHighScoreView(true);
        GameDataManager.Instance.highscoreRecord1.text = '\n' + distance.ToString().PadLeft(6, ' ') + "米";
    }

    /// <summary>
    /// Shows the menu. It sets up the Android back key, activates the lobby scene, starts the intro
    /// animation and refreshes badges, config and the endless-mode lock. Each Open subscribes to
    /// the static animation events, so it must be paired with Close.
    /// </summary>
    public override void Open()
    {
        // SetAndroidBack routes the device back key to OnClickAndroidBackButton while the menu is
        // open.
        IOSSetting();
        SetAndroidBack();

        // The lobby scene object is shared through GameDataManager. Its child named "Camera" is
        // kept so the enter-game handlers can tween it to the character-select view.
        sceneZJM = GameDataManager.Instance.mainLobby;
        sceneZJM.SetActive(true);
        camera = sceneZJM.transform.FindChild("Camera").gameObject;

        // Clearing this flag locks most buttons until the mission-button tween in OpenAnimMain
        // calls its finish callback and sets it again.
        bAnimationFinish = false;
        SetMaxSocreTextMesh();

        // The menu is not a MonoBehaviour, so the intro coroutine runs on Boot's instance.
        Boot.Instance.StartCoroutine(MainAnim());

        // Static events: if Open runs twice without a Close between, the handlers are added twice.
        MecanimControl.OnAnimationEnd += OnAnimationEnd;
        MecanimControl.OnAnimationBegin += OnAnimationBegin;

        // The more-games button is shown only on the AiYouXi and Migu platforms; on every other
        // platform it is hidden.
        if ((SDKManager.Instance.sdkPlatform == SDKPlatform.AiYouXi) ||
            (SDKManager.Instance.sdkPlatform == SDKPlatform.Migu)
            )
        {
            menuUI.moreGameBtn.SetActive(true);
        }
        else
        {
            menuUI.moreGameBtn.SetActive(false);
        }

        // The pet is shown only when it is both owned and equipped. Its Animator integer
        // "pet_state" is set to 2 whether or not it is shown.
        if (TeamManager.Instance.Pet != null)
        {
            if (PetModule.Instance.HasPet(TeamManager.Instance.Pet.id) && PlayerModule.Instance.EquipPet(TeamManager.Instance.Pet.id))
            {
                TeamManager.Instance.Pet.character.gameObject.SetActive(true);
            }
            else
            {
                TeamManager.Instance.Pet.character.gameObject.SetActive(false);
            }

            TeamManager.Instance.Pet.character.GetComponent<Animator>().SetInteger("pet_state", 2);
        }

        // Starts the character in "Idle_3" directly; OnAnimationEnd also returns it to this loop
        // after "IdleDown".
        MecanimControl mecanim = TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl)) as MecanimControl;
        mecanim.Play("Idle_3");


        // InitConfig may open the attendance UI; SetMsgTip and SetVipTips refresh the badges on
        // the message and VIP buttons.
        InitConfig();
        SetMsgTip();
        SetVipTips();

        // Endless mode unlocks once mission preview (1, 3) has at least one star. When
        // Endless_Debug is set, this block is skipped and both buttons keep their current active
        // state, while the click handler lets play through anyway.
        if (!GlobalConst.Endless_Debug)
        {
            if (MissionModule.GetInstance().GetMissionPreview(1, 3).currentStar > 0)
            {
                menuUI.endlessEnterGameBtn.SetActive(true);
                menuUI.endlessNoEnterBtn.SetActive(false);
            }
            else
            {
                menuUI.endlessEnterGameBtn.SetActive(false);
                menuUI.endlessNoEnterBtn.SetActive(true);
            }
        }

        menuUI.menuPanel.SetActive(true);
    }

    //配置初始化
    private void InitConfig()
    {
        // Created once and reused on later Opens; CheckActivityStatus is handed to ActivityConfig
        // as its callback.
        if (activityConfig == null)
        {
            this.activityConfig = new ActivityConfig(CheckActivityStatus);
        }

        // Runs once per session. Without today's attendance the attendance UI opens and
        // isEnterGame stays false, so the check repeats on the next Open. With attendance done,
        // the flag is set and the ad box connects.
        if (!PlayerModule.Instance.isEnterGame)
        {
            if (!PlayerModule.Instance.GetAttendanceToday())
            {
                UISystem.Instance.ShowUI(AttendanceUI.UIName);
            }
            else
            {
                PlayerModule.Instance.isEnterGame = true;

                AdBoxModule.Instance.ConnectForAdBox();
            }
        }
    }

    //关闭菜单界面
    public override void Close()
    {
        // Unsubscribes after the base close so the static animation events stop calling into a
        // closed menu; this balances the += in Open.
        base.Close();
        MecanimControl.OnAnimationEnd -= OnAnimationEnd;
        MecanimControl.OnAnimationBegin -= OnAnimationBegin;
    }

    //点击玩家信息按钮响应
    private void OnClickPlayerInfo(GameObject go)
    {

        // This gate, also used by most other menu buttons, ignores clicks until the intro tween
        // has finished.
        if (!bAnimationFinish)
        {
            return;
        }
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        if (!menuUI.monthCardPanel.activeSelf)
        {
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
            // The month-card panel slides in from x -400 to 0 at y 50 over 0.4 s; initMonthCard
            // then fills it from monthCardConfig.
            PanelAnim(menuUI.monthCardAnim.gameObject, 0.4f, new Vector3(-400, 50, 0), new Vector3(0, 50, 0));

            this.menuUI.monthCardPanel.SetActive(true);

            this.initMonthCard();

            // Marks the menu as the source, so a later BuyMonthCardSuccess re-runs initMonthCard
            // on this panel.
            eMonthCardFrom = EMonthCardFrom.Menu;
        }
    }

    //点击活动礼包按钮响应
    private void OnClickActivityGift(GameObject go)
    {
        if (!bAnimationFinish)
        {
            return;
        }
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        if (!menuUI.activityPanel.activeSelf)
        {
            menuUI.activityPanel.SetActive(true);
        }
        // Activity items are rebuilt on every click, even when the panel is already open.
        this.SortActivity();
    }

    //点击信息公告按钮响应
    private void OnClickBroadcast(GameObject go)
    {
        if (!bAnimationFinish)
        {
            return;
        }
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        // Message data is re-initialised before MessageUI is shown; the panel is then placed at x
        // -400 and tweened to the origin over 0.4 s.
        MessageModule.GetInstance().Init();

        UISystem.Instance.ShowUI("MessageUI");

        PanelAnim(UISystem.Instance.messageUIMgr.messageUI.mesgAnim, 0.4f, new Vector3(-400, 0, 0), Vector3.zero);
    }

    //点击成就系统按钮响应
    public void OnClickAchievement(GameObject go)
    {
        if (!bAnimationFinish)
        {
            return;
        }

        // Only opens when closed. Titles are localised first, then the panel slides in from x -500
        // and its items are rebuilt by SortAchievement.
        if (!menuUI.achievementPanel.activeSelf)
        {

            SetConstLabelTextACHV();
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
            PanelAnim(menuUI.achievementAnim, 0.5f, new Vector3(-500, 0, 0), Vector3.zero);
            menuUI.achievementPanel.SetActive(true);
            this.SortAchievement();
        }
    }

    //点击会员系统按钮
    private void OnClickVipInfo(GameObject go)
    {
        if (!bAnimationFinish)
        {
            return;
        }
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        // Tells the VIP screen it was opened from the menu before showing it.
        UISystem.Instance.vipUIMgr.EnterVipType = EnterVip.Menu;
        UISystem.Instance.ShowUI(VipUI.UIName);
    }



    //点击兑换礼物按钮
    private void OnClickExchangeGift(GameObject go)
    {
        if (!bAnimationFinish)
        {
            return;
        }
        if (!menuUI.exchangeGiftPanel.activeSelf)
        {
            // Scales up from 0.1, and the code input is cleared each time the panel opens.
            PanelScale(menuUI.exchangeGiftPanel.gameObject);
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
            menuUI.exchangeGiftPanel.SetActive(true);
            menuUI.exchangeInput.value = string.Empty;
        }
    }

    private void OnClickMoreGameBtn(GameObject go)
    {
        SDKManager.Instance.MoreGame();
    }

    //每日签到按钮
    private void OnClickEveryBtn(GameObject go)
    {
        if (!bAnimationFinish)
        {
            return;
        }
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        UISystem.Instance.ShowUI(AttendanceUI.UIName);
    }

    //抽奖按钮
    void OnClickLottery(GameObject go)
    {
        if (!bAnimationFinish)
        {
            return;
        }
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        UISystem.Instance.lotteryUIMgr.EnterLotteryType = EnterLottery.Menu;
        UISystem.Instance.ShowUI(LotteryUI.UIName);
    }

    //帮助按钮
    private void OnClickHelpButton(GameObject go)
    {
        // Unlike most menu buttons, help and about have no bAnimationFinish gate; each opens only
        // when its panel is closed.
        if (!menuUI.helpPanel.activeSelf)
        {
            SetConstLabelTextHelp();
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
            PanelAnim(menuUI.helpAnim, 0.4f, new Vector3(-400, 0, 0), Vector3.zero);
            menuUI.helpPanel.SetActive(true);
        }
    }
    //点击礼物中心按钮
    private void OnClickGiftCenterBtn(GameObject go)
    {
        if (!bAnimationFinish)
        {
            return;
        }
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        UISystem.Instance.ShowUI("GiftCenterUI");
        PanelAnim(UISystem.Instance.giftCenterUIMgr.giftCenterUI.giftCenterAnim, 0.4f, new Vector3(-600, 50, 0), new Vector3(0, 50, 0));
	}
	
    //关于按钮
    private void OnClickAboutButton(GameObject go)
    {
        if (!menuUI.aboutPanel.activeSelf)
        {
            SetConstLabelTextAbout();
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
            PanelAnim(menuUI.aboutAnim, 0.4f, new Vector3(-400, 0, 0), Vector3.zero);
            menuUI.aboutPanel.SetActive(true);
            // The statement block shows only when the pay platform is Android_EGame.
            menuUI.aboutStatement.SetActive(SDKManager.Instance.payPlatform == PayPlatform.Android_EGame);
        }
    }

    //点击领取成就奖励
    private void OnClickAchievementGift(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
    }


    //点击排行榜按钮
    private void OnClickRanking(GameObject go)
    {
        if (!bAnimationFinish)
        {
            return;
        }
        if (!menuUI.rankPanel.activeSelf)
        {
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
            PanelAnim(menuUI.rankAnim, 0.4f, new Vector3(-400, 0, 0), new Vector3(0, 0, 0));
            menuUI.rankPanel.SetActive(true);
            SortRank();
           
        }
    }

    //无尽点击进入游戏
    public void OnClickEndlessEnterGame(GameObject go)
    {
        // Called by both the unlocked and the locked endless button. The condition is checked
        // again, so the locked button shows the message box instead of starting the game.
        if (!bAnimationFinish)
        {
            return;
        }
        // Same unlock rule as in Open: at least one star on mission preview (1, 3), or the
        // Endless_Debug override.
        if (MissionModule.GetInstance().GetMissionPreview(1, 3).currentStar > 0 || GlobalConst.Endless_Debug)
        {
            ModeSelector.GetInstance().Mode = ParkourMode.Endless;
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_start_game);
            UISystem.Instance.CloseUI(MenuUI.UIName);
            UISystem.Instance.ShowUI(CharacterSelectUI.UIName);

            MecanimControl mecanim = TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl)) as MecanimControl;
            mecanim.Play("IdleUp");
            // Both tweens take 2 s. The camera object comes from Open, so this needs Open to have
            // run first.
            iTween.MoveTo(camera, GameDataManager.Instance.CameraOptionPos, 2.0f);
            iTween.RotateTo(camera, GameDataManager.Instance.CameraOptionRot, 2.0f);
        }
        else
        {
            // The message box is shown first and its text set afterwards through msgBoxUIMgr.
            UISystem.Instance.ShowUI(MsgBoxUI.UIName);
            UISystem.Instance.msgBoxUIMgr.SetDialogInfo("需要完成关卡模式前三关才能进入");

        }
    }

    /// <summary>
    /// Mission mode needs no unlock check; otherwise it follows the endless path: set the mode,
    /// close the menu, open character select, play "IdleUp" and move the camera.
    /// </summary>
    public void OnClickMissionEnterGame(GameObject go)
    {
        if (!bAnimationFinish)
        {
            return;
        }
        ModeSelector.GetInstance().Mode = ParkourMode.Mission;
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_start_game);
        UISystem.Instance.CloseUI(MenuUI.UIName);
        UISystem.Instance.ShowUI(CharacterSelectUI.UIName);

        MecanimControl mecanim = TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl)) as MecanimControl;
        mecanim.Play("IdleUp");
        iTween.MoveTo(camera, GameDataManager.Instance.CameraOptionPos, 2.0f);
        iTween.RotateTo(camera, GameDataManager.Instance.CameraOptionRot, 2.0f);

    }

    //点击设置按钮
    public void OnClickStackOnButton(GameObject go)
    {
        if (!bAnimationFinish)
        {
            return;
        }
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        // Icons are synced with PlayerPrefs before the toggle, so they show the saved settings
        // when the tray opens.
        InitMusicSet();
        InitEfxSet();
        // isSetting false means the tray is collapsed. Opening moves help, music, effects and
        // exchange right by 100, 200, 300 and 400 local units over 0.4 s; closing moves them back
        // by the same amounts.
        if (!isSetting)
        {
            iTween.MoveTo(this.menuUI.helpButton.gameObject, iTween.Hash(
            "time", 0.4f, "position", new Vector3(this.menuUI.helpButton.transform.localPosition.x + 100,
            this.menuUI.helpButton.transform.localPosition.y, this.menuUI.helpButton.transform.localPosition.z), "islocal", true));
            iTween.MoveTo(this.menuUI.musicOffButtonTween.gameObject, iTween.Hash(
            "time", 0.4f, "position", new Vector3(this.menuUI.musicOffButton.transform.localPosition.x + 200,
            this.menuUI.musicOffButton.transform.localPosition.y, this.menuUI.musicOffButton.transform.localPosition.z), "islocal", true));
            iTween.MoveTo(this.menuUI.efxButtonTween.gameObject, iTween.Hash(
            "time", 0.4f, "position", new Vector3(this.menuUI.efxButton.transform.localPosition.x + 300,
            this.menuUI.efxButton.transform.localPosition.y, this.menuUI.efxButton.transform.localPosition.z), "islocal", true));
            iTween.MoveTo(this.menuUI.exchangeBtn.gameObject, iTween.Hash(
            "time", 0.4f, "position", new Vector3(this.menuUI.exchangeBtn.transform.localPosition.x + 400,
            this.menuUI.exchangeBtn.transform.localPosition.y, this.menuUI.exchangeBtn.transform.localPosition.z), "islocal", true));

            // Opening plays the alpha tweens in reverse and closing plays them forward, matching
            // OpenAnimMain, which plays them forward for the collapsed state.
            this.menuUI.helpButton.gameObject.GetComponent<TweenAlpha>().duration = 0.4f;
            this.menuUI.musicOffButtonTween.gameObject.GetComponent<TweenAlpha>().duration = 0.4f;
            this.menuUI.efxButtonTween.gameObject.GetComponent<TweenAlpha>().duration = 0.4f;
            this.menuUI.exchangeBtn.gameObject.GetComponent<TweenAlpha>().duration = 0.4f;
            this.menuUI.helpButton.gameObject.GetComponent<TweenAlpha>().PlayReverse();
            this.menuUI.musicOffButtonTween.gameObject.GetComponent<TweenAlpha>().PlayReverse();
            this.menuUI.efxButtonTween.gameObject.GetComponent<TweenAlpha>().PlayReverse();
            this.menuUI.exchangeBtn.gameObject.GetComponent<TweenAlpha>().PlayReverse();
            // StartCoroutine runs EnableStackOnCoilder up to its first yield at once, so colliders
            // are disabled before isSetting flips; the coroutine reads the new value after its
            // wait.
            Boot.Instance.StartCoroutine(this.EnableStackOnCoilder());
            this.isSetting = true;
        }
        else
        {

            iTween.MoveTo(this.menuUI.helpButton.gameObject, iTween.Hash(
            "time", 0.4f, "position", new Vector3(this.menuUI.helpButton.transform.localPosition.x - 100,
            this.menuUI.helpButton.transform.localPosition.y, this.menuUI.helpButton.transform.localPosition.z), "islocal", true));

            iTween.MoveTo(this.menuUI.musicOffButtonTween.gameObject, iTween.Hash(
            "time", 0.4f, "position", new Vector3(this.menuUI.musicOffButton.transform.localPosition.x - 200,
            this.menuUI.musicOffButton.transform.localPosition.y, this.menuUI.musicOffButton.transform.localPosition.z), "islocal", true));

            iTween.MoveTo(this.menuUI.efxButtonTween.gameObject, iTween.Hash(
            "time", 0.4f, "position", new Vector3(this.menuUI.efxButton.transform.localPosition.x - 300,
            this.menuUI.efxButton.transform.localPosition.y, this.menuUI.efxButton.transform.localPosition.z), "islocal", true));

            iTween.MoveTo(this.menuUI.exchangeBtn.gameObject, iTween.Hash(
            "time", 0.4f, "position", new Vector3(this.menuUI.exchangeBtn.transform.localPosition.x - 400,
            this.menuUI.exchangeBtn.transform.localPosition.y, this.menuUI.exchangeBtn.transform.localPosition.z), "islocal", true));

            this.menuUI.helpButton.gameObject.GetComponent<TweenAlpha>().duration = 0.4f;
            this.menuUI.musicOffButtonTween.gameObject.GetComponent<TweenAlpha>().duration = 0.4f;
            this.menuUI.efxButtonTween.gameObject.GetComponent<TweenAlpha>().duration = 0.4f;
            this.menuUI.exchangeBtn.gameObject.GetComponent<TweenAlpha>().duration = 0.4f;
            this.menuUI.helpButton.gameObject.GetComponent<TweenAlpha>().PlayForward();
            this.menuUI.musicOffButtonTween.gameObject.GetComponent<TweenAlpha>().PlayForward();
            this.menuUI.efxButtonTween.gameObject.GetComponent<TweenAlpha>().PlayForward();
            this.menuUI.exchangeBtn.gameObject.GetComponent<TweenAlpha>().PlayForward();
            Boot.Instance.StartCoroutine(this.EnableStackOnCoilder());
            this.isSetting = false;
        }
    }

    /// <summary>
    /// Blocks input while the tray animates. The setting button and all four tray buttons lose
    /// their colliders, and after 0.4 s plus one frame the setting button gets its collider back.
    /// </summary>
    private IEnumerator EnableStackOnCoilder()
    {
        this.menuUI.stackOnButton.collider.enabled = false;
        this.menuUI.helpButton.collider.enabled = false;
        this.menuUI.musicOffButtonTween.collider.enabled = false;
        this.menuUI.efxButtonTween.collider.enabled = false;
        this.menuUI.exchangeBtn.collider.enabled = false;
        yield return new WaitForSeconds(0.4f);
        yield return new WaitForEndOfFrame();
        this.menuUI.stackOnButton.collider.enabled = true;
        // The tray buttons are re-enabled only when the tray ended up open; after a close they
        // stay unclickable until the next open.
        if (this.isSetting)
        {
            this.menuUI.helpButton.collider.enabled = true;
            this.menuUI.musicOffButtonTween.collider.enabled = true;
            this.menuUI.efxButtonTween.collider.enabled = true;
            this.menuUI.exchangeBtn.collider.enabled = true;
        }
    }

    //点击开启背景音乐
    public void OnClickMusicOffButton(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        // One button controls both music and sound effects. Turning off stops the music and stores
        // 0 for both "Music" and "Audio"; turning on stores 1 for both and restarts the login BGM.
        if (!this.menuUI.musicOffIcon.activeSelf)
        {
            this.menuUI.musicOffIcon.SetActive(true);

            AudioManager.Instance.SetCloseMusic(true);
            AudioManager.Instance.StopMusic();
            PlayerPrefs.SetInt("Music", 0);


            AudioManager.Instance.SetCloseAudio(true);
            PlayerPrefs.SetInt("Audio", 0);
        }
        else
        {
            this.menuUI.musicOffIcon.SetActive(false);

            AudioManager.Instance.SetCloseMusic(false);
            PlayerPrefs.SetInt("Music", 1);

            AudioManager.Instance.SetCloseAudio(false);
            PlayerPrefs.SetInt("Audio", 1);
            AudioManager.Instance.PlayLoginBGM();
        }
    }

    //控制游戏效果
    public void OnClickEfxButton(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        // The icon's current state decides the direction. Off stores "Efx" 0 and sets
        // Shader.globalMaximumLOD to 201; on stores 1 and sets it to 211. Unity skips shader
        // subshaders whose LOD is above this limit.
        if (!this.menuUI.efxOffIcon.activeSelf)
        {
            PlayerPrefs.SetInt("Efx", 0);
            Shader.globalMaximumLOD = 201;
            this.menuUI.efxOffIcon.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("Efx", 1);
            Shader.globalMaximumLOD = 211;
            this.menuUI.efxOffIcon.SetActive(false);
        }
    }

    private void InitMusicSet()
    {
        // Leaves the icon alone when neither key was ever saved. Otherwise the icon is hidden if
        // either value is 1 and shown only when both are 0 or missing.
        if (PlayerPrefs.HasKey("Music") ||PlayerPrefs.HasKey("Audio") )
        {
            if (PlayerPrefs.GetInt("Music") == 1 || PlayerPrefs.GetInt("Audio") == 1)
            {
                this.menuUI.musicOffIcon.SetActive(false);
            }
            else
            {
                this.menuUI.musicOffIcon.SetActive(true);
            }
        }
    }

    private void InitEfxSet()
    {
        // A missing "Efx" key reads as 0, so the off icon shows by default. Only the icon is
        // updated; the shader LOD is not set here.
        if (PlayerPrefs.GetInt("Efx", 0) == 0)
        {
            this.menuUI.efxOffIcon.SetActive(true);
        }
        else
        {
            this.menuUI.efxOffIcon.SetActive(false);
        }
    }

    //退出游戏按钮
    private void OnClickCloseBtn(GameObject go)
    {
        if (!bAnimationFinish)
        {
            return;
        }
        if (!menuUI.exitPanel.activeSelf)
        {
            PanelScale(menuUI.exitPanel.gameObject);
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
            // The SDK gets first chance to handle exit; the menu's own exit panel is shown only
            // when ExitGame returns false. The scale tween runs before the panel is activated.
            bool exitState = SDKManager.Instance.ExitGame(false);
            if (!exitState)
            {
                this.menuUI.exitPanel.SetActive(true);
            }
        }
    }
    void OnClickExitGameSureBtn(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        Application.Quit();
    }
    void OnClickExitGameCancelBtn(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        this.menuUI.exitPanel.SetActive(false);
    }

    /// <summary>
    /// 设置排行榜
    /// </summary>
    private void SortRank()
    {
        // Old rows are destroyed from the last child back to the first, so the remaining indices
        // stay valid while children are removed.
        int i = menuUI.allRankParent.childCount;
        for (int n = i; n > 0; n--)
        {
            GameObject.DestroyImmediate(menuUI.allRankParent.GetChild(n - 1).gameObject);
        }

        i = 0;
        List<gClass.RankInfo> serverList = RankListManager.GetInstance().GetRankList();
        // Shows entries 1 to 9 of the server list, nine rows in total, skipping index 0, so the
        // list needs at least ten entries.
        for (int j = 1; j < 10; j++)
        {
            GameObject go = CommonFuns.InstantiateObject(rankItemPreb, menuUI.allRankParent);
            // Rows step 120 down from y 160: j = 1 to 7 gives 160 to -560. j = 8 and 9 skip a slot
            // and land at -800 and -920, leaving -680 free for the player's own row.
            if (j < 8)
            {
                go.transform.localPosition = new Vector3(0f, 160 - 120 * i, 0f);
            }
            else
            {
                go.transform.localPosition = new Vector3(0f, 160 - 120 * (i + 1), 0f);
            }
            // "(Clone)" in the instance name becomes a two-digit index, so rows are named 01 to
            // 09.
            go.name = go.name.Replace("(Clone)", (i + 1).ToString("D2"));
            PartnerRankItem item = go.GetComponent<PartnerRankItem>();
            item.SetIsSelf(false);
            item.SetName(serverList[j].sName);
            item.SetRank(serverList[j].iRank);
            item.SetScore(serverList[j].iScore);
            item.SetDistance(serverList[j].iDistance);
            i++;
        }

        // The player's own row takes the gap at y -680 and uses the self name, colour and icon
        // instead of server data.
        gClass.RankInfo selfInfo = RankListManager.GetInstance().GetPlayerInfo();
        GameObject goOne = CommonFuns.InstantiateObject(rankItemPreb, menuUI.allRankParent);
        goOne.transform.localPosition = new Vector3(0f, -680f, 0f);

        PartnerRankItem itemOne = goOne.GetComponent<PartnerRankItem>();
        itemOne.SetIsSelf(true);
        itemOne.SetSelfName();
        itemOne.SetSelfLabelColor();
        itemOne.SetRank(selfInfo.iRank);
        itemOne.SetScore(selfInfo.iScore);
        itemOne.SetDistance(selfInfo.iDistance);
        itemOne.SetIcon();
        // Scrolls the list content back to its top position after rebuilding.
        this.menuUI.allRankParent.localPosition = new Vector3(0, 435, 0);
    }

    //关闭排行榜面板
    private void OnClickCloseRank(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        if (menuUI.rankPanel.activeSelf)
        {
            this.menuUI.rankPanel.SetActive(false);
        }

        // The scroll view is reset even when the panel was already closed.
        this.menuUI.scrollView.ResetPosition();
    }

    //设置成就界面
    public void SortAchievement()
    {
        // Rebuild order: clear the list, destroy old items, fetch the list from AchievementModlue,
        // then create one item per achievement at y 190 - 160 * index (190, 30, -130, ...).
        userList.Clear();
        int i = menuUI.allAchievementParent.childCount;
        for (int n = i; n > 0; n--)
        {
            GameObject.DestroyImmediate(menuUI.allAchievementParent.GetChild(n - 1).gameObject);
        }

        int index = 0;
        int num = 0;
        userList = AchievementModlue.GetInstance().GetAchievementForUI();

        for (int j = 0; j < userList.Count; j++)
        {
            GameObject go = CommonFuns.InstantiateObject(achievementItemPreb, menuUI.allAchievementParent);
            go.transform.localPosition = new Vector3(0f, 190 - 160 * index, 0f);

            AchievementData achievementData = AchievementModlue.GetInstance().GetAchievementDataById(userList[j].id);
            AchievementItem item = go.GetComponent<AchievementItem>();
            
            // Progress is capped at the target: a count of 7 against a descCount of 5 shows 5 / 5.
            if (userList[j].count <= achievementData.descCount)
            {
                item.SetCurrentProgress(userList[j].count, achievementData.descCount);
            }
            else
            {
                item.SetCurrentProgress(achievementData.descCount, achievementData.descCount);
            }

            // Text is chosen by the language code. CHIJ, CHIF, ENG, JAP and KOR each use their own
            // fields; any other code leaves the item's name, content and reward unset.
            if (LanguageManager.Instance.GetLanguage().Equals("CHIJ"))
            {
                item.SetName(achievementData.name_chij);
                item.SetContent(achievementData.desc_chij);
                item.SetReward(achievementData, LanguageManager.LanguageType.CHIJ);
            }
            else if (LanguageManager.Instance.GetLanguage().Equals("CHIF"))
            {
                item.SetName(achievementData.name_chif);
                item.SetContent(achievementData.desc_chif);
                item.SetReward(achievementData, LanguageManager.LanguageType.CHIF);
            }
            else if (LanguageManager.Instance.GetLanguage().Equals("ENG"))
            {
                item.SetName(achievementData.name_eng);
                item.SetContent(achievementData.desc_eng);
                item.SetReward(achievementData, LanguageManager.LanguageType.ENG);
            }
            else if (LanguageManager.Instance.GetLanguage().Equals("JAP"))
            {
                item.SetName(achievementData.name_jap);
                item.SetContent(achievementData.desc_jap);
                item.SetReward(achievementData, LanguageManager.LanguageType.JAP);
            }
            else if (LanguageManager.Instance.GetLanguage().Equals("KOR"))
            {
                item.SetName(achievementData.name_kor);
                item.SetContent(achievementData.desc_kor);
                item.SetReward(achievementData, LanguageManager.LanguageType.KOR);
            }

            item.SetAchievementId(userList[j].id);
            item.SetCommonSignFg(achievementData);

            // AccessButNoGet gets a clickable claim button in white on green; NoAccess gets a
            // disabled button with a grey shadow; Get shows a different label at size 40 with no
            // button. num counts AccessButNoGet and Get entries.
            if (userList[j].state == AchievementState.AccessButNoGet)
            {
                Color colorShadow = new Color(0.30588236451148987f, 0.40784314274787903f, 0.08627451211214066f);
                Color colorFont = new Color(1f, 1f, 1f);
                item.SetGetBtnValue(LanguageManager.Instance.XMLGetText("chengjiu002"), colorShadow, colorFont, 32);
                item.SetGetBtn(true,true);
                num++;
            }
            else if (userList[j].state == AchievementState.NoAccess)
            {

                Color colorFont = new Color(1f, 1f, 1f);
                Color colorShadow = new Color(0.41568627953529358f, 0.41568627953529358f, 0.41568627953529358f);
                item.SetGetBtnValue(LanguageManager.Instance.XMLGetText("chengjiu002"), colorFont, colorShadow, 32);
                item.SetGetBtn(false,true);
            }
            else if (userList[j].state == AchievementState.Get)
            {
                Color colorShadow = new Color(0.0352941155433655f, 0.35686275362968445f, 0.0235294122248888f);
                Color colorFont = new Color(0.19607843458652496f, 0.9490196108818054f, 0.003921568859368563f);
                item.SetGetBtnValue(LanguageManager.Instance.XMLGetText("chengjiu003"), colorShadow, colorFont, 40);
                item.SetGetBtn(false,false);
                num++;
            }
            index++;
            // Called on every pass with the running count, so the label ends showing the final
            // count against the total number of achievement definitions.
            SetSchedule(num, AchievementModlue.GetInstance().GetAchievementDataCount());
        }
    }

    /// <summary>
    /// 设置进度显示
    /// </summary>
    public void SetSchedule(int current, int total)
    {
        // Produces "<localised prefix> current / total", for example "... 4 / 20".
        menuUI.scheduleLabel.text = LanguageManager.Instance.XMLGetText("guanka011") + " " + current + " / " + total;
    }
    
    /// <summary>
    /// 刷新成就奖励信息
    /// </summary>
    public void AchievementReward(int id)
    {
        int i = menuUI.allACHVSuccessParent.childCount;
        for (int n = i; n > 0; n--)
        {
            GameObject.DestroyImmediate(menuUI.allACHVSuccessParent.GetChild(n - 1).gameObject);
        }

        AchievementData achievementData = AchievementModlue.GetInstance().GetAchievementDataById(id);

        int tmp = 0;
        // Places one reward icon per itemDic key, 120 apart. The parent is shifted by -60 per
        // extra item, which centres the row: with three items at x 0, 120 and 240, the parent ends
        // at -120.
        foreach (int key in achievementData.itemDic.Keys)
        {
            GameObject go = CommonFuns.InstantiateObject(achievementRewardItemPreb, menuUI.allACHVSuccessParent);
            go.transform.localPosition = new Vector3(0f + tmp * 120, 30f, 0f);
            menuUI.allACHVSuccessParent.localPosition = new Vector3(-60 * tmp, 0, 0);
            
            AchievementSuccessItem item = go.GetComponent<AchievementSuccessItem>();
            item.SetRewardIcon(achievementData.itemDic[key]);
            tmp += 1;
        }
    }

    //展示成就获得面板
    public void AchievementSuccess()
    {       
        // Activated before PanelScale starts its 0.1-to-1 scale tween.
        menuUI.achievementSuccessPanel.SetActive(true);
        PanelScale(menuUI.achievementSuccessPanel.gameObject);
    }

    //获得成就面板-确认按钮
    private void OnClickAchievementSuccess(GameObject go)
    {        
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        menuUI.achievementSuccessPanel.SetActive(false);
    }

    //关闭成就面板
    private void OnClickCloseAchievement(GameObject go)
    {
        if (menuUI.achievementPanel.activeSelf)
        {
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
            // Closing re-reads messages and refreshes the message badge before hiding the panel,
            // then scrolls the list back.
            MessageModule.GetInstance().Init();
            UISystem.Instance.menuUIMgr.SetMsgTip();
            this.menuUI.achievementPanel.SetActive(false);
            this.menuUI.scrollView.ResetPosition();
        }
    }

    //确认兑换，发送请求
    private void OnClickExchangeConfirm(GameObject go)
    {        
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        // The loading UI is shown before the request; ExchangeSuccessPanel and
        // ExchangeFailurePanel both remove it with DelUI.
        UISystem.Instance.ShowUI(LoadingUI.UIName);       
        GetRewardFromWeb();
    }

    private void GetRewardFromWeb()
    {

        // 初始化网络连接
        string uID = PlayerPrefs.GetString("Uid");
        // The request carries the saved "Uid" from PlayerPrefs and the code exactly as typed.
        string Code = this.menuUI.exchangeInput.value;
        Dictionary<string, string> reqInfo = new Dictionary<string, string>();
        reqInfo.Add("Uid", uID);
        reqInfo.Add("Code", Code);


        // The server call takes a callback that runs with a success flag and a result object. On
        // success the result is parsed into rewards; otherwise it is turned into a localised
        // failure message.
        NetworkUtil.Instance.WebConnect("/logic/checkCode", reqInfo, new PelroLix.TWEventHandler<PelroLix.ResultEventArgs>((arg, obj) =>
        {
            if (arg.Result)
            {
                // The result is "type:num" pairs joined by commas, e.g. "gold:5,gem:10" gives two
                // RewardInfo entries. A repeated type makes Dictionary.Add throw, and a
                // non-integer count makes int.Parse throw.
                string[] Datas = obj.ToString().Split(',');
                Dictionary<string, RewardInfo> rewardList = new Dictionary<string, RewardInfo>();
                for (int i = 0; i < Datas.Length; i++)
                {
                    string[] rewardInfo = Datas[i].Split(new string[] { ":" }, StringSplitOptions.None);
                    RewardInfo reward = new RewardInfo();
                    reward.type = rewardInfo[0];
                    reward.num = int.Parse(rewardInfo[1]);
                    rewardList.Add(reward.type, reward);
                }
                SortExchangeReward(rewardList);
                
            }
            else
            {
                string tipInfo = string.Empty;
                LanguageManager language = LanguageManager.Instance;
                // A null result maps to the generic failure text; "error", "used" and "exchanged"
                // each map to their own text. Any other string leaves the label empty but still
                // shows the failure panel.
                if (obj == null)
                {
                    tipInfo = language.XMLGetText("Exchange_Code_Fail");
                }
                else if (obj.ToString().Equals("error"))
                {
                    tipInfo = language.XMLGetText("Exchange_Code_Error");
                }
                else if (obj.ToString().Equals("used"))
                {
                    tipInfo = language.XMLGetText("Exchange_Code_Used");
                }
                else if (obj.ToString().Equals("exchanged"))
                {
                    tipInfo = language.XMLGetText("Exchange_Code_Exchanged");
                }
                this.menuUI.exchangeFailureLabel.text = tipInfo;
                ExchangeFailurePanel();
                
            }
        }), true, null, null);
    }

    private void SortExchangeReward(Dictionary<string, RewardInfo> rewardList)
    {
        // Rewards are credited through RewardTools before any layout check, so they are granted
        // even when the display returns early.
        RewardTools.AddRewardInfo(rewardList);
        for (int n = menuUI.exchangeRewardParent.childCount; n > 0; n--)
        {
            GameObject.DestroyImmediate(menuUI.exchangeRewardParent.GetChild(n - 1).gameObject);
        }


        int i = 0;
        Vector3[] pos = null;
        // RewardTools.rewardPos holds one position set per count from 1 to 6, and three rewards
        // use rewardPos[2]. With more than six, an error is logged and the method returns before
        // the success panel is shown.
        if (rewardList.Count <= 6)
        {
            pos = RewardTools.rewardPos[rewardList.Count - 1];
        }
        else
        {
            pos = RewardTools.rewardPos[5];
            UnityEngine.Debug.LogError("Out of Position Range");
            return;
        }
        
        foreach (string key in rewardList.Keys)
        {
            GameObject go = CommonFuns.InstantiateObject(lotteryPrizeItemPreb, menuUI.exchangeRewardParent);
            // Each icon name is the reward type in lower case, and each item is named with a
            // two-digit index.
            go.transform.localPosition = pos[i];
            go.name = go.name.Replace("(Clone)", (i + 1).ToString("D2"));
            LotteryPrizeItem item = go.GetComponent<LotteryPrizeItem>();
            item.SetIcon(key.ToLower());
            item.SetNum(rewardList[key].num);

            i++;
        }

        ExchangeSuccessPanel();
    }

    private void ExchangeSuccessPanel()
    {       
        // Switches from the input view to the success view and clears the code input so the next
        // entry starts empty.
        UISystem.Instance.DelUI(LoadingUI.UIName);
        if (menuUI.exchangeInputPanel.activeSelf)
        {
            this.menuUI.exchangeInputPanel.SetActive(false);
        }
        if (!this.menuUI.exchangeSuccess.activeSelf)
        {
            this.menuUI.exchangeSuccess.SetActive(true);
            
        }
        this.menuUI.exchangeInput.value = string.Empty;
    }

    private void ExchangeFailurePanel()
    {
        UISystem.Instance.DelUI(LoadingUI.UIName);
        if (!this.menuUI.exchangeFailure.activeSelf)
        {
            this.menuUI.exchangeFailure.SetActive(true);
        }
    }

    private void OnClickExchangeSuccess(GameObject go)
    {
        if (this.menuUI.exchangeSuccess.activeSelf)
        {
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
            this.menuUI.exchangeSuccess.SetActive(false);
            // Dismissing success restores the input view and closes the whole gift panel, so the
            // next open starts on the input.
            if (!this.menuUI.exchangeInputPanel.activeSelf)
            {
                this.menuUI.exchangeInputPanel.SetActive(true);
            }
            if (this.menuUI.exchangeGiftPanel.activeSelf)
            {
                this.menuUI.exchangeGiftPanel.SetActive(false);
            }
        }
    }

    private void OnClickExchangeFailure(GameObject go)
    {
        if (this.menuUI.exchangeFailureBtn.activeSelf)
        {
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
            this.menuUI.exchangeFailure.SetActive(false);
        }
    }

    //关闭兑换面板
    private void OnClickExchangeClose(GameObject go)
    {
        if (this.menuUI.exchangeGiftPanel.activeSelf)
        {
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
            this.menuUI.exchangeGiftPanel.SetActive(false);
        }
    }


    /// <summary>
    /// 初始化月卡面板
    /// </summary>
    private void initMonthCard()
    {
        // With days left: shows the remaining-days label and a claim button. When FirstLanding is
        // 1 (OnClickMonthCardGet sets it after a claim) the button is disabled, greyed and its
        // scale tween stopped.
        if (monthCardConfig.MonthCardDays > 0)
        {
            this.menuUI.topSignValue.SetActive(false);
            this.menuUI.monthCardDay.SetActive(true);
            this.menuUI.monthCardGetButtonValue.text = "领取奖励";
            this.menuUI.monthCardDayLabel.text = "剩余天数:" + monthCardConfig.MonthCardDays;
            this.menuUI.monthCardDayValue.SetActive(false);
            if (monthCardConfig.FirstLanding == 1)
            {
                this.menuUI.monthCardGetUIButton.isEnabled = false;
                this.menuUI.monthCardGetButton.GetComponent<TweenScale>().enabled = false;
                this.menuUI.monthCardGetButtonValue.color = new Color(0.41568627953529358f, 0.41568627953529358f, 0.41568627953529358f);
                this.menuUI.monthCardGetButtonValue.effectColor = new Color(1, 1, 1);
                this.menuUI.monthCardGetButton.GetComponent<UISprite>().spriteName = "cm_btn_04";
            }
        }
        else
        {
            this.menuUI.monthCardDayValue.SetActive(true);
            // With no days: shows purchase text. With bDeclare_Key it uses the localised
            // "Buy_Declare" string with "@@" replaced by 15, otherwise a fixed label.
            if (GlobalConst.bDeclare_Key)
            {
                this.menuUI.monthCardGetButtonValue.text = LanguageManager.Instance.XMLGetText("Buy_Declare").Replace("@@", "15");
            }
            else
            {
                this.menuUI.monthCardGetButtonValue.text = "领取月卡";
            }

            this.menuUI.monthCardDayLabel.text = "限时购买";
            this.menuUI.monthCardDayValueLabel.text = "月卡";
            this.menuUI.topSignValue.SetActive(true);
        }

        // Shows the owned-pet marker when any entry in monthCardList is a character the player
        // already has. Nothing hides it here, so it stays visible once shown.
        foreach (MonthCardIdAndCount month in monthCardList)
        {
            if (CharacterModule.Instance.FindCharacter(month.monthCardRewardId))
            {
                this.menuUI.rewardPetHave.SetActive(true);
            }
        }
        // When the player owns character 10002, the buy-to-get sprite is swapped for the
        // already-have sprite.
        if (CharacterModule.Instance.FindCharacter(10002))
        {
            if (Application.isEditor)
            {
                Debug.Log("<color=green>CharacterRRRRRRRRRRRRRRRR</color>");
            }
            
            this.menuUI.buyGetCapSprite.gameObject.SetActive(false);
            this.menuUI.havaGetCapSprite.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 生成月卡礼物
    /// </summary>
    private void CreatMonthCardReward()
    {
        // Rebuilds the reward list. The first loop stops one short of Count, so the last entry
        // gets no item, while the ownership check below covers every entry.
        int i = this.menuUI.allMonthCardReward.childCount;
        for (int n = i; n > 0; n--)
        {
            UnityEngine.Object.DestroyImmediate (this.menuUI.allMonthCardReward.GetChild (n - 1).gameObject);
        }

        int j = 0;
        this.monthCardList = this.monthCardConfig.GetRewardIdAndCountList;
        for (int k = 0; k < this.monthCardList.Count-1; k++)
        {
            GameObject go = CommonFuns.InstantiateObject(monthCardPreb, this.menuUI.allMonthCardReward);
            // Two columns of three: y is -70 - (j % 3) * 100, x is -10 for the first three and 100
            // after. j = 0 sits at (-10, -70) and j = 3 at (100, -70).
            if (j < 3)
            {
                go.transform.localPosition = new Vector3(-10f, -70 - j % 3 * 100, 0f);
            }
            else
            {
                go.transform.localPosition = new Vector3(100f, -70 - j % 3 * 100, 0f);
            }
            MonthCardReward item = go.GetComponent<MonthCardReward>();
            item.SetMonthCard(this.monthCardList[k].monthCardRewardId);
            item.SetMonthCardNum(this.monthCardList[k].monthCardRewardCount);
            j++;
        }
        for (int k = 0; k < this.monthCardList.Count; k++)
        {
            if (CharacterModule.Instance.FindCharacter(this.monthCardList[k].monthCardRewardId))
            {
                this.menuUI.rewardPetHave.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 关闭月卡面板
    /// </summary>
    private void OnClickMonthCardClose(GameObject go)
    {
        if (menuUI.monthCardPanel.activeSelf)
        {
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
            this.menuUI.monthCardPanel.SetActive(false);
        }
    }
    private void OnClickMonthCardGet(GameObject go)
    {
        // Claiming needs days left and FirstLanding 0; with days left but FirstLanding 1 the click
        // does nothing. With no days the click starts a purchase instead.
        if (monthCardConfig.MonthCardDays > 0)
        {
            if (monthCardConfig.FirstLanding == 0)
            {
                AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);


                // One day is used per claim, and FirstLanding 1 blocks a second claim until
                // something resets it.
                monthCardConfig.MonthCardDays--;
                monthCardConfig.FirstLanding = 1;
                menuUI.monthCardDayLabel.text = "剩余天数:" + monthCardConfig.MonthCardDays;

                // Stores today at 23:59:59, as DateTime.ToString formats it, as the last claim
                // time.
                DateTime dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                monthCardConfig.LastLandingTime = dt.ToString();
                Dictionary<int, MonthCardData> dic = monthCardConfig.GetMonthCardDataDic;
                // For each MonthCardData entry the rewards are granted first, then the tip text is
                // built. Each GetSuccessRewardTips call replaces the label, so the text left
                // showing is from the last entry.
                foreach (int key in dic.Keys)
                {
                    this.MonthCardReward(dic[key]);
                    if (LanguageManager.Instance.GetLanguage().Equals("CHIJ"))
                    {
                        GetSuccessRewardTips(dic[key], LanguageManager.LanguageType.CHIJ);
                    }
                    else if (LanguageManager.Instance.GetLanguage().Equals("CHIF"))
                    {
                        GetSuccessRewardTips(dic[key], LanguageManager.LanguageType.CHIF);
                    }
                    else if (LanguageManager.Instance.GetLanguage().Equals("ENG"))
                    {
                        GetSuccessRewardTips(dic[key], LanguageManager.LanguageType.ENG);
                    }
                    else if (LanguageManager.Instance.GetLanguage().Equals("JAP"))
                    {
                        GetSuccessRewardTips(dic[key], LanguageManager.LanguageType.JAP);
                    }
                    else if (LanguageManager.Instance.GetLanguage().Equals("KOR"))
                    {
                        GetSuccessRewardTips(dic[key], LanguageManager.LanguageType.KOR);
                    }
                }
                // Shows the success popup and hides monthCardChar_002; OnClickGetSuccessConfirm
                // shows it again.
                menuUI.getSuccess.SetActive(true);

                menuUI.monthCardChar_002.SetActive(false);
                PanelScale(menuUI.getSuccess.gameObject);
            }
        }
        else
        {
            this.BuyMonthChard();
        }
    }
    public void BuyMonthChard()
    {
        Debug.Log("购买月卡！！！");
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        LanguageManager language = LanguageManager.Instance;
        // The price of 15 fills the "@@" slot of the confirm text, "XX" takes the month-card item
        // name, and both go to BuyItem with the BuyMonthCard call type.
        int price = 15;
        string name = language.XMLGetText("Recharge_Buy_Tip").Replace("XX", language.XMLGetText("Item_Month_Card"));
        name = name.Replace("@@", price.ToString());
        gFunction.BuyItem(name, MsgBoxUIMgr.CallType.BuyMonthCard, 15, price);
    }

    public void BuyMonthCardSuccess()
    {
        // A purchase sets 30 days and allows a claim right away by resetting FirstLanding to 0.
        monthCardConfig.MonthCardDays = 30;
        monthCardConfig.FirstLanding = 0;

        // Refreshes whichever screen started the purchase; for MonthCardItem or None nothing is
        // refreshed here.
        if (eMonthCardFrom == EMonthCardFrom.Menu)
        {
            initMonthCard();
        }
        else if(eMonthCardFrom == EMonthCardFrom.MonthCardTip)
        {
            UISystem.Instance.monthCardTipUIMgr.EnterGame();
        }
    }

    private void OnClickGetSuccessConfirm(GameObject go)
    {
        if (menuUI.getSuccess.activeSelf)
        {
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
            // The panel is refreshed before the popup closes, so the disabled claim button is in
            // place when it shows again.
            initMonthCard();
            menuUI.getSuccess.SetActive(false);
            menuUI.monthCardChar_002.SetActive(true);
        }
    }

    /// <summary>
    /// 月卡奖励给玩家
    /// </summary>
    /// <param name="data">MonthCard</param>
    public void MonthCardReward(MonthCardData data)
    {
        // Each reward id is tested against every category on its own, not as an else-if chain, so
        // an id matching more than one category is credited in each.
        foreach (int key in data.monthCardDic.Keys)
        {
            if (ActiveItemModule.Instance.IsActiveItem((ActiveItemType)data.monthCardDic[key].monthCardRewardId))
            {
                ActiveItemModule.Instance.AddActiveItem((ActiveItemType)data.monthCardDic[key].monthCardRewardId, data.monthCardDic[key].monthCardRewardCount);
            }
            if (PassiveItemModule.GetInstance().IsPassiveItem((PassiveItemType)data.monthCardDic[key].monthCardRewardId))
            {
                PassiveItemModule.GetInstance().AddPassiveItem((PassiveItemType)data.monthCardDic[key].monthCardRewardId, data.monthCardDic[key].monthCardRewardCount);
            }
            if (FragmentModule.GetInstance().IsFragment(data.monthCardDic[key].monthCardRewardId))
            {
                FragmentModule.GetInstance().AddFragment(data.monthCardDic[key].monthCardRewardId, data.monthCardDic[key].monthCardRewardCount);
            }
            // Id 0 is passed to HandleGold and id 1 to HandleDiamond, each with the reward count.
            if (data.monthCardDic[key].monthCardRewardId == 0)
            {
                PlayerModule.Instance.HandleGold(data.monthCardDic[key].monthCardRewardCount, true);
            }
            if (data.monthCardDic[key].monthCardRewardId == 1)
            {
                PlayerModule.Instance.HandleDiamond(data.monthCardDic[key].monthCardRewardCount, true);
            }
            // A character is added only when it exists in config and is not owned yet, always with
            // count 1 whatever the reward count. Two achievement counters go up by 1, and the
            // all-characters reward runs if HaveAllChar reports true.
            if ((CharacterModule.Instance.FindCharacterFromConfig(data.monthCardDic[key].monthCardRewardId)))
            {
                if (!CharacterModule.Instance.FindCharacter(data.monthCardDic[key].monthCardRewardId))
                {
                    CharacterModule.Instance.AddItem(data.monthCardDic[key].monthCardRewardId, false, 1);
                    if (UISystem.Instance.characterSelectUIMgr.HaveAllChar())
                    {
                        UISystem.Instance.characterSelectUIMgr.GetCharGiftSuccess();
                    }
                    AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.player_sunxiaohou, 1);
                    AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.player_characters, 1);
                }
            }

        }
    }

    public void GetSuccessRewardTips(MonthCardData data, LanguageManager.LanguageType type)
    {
        // Builds "namexcount" segments, each followed by two spaces, one per matching category.
        // The same id can add several segments, just as MonthCardReward can credit it more than
        // once.
        string tmpList = string.Empty;
        foreach (int key in data.monthCardDic.Keys)
        {
            if (ActiveItemModule.Instance.IsActiveItem((ActiveItemType)data.monthCardDic[key].monthCardRewardId))
            {
                if (type == LanguageManager.LanguageType.CHIJ)
                {
                    tmpList += ActiveItemModule.Instance.GetActiveItem((ActiveItemType)data.monthCardDic[key].monthCardRewardId).name_chij + "x" +
                            data.monthCardDic[key].monthCardRewardCount + "  ";
                }
                else if (type == LanguageManager.LanguageType.CHIF)
                {
                    tmpList += ActiveItemModule.Instance.GetActiveItem((ActiveItemType)data.monthCardDic[key].monthCardRewardId).name_chif + "x" +
                            data.monthCardDic[key].monthCardRewardCount + "  ";
                }
                else if (type == LanguageManager.LanguageType.ENG)
                {
                    tmpList += ActiveItemModule.Instance.GetActiveItem((ActiveItemType)data.monthCardDic[key].monthCardRewardId).name_eng + "x" +
                           data.monthCardDic[key].monthCardRewardCount + "  ";
                }
                else if (type == LanguageManager.LanguageType.JAP)
                {
                    tmpList += ActiveItemModule.Instance.GetActiveItem((ActiveItemType)data.monthCardDic[key].monthCardRewardId).name_jap + "x" +
                           data.monthCardDic[key].monthCardRewardCount + "  ";
                }
                else if (type == LanguageManager.LanguageType.KOR)
                {
                    tmpList += ActiveItemModule.Instance.GetActiveItem((ActiveItemType)data.monthCardDic[key].monthCardRewardId).name_kor + "x" +
                           data.monthCardDic[key].monthCardRewardCount + "  ";
                }
            }
            if (PassiveItemModule.GetInstance().IsPassiveItem((PassiveItemType)data.monthCardDic[key].monthCardRewardId))
            {
                if (type == LanguageManager.LanguageType.CHIJ)
                {
                    tmpList += PassiveItemModule.GetInstance().GetPassiveItem((PassiveItemType)data.monthCardDic[key].monthCardRewardId).name_chij + "x" +
                            data.monthCardDic[key].monthCardRewardCount + "  ";
                }
                else if (type == LanguageManager.LanguageType.CHIF)
                {
                    tmpList += PassiveItemModule.GetInstance().GetPassiveItem((PassiveItemType)data.monthCardDic[key].monthCardRewardId).name_chif + "x" +
                           data.monthCardDic[key].monthCardRewardCount + "  ";
                }
                else if (type == LanguageManager.LanguageType.ENG)
                {
                    tmpList += PassiveItemModule.GetInstance().GetPassiveItem((PassiveItemType)data.monthCardDic[key].monthCardRewardId).name_eng + "x" +
                           data.monthCardDic[key].monthCardRewardCount + "  ";
                }
                else if (type == LanguageManager.LanguageType.JAP)
                {
                    tmpList += PassiveItemModule.GetInstance().GetPassiveItem((PassiveItemType)data.monthCardDic[key].monthCardRewardId).name_jap + "x" +
                           data.monthCardDic[key].monthCardRewardCount + "  ";
                }
                else if (type == LanguageManager.LanguageType.KOR)
                {
                    tmpList += PassiveItemModule.GetInstance().GetPassiveItem((PassiveItemType)data.monthCardDic[key].monthCardRewardId).name_kor + "x" +
                           data.monthCardDic[key].monthCardRewardCount + "  ";
                }
            }
            if (FragmentModule.GetInstance().IsFragment(data.monthCardDic[key].monthCardRewardId))
            {
                if (type == LanguageManager.LanguageType.CHIJ)
                {
                    tmpList += FragmentModule.GetInstance().GetFragmentData(data.monthCardDic[key].monthCardRewardId).fragment.name_chij + "x" +
                            data.monthCardDic[key].monthCardRewardCount + "  ";
                }
                else if (type == LanguageManager.LanguageType.CHIF)
                {
                    tmpList += FragmentModule.GetInstance().GetFragmentData(data.monthCardDic[key].monthCardRewardId).fragment.name_chif + "x" +
                            data.monthCardDic[key].monthCardRewardCount + "  ";
                }
                else if (type == LanguageManager.LanguageType.ENG)
                {
                    tmpList += FragmentModule.GetInstance().GetFragmentData(data.monthCardDic[key].monthCardRewardId).fragment.name_eng + "x" +
                           data.monthCardDic[key].monthCardRewardCount + "  ";
                }
                else if (type == LanguageManager.LanguageType.JAP)
                {
                    tmpList += FragmentModule.GetInstance().GetFragmentData(data.monthCardDic[key].monthCardRewardId).fragment.name_jap + "x" +
                           data.monthCardDic[key].monthCardRewardCount + "  ";
                }
                else if (type == LanguageManager.LanguageType.KOR)
                {
                    tmpList += FragmentModule.GetInstance().GetFragmentData(data.monthCardDic[key].monthCardRewardId).fragment.name_kor + "x" +
                           data.monthCardDic[key].monthCardRewardCount + "  ";
                }
            }
            // Id 0 uses the localised "youxizhong004" text in the requested language.
            if (data.monthCardDic[key].monthCardRewardId == 0)
            {
                if (type == LanguageManager.LanguageType.CHIJ)
                {
                    tmpList += LanguageManager.Instance.XMLGetText("youxizhong004", LanguageManager.LanguageType.CHIJ) + "x" +
                                data.monthCardDic[key].monthCardRewardCount + "  ";
                }
                else if (type == LanguageManager.LanguageType.CHIF)
                {
                    tmpList += LanguageManager.Instance.XMLGetText("youxizhong004", LanguageManager.LanguageType.CHIF) + "x" +
                                data.monthCardDic[key].monthCardRewardCount + "  ";
                }
                else if (type == LanguageManager.LanguageType.ENG)
                {
                    tmpList += LanguageManager.Instance.XMLGetText("youxizhong004", LanguageManager.LanguageType.ENG) + "x" +
                                data.monthCardDic[key].monthCardRewardCount + "  ";
                }
                else if (type == LanguageManager.LanguageType.JAP)
                {
                    tmpList += LanguageManager.Instance.XMLGetText("youxizhong004", LanguageManager.LanguageType.JAP) + "x" +
                                data.monthCardDic[key].monthCardRewardCount + "  ";
                }
                else if (type == LanguageManager.LanguageType.KOR)
                {
                    tmpList += LanguageManager.Instance.XMLGetText("youxizhong004", LanguageManager.LanguageType.KOR) + "x" +
                                data.monthCardDic[key].monthCardRewardCount + "  ";
                }
            }

            // Id 1 appends the same fixed text for every language type.
            if (data.monthCardDic[key].monthCardRewardId == 1)
            {
                if (type == LanguageManager.LanguageType.CHIJ)
                {
                    tmpList += "钻石x" + data.monthCardDic[key].monthCardRewardCount + "  ";
                }
                else if (type == LanguageManager.LanguageType.CHIF)
                {
                    tmpList += "钻石x" + data.monthCardDic[key].monthCardRewardCount + "  ";
                }
                else if (type == LanguageManager.LanguageType.ENG)
                {
                    tmpList += "钻石x" + data.monthCardDic[key].monthCardRewardCount + "  ";
                }
                else if (type == LanguageManager.LanguageType.JAP)
                {
                    tmpList += "钻石x" + data.monthCardDic[key].monthCardRewardCount + "  ";
                }
                else if (type == LanguageManager.LanguageType.KOR)
                {
                    tmpList += "钻石x" + data.monthCardDic[key].monthCardRewardCount + "  ";
                }
            }

            if (CharacterModule.Instance.FindCharacterFromConfig(data.monthCardDic[key].monthCardRewardId))
            {
                if (!CharacterModule.Instance.FindCharacter(data.monthCardDic[key].monthCardRewardId))
                {
                    // The character branch picks its name field by the current language from
                    // LanguageManager, not by the type argument, using the level-1 character data.
                    if (LanguageManager.Instance.GetLanguage().Equals("CHIJ"))
                    {
                        tmpList += CharacterModule.Instance.GetCharacterDataByLevel(data.monthCardDic[key].monthCardRewardId, 1).physicalName_chij + "x" +
                                    data.monthCardDic[key].monthCardRewardCount + "  ";
                    }
                    else if (LanguageManager.Instance.GetLanguage().Equals("CHIF"))
                    {
                        tmpList += CharacterModule.Instance.GetCharacterDataByLevel(data.monthCardDic[key].monthCardRewardId, 1).physicalName_chif + "x" +
                                    data.monthCardDic[key].monthCardRewardCount + "  ";
                    }
                    else if (LanguageManager.Instance.GetLanguage().Equals("ENG"))
                    {
                        tmpList += CharacterModule.Instance.GetCharacterDataByLevel(data.monthCardDic[key].monthCardRewardId, 1).physicalName_eng + "x" +
                                    data.monthCardDic[key].monthCardRewardCount + "  ";
                    }
                    else if (LanguageManager.Instance.GetLanguage().Equals("JAP"))
                    {
                        tmpList += CharacterModule.Instance.GetCharacterDataByLevel(data.monthCardDic[key].monthCardRewardId, 1).physicalName_jap + "x" +
                                    data.monthCardDic[key].monthCardRewardCount + "  ";
                    }
                    else if (LanguageManager.Instance.GetLanguage().Equals("KOR"))
                    {
                        tmpList += CharacterModule.Instance.GetCharacterDataByLevel(data.monthCardDic[key].monthCardRewardId, 1).physicalName_kor + "x" +
                                    data.monthCardDic[key].monthCardRewardCount + "  ";
                    }

                }
            }
        }
        // Replaces the label text; an empty string results when no entry matched any category.
        menuUI.getSuccessReward.text = tmpList;
    }

    public void OnClickMonthCardBg(GameObject go)
    {
        // Background clicks go to the claim/buy handler only when PayKeyFlag is set, FirstLanding
        // is 0 and the shop reports no month-card days.
        if (GlobalConst.PayKeyFlag &&
            monthCardConfig.FirstLanding == 0 &&
            ShopModule.Instance.GetMonthCardDays() <= 0
            )
        {
            Debug.Log("Get MonthCard!!!");
            OnClickMonthCardGet(menuUI.monthCardGetButton);
        }
    }

    #region "Activity"
    //核查活动状态
    private void CheckActivityStatus()
    {
        // Callback handed to ActivityConfig in InitConfig; it returns in both branches.
        if (activityConfig.GetActivityStatus)
        {
            return;
        }
    }
    //排序活动预制件
    private void SortActivity()
    {
        // Rebuilds one item per activity entry at y 130 - 270 * index (130, -140, -410, ...). Each
        // item calls ShowActivityInfo with its name when its info is requested.
        int i = this.menuUI.activityItemParent.childCount;
        for (int n = i; n > 0; n--)
        {
            UnityEngine.Object.DestroyImmediate(menuUI.activityItemParent.GetChild(n - 1).gameObject);
        }

        int index = 0;
        Dictionary<string, ActivityConfig.ActivtiyInfo> activityDic = activityConfig.GetActivityDic;
        foreach (string key in activityDic.Keys)
        {
            GameObject go = CommonFuns.InstantiateObject(activityItemPreb, menuUI.activityItemParent); ;
            go.transform.localPosition = new Vector3(0f, 130 - 270 * index, 0f);
            go.name = go.name.Replace("(Clone)", (index + 1).ToString("D2"));
            ActivityConfig.ActivtiyInfo info = activityDic[key];
            ActivityItem item = go.GetComponent<ActivityItem>();
            item.ActivityName = info.name;
            item.SetTitle(info.name);
            item.SetDesc(info.desc);
            item.InfoBack = ShowActivityInfo;
            index++;
        }
    }

    //设置礼包Id
    private void ShowActivityInfo(string activityName)
    {
        // Remembers the selection so OnClickReceiveActivityReward knows which activity to claim.
        selectActivityName = activityName;
        // A null reward list is only logged; the method goes on and reads rewardItem.Count below.
        if (activityConfig.GetActivityDic[activityName].rewardItem == null)
        {
            Debug.Log("Activity Reward List is null!");
        }
        if (!menuUI.activityTipsPanel.activeSelf)
        {
            menuUI.activityTipsPanel.SetActive(true);
        }
        ShowReceivedButton(activityName);

        int i = this.menuUI.activityTipsRewardsParent.childCount;
        for (int n = i; n > 0; n--)
        {
            UnityEngine.Object.DestroyImmediate(menuUI.activityTipsRewardsParent.GetChild(n - 1).gameObject);
        }

        int j = 0;
        // Positions come from GetRewardPosList for this reward count; each icon is raised by 164
        // and named with a two-digit index.
        List<Vector2> posList = GetRewardPosList(activityConfig.GetActivityDic[activityName].rewardItem.Count);
        foreach (string key in activityConfig.GetActivityDic[activityName].rewardItem.Keys)
        {
            GameObject item = CommonFuns.InstantiateObject(rewardItemPreb, menuUI.activityTipsRewardsParent);
            item.transform.localPosition = new Vector3(posList[j].x, posList[j].y + 164, 0);
            item.name = item.name.Replace("(Clone)", (j + 1).ToString("D2"));
            RewardItem itemScript = item.GetComponent<RewardItem>();
            string icon = "icon_" + activityConfig.GetActivityDic[activityName].rewardItem[key].type.ToLower();
            itemScript.SetIcon(icon);
            itemScript.SetItemNum(activityConfig.GetActivityDic[activityName].rewardItem[key].num);
            j++;
        }
    }

    private void ShowReceivedButton(string activityName)
    {
        ActivityConfig.ReceiveRecord info = activityConfig.GetReceiveRecord(activityName);
        bool isReceived = info.isReceived;
        bool isStarTime = info.isStartTime;
        bool isDeadline = info.isDeadline;
        // Claiming is allowed only when the activity has started, is not past its deadline and has
        // not been received; otherwise the inactive button is shown instead.
        if (isReceived || isDeadline || !isStarTime)
        {
            if (menuUI.activityTipsReceiveBtn.activeSelf)
            {
                menuUI.activityTipsReceiveBtn.SetActive(false);
            }
            if (!menuUI.activityTipsUnReceiveBtn.activeSelf)
            {
                menuUI.activityTipsUnReceiveBtn.SetActive(true);
            }
        }
        else
        {
            if (menuUI.activityTipsUnReceiveBtn.activeSelf)
            {
                menuUI.activityTipsUnReceiveBtn.SetActive(false);
            }
            if (!menuUI.activityTipsReceiveBtn.activeSelf)
            {
                menuUI.activityTipsReceiveBtn.SetActive(true);
            }
        }
    }
    //根据数量得到位置列表
    private List<Vector2> GetRewardPosList(int rewardCount)
    {
        // Returns null for zero rewards. Otherwise takes rewardCount consecutive entries from
        // sActivityRewardPos, starting at the index given by GetListFirstID.
        if (rewardCount == 0)
        {
            return null;
        }
        List<Vector2> rewardPosList_return = new List<Vector2>();
        
        // sActivityRewardPos is read as groups of 1, 2, 3, ... positions back to back. For 3
        // rewards the start is 0 + 1 + 2 = 3, so indices 3, 4 and 5 are used.
        int firstID = GetListFirstID(rewardCount);
        for (int i = firstID; i < firstID + rewardCount; i++)
        {
            rewardPosList_return.Add(ActivityItem.sActivityRewardPos[i]);
        }
        return rewardPosList_return;
        
    }
    /// <summary>
    /// Returns 0 + 1 + ... + (count - 1), which is count * (count - 1) / 2: 1 gives 0, 2 gives 1, 4
    /// gives 6.
    /// </summary>
    private int GetListFirstID(int count)
    {
        int returnFirst = 0;
        for (int i = 0; i < count; i++)
        {
            returnFirst += i;
        }
        return returnFirst;
    }
    //领取活动赠送
    private void OnClickReceiveActivityReward(GameObject go)
    {
        // Relies on ShowActivityInfo having set selectActivityName. A record already marked
        // received returns at once, so repeated clicks grant nothing more.
        ActivityConfig.ReceiveRecord info = activityConfig.GetReceiveRecord(selectActivityName);
        if (info.isReceived)
        {
            return;
        }
        //标记已经领取
        info.isReceived = true;
        // The record is marked and saved before the reward is added, then the buttons are
        // refreshed to the inactive state.
        activityConfig.UpdateReceiveRecord(selectActivityName, info);
        //增加活动赠送
        activityConfig.AddActivityInfo(selectActivityName);

        ShowReceivedButton(selectActivityName);
    }

    //关闭活动缩略界面
    private void OnClickCloseActivityTipsPanel(GameObject go)
    {
        if (menuUI.activityTipsPanel.activeSelf)
        {
            menuUI.activityTipsPanel.SetActive(false);
        }
    }

    //关闭大面板
    private void OnClickCloseActivityPanel(GameObject go)
    {
         if (menuUI.activityPanel.activeSelf)
        {
            menuUI.activityPanel.SetActive(false);
        }
    }
    #endregion

    //关闭帮助界面
    private void OnClickCloseHelp(GameObject go)
    {
        if (menuUI.helpPanel.activeSelf)
        {
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
            this.menuUI.helpPanel.SetActive(false);
        }
    }
    //关闭关于界面
    private void OnClickCloseAbout(GameObject go)
    {
        if (menuUI.aboutPanel.activeSelf)
        {
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
            this.menuUI.aboutPanel.SetActive(false);
        }
    }

    /// <summary>
    /// 设置消息提示
    /// </summary>
    public void SetMsgTip()
    {
        // The badge shows whenever at least one message is in MessageModule's box list.
        if (MessageModule.GetInstance().GetMessageBoxList().Count != 0)
        {
            menuUI.messageTip.SetActive(true);
        }
        else
        {
            menuUI.messageTip.SetActive(false);
        }
    }

    public void SetVipTips()
    {        
        // The VIP badge shows while the VIP level is above the number of rewards received, e.g.
        // level 3 with 2 received.
        if (ShopModule.Instance.vipConfig.GetVipLevel() > PlayerModule.Instance.iVipReceiveTimes)
        {
            menuUI.vipIcon.SetActive(true);
        }
        else
        {
            menuUI.vipIcon.SetActive(false);
        }
    }

    //安卓设置BACK按钮
    private void OnClickAndroidBackButton()
    {
        // Back presses are ignored during a tutorial. Otherwise one press closes the first open
        // panel in this order: rank, achievement, exchange, month card, help, about, exit; with
        // none open it starts the exit flow.
        if (TutorialManager.Instance.CurrentTutorialState)
        {
            return;
        }
        if (menuUI.rankPanel.activeSelf)
        {
            OnClickCloseRank(menuUI.rankCloseBtn);
        }
        else if (menuUI.achievementPanel.activeSelf)
        {
            OnClickCloseAchievement(menuUI.achievementCloseBtn);
        }
        else if(this.menuUI.exchangeGiftPanel.activeSelf)
        {
            this.OnClickExchangeClose(menuUI.exchangeGiftCloseBtn);
        }
        else if(this.menuUI.monthCardPanel.activeSelf)
        {
            this.OnClickMonthCardClose(menuUI.monthCardCloseButton);
        }
        else if (menuUI.helpPanel.activeSelf)
        {
            OnClickCloseHelp(menuUI.helpCloseBtn);
        }
        else if (menuUI.aboutPanel.activeSelf)
        {
            OnClickCloseAbout(menuUI.aboutCloseBtn);
        }
        else if(menuUI.exitPanel.activeSelf)
        {
            this.OnClickExitGameCancelBtn(null);
        }
        else
        {
            // Goes through OnClickCloseBtn, which still needs the intro tween to be finished and
            // lets the SDK handle exit first.
            OnClickCloseBtn(null);
        }
    }



    private void SetConstLabelTextHelp()
    {
        this.menuUI.helpPanelTitleLabel.text = LanguageManager.Instance.XMLGetText("zhujiemian009");
        // Four localised help paragraphs, each separated by a blank line.
        this.menuUI.helpPanelDescLabel.text = LanguageManager.Instance.XMLGetText("bangzhu001") + '\n' + '\n'
                                            + LanguageManager.Instance.XMLGetText("bangzhu002") + '\n' + '\n'
                                            + LanguageManager.Instance.XMLGetText("bangzhu003") + '\n' + '\n'
                                            + LanguageManager.Instance.XMLGetText("bangzhu004");
    }

    private void SetConstLabelTextAbout()
    {
        this.menuUI.aboutPanelTitleLabel.text = LanguageManager.Instance.XMLGetText("Service");
        this.menuUI.aboutPanelGameNameLabel.text = "游戏名称：尸兄跑酷";
    }

    private void SetConstLabelTextACHV()
    {
        this.menuUI.achvTitleLabel.text = LanguageManager.Instance.XMLGetText("chengjiu001");
        this.menuUI.achvSuccessPanelTitleLabel.text = LanguageManager.Instance.XMLGetText("chengjiu004");
        this.menuUI.achvSuccessPanelConfirmBtnLabel.text = LanguageManager.Instance.XMLGetText("chengjiu005");
    }

    //动画
    IEnumerator MainAnim()
    {
        // Waits a frame before and after moving sprites to their start positions, so the tweens in
        // OpenAnimMain begin from the reset spots.
        yield return new WaitForEndOfFrame();
        ResetSpritesPos();
        yield return new WaitForEndOfFrame();
        OpenAnimMain(0.6f);
    }

    void ResetSpritesPos()
    {
        // Start positions for the intro: side buttons sit at x ±400 and the enter buttons at y
        // -160; OpenAnimMain tweens them to ±240 and -31.
        menuUI.title.transform.localPosition = new Vector3(0f, 150f, 0f);
        menuUI.broadcastBtn.transform.localPosition = new Vector3(-400, 145, 0);
        menuUI.vipBtn.transform.localPosition = new Vector3(-400, 0, 0);
        menuUI.playerInfoBtn.transform.localPosition = new Vector3(-400, -140, 0);
        menuUI.exchangeGiftBtn.transform.localPosition = new Vector3(-400, -280, 0);
        menuUI.lotteryBtn.transform.localPosition = new Vector3(400, 0, 0);
        menuUI.achvBtn.transform.localPosition = new Vector3(400, -140, 0);
        menuUI.rankingBtn.transform.localPosition = new Vector3(400, -280, 0);
        menuUI.everyDaySignBtn.transform.localPosition = new Vector3(400, 145, 0);
        menuUI.endlessEnterGameBtn.transform.localPosition = new Vector3(-140, -160, 0);
        menuUI.endlessNoEnterBtn.transform.localPosition = new Vector3(-140, -160, 0);
        menuUI.missionEnterGameBtn.transform.localPosition = new Vector3(140, -160, 0);
    }

    void OpenAnimMain(float time)
    {
        // Resets the tray to closed, since every tray button is tweened to its stacked spot at
        // (-270, 90) and faded forward.
        isSetting = false;
        menuUI.helpButton.gameObject.GetComponent<TweenAlpha>().duration = time;
        menuUI.musicOffButtonTween.gameObject.GetComponent<TweenAlpha>().duration = time;
        menuUI.efxButtonTween.gameObject.GetComponent<TweenAlpha>().duration = time;
        menuUI.exchangeButtonTween.gameObject.GetComponent<TweenAlpha>().duration = time;
        menuUI.helpButton.gameObject.GetComponent<TweenAlpha>().PlayForward();
        menuUI.musicOffButtonTween.gameObject.GetComponent<TweenAlpha>().PlayForward();
        menuUI.efxButtonTween.gameObject.GetComponent<TweenAlpha>().PlayForward();
        menuUI.exchangeButtonTween.gameObject.GetComponent<TweenAlpha>().PlayForward();

        // Every tween uses BounceIn over the given time; Open passes 0.6 s.
        TweenPosition help = TweenPosition.Begin(menuUI.helpButton, time, new Vector3(-270, 90, 0));
        help.method = UITweener.Method.BounceIn;
        TweenPosition exchange = TweenPosition.Begin(menuUI.exchangeBtn, time, new Vector3(-270, 90, 0));
        exchange.method = UITweener.Method.BounceIn;
        TweenPosition about = TweenPosition.Begin(menuUI.aboutButton, time, new Vector3(275, 90, 0));
        about.method = UITweener.Method.BounceIn;
        TweenPosition music = TweenPosition.Begin(menuUI.musicOffButton, time, new Vector3(-270, 90, 0));
        music.method = UITweener.Method.BounceIn;
        TweenPosition efx = TweenPosition.Begin(menuUI.efxButton, time, new Vector3(-270, 90, 0));
        efx.method = UITweener.Method.BounceIn;
        TweenPosition setting = TweenPosition.Begin(menuUI.stackOnButton, time, new Vector3(-270, 90, 0));
        setting.method = UITweener.Method.BounceIn;

        TweenPosition title = TweenPosition.Begin(menuUI.title, time, new Vector3(0f, -43f, 0));
        title.method = UITweener.Method.BounceIn;
        TweenPosition broadcast = TweenPosition.Begin(menuUI.broadcastBtn, time, new Vector3(-240, 145, 0));
        broadcast.method = UITweener.Method.BounceIn;
        TweenPosition vip = TweenPosition.Begin(menuUI.vipBtn, time, new Vector3(-240, 0, 0));
        vip.method = UITweener.Method.BounceIn;
        TweenPosition playerInfo = TweenPosition.Begin(menuUI.playerInfoBtn, time, new Vector3(-240, -140, 0));
        playerInfo.method = UITweener.Method.BounceIn;
        TweenPosition exchangeGift = TweenPosition.Begin(menuUI.exchangeGiftBtn, time, new Vector3(-240, -280, 0));
        exchangeGift.method = UITweener.Method.BounceIn;
        TweenPosition lottery = TweenPosition.Begin(menuUI.lotteryBtn, time, new Vector3(240, 0, 0));
        lottery.method = UITweener.Method.BounceIn;
        TweenPosition achv = TweenPosition.Begin(menuUI.achvBtn, time, new Vector3(240, -140, 0));
        achv.method = UITweener.Method.BounceIn;
        TweenPosition rank = TweenPosition.Begin(menuUI.rankingBtn, time, new Vector3(240, -280, 0));
        rank.method = UITweener.Method.BounceIn;
        TweenPosition everyday = TweenPosition.Begin(menuUI.everyDaySignBtn, time, new Vector3(240, 145, 0));
        everyday.method = UITweener.Method.BounceIn;
        TweenPosition moreGame = TweenPosition.Begin(menuUI.moreGameBtn, time, new Vector3(-270f, 325f, 0f));
        moreGame.method = UITweener.Method.BounceIn;

        TweenPosition endless = TweenPosition.Begin(menuUI.endlessEnterGameBtn, time, new Vector3(-140, -31, 0));
        endless.method = UITweener.Method.BounceIn;
        TweenPosition endlessNoEnter = TweenPosition.Begin(menuUI.endlessNoEnterBtn, time, new Vector3(-140, -31, 0));
        endlessNoEnter.method = UITweener.Method.BounceIn;
        TweenPosition mission = TweenPosition.Begin(menuUI.missionEnterGameBtn, time, new Vector3(140, -31, 0));
        mission.method = UITweener.Method.BounceIn;
        // Old finish callbacks are cleared first, so repeated Opens do not add a second callback
        // to the reused tween.
        mission.onFinished.Clear();
        mission.SetOnFinished(delegate
        {
            // The mission-button tween is the one whose finish unlocks the menu buttons.
            bAnimationFinish = true;

            // If tutorial 16 was the last one, tutorial 17 opens. Otherwise the menu tutorial
            // starts when the attendance UI is closed and no tutorial is active.
            if (TutorialManager.Instance.CheckLastTutorial(16))
            {
                TutorialManager.Instance.OpenTutorialMore(17);
            }
            else if (!UISystem.Instance.IsOpening(AttendanceUI.UIName) && !TutorialManager.Instance.CurrentTutorialState)
            {
                TutorialManager.Instance.MenuTutorial();
            }
            
            // Runs after the tutorial check on every intro finish; RandomShowUI applies its own
            // conditions.
            RandomShowUI();
        });
    }

    void PanelAnim(GameObject go,float time,Vector3 start,Vector3 end)
    {
        // Places the object at start before tweening, so the slide runs from the same spot every
        // time.
        go.transform.localPosition = start;
        TweenPosition panel = TweenPosition.Begin(go, time, end);
        panel.method = UITweener.Method.BounceIn;
    }

    void PanelScale(GameObject go)
    {
        // Pops from 0.1 to full scale over 0.2 s with easeOutBack; z stays 1 so the panel is not
        // flattened.
        go.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        iTween.ScaleTo(go, iTween.Hash("easeType", iTween.EaseType.easeOutBack, "time", 0.2f, "scale", new Vector3(1f, 1f, 1f), "islocal", true));
    }

    public void SetAndroidBack()
    {
        // Replaces, rather than adds to, the back handler, so the menu takes over the back key
        // each time Open runs.
        DeviceManager.Instance.AndroidBackEvent = OnClickAndroidBackButton;
    }

    void IOSSetting()
    {

    }

    void ResetIOSButtonPos(ref GameObject btn, int offsetY)
    {
        Vector3 localPos = btn.transform.localPosition;
        btn.transform.localPosition = new Vector3(localPos.x, localPos.y + offsetY, localPos.z);
    }

    void RandomShowUI()
    {
        // Runs only after the endless tutorial is done and while attendance, VIP and lottery are
        // all closed.
        if (TutorialManager.Instance.CheckEndLessTutorialFinish && !UISystem.Instance.IsOpening(AttendanceUI.UIName)
            && !UISystem.Instance.IsOpening(VipUI.UIName) && !UISystem.Instance.IsOpening(LotteryUI.UIName))
        {
            // Range with ints excludes the upper bound, so showFlag is 0 or 1, each about half the
            // time.
            int showFlag = UnityEngine.Random.Range(0, 2);
            // The ad box needs its open key, not finished, a working connection and showFlag 1; in
            // every other case the random good-gift offer is shown instead.
            if (AdBoxModule.Instance.GetOpenKey() && !AdBoxModule.Instance.GetFinishKey() && AdBoxModule.Instance.CheckNetConnectOK() && showFlag == 1)
            {
                UISystem.Instance.ShowUI(AdBoxUI.UIName);
            }
            else
            {
                ShopModule.Instance.goodGiftConfig.ShowGoodGiftRandom();
            }
        }
    }
    public GameObject GetMissionBtnObj()
    {
        return menuUI.missionEnterGameBtn;
    }
    public void SetMissionBtnTween(bool state)
    {
        // Turning the scale tween off also resets the scale to one, so the button does not stay
        // stuck at a mid-tween size.
        TweenScale tween = menuUI.missionEnterGameBtn.GetComponent<TweenScale>();
        tween.enabled = state;
        if (state == false)
        {
            menuUI.missionEnterGameBtn.transform.localScale = Vector3.one;
        }
    }

    public GameObject GetEndLessBtnObj()
    {
        return menuUI.endlessEnterGameBtn;
    }


}
