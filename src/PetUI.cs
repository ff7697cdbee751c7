/*
 * Holds a reference to each widget of the pet screen so its manager can drive them without
 * searching the hierarchy again. The constructor finds the scene root registered under UIName and
 * resolves each child by a fixed path. It therefore has to run after that scene is loaded, and
 * renaming or moving a node breaks the matching lookup with a NullReferenceException during
 * construction. Several fields reach the same node through different types: a GameObject for
 * showing or hiding and a UILabel for setting text.
 */
using UnityEngine;
public class PetUI
{
    public GameObject panel;
    public GameObject bottom;

    public GameObject leftButton;
    public GameObject rightButton;
    /// <summary>
    /// These select buttons sit under Middle, apart from the bottom-bar buttons of the same side.
    /// </summary>
    public GameObject leftSelectButton;
    public GameObject rightSelectButton;
    public GameObject callButton;
    public GameObject buyButton;

    public UILabel callBtnLabel;
    public UILabel curPetNameLabel;
    public UILabel levelLabel;
    public UILabel curMoneyAdditionLabel;
    public UILabel curScoreAdditionLabel;
    public UILabel curPetSkillLabel;
    public UILabel leftBtnLabel;
    public UILabel leftBtnLabel2;
    public UILabel leftBtnLabel3;
    public GameObject leftBtnIcon;
    public UILabel leftBtnIconLabel;
    public UILabel rightBtnLabel;
    public GameObject tip1;
    public GameObject tip2;
    public GameObject tipIcon1;
    public UILabel leaveLevel;
    /// <summary>
    /// Each pet icon and the gift icon come with a selection highlight, which is its child named
    /// bg, and a TweenPosition on the icon itself.
    /// </summary>
    public GameObject hamPetIcon;
    public GameObject hamPetSelected;
    public GameObject cocoPetIcon;
    public GameObject cocoPetSelected;
    public GameObject xiaoluPetIcon;
    public GameObject xiaoluPetSelected;
    public GameObject petGiftIcon;
    public GameObject petGiftSelected;
    public TweenPosition hamPetIconPosition;
    public TweenPosition cocoPetIconPosition;
    public TweenPosition xiaoluPetIconPosition;
    public TweenPosition petGiftIconPosition;

    /// <summary>
    /// leftBtnLabelObj shares its node with leftBtnLabel, and leftBtnDiamondNum shares its node
    /// with leftBtnDiamondLabel, so one field toggles visibility while the other sets text.
    /// </summary>
    public GameObject leftBtnLabelObj;
    public GameObject leftBtnDiamond;
    public GameObject leftBtnDiamondNum;
    public UILabel leftBtnDiamondLabel;

    public GameObject infoPanel;
    public GameObject infoPanel2;//领取面板
    public GameObject getBtn;//领取按钮
    /// <summary>
    /// getBtnLabelObj and getBtnLabelValue, like getBtnDiamondNum and getBtnDiamondNumLabel, are
    /// the same node seen as a GameObject and as a UILabel.
    /// </summary>
    public GameObject getBtnLabelObj;
    public UILabel getBtnLabelValue;
    public GameObject getBtnTipsObj;
    public GameObject getBtnDiamond;
    public GameObject getBtnDiamondNum;
    public UILabel getBtnDiamondNumLabel;

    public GameObject leftButtonXin_01;
    public GameObject leftButtonXin_02;
    public Transform uiRoot;
    public GameObject effectSprite;
    public GameObject effect;
    public GameObject leftBtnUpgrade;

    public PetUI()
    {
        // Every lookup below is relative to this root, so it must be resolved first; the root is
        // found by UIName, which is the class name.
        uiRoot = UISystem.Instance.FindSceneRoot(UIName);
        panel = uiRoot.Find("Middle/Panel/Anchor").gameObject;
        bottom = uiRoot.Find("BottomBar/Bottom").gameObject;
        leftButton = uiRoot.Find("BottomBar/Bottom/LeftBtn").gameObject;
        rightButton = uiRoot.Find("BottomBar/Bottom/RightBtn").gameObject;
        leftSelectButton = uiRoot.Find("Middle/LeftBtn").gameObject;
        rightSelectButton = uiRoot.Find("Middle/RightBtn").gameObject;
        callButton = uiRoot.Find("Middle/Panel/Anchor/Button/CallBtn").gameObject;
        buyButton = uiRoot.Find("Middle/Panel/Anchor/Button/BuyBtn").gameObject;
        effectSprite = uiRoot.Find("Middle/Panel/Anchor/Button/CallBtn/effectSprite").gameObject;
        effect = uiRoot.Find("Middle/Panel/Anchor/Button/CallBtn/Eff_petui_01").gameObject;
        callBtnLabel = uiRoot.Find("Middle/Panel/Anchor/Button/CallBtn/Label").GetComponent<UILabel>();
        curPetNameLabel = uiRoot.Find("Middle/Panel/Anchor/InfoPanel/PetNameLabel").GetComponent<UILabel>();
        leftBtnLabel = uiRoot.Find("BottomBar/Bottom/LeftBtn/Label").GetComponent<UILabel>();
        leftBtnLabel2 = uiRoot.Find("BottomBar/Bottom/LeftBtn/Label2").GetComponent<UILabel>();
        leftBtnLabel3 = uiRoot.Find("BottomBar/Bottom/LeftBtn/Label3").GetComponent<UILabel>();
        rightBtnLabel = uiRoot.Find("BottomBar/Bottom/RightBtn/Label").GetComponent<UILabel>();
        leftBtnIcon = uiRoot.Find("BottomBar/Bottom/LeftBtn/Sprite").gameObject;
        leftBtnIconLabel = uiRoot.Find("BottomBar/Bottom/LeftBtn/Sprite/Label").GetComponent<UILabel>();
        leftBtnLabelObj = uiRoot.Find("BottomBar/Bottom/LeftBtn/Label").gameObject;
        // FindChild resolves these paths the same way Find does on the other lines.
        leftBtnDiamond = uiRoot.FindChild("BottomBar/Bottom/LeftBtn/Diamond").gameObject;
        leftBtnDiamondNum = uiRoot.FindChild("BottomBar/Bottom/LeftBtn/DiamondNum").gameObject;
        leftBtnDiamondLabel = uiRoot.FindChild("BottomBar/Bottom/LeftBtn/DiamondNum").GetComponent<UILabel>();
        levelLabel = uiRoot.Find("Middle/Panel/Anchor/InfoPanel/PetLevelLabel").GetComponent<UILabel>();
        curMoneyAdditionLabel = uiRoot.Find("Middle/Panel/Anchor/InfoPanel/PetAdditionGoldCountLabel").GetComponent<UILabel>();
        curScoreAdditionLabel = uiRoot.Find("Middle/Panel/Anchor/InfoPanel/PetAdditionScoreCountLabel").GetComponent<UILabel>();
        curPetSkillLabel = uiRoot.Find("Middle/Panel/Anchor/InfoPanel/CharacterSkillDesLabel").GetComponent<UILabel>();
        // The tips hang directly under the root, outside both the middle panel and the bottom bar.
        tip1 = uiRoot.FindChild("Tips/tip1").gameObject;
        tip2 = uiRoot.FindChild("Tips/tip2").gameObject;
        tipIcon1 = uiRoot.Find("BottomBar/Bottom/LeftBtn/TipIcon").gameObject;
        leaveLevel = uiRoot.Find("BottomBar/Bottom/LeftBtn/TipIcon/Label").GetComponent<UILabel>();
        hamPetIcon = uiRoot.Find("BottomBar/Bottom/Icon/Ham").gameObject;
        // The highlight is searched under the icon's own transform, so the icon line just above
        // must run first.
        hamPetSelected = hamPetIcon.transform.Find("bg").gameObject;
        cocoPetIcon = uiRoot.Find("BottomBar/Bottom/Icon/Coco").gameObject;
        cocoPetSelected = cocoPetIcon.transform.Find("bg").gameObject;
        xiaoluPetIcon = uiRoot.Find("BottomBar/Bottom/Icon/XiaoLu").gameObject;
        xiaoluPetSelected = xiaoluPetIcon.transform.Find("bg").gameObject;
        petGiftIcon = uiRoot.Find("BottomBar/Bottom/Icon/gift").gameObject;
        petGiftSelected = petGiftIcon.transform.Find("bg").gameObject;
        // These lines do not fail if an icon lacks a TweenPosition; the field is left null and the
        // error only appears where it is first used.
        hamPetIconPosition = hamPetIcon.GetComponent<TweenPosition>();
        cocoPetIconPosition = cocoPetIcon.GetComponent<TweenPosition>();
        xiaoluPetIconPosition = xiaoluPetIcon.GetComponent<TweenPosition>();
        petGiftIconPosition = petGiftIcon.GetComponent<TweenPosition>();

        infoPanel = uiRoot.Find("Middle/Panel/Anchor/InfoPanel").gameObject;
        infoPanel2 = uiRoot.Find("Middle/Panel/Anchor/InfoPanel2").gameObject;
        // The claim button sits directly under BottomBar, outside Bottom, and its parts are found
        // relative to its own transform.
        getBtn = uiRoot.Find("BottomBar/getBtn").gameObject;
        getBtnLabelObj = getBtn.transform.Find("Label").gameObject;
        getBtnLabelValue = getBtn.transform.Find("Label").GetComponent<UILabel>();
        getBtnTipsObj = getBtn.transform.Find("Tips").gameObject;
        getBtnDiamond = getBtn.transform.Find("Diamond").gameObject;
        getBtnDiamondNum = getBtn.transform.Find("DiamondNum").gameObject;
        getBtnDiamondNumLabel = getBtn.transform.Find("DiamondNum").GetComponent<UILabel>();

        leftButtonXin_01 = uiRoot.Find("BottomBar/Bottom/LeftBtn/Xin_01").gameObject;
        leftButtonXin_02 = uiRoot.Find("BottomBar/Bottom/LeftBtn/Xin_02").gameObject;

        leftBtnUpgrade = uiRoot.Find("BottomBar/Bottom/LeftBtn/Sprite/Upgrade").gameObject;
    }

    public static string UIName
    {
        get
        {
            // Yields "PetUI", which names the scene root the constructor looks up.
            return typeof(PetUI).Name;
        }
    }
}
