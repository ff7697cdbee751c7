/*
 * Static game helpers that map item names to icon sprite names, sort ids into pets or fragments,
 * and run purchase prompts. The purchase flows share state through singletons.
 * CurrencyShortageTips stores the offer in PlayerModule.Instance.CurrentRechargeData, and
 * RechargeCurrencySuccess later reads it to credit the player, so the first must run before the
 * second. When GlobalConst.PayKeyFlag is set the message box is skipped and the purchase confirmed
 * at once; the recharge prompt still shows the box on iOS.
 */
using UnityEngine;
using System.Collections.Generic;

public class gFunction
{
    static Dictionary<string, int> AIDOff = new Dictionary<string, int>() { { "android_103006", 1001 }, { "android_103007", 1002 }, { "android_103008", 1003 }, { "android_103009", 1004 } };
    
    static Dictionary<string, int> IOSOff = new Dictionary<string, int>() { { "iOS_Gold_103010", 1001 }, { "iOS_Gold_103011", 1002 }, { "iOS_Gold_103012", 1003 }, { "iOS_Gold_103013", 1004 } };

    static Dictionary<string, int> UmOff = new Dictionary<string, int>() { { "A", 1001 }, { "B", 1002 }, { "C", 1003 }, { "D", 1004 } };

    /// <summary>
    /// Removes each "icon_" from the name, lowercases the rest and folds numeric ids and aliases
    /// onto one sprite; names not listed pass through lowercased. E.g. "icon_1012" becomes "1012",
    /// maps to spinage and returns "icon_spinage".
    /// </summary>
    public static string GetIconSpriteName(string iconName)
    {
        iconName = iconName.Replace("icon_", string.Empty);
        string name = iconName.ToLower();
        switch (name)
        {
            case "0":
            case "1":
            case "gold":
                name = "gold_01";
                break;
            case "diamond":
                name = "diamond_01";
                break;
            case "1001":
            case "1011":
            case "magnetfragment":
                name = "magnet";
                break;
            case "1002":
            case "1012":
            case "spinach":
            case "spinagefragment":
            case "spinachfragment":
                name = "spinage";
                break;
            case "1004":
            case "1014":
            case "aircraft":
            case "planefragment":
            case "aircraftfragment":
                name = "plane";
                break;
            case "1003":
            case "1013":
            case "protectivecap":
            case "shieldfragment":
            case "protectivecapfragment":
                name = "shield";
                break;
            case "1100":
            case "10001":
            case "baixiaofeifragment":
                name = "baixiaofei";
                break;
            case "1103":
            case "10002":
            case "sunxiaohoufragment":
                name = "sunxiaohou";
                break;
            case "1106":
            case "10003":
            case "kaiweinaifragment":
                name = "kaiweinai";
                break;
            case "20001":
            case "cocopet":
                name = "coco";
                break;
            case "20002":
            case "hamupet":
                name = "hamu";
                break;
            case "20003":
            case "xiaolupet":
                name = "xiaolu";
                break;
        }
        return "icon_" + name;
    }

    public static bool IsPetIdName(string name)
    {
        // Case-insensitive. The accepted names are the pet keys that GetIconSpriteName maps to
        // coco, hamu and xiaolu.
        switch (name.ToLower())
        {
            case "20001"://coco
            case "20003"://xiaolu
            case "20002"://hamu
            case "cocopet":
            case "hamupet":
            case "xiaolupet":
                return true;
        }
        return false;
    }

    public static bool IsFragmentIdName(string name)
    {
        // Only ids 1011 to 1014, 1100, 1103 and 1106 and the fragment names count. Ids 1001 to
        // 1004 and 10001 to 10003 share sprites with some of these but return false.
        switch (name.ToLower())
        {
            case "1011":
            case "1012":
            case "1013":
            case "1014":
            case "1100":
            case "1103":
            case "1106":
            case "magnetfragment":
            case "spinagefragment":
            case "spinachfragment":
            case "planefragment":
            case "aircraftfragment":
            case "shieldfragment":
            case "protectivecapfragment":
            case "baixiaofeifragment":
            case "sunxiaohoufragment":
            case "kaiweinaifragment":
                return true;
        }
        return false;
    }

    public static void DiamondShortageTips()
    {
        // Offers the entry that diamondConfig.GetMinData returns for the diamond currency.
        gClass.RechargeData data = ShopModule.Instance.diamondConfig.GetMinData(CurrencyType.Diamond);
        CurrencyShortageTips(data);
    }

    public static void CurrencyShortageTips(gClass.RechargeData data)
    {
        // Stored first so that RechargeCurrencySuccess can credit this offer once payment
        // succeeds.
        PlayerModule.Instance.CurrentRechargeData = data;
        string currencystr = CommonFuns.GetCurrencyPhysicalName(data.type);
        string message = LanguageManager.Instance.XMLGetText("Recharge_Buy_Tip");
        // In the template, @@ takes the price and XX the amount plus the currency name. E.g. price
        // 6 and value 60 become 6 and 60 followed by that name.
        message = message.Replace("@@", data.price.ToString());
        message = message.Replace("XX", data.value + currencystr);
        // With no pay key, or on iOS, the player sees the box and confirms. The call type set
        // below tells the box what the confirm buys.
        if (!GlobalConst.PayKeyFlag || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            UISystem.Instance.ShowUI(MsgBoxUI.UIName);
            UISystem.Instance.msgBoxUIMgr.SetDialogInfo(message, null, null);
            if (data.type == CurrencyType.Diamond)
            {
                UISystem.Instance.msgBoxUIMgr.SetCallType(MsgBoxUIMgr.CallType.BuyDiamond, data.value ,data.price);
            }
            else if (data.type == CurrencyType.Gold)
            {
                UISystem.Instance.msgBoxUIMgr.SetCallType(MsgBoxUIMgr.CallType.BuyGold, data.value, data.price);
            } 
        }
        else
        {
            // The call type is set before OnConfirmDialog so the immediate confirm buys the right
            // currency. For any type other than Diamond or Gold, no call type is set.
            if (data.type == CurrencyType.Diamond)
            {
                UISystem.Instance.msgBoxUIMgr.SetCallType(MsgBoxUIMgr.CallType.BuyDiamond, data.value, data.price);
            }
            else if (data.type == CurrencyType.Gold)
            {
                UISystem.Instance.msgBoxUIMgr.SetCallType(MsgBoxUIMgr.CallType.BuyGold, data.value, data.price);
            }
            UISystem.Instance.msgBoxUIMgr.OnConfirmDialog(null);
        }
    }

    public static void RechargeCurrencySuccess()
    {
        gClass.RechargeData rechargeData = PlayerModule.Instance.CurrentRechargeData;
        // Nothing is credited when no offer has been stored.
        if (rechargeData == null)
        {
            return;
        }
        if (rechargeData.type == CurrencyType.Gold)
        {
            PlayerModule.Instance.HandleGold(rechargeData.value, true);
        }
        else if (rechargeData.type == CurrencyType.Diamond)
        {
            PlayerModule.Instance.HandleDiamond(rechargeData.value, true);
        }

        // Refreshed after crediting so the top bar shows the new balance.
        UISystem.Instance.topStatusUIMgr.UpdateCurrency();
        // If the purchase began while buying props in game, that purchase resumes once the
        // currency is added.
        if (UISystem.Instance.gameUIMgr.bEnterBuyProps)
        {
            UISystem.Instance.gameUIMgr.ClickBuyContinueBtn(null);
        }
    }

    /// <summary>
    /// Same show-or-confirm split as CurrencyShortageTips, but keyed only on PayKeyFlag.
    /// </summary>
    public static void BuyItem(string message, MsgBoxUIMgr.CallType type, int id, int price)
    {
        if (!GlobalConst.PayKeyFlag)
        {
            UISystem.Instance.ShowUI(MsgBoxUI.UIName);
            UISystem.Instance.msgBoxUIMgr.SetDialogInfo(message, null, null);
            UISystem.Instance.msgBoxUIMgr.SetCallType(type, id, price);
        }
        else
        {
            UISystem.Instance.msgBoxUIMgr.SetCallType(type, id, price);
            UISystem.Instance.msgBoxUIMgr.OnConfirmDialog(null);
        }
    }

    /// <summary>
    /// Shows the top bar, sets its depth from uiRootOjbect, records how the recharge shop was
    /// entered, and registers the back and shop callbacks, which may be null.
    /// </summary>
    public static void ShowTopStatusUI(GameObject uiRootOjbect, EnterRechargeShop type, gClass.VoidDelegate backEvent = null, gClass.VoidDelegate toRechargeShopEvent = null)
    {
        UISystem.Instance.ShowUI(TopStatusUI.UIName);
        UISystem.Instance.topStatusUIMgr.SetPanelDepth(uiRootOjbect);
        UISystem.Instance.rechargeShopUIMgr.EnterRechargeShopType = type;
        UISystem.Instance.topStatusUIMgr.SetBackRechargeEvent(backEvent, toRechargeShopEvent);
    }

    public static void MsgBoxForCurrencyLess(MsgBoxUIMgr.CallType type, bool isDiaomd = true)
    {
        // Always shows the box, filling @@ in Tip_Currency_Less with the diamond or gold name. The
        // call type gets 0 for both id and price.
        UISystem.Instance.ShowUI(MsgBoxUI.UIName);
        LanguageManager lang = LanguageManager.Instance;
        string message = lang.XMLGetText("Tip_Currency_Less");
        if (isDiaomd)
        {
            message = message.Replace("@@", lang.XMLGetText("Currency_Diamond"));
        }
        else
        {
            message = message.Replace("@@", lang.XMLGetText("Currency_Gold"));
        }
        UISystem.Instance.msgBoxUIMgr.SetDialogInfo(message, null, null);
        UISystem.Instance.msgBoxUIMgr.SetCallType(type, 0, 0);
    }
}
