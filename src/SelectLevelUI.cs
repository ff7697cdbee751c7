/*
 * Holds references to the level select screen's widgets, each found once by path under the scene
 * root registered as SelectLevelUI. The constructor walks a fixed hierarchy: a top bar, left and
 * right paging buttons, a scroll view with its grid, four scene groups with background entries, a
 * star reward popup with three indexed slots, a tips popup and a gift bag button. Every lookup
 * chains a member access onto the find result, so a renamed or missing child makes construction
 * fail.
 */
using UnityEngine;

public class SelectLevelUI
{

	public GameObject background;						//背景图片

	//图片管理
	public GameObject levelBtn1;
	public GameObject levelBtn2;
	public GameObject levelBtn3;
	public GameObject exitBtn;
	public GameObject enterEndlessBtn;

	/// <summary>
	/// Points at the same "Scroll View/UIGrid" node as levelUIGrid, once as a Transform and once as
	/// a GameObject.
	/// </summary>
	public Transform levelParent;

	/// <summary>
	/// This texture and the background GameObject are both taken from the "Background" child.
	/// </summary>
	public UITexture backgroundTex;
	public UISprite sceneTitleSprite;

	public GameObject sceneTitle;
	/// <summary>
	/// This label and sceneTitleValue both come from "Top/SceneTitle/Value", so they refer to the
	/// same component.
	/// </summary>
	public UILabel sceneTitleLabel;

	public GameObject leftBtn;
	/// <summary>
	/// The UIButton components are kept separately from their GameObjects so the button state can
	/// be set without finding the components again.
	/// </summary>
	public UIButton leftBtnButton;
	public GameObject rightBtn;
	public UIButton rightBtnButton;

	public GameObject levelScrollView;
	public GameObject levelUIGrid;

	public GameObject selectLevelPanel;

	public GameObject starRewardBtn;
	public GameObject starBtnIcon;
	public UILabel sceneTitleValue;

	public GameObject selectScenePanel;
	public GameObject selectSceneBg;
	public GameObject levelScene_01;
	public GameObject levelScene_02;
	public GameObject levelScene_03;
	public GameObject levelScene_04;
	/// <summary>
	/// Scene 01 has two background entries, while scenes 02 to 04 each have three.
	/// </summary>
	public GameObject scene01_Bg01;
	public GameObject scene01_Bg02;
	public GameObject scene02_Bg01;
	public GameObject scene02_Bg02;
	public GameObject scene02_Bg03;
	public GameObject scene03_Bg01;
	public GameObject scene03_Bg02;
	public GameObject scene03_Bg03;
	public GameObject scene04_Bg01;
	public GameObject scene04_Bg02;
	public GameObject scene04_Bg03;

	public GameObject waitingBg;							// 流动数据等待
	/// <summary>
	/// Only scenes 03 and 04 have Star and TipsValue children under Bg_03/Explain.
	/// </summary>
	public GameObject scene03_Bg03Star;						// 导流
	public GameObject scene04_Bg03Star;
	public GameObject scene03_Bg03TipsValue;						// 导流
	public GameObject scene04_Bg03TipsValue;
	
	/// <summary>
	/// One star count label per Bg_01 and Bg_02 entry, read from Explain/Star/Value; Bg_03 entries
	/// have none.
	/// </summary>
	public UILabel scene01Bg01SatrValue;
	public UILabel scene01Bg02SatrValue;
	public UILabel scene02Bg01SatrValue;
	public UILabel scene02Bg02SatrValue;
	public UILabel scene03Bg01SatrValue;
	public UILabel scene03Bg02SatrValue;
	public UILabel scene04Bg01SatrValue;
	public UILabel scene04Bg02SatrValue;


	// 星级奖励
	public GameObject starRewardPanel;
	public GameObject starReward;
	public GameObject starCloseBtn;
	public GameObject starConfirmBtn;
	public UILabel starConfirmBtnValue;
	public UISprite starConfirmBtnSprite;
	public UISprite starRewardShadow;				// 阴影

	public UIProgressBar starRewardProgress;		// 进度

	/// <summary>
	/// Each three-slot array is filled by a constructor loop bounded by its length; slot 0 maps to
	/// the child suffixed "01".
	/// </summary>
	public GameObject[] starRewardItem					= new GameObject[3];

	public UILabel[] starCurrentStar					= new UILabel[3];				// 目前星级

	public GameObject[] starRewardUpStar				= new GameObject[3];			// 提升星级
	public GameObject[] starRewardUpStarBg				= new GameObject[3];			// 提升图标

	/// <summary>
	/// Index-aligned with starRewardItem: each entry is that reward item's ItemAnim child.
	/// </summary>
	public GameObject[] starRewardItemAnim				= new GameObject[3];			// 领取动画

	// 提示
	public GameObject tipsPanel;
	public GameObject tipsConfirmBtn;
	public UILabel tipsDescLabel;
	public UISprite tipsShadow;
	public UISprite starRewardIcon;
	public UILabel starRewardNum;

	// 礼包
	public GameObject giftBagBtn;
	public GameObject waitCollider;

	#region 属性
	public static string UIName
	{
		get { return typeof(SelectLevelUI).Name; }
	}
	#endregion

	#region 方法
	public SelectLevelUI()
	{
		// Every reference below is resolved relative to this root or to an object already found
		// from it.
		Transform tFind					= UISystem.Instance.FindSceneRoot(UIName);

		selectLevelPanel				= tFind.gameObject;
		// Find and FindChild are used interchangeably in this constructor; both resolve
		// slash-separated paths relative to the transform.
		levelParent						= tFind.transform.FindChild ("Scroll View/UIGrid");
		backgroundTex					= tFind.FindChild("Background").GetComponent<UITexture>();//背景

		background						= tFind.FindChild("Background").gameObject;
		exitBtn							= tFind.FindChild("Top/ExitBtn").gameObject;
		enterEndlessBtn					= tFind.FindChild("Top/EnterEndlessBtn").gameObject;

		sceneTitleSprite				= tFind.FindChild("Top/SceneTitle").GetComponent<UISprite>();//场景名称
		sceneTitleLabel					= tFind.FindChild("Top/SceneTitle/Value").GetComponent<UILabel>();

		leftBtn							= tFind.FindChild("LeftBtn").gameObject;//左右关卡跳转按钮
		rightBtn						= tFind.FindChild("RightBtn").gameObject;
		leftBtnButton					= leftBtn.transform.GetComponent<UIButton>();//UIBUTTON管理
		rightBtnButton					= rightBtn.transform.GetComponent<UIButton>();

		levelScrollView					= tFind.transform.FindChild("Scroll View").gameObject;//拖动滚动
		levelUIGrid						= tFind.transform.FindChild("Scroll View/UIGrid").gameObject;

		starRewardBtn					= tFind.transform.FindChild("StarRewardBtn").gameObject;
		// Same path as sceneTitleLabel above.
		sceneTitleValue					= tFind.transform.FindChild("Top/SceneTitle/Value").GetComponent<UILabel>();
		sceneTitle						= tFind.transform.FindChild("Top/SceneTitle").gameObject;

		// The icon is found under the star reward button, so the button has to be resolved first.
		starBtnIcon						= starRewardBtn.transform.FindChild("IconBg").gameObject;

		selectScenePanel				= tFind.transform.Find("SelectScene").gameObject;
		selectSceneBg					= selectScenePanel.transform.Find("Bg").gameObject;
		levelScene_01					= selectScenePanel.transform.FindChild("Scene_01").gameObject;
		levelScene_02					= selectScenePanel.transform.FindChild("Scene_02").gameObject;
		levelScene_03					= selectScenePanel.transform.FindChild("Scene_03").gameObject;
		levelScene_04					= selectScenePanel.transform.FindChild("Scene_04").gameObject;

		// Scene backgrounds are searched under their levelScene_NN objects, so those four lookups
		// must run first.
		scene01_Bg01					= levelScene_01.transform.FindChild("Bg_01").gameObject;
		scene01_Bg02					= levelScene_01.transform.FindChild("Bg_02").gameObject;

		scene02_Bg01					= levelScene_02.transform.FindChild("Bg_01").gameObject;
		scene02_Bg02					= levelScene_02.transform.FindChild("Bg_02").gameObject;
		scene02_Bg03					= levelScene_02.transform.FindChild("Bg_03").gameObject;

		scene03_Bg01					= levelScene_03.transform.FindChild("Bg_01").gameObject;
		scene03_Bg02					= levelScene_03.transform.FindChild("Bg_02").gameObject;
		scene03_Bg03					= levelScene_03.transform.FindChild("Bg_03").gameObject;

		scene04_Bg01					= levelScene_04.transform.FindChild("Bg_01").gameObject;
		scene04_Bg02					= levelScene_04.transform.FindChild("Bg_02").gameObject;
		scene04_Bg03					= levelScene_04.transform.FindChild("Bg_03").gameObject;

		scene03_Bg03Star				= levelScene_03.transform.FindChild("Bg_03/Explain/Star").gameObject;
		scene04_Bg03Star				= levelScene_04.transform.FindChild("Bg_03/Explain/Star").gameObject;

		scene03_Bg03TipsValue			= levelScene_03.transform.FindChild("Bg_03/Explain/TipsValue").gameObject;
		scene04_Bg03TipsValue			= levelScene_04.transform.FindChild("Bg_03/Explain/TipsValue").gameObject;


		// Found directly under the root, not inside the scene selection panel.
		waitingBg						= tFind.transform.Find ("WaitingBg").gameObject;

		// Each star label path is relative to its background object, so the lookups depend on the
		// scene backgrounds found above.
		scene01Bg01SatrValue			= scene01_Bg01.transform.FindChild("Explain/Star/Value").GetComponent<UILabel>();
		scene01Bg02SatrValue			= scene01_Bg02.transform.FindChild("Explain/Star/Value").GetComponent<UILabel>();
		scene02Bg01SatrValue			= scene02_Bg01.transform.FindChild("Explain/Star/Value").GetComponent<UILabel>();
		scene02Bg02SatrValue			= scene02_Bg02.transform.FindChild("Explain/Star/Value").GetComponent<UILabel>();
		scene03Bg01SatrValue			= scene03_Bg01.transform.FindChild("Explain/Star/Value").GetComponent<UILabel>();
		scene03Bg02SatrValue			= scene03_Bg02.transform.FindChild("Explain/Star/Value").GetComponent<UILabel>();
		scene04Bg01SatrValue			= scene04_Bg01.transform.FindChild("Explain/Star/Value").GetComponent<UILabel>();
		scene04Bg02SatrValue			= scene04_Bg02.transform.FindChild("Explain/Star/Value").GetComponent<UILabel>();

		starRewardPanel					= tFind.FindChild("StarRewardPanel").gameObject;
		starReward						= starRewardPanel.transform.FindChild("StarReward").gameObject;
		starCloseBtn					= starReward.transform.FindChild("CloseButton").gameObject;
		starConfirmBtn					= starReward.transform.FindChild("ConfirmButton").gameObject;
		starConfirmBtnValue				= starReward.transform.FindChild("ConfirmButton/Value").GetComponent<UILabel>();
		// The confirm button's own sprite is kept alongside its Value label, so the button's image
		// and text can be changed separately.
		starConfirmBtnSprite			= starReward.transform.FindChild("ConfirmButton").GetComponent<UISprite>();
		// The shadow is found from the root by full path, while its sibling widgets are found from
		// starReward.
		starRewardShadow				= tFind.transform.FindChild("StarRewardPanel/Shadow").GetComponent<UISprite>();
		starRewardProgress				= starReward.transform.FindChild("Point/Progress Bar").GetComponent<UIProgressBar>();

		for(int i = 0; i < starRewardItem.Length; i++) {
			// The loop builds a one-based, two-digit suffix, so i=0 finds
			// "Reward/StarRewardItem01" and i=2 finds "StarRewardItem03".
			starRewardItem[i]			= starReward.transform.FindChild("Reward/StarRewardItem" + (i + 1).ToString("D2")).gameObject;
		}

		for(int i = 0; i < starCurrentStar.Length; i++) {
			// Star labels come from Point/StarNN/Num/Value, one for each threshold in the progress
			// row.
			starCurrentStar[i]			= starReward.transform.FindChild("Point/Star" + (i + 1).ToString("D2") + "/Num/Value").GetComponent<UILabel>();
		}

		for(int i = 0; i < starRewardUpStar.Length; i++) {
			// The UpStar and UpStarBg children are looked up under the same StarNN nodes as the
			// count labels, so the three arrays line up by index.
			starRewardUpStar[i]			= starReward.transform.FindChild("Point/Star" + (i + 1).ToString("D2") + "/UpStar").gameObject;
		}

		for(int i = 0; i < starRewardUpStarBg.Length; i++) {
			starRewardUpStarBg[i]		= starReward.transform.FindChild("Point/Star" + (i + 1).ToString("D2") + "/UpStarBg").gameObject;
		}

		for(int i = 0; i < starRewardItemAnim.Length; i++) {
			// Uses the same StarRewardItemNN names as the loop above, so each entry is a child of
			// the matching starRewardItem.
			starRewardItemAnim[i]		= starReward.transform.FindChild("Reward/StarRewardItem" + (i + 1).ToString("D2") + "/ItemAnim").gameObject;
		}

		// The tips popup's button, text, shadow and reward icon are all resolved under this panel;
		// the count label is a child of the icon.
		tipsPanel						= tFind.FindChild("TipsPanel").gameObject;
		tipsConfirmBtn					= tipsPanel.transform.FindChild("ConfirmButton").gameObject;
		tipsDescLabel					= tipsPanel.transform.FindChild("Description").GetComponent<UILabel>();
		tipsShadow						= tipsPanel.transform.FindChild("Shadow").GetComponent<UISprite>();
		starRewardIcon					= tipsPanel.transform.FindChild("RewardIcon").GetComponent<UISprite>();
		starRewardNum					= tipsPanel.transform.FindChild("RewardIcon/Num").GetComponent<UILabel>();

		giftBagBtn						= tFind.Find("GiftBagBtn").gameObject;
		// Full-screen collider object, kept as a GameObject so it can be turned on and off.
		waitCollider					= tFind.FindChild("WaitCollider").gameObject;
	}
	#endregion
}
