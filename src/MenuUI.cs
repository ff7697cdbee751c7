/*
 * Finds the menu scene's root object once and caches references to its panels, buttons, labels,
 * sprites, tweens and list parents in public fields, so other code can read them without searching
 * the hierarchy again. The constructor does all the work. It walks fixed relative paths under the
 * root, first to each panel and then to that panel's children, so a parent must be assigned before
 * any lookup that starts from it. Transform.Find only follows the given path and does not search
 * deeper by name. A missing object therefore throws a NullReferenceException at once, while a
 * missing component just leaves its field null.
 */
using UnityEngine;

/// <summary>
/// A plain class rather than a MonoBehaviour, so it is created with new. Its fields are public and
/// writable, and nothing keeps them in sync if the hierarchy changes after construction.
/// </summary>
public class MenuUI
{
	/// <summary>
	/// Built from the type name, so it evaluates to "MenuUI". It is the key used to find the scene
	/// root, so renaming the class changes which root is looked up.
	/// </summary>
	public static string UIName
	{
		get{ return typeof(MenuUI).Name;}
	}
	
	/// <summary>
	/// The scene root itself. Every other reference lies somewhere beneath it.
	/// </summary>
	public GameObject menuUIPanel;
	
	/// <summary>
	/// Direct children of the root, found by name. The achievement and exchange panels are assigned
	/// later in the constructor, in their own sections.
	/// </summary>
	public GameObject menuPanel;
	public GameObject rankPanel;
	public GameObject achievementPanel;
	public GameObject broadcastPanel;
	public GameObject exchangeGiftPanel;
	public GameObject helpPanel;
	public GameObject aboutPanel;
	public GameObject exitPanel;
	
	public GameObject playerInfoBtn;
	public GameObject actGiftBtn;
	public GameObject broadcastBtn;
	public GameObject title;
	
	public GameObject moreGameBtn;
	public GameObject everyDaySignBtn;
	public GameObject achvBtn;
	public GameObject vipBtn;
	public GameObject exchangeGiftBtn;
	public GameObject lotteryBtn;
	public GameObject rankingBtn;
	public GameObject endlessEnterGameBtn;
	public GameObject endlessNoEnterBtn;
	public GameObject missionEnterGameBtn;
	/// <summary>
	/// Children of the mission enter button, found by their full path from the bottom bar.
	/// </summary>
	public GameObject missionEnterGameXin_01;
	public GameObject missionEnterGameXin_02;
	//留存榜
	public GameObject rankCloseBtn;
	/// <summary>
	/// Transforms used as parents under which rank rows are placed. allRankParent is the grid
	/// inside the scroll view.
	/// </summary>
	public Transform selfRankParent;
	public Transform allRankParent;
	public UIScrollView scrollView;
	public UISprite rankShadowSprite;
	public GameObject rankAnim;
	//成就
	public GameObject achievementAnim;
	
	public GameObject achievementCloseBtn;
	public Transform allAchievementParent;
	public UISprite ACHVshadowSprite;
	
	/// <summary>
	/// Nested inside achievementAnim, so it is only visible while that object is active.
	/// </summary>
	public GameObject achievementSuccessPanel;
	public GameObject achievementSuccessBtn;
	public Transform allACHVSuccessParent;
	public UILabel scheduleLabel;
	
	//兑换
	public Transform exchangeRewardParent;
	public UISprite exchangeShadowSprite;
	public GameObject exchangeConfirmBtn;
	
	/// <summary>
	/// Points at the "Input/Label" child. exchangeInput is the UIInput on "Input" itself.
	/// </summary>
	public UILabel exchangeInputLabel;


	/// <summary>
	/// Success and Failure are siblings of InputBox under ExchangeGift, not children of it.
	/// </summary>
	public GameObject exchangeSuccess;
	public GameObject exchangeSuccessBtn;
	public GameObject exchangeFailure;
	public GameObject exchangeFailureBtn;
	/// <summary>
	/// Lives inside InputBox, unlike the success and failure confirm buttons.
	/// </summary>
	public GameObject exchangeGiftCloseBtn;
	public UISprite exchangeSucShadow;
	public UISprite exchangeFailShadow;
	
	public UILabel exchangeFailureLabel;
	
	public GameObject exchangeInputPanel;

	public UIInput exchangeInput; 
	
	//月卡
	public GameObject monthCardPanel;
	public GameObject monthCardAnim;
	public GameObject monthCardCloseButton;
	public GameObject monthCardGetButton;
	/// <summary>
	/// Same object as monthCardGetButton, reached through its UIButton component.
	/// </summary>
	public UIButton monthCardGetUIButton;
	public UILabel monthCardGetButtonValue;
	public UISprite monthCardShadowSprite;
	
	/// <summary>
	/// Nested under monthCardAnim, so it shows only while that object is active.
	/// </summary>
	public GameObject getSuccess;
	public UISprite getSuccessShadowSprite;
	public UILabel getSuccessRewardTips;
	public UILabel getSuccessReward;
	public GameObject getSuccessConfirmButton;
	
	/// <summary>
	/// Both sprites sit under RewardPet in the reward area.
	/// </summary>
	public UISprite buyGetCapSprite;
	public UISprite havaGetCapSprite;
	
	/// <summary>
	/// monthCardDayLabel and monthCardDay are the same "MonthCardDay" object. monthCardDayValue and
	/// monthCardDayValueLabel are both its "Value" child.
	/// </summary>
	public UILabel monthCardDayLabel;
	public GameObject monthCardDayValue;
	public UILabel monthCardDayValueLabel;
	public GameObject rewardPetHave;
	public GameObject topSignValue;
	public GameObject monthCardDay;
	
	public GameObject monthCardChar_002;

	public Transform allMonthCardReward;
	//活动
	public GameObject activityPanel;
	public GameObject activityCloseBtn;
	public GameObject activityTipsPanel;
	public GameObject activityTipsCloseBtn;
	public GameObject activityTipsReceiveBtn;
	public GameObject activityTipsUnReceiveBtn;

	public Transform activityItemParent;
	public Transform activityTipsRewardsParent;

	public UISprite activityShadow;
	public UISprite activityTipsShadow;
	public UILabel activityTipsDesc;
	
	/// <summary>
	/// stackOnButton has no tween cached. The five tweens below come from the other top-bar
	/// buttons.
	/// </summary>
	public GameObject stackOnButton;
	public GameObject helpButton;
	public GameObject aboutButton;
	public GameObject exitButton;
	public GameObject musicOffButton;
	public GameObject musicOffIcon;
	public GameObject efxButton;
	public GameObject efxOffIcon;
	public GameObject exchangeBtn;
	/// <summary>
	/// Each is null when its button has no TweenPosition component.
	/// </summary>
	public TweenPosition helpButtonTween;
	public TweenPosition aboutButtonTween;
	public TweenPosition musicOffButtonTween;
	public TweenPosition efxButtonTween;
	public TweenPosition exchangeButtonTween;
	public GameObject aboutStatement;
	/// <summary>
	/// The "IconBg" child of VipButton.
	/// </summary>
	public GameObject vipIcon;
	public GameObject helpAnim;
	public GameObject helpCloseBtn;
	
	/// <summary>
	/// The "IconBg" child of BroadcastButton.
	/// </summary>
	public GameObject messageTip;
	
	public GameObject aboutAnim;
	public GameObject aboutCloseBtn;
	/// <summary>
	/// Found at "More/ExchangeGroup".
	/// </summary>
	public GameObject aboutQQGroup;

	public UITexture backgroundTex;

	public GameObject exitGameSureButton;
	public GameObject exitGameCancelButton;

	public GameObject monthcardBg;
	
	public UILabel broadcastBtnLabel;				//公告
	public UILabel monthcardBtnLabel;
	public UILabel exchangeGiftBtnLabel;
	public UILabel lotteryBtnLabel;
	public UILabel achvBtnLabel;
	public UILabel rankBtnLabel;
	
	public UILabel helpPanelTitleLabel;
	public UILabel helpPanelDescLabel;
	public UILabel aboutPanelTitleLabel;
	public UILabel aboutPanelGameNameLabel;
	
	public UILabel achvTitleLabel;
	public UILabel achvSuccessPanelTitleLabel;
	public UILabel achvSuccessPanelConfirmBtnLabel;
	/// <summary>
	/// Must run after the scene root exists and the hierarchy matches the names used here. The
	/// first failed lookup throws, so the remaining fields stay unassigned.
	/// </summary>
	public MenuUI()
	{
		// Every later lookup depends on this root. If it is null, the constructor throws at the
		// next line.
		Transform uiPanel = UISystem.Instance.FindSceneRoot(UIName);
		
		menuUIPanel = uiPanel.gameObject;
		// Direct children only. A name nested one level deeper would not be found by Find without
		// a path.
		menuPanel = uiPanel.FindChild("Menu").gameObject;
		rankPanel = uiPanel.FindChild("Rank").gameObject;
		helpPanel = uiPanel.FindChild("Help").gameObject;
		aboutPanel = uiPanel.FindChild("About").gameObject;
		exitPanel = uiPanel.FindChild("Exit").gameObject;
		
		backgroundTex = uiPanel.FindChild("Background").GetComponent<UITexture>();
		//顶栏
		Transform topBar = uiPanel.FindChild("Menu/TopBar");
		stackOnButton = topBar.Find("StackOnButton").gameObject;
		helpButton = topBar.Find("HelpButton").gameObject;
		aboutButton = topBar.Find("AboutButton").gameObject;
		musicOffButton = topBar.Find("MusicOffButton").gameObject;
		musicOffIcon = topBar.Find("MusicOffButton/Off").gameObject;
		exchangeBtn = topBar.Find("ExchangeBtn").gameObject;
		efxButton = topBar.Find("EfxButton").gameObject;
		efxOffIcon = topBar.Find("EfxButton/Off").gameObject;
		title = topBar.FindChild("Title").gameObject;
		// GetComponent does not throw here. It returns null when the tween is absent.
		helpButtonTween = helpButton.GetComponent<TweenPosition>();
		aboutButtonTween = aboutButton.GetComponent<TweenPosition>();
		musicOffButtonTween = musicOffButton.GetComponent<TweenPosition>();
		efxButtonTween = efxButton.GetComponent<TweenPosition>();
		exchangeButtonTween = exchangeBtn.GetComponent<TweenPosition>();
		//底栏
		Transform bottomBar = uiPanel.FindChild("Menu/BottomBar");
		// Lookups are relative to bottomBar, which must be assigned first.
		broadcastBtn = bottomBar.FindChild("BroadcastButton").gameObject;
		messageTip = bottomBar.FindChild("BroadcastButton/IconBg").gameObject;
		playerInfoBtn = bottomBar.FindChild("PlayerButton").gameObject;
		achvBtn = bottomBar.FindChild("AchvButton").gameObject;
		vipBtn = bottomBar.FindChild("VipButton").gameObject;
		vipIcon = bottomBar.FindChild("VipButton/IconBg").gameObject;
		exchangeGiftBtn = bottomBar.FindChild("ExchangeGiftButton").gameObject;
		lotteryBtn = bottomBar.FindChild("LotteryButton").gameObject;
		rankingBtn = bottomBar.FindChild("RankingButton").gameObject;
		
		// All three entry buttons share the "EnterGame" group.
		endlessEnterGameBtn = bottomBar.FindChild("EnterGame/EndlessEnterButton").gameObject;
		endlessNoEnterBtn = bottomBar.FindChild("EnterGame/EndlessNoEnterButton").gameObject;
		missionEnterGameBtn = bottomBar.FindChild("EnterGame/MissionEnterButton").gameObject;
		
		actGiftBtn = bottomBar.FindChild("ActGiftButton").gameObject;
		
		moreGameBtn = bottomBar.Find("MoreGameBtn").gameObject; 
		everyDaySignBtn = bottomBar.FindChild("EveryDaySignBtn").gameObject;
		
		missionEnterGameXin_01 = bottomBar.FindChild("EnterGame/MissionEnterButton/Xin_01").gameObject;
		missionEnterGameXin_02 = bottomBar.FindChild("EnterGame/MissionEnterButton/Xin_02").gameObject;
		
		//留存榜
		rankAnim = rankPanel.transform.FindChild("Anim").gameObject;
		rankShadowSprite = rankPanel.transform.FindChild("Shadow").GetComponent<UISprite>();
		
		rankCloseBtn = rankAnim.transform.FindChild("CloseButton").gameObject;
		selfRankParent = rankAnim.transform.FindChild("SelfRank");
		// The grid inside "Scroll View". scrollView below is the component on the scroll view
		// object itself.
		allRankParent = rankAnim.transform.FindChild("Scroll View/UIGrid");
		
		scrollView = rankAnim.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
		//成就
		achievementPanel = uiPanel.FindChild("Achievement").gameObject;
		achievementAnim = achievementPanel.transform.FindChild("Anim").gameObject;
		ACHVshadowSprite = achievementPanel.transform.FindChild("Shadow").GetComponent<UISprite>();
		
		achievementCloseBtn = achievementAnim.transform.FindChild("CloseButton").gameObject;
		allAchievementParent = achievementAnim.transform.FindChild("Scroll View/UIGrid");
		//成就-成就解锁对话框
		achievementSuccessPanel = achievementAnim.transform.FindChild("SuccessPanel").gameObject;
		achievementSuccessBtn = achievementAnim.transform.FindChild("SuccessPanel/SuccessBtn").gameObject;
		allACHVSuccessParent = achievementAnim.transform.FindChild("SuccessPanel/Scroll View/UIGrid");
		
		scheduleLabel = achievementAnim.transform.FindChild("Schedule").GetComponent<UILabel>();
		
		achvTitleLabel = achievementAnim.transform.Find("Title/Value").GetComponent<UILabel>();
		achvSuccessPanelTitleLabel = achievementAnim.transform.Find("SuccessPanel/Name").GetComponent<UILabel>();
		// The path string must match the object's name in the hierarchy exactly, spelling
		// included.
		achvSuccessPanelConfirmBtnLabel = achievementAnim.transform.FindChild("SuccessPanel/SuccessBtn/Vaule").GetComponent<UILabel>();
		
		//兑换
		exchangeGiftPanel = uiPanel.FindChild("ExchangeGift").gameObject;
		
		// InputBox holds the shadow, confirm button, close button and input. Success and Failure
		// are found from exchangeGiftPanel instead.
		exchangeInputPanel = exchangeGiftPanel.transform.FindChild("InputBox").gameObject;
		exchangeShadowSprite = exchangeInputPanel.transform.FindChild("Shadow").GetComponent<UISprite>();
		exchangeConfirmBtn = exchangeInputPanel.transform.FindChild("ConfirmBtn").gameObject;
		exchangeInputLabel = exchangeInputPanel.transform.FindChild("Input/Label").GetComponent<UILabel>();
		
		exchangeSuccess = exchangeGiftPanel.transform.FindChild("Success").gameObject;
		exchangeRewardParent = exchangeSuccess.transform.FindChild("Reward");
		exchangeSuccessBtn = exchangeSuccess.transform.FindChild("ConfirmSuccessBtn").gameObject;
		
		exchangeFailure = exchangeGiftPanel.transform.FindChild("Failure").gameObject;
		exchangeFailureBtn = exchangeFailure.transform.FindChild("ConfirmFailureBtn").gameObject;
		
		// Looked up from the input box, not from exchangeGiftPanel.
		exchangeGiftCloseBtn = exchangeInputPanel.transform.FindChild("CloseBtn").gameObject;
		
		exchangeFailureLabel = exchangeFailure.transform.FindChild("title").GetComponent<UILabel>();
		exchangeSucShadow = exchangeSuccess.transform.FindChild("Shadow").GetComponent<UISprite>();
		exchangeFailShadow = exchangeFailure.transform.FindChild("Shadow").GetComponent<UISprite>();
		
		// Same "Input" object whose "Label" child gave exchangeInputLabel.
		exchangeInput = exchangeInputPanel.transform.FindChild("Input").GetComponent<UIInput>();	
		
		//月卡通知
		monthCardPanel = uiPanel.FindChild("MonthCard").gameObject;
		monthCardAnim = monthCardPanel.transform.FindChild("Anim").gameObject;
		monthCardShadowSprite = monthCardPanel.transform.FindChild("Shadow").GetComponent<UISprite>();
		
		// Taken from the object named "Shadow2" under Anim.
		monthcardBg = monthCardAnim.transform.FindChild("Shadow2").gameObject;
		monthCardGetButton = monthCardAnim.transform.FindChild("GetButton").gameObject;
		// A second lookup of "GetButton" for its UIButton component.
		monthCardGetUIButton = monthCardAnim.transform.FindChild("GetButton").GetComponent<UIButton>();
		monthCardGetButtonValue = monthCardAnim.transform.FindChild("GetButton/Value").GetComponent<UILabel>();
		monthCardCloseButton = monthCardAnim.transform.FindChild("CloseButton").gameObject;
		
		buyGetCapSprite = monthCardAnim.transform.FindChild("RewardBg/TopReward/RewardPet/HintBg").GetComponent<UISprite>();
		havaGetCapSprite = monthCardAnim.transform.FindChild("RewardBg/TopReward/RewardPet/HaveGet").GetComponent<UISprite>();
	
		monthCardDayLabel = monthCardAnim.transform.FindChild("MonthCardDay").GetComponent<UILabel>();
		monthCardDayValue = monthCardAnim.transform.FindChild("MonthCardDay/Value").gameObject;
		monthCardDayValueLabel = monthCardAnim.transform.FindChild("MonthCardDay/Value").GetComponent<UILabel>();
			
		// Parent transform for the month card reward items.
		allMonthCardReward = monthCardAnim.transform.FindChild("RewardBg/TopReward/RewardProps");
		
		// Its shadow, labels and button are looked up from getSuccess, so it must be assigned
		// first.
		getSuccess = monthCardAnim.transform.FindChild("GetSuccess").gameObject;
		getSuccessShadowSprite = getSuccess.transform.FindChild("GetSuccessShadow").GetComponent<UISprite>();
		getSuccessRewardTips = getSuccess.transform.FindChild("RewardTips").GetComponent<UILabel>();
		getSuccessReward = getSuccess.transform.FindChild("Reward").GetComponent<UILabel>();
		getSuccessConfirmButton = getSuccess.transform.FindChild("ConfirmButton").gameObject;
		
		monthCardChar_002 = monthCardAnim.transform.FindChild("RewardBg/TopReward/RewardPet/Char_002").gameObject;
		rewardPetHave = monthCardAnim.transform.FindChild("RewardBg/TopReward/RewardPet/Have").gameObject;
		topSignValue = monthCardAnim.transform.FindChild("TopSign/Value").gameObject;
		
		// Same object as monthCardDayLabel, kept as a GameObject reference.
		monthCardDay = monthCardAnim.transform.FindChild("MonthCardDay").gameObject;
		
		//活动界面
		activityPanel = uiPanel.FindChild("Activities").gameObject;
		activityItemParent = activityPanel.transform.FindChild("Scroll View/UIGrid");
		activityCloseBtn = activityPanel.transform.FindChild("CloseButton").gameObject;
		activityShadow = activityPanel.transform.FindChild("Shadow").GetComponent<UISprite>();
		
		// Nested in activityPanel, so it is visible only while that panel is active.
		activityTipsPanel = activityPanel.transform.FindChild("TipsPanel").gameObject;
		activityTipsShadow = activityTipsPanel.transform.FindChild("Shadow").GetComponent<UISprite>();
		activityTipsDesc = activityTipsPanel.transform.FindChild("Description").GetComponent<UILabel>();
		activityTipsCloseBtn = activityTipsPanel.transform.FindChild("CloseButton").gameObject;
		activityTipsReceiveBtn = activityTipsPanel.transform.FindChild("ReceiveButton").gameObject;
		activityTipsUnReceiveBtn = activityTipsPanel.transform.FindChild("UnReceiveButton").gameObject;
		activityTipsRewardsParent = activityTipsPanel.transform.FindChild("Rewards");
		//游戏帮助
		helpAnim = helpPanel.transform.FindChild("Anim").gameObject;
		helpCloseBtn = helpAnim.transform.FindChild("CloseButton").gameObject;
		
		helpPanelTitleLabel = helpAnim.transform.FindChild("Title/Value").GetComponent<UILabel>();
		helpPanelDescLabel = helpAnim.transform.FindChild("More/Description").GetComponent<UILabel>();
		
		//关于界面
		aboutAnim = aboutPanel.transform.FindChild("Anim").gameObject;
		aboutCloseBtn = aboutAnim.transform.FindChild("CloseButton").gameObject;
		
		aboutPanelTitleLabel = aboutAnim.transform.FindChild("Title/Value").GetComponent<UILabel>();
		aboutPanelGameNameLabel = aboutAnim.transform.FindChild("More/GameName").GetComponent<UILabel>();
		aboutStatement = aboutAnim.transform.FindChild("More/Statement").gameObject;
		aboutQQGroup = aboutAnim.transform.FindChild("More/ExchangeGroup").gameObject;
		
		//退出游戏界面
		exitGameSureButton = exitPanel.transform.Find("Confirm").gameObject;
		exitGameCancelButton = exitPanel.transform.Find("Cancel").gameObject;
	}
}
