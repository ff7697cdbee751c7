using UnityEngine;

/// <summary>
/// The top status bar (gFunction.ShowTopStatusUI shows it over a screen): shows the gold and
/// diamonds from the save, and runs the screen's own back and to-recharge-shop handlers. Screens
/// switch its buttons off while they animate.
/// </summary>
public class TopStatusUIMgr : BaseUIMgr
{
    private TopStatusUI topStatusUI;
    private gClass.VoidDelegate backEvent;
    private gClass.VoidDelegate toRechargeShopEvent;
    private bool buttonsEnabled = true;

    public TopStatusUIMgr()
    {
        UISystem.Instance.RegisterUIMgr(TopStatusUI.UIName, this);
    }

    public override void Init()
    {
        topStatusUI = new TopStatusUI();
        UIEventListener.Get(topStatusUI.backBtn).onClick = OnClickBack;
        UIEventListener.Get(topStatusUI.rechargeBtn).onClick = OnClickRecharge;
    }

    public override void Open()
    {
        SetClickButton(true);
        HideToRechargeButton(false);
        UpdateCurrency();
    }

    public override void Destroy()
    {
        // The view is gone; a later show builds it again.
        topStatusUI = null;
        backEvent = null;
        toRechargeShopEvent = null;
    }

    /// <summary>
    /// Shows the current gold and diamonds; does nothing while the bar is not built.
    /// </summary>
    public void UpdateCurrency()
    {
        if (topStatusUI == null)
        {
            return;
        }
        topStatusUI.goldLabel.text = PlayerModule.Instance.GetGold().ToString();
        topStatusUI.diamondLabel.text = PlayerModule.Instance.GetDiamond().ToString();
    }

    /// <summary>
    /// Sets what the back and recharge buttons do for the screen now under the bar.
    /// </summary>
    public void SetBackRechargeEvent(gClass.VoidDelegate backEvent, gClass.VoidDelegate toRechargeShopEvent)
    {
        this.backEvent = backEvent;
        this.toRechargeShopEvent = toRechargeShopEvent;
    }

    /// <summary>
    /// Draws the bar just above the given screen.
    /// </summary>
    public void SetPanelDepth(GameObject uiRootObject)
    {
        UIPanel screenPanel = uiRootObject.GetComponent<UIPanel>();
        if (screenPanel != null && topStatusUI.panel != null)
        {
            topStatusUI.panel.depth = screenPanel.depth + 1;
        }
    }

    /// <summary>
    /// Lets the back and recharge buttons take clicks (true) or not (false).
    /// </summary>
    public void SetClickButton(bool enable)
    {
        buttonsEnabled = enable;
        if (topStatusUI == null)
        {
            return;
        }
        topStatusUI.backBtn.GetComponent<UIButton>().isEnabled = enable;
        topStatusUI.rechargeBtn.GetComponent<UIButton>().isEnabled = enable;
    }

    public bool IsBackButtonAvailabel()
    {
        return topStatusUI != null && buttonsEnabled && topStatusUI.backBtn.activeSelf;
    }

    public void HideToRechargeButton(bool hide)
    {
        topStatusUI.rechargeBtn.SetActive(!hide);
    }

    public GameObject GetMainObject()
    {
        return topStatusUI.mainObj;
    }

    public GameObject GetBackButton()
    {
        return topStatusUI.backBtn;
    }

    private void OnClickBack(GameObject go)
    {
        if (!buttonsEnabled)
        {
            return;
        }
        if (backEvent != null)
        {
            backEvent();
        }
    }

    private void OnClickRecharge(GameObject go)
    {
        if (!buttonsEnabled)
        {
            return;
        }
        if (toRechargeShopEvent != null)
        {
            toRechargeShopEvent();
        }
    }
}
