/*
 * Drives the month-card tip popup. Init builds the view, points the Android back key at the close
 * handler and wires the close and buy buttons. Callers set enterMonthCardTipUIType to record where
 * the popup was opened from. Closing or EnterGame uses that value to resume the matching flow,
 * then resets it to eNormal. Buying hands off to the menu manager and first tags the purchase
 * source.
 */
using UnityEngine;

public class MonthCardTipUIMgr : BaseUIMgr
{
    public enum EnterMonthCardTipUIType
    {
        eNormal,
        eLevelCondition,
        eGameLevelSuccess,
        eSelectLevel,
    }

    public EnterMonthCardTipUIType enterMonthCardTipUIType;
    MonthCardTipUI monthCardTipUI;

    public MonthCardTipUIMgr()
    {
        // Registers itself under the view's UIName so UISystem can route that UI to this manager.
        UISystem.Instance.RegisterUIMgr(MonthCardTipUI.UIName, this);
    }

    public override void Init()
    {
        // Replaces whatever back handler the device had, so pressing back on Android runs the same
        // path as the close button.
        DeviceManager.Instance.AndroidBackEvent = new gClass.VoidDelegate(OnClickAndroidBackButton);
        monthCardTipUI = new MonthCardTipUI();

        UIEventListener.Get(monthCardTipUI.closeBtn).onClick = OnClickCloseBtn;
        UIEventListener.Get(monthCardTipUI.getBtn).onClick = OnClickBuyBtn;
        if (GlobalConst.bDeclare_Key)
        {
            // Replaces the "@@" placeholder in the localized text with "15" and resets spacing and
            // font size for that text.
            monthCardTipUI.getLabel.text = LanguageManager.Instance.XMLGetText("Buy_Declare").Replace("@@", "15");
            monthCardTipUI.getLabel.spacingX = 0;
            monthCardTipUI.getLabel.fontSize = 40;
        }
    }

    void OnClickCloseBtn(GameObject go)
    {
        UISystem.Instance.CloseUI("MonthCardTipUI");

        if (enterMonthCardTipUIType == EnterMonthCardTipUIType.eLevelCondition)
        {
            UISystem.Instance.levelConditionUIMgr.EnterGame();
        }
        else if (enterMonthCardTipUIType == EnterMonthCardTipUIType.eGameLevelSuccess)
        {
        }
        else if(enterMonthCardTipUIType == EnterMonthCardTipUIType.eSelectLevel)
        {
            UISystem.Instance.selectLevelUIMgr.SetAndroidBack();
        }

        // Resets the entry type, so a later opening that does not set it is treated as eNormal.
        enterMonthCardTipUIType = EnterMonthCardTipUIType.eNormal;
        UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
    }

    void OnClickBuyBtn(GameObject go)
    {
        Debug.Log("buy chargift!");
        // Tags the source before calling BuyMonthChard, so the menu manager can tell the purchase
        // came from this tip.
        UISystem.Instance.menuUIMgr.eMonthCardFrom = MenuUIMgr.EMonthCardFrom.MonthCardTip;
        UISystem.Instance.menuUIMgr.BuyMonthChard();
    }

    void OnClickAndroidBackButton()
    {
        OnClickCloseBtn(monthCardTipUI.closeBtn);
    }

    void SetConstLabelText()
    {
        monthCardTipUI.titleLabel.text = string.Empty;
        monthCardTipUI.getLabel.text = string.Empty;
    }

    public void EnterGame()
    {
        // Unlike the close handler, this closes the popup and reopens touch only for eSelectLevel.
        if (enterMonthCardTipUIType == EnterMonthCardTipUIType.eLevelCondition)
        {
            UISystem.Instance.levelConditionUIMgr.EnterGame();
        }
        else if (enterMonthCardTipUIType == EnterMonthCardTipUIType.eGameLevelSuccess)
        {

        }
        else if (enterMonthCardTipUIType == EnterMonthCardTipUIType.eSelectLevel)
        {
            UISystem.Instance.CloseUI("MonthCardTipUI");
            UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
        }

        enterMonthCardTipUIType = EnterMonthCardTipUIType.eNormal;
    }
}
