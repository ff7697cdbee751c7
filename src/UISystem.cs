/*
 * Owns the interface root: Init instantiates the root prefab, reads its camera and Root transform,
 * computes the screen size in UI units, then constructs the UI managers, which register themselves
 * by name through RegisterUIMgr. ShowUI, LoadUI, CloseUI and DelUI then move a named UI between
 * two tracked states: loaded (instantiated, hidden, Init called) in openedUI, and visible (active,
 * Open called) in openingUI. Views live in uiSceneViews and managers in uiSceneMgrs, both keyed by
 * the same UI name. Init must run before the other calls, because uiSceneParent and the managers
 * are set up there.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISystem
{
    //UI管理器
    public LoginUIMgr loginUIMgr = null;

    public CheckUpdateUIMgr checkUpdateUIMgr = null;

    public MsgBoxUIMgr msgBoxUIMgr = null;

    public LoadSceneUIMgr loadSceneUIMgr = null;

    public MenuUIMgr menuUIMgr = null;

    public GameUIMgr gameUIMgr = null;

    public PetUIMgr petUIMgr = null;

    public CharacterSelectUIMgr characterSelectUIMgr = null;

    public CharacterUpgradeUIMgr characterUpgradeUIMgr = null;

    public MessageUIMgr messageUIMgr = null;

    public SelectLevelUIMgr selectLevelUIMgr = null;

    public LevelConditionUIMgr levelConditionUIMgr = null;

    public GameLevelUIMgr gameLevelUIMgr = null;

    public CharGiftUIMgr charGiftUIMgr = null;

    public IntensifyUIMgr intensifyUIMgr = null;

    public MonthCardTipUIMgr monthCardTipUIMgr = null;

    public LoadingUIMgr loadingUIMgr = null;

    public GoodGiftOneUIMgr goodGiftOneUIMgr = null;

    public GoodGiftTwoUIMgr goodGiftTwoUIMgr = null;

    public GoodGiftThreeUIMgr goodGiftThreeUIMgr = null;

    public GoodGiftPlayerUIMgr goodGiftPlayerUIMgr = null;

    public GoodGiftPetUIMgr goodGiftPetUIMgr = null;

    public PetGiftUIMgr petGiftUIMgr = null;

    public GiftCenterUIMgr giftCenterUIMgr = null;

    public MissionResultUIMgr missionResultUIMgr = null;

    public EndlessResultUIMgr endlessResultUIMgr = null;

    public AttendanceUIMgr attendanceUIMgr = null;

    public RechargeShopUIMgr rechargeShopUIMgr = null;

	public PropShopUIMgr propShopUIMgr = null;

	public PropUpgradeUIMgr propUpgradeUIMgr = null;

	public VipUIMgr vipUIMgr = null;

    public TopStatusUIMgr topStatusUIMgr = null;

    public LotteryUIMgr lotteryUIMgr = null;

    public AdBoxUIMgr adBoxUIMgr = null;

    public LogoUIMgr logoUIMgr = null;

    /// <summary>
    /// Every UI view is instantiated under this transform, and FindSceneRoot searches only its
    /// direct children by name.
    /// </summary>
    private Transform uiSceneParent = null;                                            //UI的parent对象
    public Camera uiCamera;
    /// <summary>
    /// Screen size in UI units, filled by Init and used by SetSpriteFullScreen.
    /// </summary>
    public int uiWidth;
    public int uiHeight;

    /// <summary>
    /// UIs that are instantiated and have had Init called; a name stays here while hidden, until
    /// DelUI removes it.
    /// </summary>
    private List<string> openedUI = new List<string>();
    /// <summary>
    /// UIs currently shown, in the order they were opened; ResortUI turns this order into panel
    /// depths.
    /// </summary>
    private List<string> openingUI = new List<string>();

    /// <summary>
    /// One manager per UI name; the first registration for a name is kept.
    /// </summary>
    private Dictionary<string, BaseUIMgr> uiSceneMgrs = new Dictionary<string, BaseUIMgr>();
    /// <summary>
    /// Instantiated view root per UI name, added by LoadUIScene and removed by DelUI.
    /// </summary>
    private Dictionary<string, GameObject> uiSceneViews = new Dictionary<string, GameObject>();

    public UISystem()
    {

    }

    private static UISystem _instance = null;
    public static UISystem Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UISystem();
            }
            return _instance;
        }
    }

    public void Init()
    {
        // The root prefab is named after this class, so it is loaded from UI/Scene/UISystem.
        GameObject uiObject = (GameObject)(Object.Instantiate(Resources.Load("UI/Scene/" + typeof(UISystem).Name)));
        uiObject.name = typeof(UISystem).Name;
        uiCamera = uiObject.transform.Find("Camera").GetComponent<Camera>();
        uiSceneParent = uiObject.transform.Find("Root").transform;
        //获取UI的长宽(用于计算相应的不可见区域)
        UIRoot root = uiObject.transform.GetComponent<UIRoot>();
        // Screen pixels are scaled by activeHeight over screen height: with activeHeight 640 on a
        // 720 by 1280 portrait screen the ratio is 0.5, so uiWidth is 360 and uiHeight 640.
        float ratio = (float)root.activeHeight / (float)Screen.height;
        uiWidth = Mathf.CeilToInt((int)Screen.width * ratio);
        uiHeight = Mathf.CeilToInt((int)Screen.height * ratio);

        // Constructors such as VipUIMgr's register through UISystem.Instance, which by now
        // resolves to this instance.
        RegisterUIScene();
    }

    /// <summary>
    /// 注册UI
    /// </summary>
    private void RegisterUIScene()
    {
        loginUIMgr = new LoginUIMgr();

        checkUpdateUIMgr = new CheckUpdateUIMgr();

        msgBoxUIMgr = new MsgBoxUIMgr();

        loadSceneUIMgr = new LoadSceneUIMgr();

        menuUIMgr = new MenuUIMgr();

        gameUIMgr = new GameUIMgr();

        petUIMgr = new PetUIMgr();

        characterSelectUIMgr = new CharacterSelectUIMgr();

        characterUpgradeUIMgr = new CharacterUpgradeUIMgr();

        messageUIMgr = new MessageUIMgr();

        selectLevelUIMgr = new SelectLevelUIMgr();

        levelConditionUIMgr = new LevelConditionUIMgr();

        gameLevelUIMgr = new GameLevelUIMgr();

        charGiftUIMgr = new CharGiftUIMgr();

        intensifyUIMgr = new IntensifyUIMgr();

        monthCardTipUIMgr = new MonthCardTipUIMgr();

        loadingUIMgr = new LoadingUIMgr();

        goodGiftOneUIMgr = new GoodGiftOneUIMgr();

        goodGiftTwoUIMgr = new GoodGiftTwoUIMgr();

        goodGiftThreeUIMgr = new GoodGiftThreeUIMgr();

        goodGiftPlayerUIMgr = new GoodGiftPlayerUIMgr();

        goodGiftPetUIMgr = new GoodGiftPetUIMgr();

        petGiftUIMgr = new PetGiftUIMgr();

        giftCenterUIMgr = new GiftCenterUIMgr();

        missionResultUIMgr = new MissionResultUIMgr();

        endlessResultUIMgr = new EndlessResultUIMgr();

        attendanceUIMgr = new AttendanceUIMgr();

        rechargeShopUIMgr = new RechargeShopUIMgr();

        propShopUIMgr = new PropShopUIMgr();

        propUpgradeUIMgr = new PropUpgradeUIMgr();

        vipUIMgr = new VipUIMgr();

        lotteryUIMgr = new LotteryUIMgr();

        topStatusUIMgr = new TopStatusUIMgr();

        adBoxUIMgr = new AdBoxUIMgr();

        logoUIMgr = new LogoUIMgr();
    }

    /// <summary>
    /// 添加到 uiSceneMgrs 集合
    /// </summary>
    public void RegisterUIMgr(string name, BaseUIMgr uiMgr)
    {
        // A duplicate name is ignored rather than replacing the earlier manager.
        if (!uiSceneMgrs.ContainsKey(name))
        {
            uiSceneMgrs.Add(name, uiMgr);
        }
    }

    /// <summary>
    /// 查询某UI是否已被加载到场景中
    /// </summary>
    public Transform FindSceneRoot(string uiName)
    {
        return uiSceneParent.Find(uiName);
    }

    /// <summary>
    /// 返回场景父对象
    /// </summary>
    public Transform GetSceneParent() {
        return uiSceneParent;
    }

    #region UI载入、开启关闭，销毁
    //载入并显示UI
    public void ShowUI(string uiName)
    {
        // A UI already shown is left alone, so its manager's Open is not called twice.
        if (openingUI.Contains(uiName))
            return;

        // Loading happens only on first show; a loaded but hidden UI is just reactivated.
        if (!openedUI.Contains(uiName))
            LoadUI(uiName);

        //打开Ui的显示
        OpenUI(uiName);
    }

    //加载UI
    public void LoadUI(string uiName)
    {
        if (openedUI.Contains(uiName))
            return;

        // LoadUIScene returns the cached view if there is one; the view stays inactive while the
        // manager's Init runs.
        GameObject uiScene = LoadUIScene(uiName);
        uiScene.SetActive(false);
        openedUI.Add(uiName);

        // The indexer throws KeyNotFoundException if no manager was registered under this name.
        uiSceneMgrs[uiName].Init();
    }

    //重定义UI顺序
    void ResortUI()
    {
        // Each shown UI takes two depth slots in opening order: the first gets 0 with its nested
        // panels at 1, the second 2 and 3, so later UIs get higher depths.
        int depth = 0;
        for (int i = 0; i < openingUI.Count; ++i)
        {
            GameObject um = null;
            if (uiSceneViews.TryGetValue(openingUI[i], out um))
            {
                UIPanel sp = um.GetComponent<UIPanel>();
                if (sp == null)
                    sp = um.AddComponent<UIPanel>();

                sp.depth = depth;

                foreach (UIPanel sdp in um.GetComponentsInChildren<UIPanel>(true))
                {
                    // Nested panels are told apart from the root by GameObject name, so a child
                    // whose name matches the root is skipped.
                    if (sdp.gameObject.name != sp.gameObject.name)
                        sdp.depth = (depth + 1);
                }
            }
            // The slot advances even when a name has no view, leaving a gap in the depths.
            depth = depth + 2;
        }
    }

    //打开UI显示
    private void OpenUI(string uiName)
    {
        GameObject ss = null;
        // The view must already be stored by LoadUIScene; it is activated before the manager's
        // Open runs.
        uiSceneViews.TryGetValue(uiName, out ss);
        ss.SetActive(true);
        uiSceneMgrs[uiName].Open();

        // The check keeps each name in the list only once.
        if (!openingUI.Contains(uiName))
            openingUI.Add(uiName);
    }

    //关闭UI显示
    public void CloseUI(string uiName)
    {
        // Only a shown UI is closed; its view stays instantiated and in openedUI, so a later
        // ShowUI reuses it without Init.
        if (!openingUI.Contains(uiName))
            return;

        GameObject um = null;
        uiSceneViews.TryGetValue(uiName, out um);
        um.SetActive(false);

        if (uiSceneMgrs.ContainsKey(uiName))
            uiSceneMgrs[uiName].Close();

        if (openingUI.Contains(uiName))
            openingUI.Remove(uiName);
    }

    //释放场景中的UI
    public void DelUI(string uiName)
    {
        // Destroys the view and clears both lists, so the next ShowUI instantiates it and calls
        // Init again; the manager stays registered.
        GameObject um = null;
        //UI面板
        if (uiSceneViews.ContainsKey(uiName))
        {
            uiSceneViews.TryGetValue(uiName, out um);
            Object.Destroy(um);
            uiSceneViews.Remove(uiName);
        }

        if (uiSceneMgrs.ContainsKey(uiName))
            uiSceneMgrs[uiName].Destroy();

        if (openedUI.Contains(uiName))
            openedUI.Remove(uiName);

        if (openingUI.Contains(uiName))
            openingUI.Remove(uiName);
    }

    /// <summary>
    /// 加载UI场景对象
    /// </summary>
    public GameObject LoadUIScene(string uiName)
    {
        GameObject uiScene = null;
        //每个UI都有一个对应的GameObject
        if (uiSceneViews.TryGetValue(uiName, out uiScene))
            return uiScene;

        // The prefab comes from UI/Scene plus the name; if none is found, null is returned and
        // nothing is cached.
        GameObject scene = ResourceLoader.Instance.LoadPrefab("UI/Scene/" + uiName);
        if (scene)
        {
            // The scale is reset to one after parenting, and the new view starts inactive.
            uiScene = CommonFuns.InstantiateObject(scene, uiSceneParent);
            uiScene.name = uiName;
            uiScene.transform.localScale = Vector3.one;
            uiScene.SetActive(false);
            uiSceneViews.Add(uiName, uiScene);
        }
        return uiScene;
    }

    /// <summary>
    /// 某UI是否已经开启
    /// </summary>
    public bool IsOpening(string uiName)
    {
        if (openingUI.Contains(uiName))
            return true;

        return false;
    }
    #endregion

    #region UI的自我处理
    //将要显示背景调整大小用于覆盖全屏的（UIBasicSprite：UI 2D/3D/sprite的父类）
    public void SetSpriteFullScreen(UIBasicSprite sprite)
    {
        // A null sprite is ignored; otherwise the sprite takes the uiWidth by uiHeight computed in
        // Init.
        if (sprite != null)
        {
            sprite.width = uiWidth;
            sprite.height = uiHeight;
        }
    }

    //重置UI特效
    public void ResetUITween(GameObject go)
    {
        // The object needs both a TweenScale and a TweenRotation; each is rewound and replayed
        // from its start.
        TweenScale ts = go.GetComponent<TweenScale>();
        TweenRotation tr = go.GetComponent<TweenRotation>();

        ts.ResetToBeginning();
        ts.PlayForward();

        tr.ResetToBeginning();
        tr.PlayForward();
    }
    #endregion
}
