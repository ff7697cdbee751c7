/*
 * Looks up the character upgrade screen's widgets once and keeps them for other code to read and
 * drive. The constructor asks UISystem for the scene root registered under this class's name. It
 * then resolves every widget by a fixed path under that root and stores it in a public field.
 * Nothing runs after construction, so the fields are plain references. Every path must exist:
 * Transform.Find returns null on a miss, and the .gameObject or GetComponent call after it then
 * throws, ending construction partway.
 */
using UnityEngine;

public class CharacterUpgradeUI 
{
    public GameObject panel;
    public GameObject bottom;
    public GameObject upgradeBtn;
    public GameObject upgradeToMaxBtn;
    public GameObject greyBtn;
    public GameObject tip;
    public GameObject charFragment;
    public GameObject allPowerful;
    public GameObject curLifeOne;
    public GameObject curLifeTwo;
    public GameObject curLifeThree;
    public GameObject curLifeFour;
    public GameObject curLifeFive;
    /// <summary>
    /// The whole Next column under UpgradePanel/Panel, the parent of every next* label and life
    /// icon below.
    /// </summary>
    public GameObject next;
    public GameObject nextLifeOne;
    public GameObject nextLifeTwo;
    public GameObject nextLifeThree;
    public GameObject nextLifeFour;
    public GameObject nextLifeFive;
    public GameObject TipIcon;
    public GameObject playerguide;
    public GameObject playerguideBg;


    public UILabel curLevelLabel;
    public UILabel nextLevelLabel;
    public UILabel curItemLabel;
    public UILabel nextItemLabel;
    public UILabel curGoldLabel;
    public UILabel nextGoldLabel;
    public UILabel upgradeBtnLabel;
    public UILabel upgradeBtnLabel2;
    public UILabel costLabel;
    public UILabel allPowerfulLabel;
    public UILabel leaveLevel;
    public UILabel maxlevelLabel;
    public UIProgressBar costProgressBar;
    public UILabel godNormalBtnLabel;
    public UILabel godGreyBtnLabel;

    public UISprite progressSprite;

    public GameObject mainRoot;

    /// <summary>
    /// Returns the type name "CharacterUpgradeUI", which is the key passed to FindSceneRoot, so
    /// renaming the class changes which scene root is looked up.
    /// </summary>
    public static string UIName
    {
        get
        {
            return typeof(CharacterUpgradeUI).Name;
        }
    }

    public CharacterUpgradeUI()
    {
        // Every later Find is relative to trans, so this lookup must succeed first; a null root
        // makes trans.gameObject throw.
        Transform trans = UISystem.Instance.FindSceneRoot(UIName);

        mainRoot = trans.gameObject;
        playerguide = trans.Find("PlayerGuide").gameObject;
        // Uses the full path from the root rather than going through the PlayerGuide object found
        // just above.
        playerguideBg = trans.Find("PlayerGuide/bg").gameObject;

        panel = trans.Find("UpgradePanel/Panel").gameObject;
        bottom = trans.Find("BottomBar/Bottom").gameObject;
        curLevelLabel = trans.Find("UpgradePanel/Panel/Current/Level").GetComponent<UILabel>();
        nextLevelLabel = trans.Find("UpgradePanel/Panel/Next/Level").GetComponent<UILabel>();
        curItemLabel = trans.Find("UpgradePanel/Panel/Current/PropAdd/Label").GetComponent<UILabel>();
        nextItemLabel = trans.Find("UpgradePanel/Panel/Next/PropAdd/Label").GetComponent<UILabel>();
        curGoldLabel = trans.Find("UpgradePanel/Panel/Current/GoldAdd/Label").GetComponent<UILabel>();
        nextGoldLabel = trans.Find("UpgradePanel/Panel/Next/GoldAdd/Label").GetComponent<UILabel>();

        upgradeBtn = trans.Find("BottomBar/Bottom/UpgradeButton").gameObject;
        upgradeToMaxBtn = trans.Find("BottomBar/Bottom/GodButton").gameObject;
        // The god button and the grey button each carry their own Label child, held separately so
        // either caption can be set on its own.
        godNormalBtnLabel = trans.Find("BottomBar/Bottom/GodButton/Label").GetComponent<UILabel>();
        greyBtn = trans.Find("BottomBar/Bottom/GreyButton").gameObject;
        godGreyBtnLabel = trans.Find("BottomBar/Bottom/GreyButton/Label").GetComponent<UILabel>();
        upgradeBtnLabel = trans.Find("BottomBar/Bottom/UpgradeButton/Label").GetComponent<UILabel>();
        upgradeBtnLabel2 = trans.Find("BottomBar/Bottom/UpgradeButton/Label2").GetComponent<UILabel>();
        // The cost text sits under charFragment, which is nested inside UpgradeButton, not
        // directly under Bottom.
        costLabel = trans.Find("BottomBar/Bottom/UpgradeButton/charFragment/Label").GetComponent<UILabel>();
        maxlevelLabel = trans.Find("BottomBar/Bottom/UpgradeButton/Label3").GetComponent<UILabel>();
        charFragment = trans.Find("BottomBar/Bottom/UpgradeButton/charFragment").gameObject;
        // The progress bar is a component on the charFragment object itself, the same object whose
        // child Label feeds costLabel.
        costProgressBar = charFragment.transform.GetComponent<UIProgressBar>();
        tip = trans.Find("Tips/Tip").gameObject;
        

        // FindChild resolves the path the same way as Find, and trans.transform is trans itself,
        // so this is an ordinary relative lookup.
        allPowerful = trans.transform.FindChild("UpgradeBar/AllPowerful").gameObject;
        allPowerfulLabel = trans.transform.Find("UpgradeBar/allPowerfulFragment/Label").GetComponent<UILabel>();
        next = trans.Find("UpgradePanel/Panel/Next").gameObject;
        // Each life group has slots bg1 to bg5, and the field word One to Five matches the slot
        // number in both Current and Next.
        curLifeOne = trans.Find("UpgradePanel/Panel/Current/LifeGroup/bg1/icon").gameObject;
        curLifeTwo = trans.Find("UpgradePanel/Panel/Current/LifeGroup/bg2/icon").gameObject;
        curLifeThree = trans.Find("UpgradePanel/Panel/Current/LifeGroup/bg3/icon").gameObject;
        curLifeFour = trans.Find("UpgradePanel/Panel/Current/LifeGroup/bg4/icon").gameObject;
        curLifeFive = trans.Find("UpgradePanel/Panel/Current/LifeGroup/bg5/icon").gameObject;
        nextLifeOne = trans.Find("UpgradePanel/Panel/Next/LifeGroup/bg1/icon").gameObject;
        nextLifeTwo = trans.Find("UpgradePanel/Panel/Next/LifeGroup/bg2/icon").gameObject;
        nextLifeThree = trans.Find("UpgradePanel/Panel/Next/LifeGroup/bg3/icon").gameObject;
        nextLifeFour = trans.Find("UpgradePanel/Panel/Next/LifeGroup/bg4/icon").gameObject;
        nextLifeFive = trans.Find("UpgradePanel/Panel/Next/LifeGroup/bg5/icon").gameObject;

        TipIcon = trans.Find("BottomBar/Bottom/UpgradeButton/TipIcon").gameObject;
        // leaveLevel is the Label under TipIcon, so it sits inside the upgrade button's hierarchy.
        leaveLevel = trans.Find("BottomBar/Bottom/UpgradeButton/TipIcon/Label").GetComponent<UILabel>();
    }
}
