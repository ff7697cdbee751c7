/*
 * Collects references for the level condition popup: the enter and upgrade buttons, three
 * foreground and background star pairs, three reward coin labels with their state markers, goal
 * and level labels, the ad object and a wait collider. Every field is resolved once, by child path
 * in the constructor, under the scene root named by UIName.
 */
using UnityEngine;

public class LevelConditionUI  
{
	public Transform uiRoot;
	public GameObject levelCondition;
	public GameObject background;
	public GameObject enterGameBtn;
	public GameObject intensifyBtn;
	public GameObject evaluateStarFg_01;
	public GameObject evaluateStarFg_02;
	public GameObject evaluateStarFg_03;
	public GameObject evaluateStarBg_01;
	public GameObject evaluateStarBg_02;
	public GameObject evaluateStarBg_03;
	public UISprite questTitleFg;
	public GameObject levelConditionClose;
	public GameObject downBg;
	public GameObject Ad;
	public UILabel reward_Star01;
	public UILabel reward_Star02;
	public UILabel reward_Star03;
	public GameObject rewardStateY_01;
	public GameObject rewardStateY_02;
	public GameObject rewardStateY_03;
	public UILabel currentGoal;
	public UILabel levelNum;
	public UISprite backgroundSprite;
	public UILabel enterGameValue;
	public Transform tLevelCondition;
	public GameObject waitCollider;
	public GameObject upBgObj;
	public GameObject intensifyXin_01;
	public GameObject intensifyXin_02;
	public LevelConditionUI()
	{
		// uiRoot is the scene root and levelCondition is its GameObject, while tLevelCondition is
		// the child panel named LevelCondition, under which most of the paths below sit.
		this.uiRoot = UISystem.Instance.FindSceneRoot(UIName);
		this.levelCondition = uiRoot.gameObject;
		this.tLevelCondition = this.uiRoot.FindChild("LevelCondition");
		// If any path is missing, FindChild returns null and the constructor throws when it reads
		// gameObject or calls GetComponent on it.
		this.background = this.uiRoot.FindChild("Background").gameObject;
		this.backgroundSprite = background.transform.GetComponent<UISprite>();
		this.enterGameBtn = this.uiRoot.FindChild("LevelCondition/EnterGame").gameObject;
		this.intensifyBtn = this.uiRoot.FindChild("LevelCondition/IntensifyBtn").gameObject;
		// Stars are held as matching foreground and background objects with suffixes 01 to 03.
		this.evaluateStarFg_01 = uiRoot.FindChild("LevelCondition/UpBg/Star/Fg_01").gameObject;
		this.evaluateStarFg_02 = uiRoot.FindChild("LevelCondition/UpBg/Star/Fg_02").gameObject;
		this.evaluateStarFg_03 = uiRoot.FindChild("LevelCondition/UpBg/Star/Fg_03").gameObject;
		this.evaluateStarBg_01 = uiRoot.FindChild("LevelCondition/UpBg/Star/Bg_01").gameObject;
		this.evaluateStarBg_02 = uiRoot.FindChild("LevelCondition/UpBg/Star/Bg_02").gameObject;
		this.evaluateStarBg_03 = uiRoot.FindChild("LevelCondition/UpBg/Star/Bg_03").gameObject;
		this.questTitleFg = uiRoot.FindChild("LevelCondition/UpBg/QuestTitle/Fg").GetComponent<UISprite>();
		this.downBg = this.uiRoot.FindChild("LevelCondition/DownBg").gameObject;
		this.Ad = this.uiRoot.FindChild("LevelCondition/Ad").gameObject;
		// Each reward slot, Star01 to Star03, supplies both a coin value label and a StateY object
		// from the same slot.
		this.reward_Star01 = uiRoot.FindChild("LevelCondition/DownBg/Reward/Star01/Coin/Value").GetComponent<UILabel>();
		this.reward_Star02 = uiRoot.FindChild("LevelCondition/DownBg/Reward/Star02/Coin/Value").GetComponent<UILabel>();
		this.reward_Star03 = uiRoot.FindChild("LevelCondition/DownBg/Reward/Star03/Coin/Value").GetComponent<UILabel>();
		this.rewardStateY_01 = uiRoot.FindChild("LevelCondition/DownBg/Reward/Star01/StateY").gameObject;
		this.rewardStateY_02 = uiRoot.FindChild("LevelCondition/DownBg/Reward/Star02/StateY").gameObject;
		this.rewardStateY_03 = uiRoot.FindChild("LevelCondition/DownBg/Reward/Star03/StateY").gameObject;
		// currentGoal is read from the child named CurrentGold.
		this.currentGoal = uiRoot.FindChild("LevelCondition/UpBg/QuestTitle/CurrentGold").GetComponent<UILabel>();
		this.levelConditionClose = uiRoot.FindChild("LevelCondition/Close").gameObject;
		this.levelNum = uiRoot.FindChild("LevelCondition/UpBg/Level/Value_02").GetComponent<UILabel>();
		this.enterGameValue = uiRoot.FindChild("LevelCondition/EnterGame/Value").GetComponent<UILabel>();
		// Both markers are children of the upgrade button.
		this.intensifyXin_01 = uiRoot.FindChild("LevelCondition/IntensifyBtn/Xin_01").gameObject;
		this.intensifyXin_02 = uiRoot.FindChild("LevelCondition/IntensifyBtn/Xin_02").gameObject;
		// waitCollider sits directly under the root, outside the LevelCondition panel.
		this.waitCollider = uiRoot.FindChild("WaitCollider").gameObject;
		this.upBgObj = uiRoot.FindChild("LevelCondition/UpBg").gameObject;
	}

	/// <summary>
	/// The class name serves as the key for finding the scene root.
	/// </summary>
	public static string UIName
	{
		get { return typeof(LevelConditionUI).Name; }
	}
}
