/*
 * Looks up and caches the objects of the character select screen in public fields, so other code
 * can reach them directly. The constructor resolves the scene root by UIName and collects several
 * groups from it: the bottom bar's buttons and labels, the middle panel's info labels and five
 * life icons, and the Kuang objects under IconList and IconListAll. It also caches the tips,
 * character model and PlayerGuide objects. Every lookup runs once at construction by a fixed child
 * path, so the hierarchy must keep these names or a lookup throws. The class has no behaviour
 * beyond its constructor.
 */
using UnityEngine;

public class CharacterSelectUI
{
    /// <summary>
    /// The UI key is the class name, "CharacterSelectUI", and every root lookup below uses it.
    /// </summary>
    public static string UIName { get { return typeof(CharacterSelectUI).Name; } }
	public CharacterSelectUI()
	{
		// mainRoot keeps the root's GameObject; each later root lookup calls FindSceneRoot again
		// with the same name.
		mainRoot = UISystem.Instance.FindSceneRoot(UIName).gameObject;
		// PlayerGuide and its bg child sit directly under the root, outside the bottom and middle
		// panels.
		playerguide = UISystem.Instance.FindSceneRoot(UIName).Find("PlayerGuide").gameObject;
        playerguideBg = UISystem.Instance.FindSceneRoot(UIName).Find("PlayerGuide/bg").gameObject;
        //底部Panel
        UnityEngine.Transform bottomBar = UISystem.Instance.FindSceneRoot(UIName).FindChild("BottomBar");
		//进入游戏：tips
        enterGameBtn = bottomBar.FindChild("Bottom/EnterGameBtn").gameObject;
        // Paths here are relative to the BottomBar transform. FindChild and Find are used
        // interchangeably with the same slash-separated paths.
        enterGameBtnLabel = bottomBar.FindChild("Bottom/EnterGameBtn/Label").GetComponent<UILabel>();
        //角色杂货铺
        shopBtn = bottomBar.FindChild("Bottom/ShopBtn").gameObject;
        //召唤
        petButton = bottomBar.FindChild("Bottom/PetBtn").gameObject;
        petBtnLabel = bottomBar.FindChild("Bottom/PetBtn/Label").GetComponent<UILabel>();

        //get基础进化
        getBtn = bottomBar.Find("GetBtn").gameObject;
        // GetBtn and its children sit directly under BottomBar, not under Bottom like most other
        // buttons.
        getBtnLabel = bottomBar.Find("GetBtn/Label").GetComponent<UILabel>();
        getBtnTimeLabel = bottomBar.Find("GetBtn/LabelTime").gameObject;

        // Xin_01 and Xin_02 are children of the enter-game button.
        enterGameXin_01 = bottomBar.FindChild("Bottom/EnterGameBtn/Xin_01").gameObject;
        enterGameXin_02 = bottomBar.FindChild("Bottom/EnterGameBtn/Xin_02").gameObject;
        // GetBtn/Label is kept both as the UILabel in getBtnLabel and as its GameObject here.
        getBtnLabelObj = bottomBar.Find("GetBtn/Label").gameObject;
        getBtnTipsObj = bottomBar.Find("GetBtn/Tips").gameObject;
		
		// Diamond and DiamondNum under GetBtn are kept as GameObjects, and DiamondNum is also
		// cached as a UILabel.
		getBtnDiamond = bottomBar.FindChild("GetBtn/Diamond").gameObject;
		getBtnDiamondNum = bottomBar.FindChild("GetBtn/DiamondNum").gameObject;
		getBtnDiamondNumLabel = bottomBar.FindChild("GetBtn/DiamondNum").GetComponent<UILabel>();

        upgradeBtn = bottomBar.FindChild("Bottom/UpgradeBtn").gameObject;
		
        upgradeBtnLabel = bottomBar.Find("Bottom/UpgradeBtn/Label").GetComponent<UILabel>();
        upgradeBtnLabel2 = bottomBar.Find("Bottom/UpgradeBtn/Label2").GetComponent<UILabel>();
        upgradeBtnLabel3 = bottomBar.Find("Bottom/UpgradeBtn/Label3").GetComponent<UILabel>();
        // There is no Label4 path; upgradeBtnLabel4 is the UILabel on UpgradeBtn/DiamondNum.
        upgradeBtnLabel5 = bottomBar.Find("Bottom/UpgradeBtn/Label5").GetComponent<UILabel>();
		
        upgradeBtnIcon = bottomBar.Find("Bottom/UpgradeBtn/TopIcon").gameObject;
        // The upgrade count label lives under the TopIcon object.
        characterCanUpgradeLevelCountLabel = bottomBar.Find("Bottom/UpgradeBtn/TopIcon/UpgradeCountLabel").GetComponent<UILabel>();
		upgradeDiamondNum = bottomBar.FindChild("Bottom/UpgradeBtn/DiamondNum").gameObject;        
		upgradeDiamond = bottomBar.FindChild("Bottom/UpgradeBtn/Diamond").gameObject;
        upgradeBtnLabel4 = bottomBar.FindChild("Bottom/UpgradeBtn/DiamondNum").GetComponent<UILabel>();
        // UpgradeInfo is kept as a Transform rather than a GameObject, unlike the fields around
        // it.
        UpgradeInfo = bottomBar.FindChild("Bottom/UpgradeBtn/UpgradeInfo");
		// charFragment points at the icon child, while fragmentLabel reads the Value sibling under
		// the same CharFragment node.
		charFragment = bottomBar.Find("Bottom/UpgradeBtn/CharFragment/icon").gameObject;
        // AllPowerfulFragment sits under UpgradeInfo, not directly under UpgradeBtn.
        allPowerful = bottomBar.Find("Bottom/UpgradeBtn/UpgradeInfo/AllPowerfulFragment/AllPowerful").gameObject;
		allPowerfulLabel = bottomBar.Find("Bottom/UpgradeBtn/UpgradeInfo/AllPowerfulFragment/Value").GetComponent<UILabel>();

		fragmentLabel = bottomBar.Find("Bottom/UpgradeBtn/CharFragment/Value").GetComponent<UILabel>();

        //--------------------------------Middle Panel----
        UnityEngine.Transform middle = UISystem.Instance.FindSceneRoot(UIName).FindChild("Middle");
        // Paths here are relative to the Middle transform. InfoPanel holds the character labels
        // below, and InfoPanel2 holds the two labels cached as charGiftNameLabel and
        // charGiftDescLabel.
        infoPanel1 = middle.Find("Info/InfoPanel").gameObject;
        infoPanel2 = middle.Find("Info/InfoPanel2").gameObject;

        leftBtn = middle.FindChild("LeftBtn").gameObject;
        rightBtn = middle.FindChild("RightBtn").gameObject;

        characterNameLabel = middle.Find("Info/InfoPanel/CharacterNameLabel").GetComponent<UILabel>();
        characterAdditionOneCountLabel = middle.Find("Info/InfoPanel/CharacterAdditionOneCountLabel").GetComponent<UILabel>();
        characterAdditionTwoCountLabel = middle.Find("Info/InfoPanel/CharacterAdditionTwoCountLabel").GetComponent<UILabel>();
        characterSkillDesLabel = middle.Find("Info/InfoPanel/CharacterSkillDesLabel").GetComponent<UILabel>();
        characterLevelLabel = middle.Find("Info/InfoPanel/CharacterLevelLabel").GetComponent<UILabel>();

        life = middle.Find("Info/InfoPanel/Life").gameObject;
        // The five life icons are the icon1 to icon5 children of bg1 to bg5 in LifeGroup; life is
        // their common ancestor under Info/InfoPanel.
        lifeOne = middle.Find("Info/InfoPanel/Life/LifeGroup/bg1/icon1").gameObject;
        lifeTwo = middle.Find("Info/InfoPanel/Life/LifeGroup/bg2/icon2").gameObject;
        lifeThree = middle.Find("Info/InfoPanel/Life/LifeGroup/bg3/icon3").gameObject;
        lifeFour = middle.Find("Info/InfoPanel/Life/LifeGroup/bg4/icon4").gameObject;
        lifeFive = middle.Find("Info/InfoPanel/Life/LifeGroup/bg5/icon5").gameObject;

        // InfoPanel2 reuses the child names CharacterNameLabel and CharacterSkillDesLabel from
        // InfoPanel, so only the panel prefix tells them apart.
        charGiftNameLabel = middle.Find("Info/InfoPanel2/CharacterNameLabel").GetComponent<UILabel>();
        charGiftDescLabel = middle.Find("Info/InfoPanel2/CharacterSkillDesLabel").GetComponent<UILabel>();

        KuangList = middle.Find("IconList").gameObject;
        KuangListAll = middle.Find("IconListAll").gameObject;
        // IconList has seven Kuang objects: Middle, Right to Right4, and Left to Left2.
        middleKuang = middle.Find("IconList/Middle/Kuang").gameObject;
        rightKuang = middle.Find("IconList/Right/Kuang").gameObject;
        rightTwoKuang = middle.Find("IconList/Right2/Kuang").gameObject;
        rightThreeKuang = middle.Find("IconList/Right3/Kuang").gameObject;
        rightFourKuang = middle.Find("IconList/Right4/Kuang").gameObject;
        leftKuang = middle.Find("IconList/Left/Kuang").gameObject;
        leftTwoKuang = middle.Find("IconList/Left2/Kuang").gameObject;

        // IconListAll has six, with no Right4 entry, so rightFourKuang has no All counterpart.
        middleKuangAll = middle.Find("IconListAll/Middle/Kuang").gameObject;
        rightKuangAll = middle.Find("IconListAll/Right/Kuang").gameObject;
        rightTwoKuangAll = middle.Find("IconListAll/Right2/Kuang").gameObject;
        rightThreeKuangAll = middle.Find("IconListAll/Right3/Kuang").gameObject;
        leftKuangAll = middle.Find("IconListAll/Left/Kuang").gameObject;
        leftTwoKuangAll = middle.Find("IconListAll/Left2/Kuang").gameObject;

        // Tips/Tip and Character/Model are found from the scene root, not from a panel.
        tip = UISystem.Instance.FindSceneRoot(UIName).Find("Tips/Tip").gameObject;

        character = UISystem.Instance.FindSceneRoot(UIName).Find("Character/Model").gameObject;

        // EndlessBtn sits directly under BottomBar, while CharsGiftBtn sits under Bottom.
        endlessBtn = bottomBar.FindChild("EndlessBtn").gameObject;
        charGiftBtn = bottomBar.Find("Bottom/CharsGiftBtn").gameObject;
        charGiftBtnLabel = bottomBar.Find("Bottom/CharsGiftBtn/Label").GetComponent<UILabel>();
    }

    public UnityEngine.GameObject enterGameBtn;
    public UnityEngine.GameObject shopBtn;
    public UnityEngine.GameObject leftBtn;
    public UnityEngine.GameObject rightBtn;
    public UnityEngine.GameObject upgradeBtn;
    public UnityEngine.GameObject upgradeBtnIcon;

    public UnityEngine.GameObject KuangList;
    public UnityEngine.GameObject KuangListAll;
    public UnityEngine.GameObject middleKuang;
    public UnityEngine.GameObject rightKuang;
    public UnityEngine.GameObject rightTwoKuang;
    public UnityEngine.GameObject rightThreeKuang;
    public UnityEngine.GameObject rightFourKuang;
    public UnityEngine.GameObject leftKuang;
    public UnityEngine.GameObject leftTwoKuang;
    public UnityEngine.GameObject middleKuangAll;
    public UnityEngine.GameObject rightKuangAll;
    public UnityEngine.GameObject rightTwoKuangAll;
    public UnityEngine.GameObject rightThreeKuangAll;
    public UnityEngine.GameObject leftKuangAll;
    public UnityEngine.GameObject leftTwoKuangAll;
    public UnityEngine.GameObject tip;

    public UnityEngine.GameObject character;
    public UnityEngine.GameObject endlessBtn;

    public UnityEngine.GameObject lifeOne;
    public UnityEngine.GameObject lifeTwo;
    public UnityEngine.GameObject lifeThree;
	public UnityEngine.GameObject lifeFour;
	public UnityEngine.GameObject lifeFive;
	
	public UnityEngine.GameObject charFragment;
	public UnityEngine.GameObject allPowerful;
	
    public UnityEngine.GameObject petButton;
    public UnityEngine.GameObject charGiftBtn;

  


    public UnityEngine.GameObject life;

    public UnityEngine.GameObject infoPanel1;
    public UnityEngine.GameObject infoPanel2;

    public UnityEngine.GameObject getBtn;//获得基础进化权限
    public UnityEngine.Transform UpgradeInfo;
    public UnityEngine.GameObject playerguide;
    public UnityEngine.GameObject playerguideBg;

    public UILabel characterNameLabel;
    public UILabel characterLevelLabel;
    public UILabel characterAdditionOneCountLabel;
    public UILabel characterAdditionTwoCountLabel;
    public UILabel characterCanUpgradeLevelCountLabel;
    public UILabel characterSkillDesLabel;

    public UILabel upgradeBtnLabel;
    public UILabel upgradeBtnLabel2;
    public UILabel upgradeBtnLabel3;
	public UILabel upgradeBtnLabel5;
	
	public UnityEngine.GameObject upgradeDiamondNum;
	public UnityEngine.GameObject upgradeDiamond;
    public UILabel upgradeBtnLabel4;
    public UILabel fragmentLabel;
    public UILabel allPowerfulLabel;
	
    public UILabel enterGameBtnLabel;
    public UILabel petBtnLabel;
    public UILabel charGiftBtnLabel;
    public UILabel getBtnLabel;

    public UILabel charGiftNameLabel;//特典
    public UILabel charGiftDescLabel;//特典
    public UnityEngine.GameObject getBtnLabelObj;
    public UnityEngine.GameObject getBtnTipsObj;

	public UnityEngine.GameObject getBtnDiamondNum;
	public UnityEngine.GameObject getBtnDiamond;
	public UILabel getBtnDiamondNumLabel;
    public UnityEngine.GameObject getBtnTimeLabel;

    public UnityEngine.GameObject enterGameXin_01;
    public UnityEngine.GameObject enterGameXin_02;

    /// <summary>
    /// The root GameObject of the whole screen, set first in the constructor.
    /// </summary>
    public UnityEngine.GameObject mainRoot;
}
