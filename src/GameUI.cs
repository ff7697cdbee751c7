/*
 * Looks up every widget of the run screen once and keeps a handle to each. The constructor gets
 * the scene root named by UIName from UISystem. It then follows fixed child paths to the HUD
 * widgets under its Game child, and to each popup panel (Pause, TwoConfirm, Revive, BuyProps and
 * the two player guides) directly under the root. Other code reads and toggles these public
 * fields, and the class keeps no other state. Construction ends by switching off the countdown,
 * the swipe guide and every panel, so each new instance starts with them hidden.
 */
using UnityEngine;

/// <summary>
/// View of the run's screen: the HUD (distance, gold, score, lives, gift boxes, the start
/// countdown, the item buttons), and the pause, leave-confirm, revive, buy-items and first-play
/// guide panels. Widgets are found by path under the scene root named after this class.
/// </summary>
public class GameUI
{
    /// <summary>
    /// The class name, "GameUI". It is both the scene root looked up here and the key used with
    /// ShowUI and DelUI, so renaming the class changes both.
    /// </summary>
    public static string UIName { get { return typeof(GameUI).Name; } }

    /// <summary>
    /// The scene root itself. HUD widgets sit under its Game child, and each popup panel is a
    /// direct child of it.
    /// </summary>
    public GameObject root;

    //HUD
    public GameObject pauseBtn;
    /// <summary>
    /// The UIButton component on pauseBtn, resolved once at construction.
    /// </summary>
    public UIButton pauseUIButton;
    public UILabel distanceLabel;
    public UILabel currrencyLabel;
    public GameObject scoreBg;
    public UILabel scoreLabel;
    public UILabel LifeLabelBg;
    public UILabel LifeLabelFg_01;
    public UILabel LifeLabelFg_02;
    public GameObject fpsObj;
    public UILabel fpsLabel;
    public GameObject timeObj;
    public UILabel useTimeLabel;
    public GameObject giftBox;
    public UISprite giftBoxSprite;
    public UILabel giftBoxLabel;
    public GameObject countdownObj;
    public GameObject countdownNum_01;
    public GameObject countdownNum_02;
    public GameObject countdownNum_03;
    public GameObject props;
    /// <summary>
    /// The Props component on the props object. GetComponent returns null rather than throwing if
    /// the object has none, so this field can be null.
    /// </summary>
    public Props propScript;
    public Transform petSkillParent;
    public Transform NpcScoreParent;

    //滑动方向指引
    public Transform up;
    public Transform down;
    public Transform left;
    public Transform right;
    public Transform finger;

    //暂停
    public GameObject pause;
    /// <summary>
    /// The pause panel's Anim child. The panel's buttons and counters are found under it, not under
    /// pause itself.
    /// </summary>
    public Transform pauseUI;
    public GameObject continueBtn;
    public GameObject backBtn;
    public UILabel pauseCurrentCoinNum;
    public GameObject pauseGiftBox;
    public UILabel pauseCurrentGiftBoxNum;
    public GameObject pauseRedPacket;

    //确认返回
    public GameObject twoConfirm;
    public Transform twoConfirmUI;
    public GameObject twoConfirmSureBtn;
    public GameObject twoConfirmCancelBtn;

    //复活
    public GameObject revive;
    public GameObject confirmBtn;
    public UILabel confirmBtnLabel;
    public GameObject confirmXin_01;
    public GameObject confirmXin_02;
    public GameObject cancelBtn;
    public UILabel nowDistance;
    public UILabel nowGrades;
    public UILabel bestLabel;
    public GameObject costSign;
    public UILabel costLabel;
    public UILabel costLabel2;
    public UILabel reviveCurrentCoinNum;
    public GameObject reviveGiftBox;
    public UILabel reviveCurrentGiftBoxNum;
    public GameObject reviveRedPacket;

    //购买道具
    public GameObject buyProps;
    public GameObject buyMangetBtn;
    public UILabel buyMagnetNum;
    public GameObject buyInvincibleBtn;
    public UILabel buyInvincibleNum;
    public GameObject buyHelmetBtn;
    public UILabel buyHelmetNum;
    public GameObject buyPropsContinueBtn;

    //新手指引
    public GameObject playerguideOne;
    public GameObject playerguideOneBg;
    public GameObject playerguideTwo;
    public GameObject playerguideTwoBg;
    public GameObject playerguidefinger;

    public GameUI()
    {
        // The root is read straight away through tf.gameObject, so the scene root must already
        // exist when GameUI is created.
        Transform tf = UISystem.Instance.FindSceneRoot(UIName);
        root = tf.gameObject;

        // FindChild returns null for a missing path, and the .gameObject or GetComponent call that
        // follows would then throw. Each path must therefore match the prefab's hierarchy exactly;
        // a path such as "Distance/Value" goes down two levels.
        Transform game = tf.FindChild("Game");
        pauseBtn = game.FindChild("PauseButton").gameObject;
        pauseUIButton = pauseBtn.GetComponent<UIButton>();
        distanceLabel = game.FindChild("Distance/Value").GetComponent<UILabel>();
        currrencyLabel = game.FindChild("Currency/Value").GetComponent<UILabel>();
        scoreBg = game.FindChild("Score").gameObject;
        scoreLabel = game.FindChild("Score/Value").GetComponent<UILabel>();
        LifeLabelBg = game.FindChild("Life/Bg").GetComponent<UILabel>();
        LifeLabelFg_01 = game.FindChild("Life/Fg_01").GetComponent<UILabel>();
        LifeLabelFg_02 = game.FindChild("Life/Fg_02").GetComponent<UILabel>();
        // The FPS and Time readouts each keep both their container object, for showing or hiding,
        // and the label inside it.
        fpsObj = game.FindChild("FPS").gameObject;
        fpsLabel = game.FindChild("FPS/Label").GetComponent<UILabel>();
        timeObj = game.FindChild("Time").gameObject;
        useTimeLabel = game.FindChild("Time/Label").GetComponent<UILabel>();
        giftBox = game.FindChild("GiftBox").gameObject;
        giftBoxSprite = game.FindChild("GiftBox/Sprite").GetComponent<UISprite>();
        giftBoxLabel = game.FindChild("GiftBox/Label").GetComponent<UILabel>();
        countdownObj = game.FindChild("Countdown").gameObject;
        countdownNum_01 = game.FindChild("Countdown/Num_01").gameObject;
        countdownNum_02 = game.FindChild("Countdown/Num_02").gameObject;
        countdownNum_03 = game.FindChild("Countdown/Num_03").gameObject;
        props = game.FindChild("Props").gameObject;
        propScript = props.GetComponent<Props>();
        petSkillParent = game.FindChild("PetSkillParent");
        NpcScoreParent = game.FindChild("NpcScoreParent");
        // The four arrows and the finger share the Guide node under Game. They are kept as
        // Transforms and hidden at the end of the constructor.
        up = game.FindChild("Guide/Up");
        down = game.FindChild("Guide/Down");
        left = game.FindChild("Guide/Left");
        right = game.FindChild("Guide/Right");
        finger = game.FindChild("Guide/Finger");

        // The popup panels hang off the root, not off Game, so switching Game off would leave them
        // as they are.
        pause = tf.FindChild("Pause").gameObject;
        pauseUI = pause.transform.FindChild("Anim");
        continueBtn = pauseUI.FindChild("ContinueButton").gameObject;
        backBtn = pauseUI.FindChild("BackButton").gameObject;
        pauseCurrentCoinNum = pauseUI.FindChild("Coin/Value").GetComponent<UILabel>();
        pauseGiftBox = pauseUI.FindChild("GiftBox").gameObject;
        pauseCurrentGiftBoxNum = pauseUI.FindChild("GiftBox/Value").GetComponent<UILabel>();
        pauseRedPacket = pauseUI.FindChild("RedPacket").gameObject;

        twoConfirm = tf.FindChild("TwoConfirm").gameObject;
        twoConfirmUI = twoConfirm.transform.FindChild("Anim");
        twoConfirmSureBtn = twoConfirmUI.FindChild("SureButton").gameObject;
        twoConfirmCancelBtn = twoConfirmUI.FindChild("CancelButton").gameObject;

        revive = tf.FindChild("Revive").gameObject;
        // reviveAnim and buyAnim stay local. Only the panel object and the widgets found under its
        // Anim child are kept.
        Transform reviveAnim = revive.transform.FindChild("Anim");
        confirmBtn = reviveAnim.FindChild("ConfirmButton").gameObject;
        confirmBtnLabel = reviveAnim.FindChild("ConfirmButton/Label").GetComponent<UILabel>();
        // Two child objects of the confirm button, resolved next to its label, CostSign and the
        // two cost labels.
        confirmXin_01 = reviveAnim.FindChild("ConfirmButton/Xin_01").gameObject;
        confirmXin_02 = reviveAnim.FindChild("ConfirmButton/Xin_02").gameObject;
        costSign = reviveAnim.FindChild("ConfirmButton/CostSign").gameObject;
        costLabel = reviveAnim.FindChild("ConfirmButton/Cost").GetComponent<UILabel>();
        costLabel2 = reviveAnim.FindChild("ConfirmButton/Cost2").GetComponent<UILabel>();
        cancelBtn = reviveAnim.FindChild("CancelButton").gameObject;
        nowDistance = reviveAnim.FindChild("NowDistance").GetComponent<UILabel>();
        nowGrades = reviveAnim.FindChild("NowGrades").GetComponent<UILabel>();
        bestLabel = reviveAnim.FindChild("Best").GetComponent<UILabel>();
        reviveCurrentCoinNum = reviveAnim.FindChild("Coin/Value").GetComponent<UILabel>();
        reviveGiftBox = reviveAnim.FindChild("GiftBox").gameObject;
        reviveCurrentGiftBoxNum = reviveAnim.FindChild("GiftBox/Value").GetComponent<UILabel>();
        reviveRedPacket = reviveAnim.FindChild("RedPacket").gameObject;

        buyProps = tf.FindChild("BuyProps").gameObject;
        Transform buyAnim = buyProps.transform.FindChild("Anim");
        // Each item row (Magnet, Invincible, Helmet) has the same BuyButton and Num layout. The
        // magnet button's field is spelled buyMangetBtn.
        buyMangetBtn = buyAnim.FindChild("Magnet/BuyButton").gameObject;
        buyMagnetNum = buyAnim.FindChild("Magnet/Num").GetComponent<UILabel>();
        buyInvincibleBtn = buyAnim.FindChild("Invincible/BuyButton").gameObject;
        buyInvincibleNum = buyAnim.FindChild("Invincible/Num").GetComponent<UILabel>();
        buyHelmetBtn = buyAnim.FindChild("Helmet/BuyButton").gameObject;
        buyHelmetNum = buyAnim.FindChild("Helmet/Num").GetComponent<UILabel>();
        buyPropsContinueBtn = buyAnim.FindChild("ContinueButton").gameObject;

        // Of the guides' children, only the two Bg objects and the second guide's Finger are kept.
        playerguideOne = tf.FindChild("PlayerGuideOne").gameObject;
        playerguideOneBg = playerguideOne.transform.FindChild("Bg").gameObject;
        playerguideTwo = tf.FindChild("PlayerGuideTwo").gameObject;
        playerguideTwoBg = playerguideTwo.transform.FindChild("Bg").gameObject;
        playerguidefinger = playerguideTwo.transform.FindChild("Finger").gameObject;

        // Panels and guides that GameUIMgr shows on demand start hidden, as the screen's prefab
        // holds them.
        countdownObj.SetActive(false);
        // The guide fields are Transforms, so they are hidden through their gameObject.
        up.gameObject.SetActive(false);
        down.gameObject.SetActive(false);
        left.gameObject.SetActive(false);
        right.gameObject.SetActive(false);
        finger.gameObject.SetActive(false);
        // Every popup panel starts hidden, whatever active state the prefab saved.
        pause.SetActive(false);
        twoConfirm.SetActive(false);
        revive.SetActive(false);
        buyProps.SetActive(false);
        playerguideOne.SetActive(false);
        playerguideTwo.SetActive(false);
    }
}
