/*
 * Binds the prop shop screen and drives it: PropShopUI looks up the scene objects by fixed child
 * paths, and PropShopUIMgr fills labels, wires clicks and handles purchases. Opening the screen
 * resets the platform buttons, shows the active-item tab and, after a short wait, slides the panel
 * in. Until that tween finishes, the guarded click handlers ignore input. The active tab is
 * rebuilt from ActiveItemModule each time it is shown, and m_ItemsList maps each item type to its
 * row so a purchase updates only that row's count. Passive purchases go through the message box
 * manager, either as a confirm dialog or confirmed at once, depending on GlobalConst.PayKeyFlag.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// View object for the prop shop; every field that is assigned is resolved once in the constructor
/// from paths under the scene root, so renaming a scene node breaks construction.
/// </summary>
public class PropShopUI
{
    /// <summary>
    /// Same node as obj_ActivePanel; SortActiveItem destroys and re-creates the item rows under it.
    /// </summary>
    public Transform tf_ActiveParent;

    public GameObject obj_Main;                             // 主UI面板
    public GameObject obj_Animation;                        // 动画相关
    public GameObject obj_ActivePanel;                      // 主动道具页
    public GameObject obj_PassivePanel;                     // 被动道具页
    public GameObject obj_PassiveWarn;                      // 被动按钮提示
    public GameObject obj_UpgradeAnim;                      // 升级特效
    public GameObject obj_PassiveItemFirstMax;              // 第一个被动最大等级
    public GameObject obj_PassiveItemSecondMax;             // 第二个被动最大等级

    public GameObject bt_TopActive;                         // 上方主动道具按钮
    public GameObject bt_TopPassive;                        // 上方被动道具按钮
    public GameObject bt_PassiveItemFirst;                  // 被动页-道具一
    public GameObject bt_PassiveItemSecond;                 // 被动页-道具二
    public GameObject bt_PassiveItemFirstIos;               // 被动页-道具一_Ios
    public GameObject bt_PassiveItemSecondIos;              // 被动页-道具二_Ios

    public UILabel lb_Title;
    public UILabel lb_TopActive;
    public UILabel lb_TopPassive;
    public UILabel lb_PassiveItemFirst;
    public UILabel lb_PassiveItemSecond;
    public UILabel lb_PassiveItemFirstIos;
    public UILabel lb_PassiveItemSecondIos;
    public UILabel lb_PassiveItemFirstMax;
    public UILabel lb_PassiveItemSecondMax;

    /// <summary>
    /// The class name is the key for FindSceneRoot and for registering, showing, closing and
    /// deleting this screen through UISystem.
    /// </summary>
    public static string UIName
    {
        get
        {
            return typeof(PropShopUI).Name;
        }
    }

    /// <summary>
    /// The scene root must already exist when this runs; PropShopUIMgr.Init is where it is
    /// constructed. Transform.FindChild returns null for a missing path, so the following
    /// .gameObject or GetComponent call throws.
    /// </summary>
    public PropShopUI()
    {
        Transform root = UISystem.Instance.FindSceneRoot(UIName);
        tf_ActiveParent = root.FindChild("Animation/ActivePanel");

        obj_Main = root.gameObject;
        obj_Animation = root.FindChild("Animation").gameObject;
        obj_ActivePanel = root.FindChild("Animation/ActivePanel").gameObject;
        obj_PassivePanel = root.FindChild("Animation/PassivePanel").gameObject;
        obj_PassiveWarn = root.FindChild("Animation/PassiveButton/Warn").gameObject;
        obj_PassiveItemFirstMax = root.FindChild("Animation/PassivePanel/Item01/MaxButton").gameObject;
        obj_PassiveItemSecondMax = root.FindChild("Animation/PassivePanel/Item02/MaxButton").gameObject;

        bt_TopActive = root.FindChild("Animation/ActiveButton").gameObject;
        bt_TopPassive = root.FindChild("Animation/PassiveButton").gameObject;
        bt_PassiveItemFirst = root.FindChild("Animation/PassivePanel/Item01/BuyButton").gameObject;
        bt_PassiveItemSecond = root.FindChild("Animation/PassivePanel/Item02/BuyButton").gameObject;
        bt_PassiveItemFirstIos = root.FindChild("Animation/PassivePanel/Item01/BuyButtonIos").gameObject;
        bt_PassiveItemSecondIos = root.FindChild("Animation/PassivePanel/Item02/BuyButtonIos").gameObject;

        lb_Title = root.FindChild("Animation/Title").GetComponent<UILabel>();
        lb_TopActive = root.FindChild("Animation/ActiveButton/Label").GetComponent<UILabel>();
        lb_TopPassive = root.FindChild("Animation/PassiveButton/Label").GetComponent<UILabel>();
        lb_PassiveItemFirst = root.FindChild("Animation/PassivePanel/Item01/BuyButton/Label").GetComponent<UILabel>();
        lb_PassiveItemSecond = root.FindChild("Animation/PassivePanel/Item02/BuyButton/Label").GetComponent<UILabel>();
        lb_PassiveItemFirstIos = root.FindChild("Animation/PassivePanel/Item01/BuyButtonIos/Label").GetComponent<UILabel>();
        lb_PassiveItemSecondIos = root.FindChild("Animation/PassivePanel/Item02/BuyButtonIos/Label").GetComponent<UILabel>();
        lb_PassiveItemFirstMax = root.FindChild("Animation/PassivePanel/Item01/MaxButton/Label").GetComponent<UILabel>();
        lb_PassiveItemSecondMax = root.FindChild("Animation/PassivePanel/Item02/MaxButton/Label").GetComponent<UILabel>();
    }
}

public class PropShopUIMgr : BaseUIMgr
{
    /// <summary>
    /// Shown on both iOS buy labels and passed to BuyPassiveItemEvent as its second argument.
    /// </summary>
    private const int PASSIVE_ITEM_PRICE = 140;
    private PropShopUI propShopUI;
    /// <summary>
    /// Keyed by (int)ActiveItemType and filled by SortActiveItem; BuyActiveItem looks the row up
    /// with the same int its click event received.
    /// </summary>
    private Dictionary<int, ShopItem> m_ItemsList = new Dictionary<int, ShopItem>();

    private GameObject m_PrebItem;
    private PropShopType m_PropType;     // 道具类型

    /// <summary>
    /// False from Open until the entry tween completes; the buy, passive tab, upgrade and close
    /// handlers return early while it is false.
    /// </summary>
    private bool m_bAnimFinish;

    /// <summary>
    /// Registration happens before Init has created the view, so Init must run before Open or any
    /// click handler.
    /// </summary>
    public PropShopUIMgr()
    {
        UISystem.Instance.RegisterUIMgr(PropShopUI.UIName, this);
    }

    public override void Init()
    {
        propShopUI = new PropShopUI();
        // Resources.Load returns null when nothing exists at the path, which would leave
        // m_PrebItem null for SortActiveItem.
        m_PrebItem = Resources.Load("UI/Item/" + ShopItem.Name) as GameObject;

        LanguageManager langMgr = LanguageManager.Instance;
        propShopUI.lb_Title.text = langMgr.XMLGetText("Prop_Shop_Title");
        propShopUI.lb_TopActive.text = langMgr.XMLGetText("Prop_Type_Active");
        propShopUI.lb_TopPassive.text = langMgr.XMLGetText("Prop_Type_Passive");
        propShopUI.lb_PassiveItemFirstMax.text = langMgr.XMLGetText("Item_Purchased");
        propShopUI.lb_PassiveItemSecondMax.text = langMgr.XMLGetText("Item_Purchased");

        propShopUI.lb_PassiveItemFirstIos.text = PASSIVE_ITEM_PRICE.ToString();
        propShopUI.lb_PassiveItemSecondIos.text = PASSIVE_ITEM_PRICE.ToString();

        // With the flag set, the Android buy labels use the Buy_Declare text with its @@
        // placeholder replaced by 10, and their character spacing is zeroed. Otherwise they show
        // the plain buy text.
        if (GlobalConst.bDeclare_Key)
        {
            propShopUI.lb_PassiveItemFirst.text = langMgr.XMLGetText("Buy_Declare").Replace("@@", "10");
            propShopUI.lb_PassiveItemSecond.text = langMgr.XMLGetText("Buy_Declare").Replace("@@", "10");
            propShopUI.lb_PassiveItemFirst.spacingX = 0;
            propShopUI.lb_PassiveItemSecond.spacingX = 0;
        }
        else
        {
            propShopUI.lb_PassiveItemFirst.text = langMgr.XMLGetText("Item_Buy");
            propShopUI.lb_PassiveItemSecond.text = langMgr.XMLGetText("Item_Buy");
        }

        UIEventListener.Get(propShopUI.bt_TopActive).onClick = ActivePanelClicked;
        UIEventListener.Get(propShopUI.bt_TopPassive).onClick = PassivePanelClicked;
        // Each passive item's Android and iOS buttons share one handler, so either button buys the
        // same item.
        UIEventListener.Get(propShopUI.bt_PassiveItemFirst).onClick = PassiveItemFirstClicked;
        UIEventListener.Get(propShopUI.bt_PassiveItemSecond).onClick = PassiveItemSecondClicked;
        UIEventListener.Get(propShopUI.bt_PassiveItemFirstIos).onClick = PassiveItemFirstClicked;
        UIEventListener.Get(propShopUI.bt_PassiveItemSecondIos).onClick = PassiveItemSecondClicked;
    }

    public override void Open()
    {
        if (m_ItemsList.Count != 0)
        {
            m_ItemsList.Clear();
        }
        // Shows the top status bar for this screen; its close and recharge buttons call
        // ClosePropShopUI and ToRechargeShopEvent.
        gFunction.ShowTopStatusUI(propShopUI.obj_Main, EnterRechargeShop.PropShop, ClosePropShopUI, ToRechargeShopEvent);

        // Always passes true: Android buy buttons shown, iOS ones hidden, and both purchased
        // markers hidden before RefreshPassiveItemsState can re-show them.
        ButtonPartformSetting(true);
        m_bAnimFinish = false;
        // The animation root stays hidden until StartAnimation activates it.
        propShopUI.obj_Animation.SetActive(false);
        RefreshPassiveWarn();
        // A null button skips the click sound; this also rebuilds the active item rows.
        ActivePanelClicked(null);
        Boot.Instance.StartCoroutine(PlayEnterWait());
    }

    public override void Close()
    {
    }

    public override void Destroy()
    {
    }

    // 等待UI面板切换出，播放动画
    IEnumerator PlayEnterWait()
    {
        // WaitForSeconds uses scaled time, so the slide-in starts 0.1 scaled seconds later.
        yield return new WaitForSeconds(0.1f);
        StartAnimation();
    }

    // 播放UI进入动画
    private void StartAnimation()
    {
        propShopUI.obj_Animation.SetActive(true);
        // Bounces the panel in from 400 units left of its rest position to zero over 0.4 seconds,
        // with AnimationFinish as the completion callback.
        CommonFuns.PlayTweenBounceInAnim(propShopUI.obj_Animation, 0.4f,
            new Vector3(-400f, 0f, 0f), Vector3.zero, AnimationFinish);
    }

    // 动画播放完成
    private void AnimationFinish()
    {
        // Unlocks every handler guarded by m_bAnimFinish.
        m_bAnimFinish = true;
        Boot.Instance.StopCoroutine("PlayEnterWait");
    }

    // 道具切换标签按钮
    public void ActivePanelClicked(GameObject btn)
    {
        // Open passes null, so the sound plays only for a real tap. Unlike the passive tab, this
        // handler is not gated on m_bAnimFinish.
        if (btn != null)
        {
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        }

        m_PropType = PropShopType.Active;
        SortActiveItem();
        ExchangePropPanel();
    }

    /// <summary>
    /// Public entry that marks purchased items and switches to the passive tab with no animation or
    /// sound check.
    /// </summary>
    public void ShowPassivePanel()
    {
        m_PropType = PropShopType.Passive;
        RefreshPassiveItemsState();
        ExchangePropPanel(false);
    }

    private void PassivePanelClicked(GameObject btn)
    {
        if (!m_bAnimFinish)
        {
            return;
        }

        if (btn != null)
        {
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        }

        ShowPassivePanel();
    }

    private void PassiveItemFirstClicked(GameObject btn)
    {
        if (!m_bAnimFinish)
        {
            return;
        }

        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        // Passes 10 as the real-money amount and PASSIVE_ITEM_PRICE as the diamond amount; true
        // selects the first passive item.
        BuyPassiveItemEvent(10, PASSIVE_ITEM_PRICE, true);
    }

    private void PassiveItemSecondClicked(GameObject btn)
    {
        if (!m_bAnimFinish)
        {
            return;
        }

        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        BuyPassiveItemEvent(10, PASSIVE_ITEM_PRICE, false);
    }

    /// <summary>
    /// Called after a passive purchase completes; refreshes the tab warning and purchased markers,
    /// then updates the passive-prop achievement.
    /// </summary>
    public void BuyPassiveItemSuccess()
    {
        RefreshPassiveWarn();
        RefreshPassiveItemsState();
        AchievementModlue.GetInstance().UpdatePassivePropAchievement();
    }

    private void BuyPassiveItemEvent(int rmbPirce, int diamondNum, bool isFirst)
    {
        // Without the pay flag, the message box opens with a real-money description and waits for
        // the player. With it, the call type is set and the confirmation fires at once without
        // showing the box. In both branches the int amount given to SetCallType is rmbPirce.
        if (!GlobalConst.PayKeyFlag)
        {
            UISystem.Instance.ShowUI(MsgBoxUI.UIName);
            UISystem.Instance.msgBoxUIMgr.SetDialogInfo(GetPassiveClickedDesc(rmbPirce, isFirst, true));
            UISystem.Instance.msgBoxUIMgr.SetCallType(GetPassiveItemCallType(isFirst),
                (int)GetPassiveItemType(isFirst), rmbPirce);
        }
        else
        {
            UISystem.Instance.msgBoxUIMgr.SetCallType(GetPassiveItemCallType(isFirst), (int)GetPassiveItemType(isFirst), rmbPirce);
            UISystem.Instance.msgBoxUIMgr.OnConfirmDialog();
        }
    }

    /// <summary>
    /// true maps to BuyStarAura here and to LuckyHamburger in GetPassiveItemType; false maps to
    /// BuyGoldSpinach and SpinachGold.
    /// </summary>
    private MsgBoxUIMgr.CallType GetPassiveItemCallType(bool isFirst)
    {
        if (isFirst)
        {
            return MsgBoxUIMgr.CallType.BuyStarAura;
        }
        else
        {
            return MsgBoxUIMgr.CallType.BuyGoldSpinach;
        }
    }

    private PassiveItemType GetPassiveItemType(bool isFirst)
    {
        if (isFirst)
        {
            return PassiveItemType.LuckyHamburger;
        }
        else
        {
            return PassiveItemType.SpinachGold;
        }
    }

    /// <summary>
    /// Fills the template's placeholders: @@ with num, XX with the item name and OO with the
    /// currency name, so num 10 turns "@@" into "10". Callers here always pass isRmb as true.
    /// </summary>
    private string GetPassiveClickedDesc(int num, bool isFirst, bool isRmb)
    {
        string propName, currencyName;
        if (isFirst)
        {
            propName = LanguageManager.Instance.XMLGetText("Passive_Item_First");
            currencyName = LanguageManager.Instance.XMLGetText("Prop_Fragment");
        }
        else
        {
            propName = LanguageManager.Instance.XMLGetText("Passive_Item_Second");
            currencyName = LanguageManager.Instance.XMLGetText("Currency_Gold");
        }

        string desc;
        if (isRmb)
        {
            desc = LanguageManager.Instance.XMLGetText("Prop_Passive_Rmb");
        }
        else
        {
            desc = LanguageManager.Instance.XMLGetText("Prop_Passive_Diamond");
        }
        desc = desc.Replace("@@", num.ToString());
        desc = desc.Replace("XX", propName);
        desc = desc.Replace("OO", currencyName);

        return desc;
    }

    /// <summary>
    /// Only turns buy buttons into purchased markers and never restores a buy button; that reset
    /// happens in ButtonPartformSetting during Open.
    /// </summary>
    private void RefreshPassiveItemsState()
    {
        if (PassiveItemModule.GetInstance().IsPurchased(PassiveItemType.LuckyHamburger))
        {
            SetButtonPurchased(true);
        }

        if (PassiveItemModule.GetInstance().IsPurchased(PassiveItemType.SpinachGold))
        {
            SetButtonPurchased(false);
        }
    }

    /// <summary>
    /// Swaps the Android buy button for the purchased marker; the iOS buy buttons are left as they
    /// are.
    /// </summary>
    private void SetButtonPurchased(bool isFirst)
    {
        if (isFirst)
        {
            propShopUI.bt_PassiveItemFirst.SetActive(false);
            propShopUI.obj_PassiveItemFirstMax.SetActive(true);
        }
        else
        {
            propShopUI.bt_PassiveItemSecond.SetActive(false);
            propShopUI.obj_PassiveItemSecondMax.SetActive(true);
        }
    }

    /// <summary>
    /// The warning on the passive tab button stays visible until both passive items are bought.
    /// </summary>
    private void RefreshPassiveWarn()
    {
        if (PassiveItemModule.GetInstance().IsPurchased(PassiveItemType.LuckyHamburger)
            && PassiveItemModule.GetInstance().IsPurchased(PassiveItemType.SpinachGold))
        {
            propShopUI.obj_PassiveWarn.SetActive(false);
        }
        else
        {
            propShopUI.obj_PassiveWarn.SetActive(true);
        }
    }

    // 切换道具面板
    private void ExchangePropPanel(bool isActivePanel = true)
    {
        // The default of true shows the active page; the two pages and the two tab buttons are
        // always set to opposite states.
        propShopUI.obj_ActivePanel.SetActive(isActivePanel);
        propShopUI.obj_PassivePanel.SetActive(!isActivePanel);
        ExchangeTopButtonState(propShopUI.bt_TopActive, isActivePanel);
        ExchangeTopButtonState(propShopUI.bt_TopPassive, !isActivePanel);
    }

    // 切换上方切换按钮状态
    private void ExchangeTopButtonState(GameObject btn, bool isBtnClicked)
    {
        // The selected tab uses index 0, icon_btn_01 and the first colour, and has its collider
        // and UIButton disabled so it cannot be tapped again. The other tab uses index 1 and is
        // re-enabled.
        int index = isBtnClicked ? 0 : 1;
        string[] btnName = { "icon_btn_01", "icon_btn_02" };
        Color[] txtColor = { new Color(154f / 255f, 100f / 255f, 20f / 255f, 1.0f), new Color(112f / 255f, 68f / 255f, 0f), };

        BoxCollider btnClr = btn.GetComponent<BoxCollider>();
        UIButton btnButton = btn.GetComponent<UIButton>();
        // The null checks below only cover a missing component; the Background and Label children
        // themselves must exist.
        UISprite btnBkg = btn.transform.FindChild("Background").GetComponent<UISprite>();
        UILabel btnLbl = btn.transform.FindChild("Label").GetComponent<UILabel>();

        if (btnClr != null)
        {
            btnClr.enabled = !isBtnClicked;
        }

        if (btnButton != null)
        {
            btnButton.enabled = !isBtnClicked;
            btnButton.normalSprite = btnName[index];
        }

        if (btnBkg != null)
        {
            btnBkg.spriteName = btnName[index];
        }

        if (btnLbl != null)
        {
            btnLbl.color = txtColor[index];
        }
    }

    // 道具排序
    private void SortActiveItem()
    {
        // 清空列表
        if (m_ItemsList.Count != 0)
        {
            m_ItemsList.Clear();
        }

        // Children are destroyed from the last index down because DestroyImmediate detaches each
        // one at once, so counting upward would skip rows.
        int count = propShopUI.tf_ActiveParent.childCount;
        for (int i = count; i > 0; i--)
        {
            GameObject.DestroyImmediate(propShopUI.tf_ActiveParent.GetChild(i - 1).gameObject);
        }

        count = 0;
        Dictionary<ActiveItemType, ActiveItemData> itemDataDic = ActiveItemModule.Instance.ItemDataDic;
        // Rows follow the enumeration order of ItemDataDic, and count both positions and numbers
        // them.
        foreach (ActiveItemType itemType in itemDataDic.Keys)
        {
            GameObject item = CommonFuns.InstantiateObject(m_PrebItem, propShopUI.tf_ActiveParent);
            // 设置道具在界面上的位置
            item.transform.localPosition = new Vector3(0, 75 - 150 * count);
            // Replaces a "(Clone)" suffix with a two-digit index, so the third row's name ends in
            // 03.
            item.name = item.name.Replace("(Clone)", (count + 1).ToString("D2"));

            ActiveItem activeItem = ActiveItemModule.Instance.GetActiveItem(itemType);
            int curNum = ActiveItemModule.Instance.GetCurrentNum(itemType);
            int curMaxLv = ActiveItemModule.Instance.GetMaxLevel(itemType);
            int curLv = ActiveItemModule.Instance.GetCurrentLevel(itemType);

            // The description's xx placeholder is replaced with the item's parameter value.
            string desc = activeItem.description_chij.Replace("xx", activeItem.parameter.ToString());

            ShopItem shopItem = item.GetComponent<ShopItem>();
            shopItem.SetNum(curNum);
            shopItem.SetDesc(desc);
            shopItem.SetIcon(activeItem.iconName);
            shopItem.SetName(activeItem.name_chij);
            shopItem.SetLevel(curLv, curMaxLv);
            shopItem.SetPrice(activeItem.price, activeItem.currencyType);
            // The row calls back with (int)itemType, the same key stored in m_ItemsList below.
            shopItem.SetClickEvent((int)itemType, BuyActiveItem, ToUpgradePanel);
            count++;

            // Add throws on a repeated key; the list was cleared above and the dictionary keys are
            // unique, so each type is added once.
            m_ItemsList.Add((int)itemType, shopItem);
        }
    }

    // 购买道具
    private void BuyActiveItem(int index)
    {
        if (!m_bAnimFinish)
        {
            return;
        }

        ActiveItemType itemType = (ActiveItemType)index;
        ActiveItem activeItem = ActiveItemModule.Instance.GetActiveItem(itemType);

        // Checks run in order: enough currency, then the per-item cap maxNum. On a shortage, the
        // recharge data from GetMinData for that currency is shown and nothing is bought.
        if (!PlayerModule.Instance.IsCurrencyEnough(activeItem.currencyType, activeItem.price))
        {
            gClass.RechargeData data = ShopModule.Instance.diamondConfig.GetMinData(activeItem.currencyType);
            gFunction.CurrencyShortageTips(data);
            return;
        }

        int curNum = ActiveItemModule.Instance.GetCurrentNum(itemType);
        if (curNum >= activeItem.maxNum)
        {
            Debug.Log("已达购买上限~！");
            return;
        }

        // The item is added before the currency is taken, and both happen only after both checks
        // pass.
        ActiveItemModule.Instance.AddActiveItem(itemType, 1);
        PlayerModule.Instance.ReduceCurrency(activeItem.currencyType, activeItem.price);

        // Despite its name, this holds the item count, which becomes the row's number label.
        int itemLv = ActiveItemModule.Instance.GetCurrentNum(itemType);
        m_ItemsList[index].SetNum(itemLv);
        UISystem.Instance.topStatusUIMgr.UpdateCurrency();
    }

    // 面板切换
    private void ToUpgradePanel(int index)
    {
        if (!m_bAnimFinish)
        {
            return;
        }

        ActiveItemType itemType = (ActiveItemType)index;
        ActiveItem activeItem = ActiveItemModule.Instance.GetActiveItem(itemType);
        // Items already at their maximum level do not open the upgrade screen.
        if (activeItem.level >= ActiveItemModule.Instance.GetMaxLevel(itemType))
        {
            return;
        }

        // The upgrade screen is shown first and then told which item type to display.
        UISystem.Instance.ShowUI(PropUpgradeUI.UIName);
        UISystem.Instance.propUpgradeUIMgr.SetItemType(itemType);
    }

    /// <summary>
    /// 渠道按钮控制：android/Ios
    /// </summary>
    private void ButtonPartformSetting(bool isAndroid)
    {
        // true shows the Android buy buttons and false the iOS ones; both purchased markers are
        // hidden either way.
        propShopUI.bt_PassiveItemFirst.SetActive(isAndroid);
        propShopUI.bt_PassiveItemSecond.SetActive(isAndroid);
        propShopUI.bt_PassiveItemFirstIos.SetActive(!isAndroid);
        propShopUI.bt_PassiveItemSecondIos.SetActive(!isAndroid);
        propShopUI.obj_PassiveItemFirstMax.SetActive(false);
        propShopUI.obj_PassiveItemSecondMax.SetActive(false);
    }

    /// <summary>
    /// 前往充值商店事件
    /// </summary>
    private void ToRechargeShopEvent()
    {
        // Not gated on m_bAnimFinish; this path closes the screen with CloseUI, whereas
        // ClosePropShopUI removes it with DelUI.
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        UISystem.Instance.CloseUI(PropShopUI.UIName);
        UISystem.Instance.ShowUI(RechargeShopUI.UIName);
    }

    // 关闭道具商店
    private void ClosePropShopUI()
    {
        if (!m_bAnimFinish)
        {
            return;
        }

        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        // Removes this screen through DelUI, then shows the character select screen.
        UISystem.Instance.DelUI(PropShopUI.UIName);
        UISystem.Instance.ShowUI(CharacterSelectUI.UIName);
    }
}
