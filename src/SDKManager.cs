/*
 * Holds the purchase and SDK state for the Android build. Init asks DeviceManager for the carrier
 * and SDK platform, then parses the cash product table from Resources/Xml/CashProduct into
 * cashProductList. PurchaseItem turns an IAPItem into a product ID and a carrier pay code and
 * hands both to DeviceManager. OnPurchaseSuccess grants the item through UI managers and game
 * modules, then reports the payment and records the recharge. The remaining methods forward login,
 * share, exit, pause and more-game requests to DeviceManager, some only for particular SDK
 * platforms, so Init must run after DeviceManager has awoken and before any purchase.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// One row of CashProduct.xml: the product ID, its price and the pay code for each of the three
/// carriers; FindPayCode picks one code by payPlatform.
/// </summary>
public class CashProductInfo
{
	public int iCashID;
	public int iCashPrice;
	public string sInAppID_MM;
	public string sInAppID_Unicom;
	public string sInAppID_Telecom;
}

public class SDKManager
{
    /// <summary>
    /// Created on first access to Instance; this is a plain class, not a MonoBehaviour, so it is
    /// not tied to any scene.
    /// </summary>
    private static SDKManager _instance = null;

	public SDKPlatform sdkPlatform;
	public PayPlatform payPlatform;
    public IAPItem iapItemType;
	/// <summary>
	/// Keyed by cash product ID, which is also the numeric value of the matching IAPItem.
	/// </summary>
	public Dictionary<int,CashProductInfo> cashProductList = new Dictionary<int, CashProductInfo>() ;
	public bool MoreGameOpen = true;
	// The local build's free pay branch in MsgBoxUIMgr; no platform reports it, so nothing here sets it.
	public static class PayPlatformType { public const PayPlatform local = (PayPlatform)(-1); }
	/// <summary>
	/// Init accepts SDK values only from 0 to 1000, so this negative value never reaches
	/// sdkPlatform through Init.
	/// </summary>
	public static class SdkPlatformType { public const SDKPlatform local = (SDKPlatform)(-1); }
	public static SDKManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SDKManager();
            }
            return _instance;
        }
    }
	
	public void Init() {
		int paytype = DeviceManager.Instance.GetCarrierOperator();
		payPlatform = (PayPlatform)paytype;
		int sdktype = DeviceManager.Instance.GetSdkPlatform();
		// Values outside 0 to 1000 leave sdkPlatform unchanged, so 1001 or -1 keeps the enum
		// default on the first call; payPlatform above is cast with no check.
		if(sdktype >= 0 && sdktype < 1001)
		{
			sdkPlatform = (SDKPlatform)sdktype;
		}

	    ParseCashProduct();
	}

	void ParseCashProduct()
	{
		// Clearing first makes a repeated Init rebuild the table instead of keeping stale entries.
		cashProductList.Clear();
		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, the parser does not fetch external DTDs or entities referenced by the
		// file.
		xmlDoc.XmlResolver = null;
		// The asset must exist under Resources/Xml/CashProduct; if it is missing, userDataResource
		// is null and the next line throws.
		TextAsset userDataResource = Resources.Load("Xml/CashProduct") as TextAsset;
		xmlDoc.LoadXml(userDataResource.text);

		// Expects a Data root whose children are product elements; foreach casts every child node
		// to XmlElement, so a comment or text node there throws InvalidCastException.
		XmlNodeList node = xmlDoc.SelectSingleNode("Data").ChildNodes;
		
		foreach( XmlElement element in node ) 
		{
			CashProductInfo tempCashProduct = new CashProductInfo();
			// Fields are matched by tag name; unknown tags are skipped and missing ones keep their
			// defaults, so a product without sCashID gets ID 0. int.Parse throws on non-numeric
			// text.
			foreach( XmlElement data in element.ChildNodes ) 
			{
				if(data.Name == "sCashID")
				{
					tempCashProduct.iCashID = int.Parse(data.InnerText);
				}
				else if(data.Name == "iCashPrice")
				{
					tempCashProduct.iCashPrice = int.Parse(data.InnerText);
				}
	            else if (data.Name == "sInAppID_ChinaMobile")
	            {
	                tempCashProduct.sInAppID_MM = data.InnerText;
	            }
	            else if (data.Name == "sInAppID_ChinaUnicom")
	            {
	               tempCashProduct.sInAppID_Unicom = data.InnerText;
	            }
	            else if (data.Name == "sInAppID_ChinaTelecom")
	            {
	                tempCashProduct.sInAppID_Telecom = data.InnerText;
	            }
			}
			// For duplicate IDs the first element is kept and later ones are dropped without
			// notice.
			if(!cashProductList.ContainsKey(tempCashProduct.iCashID))
			{
				cashProductList.Add(tempCashProduct.iCashID,tempCashProduct);
			}
		}
	}

    private string FindPayCode(int cashProductID)
    {
        if (cashProductList.ContainsKey(cashProductID))
        {
            // Returns null when the product is unknown or payPlatform is not one of the three
            // carriers; PurchaseItem still passes that null on.
            switch (payPlatform)
            {
                case PayPlatform.Android_MM:
                    return cashProductList[cashProductID].sInAppID_MM;
                case PayPlatform.Android_WoStore:
                    return cashProductList[cashProductID].sInAppID_Unicom;
                case PayPlatform.Android_EGame:
                    return cashProductList[cashProductID].sInAppID_Telecom;
                default:
                    return null;
            }
        }
        else
        {
            return null;
        }
    }
	
	public void PurchaseItem(IAPItem iapItem)
	{
		// IAPItem values double as cash product IDs, so each enum number must match an sCashID in
		// the XML.
		int cashProductID = (int)iapItem;
		// Only Android is checked here; DeviceManager also skips the call in debug mode, so in
		// that case nothing is bought.
		if(Application.platform == RuntimePlatform.Android)
        {
            string paycode = FindPayCode(cashProductID);
            if (sdkPlatform == SDKPlatform.Qihoo360)
            {
                DeviceManager.Instance.PurchaseItemBy360(cashProductID.ToString(), paycode);
            }
            else
            {
                DeviceManager.Instance.PurchaseItem(cashProductID.ToString(), paycode);
            }
        }
	}

    public void PurchaseItem(IOSIAPItem iapItem)
    {
    }

	public void OnPurchaseSuccess(int cashProductID)
	{
		// The int is cast with no range check; an ID with no IAPItem member matches no branch but
		// still reaches the report below.
		iapItemType = (IAPItem)cashProductID;
        if (iapItemType == IAPItem.allPowerful)
        {
            // GetType here is MsgBoxUIMgr's own method returning the dialog's CallType, not
            // object.GetType; its GetId, GetLevel and GetPrice supply the purchase target.
            if (UISystem.Instance.msgBoxUIMgr.GetType() == MsgBoxUIMgr.CallType.IntensifyPlayer)
            {
                CharacterModule.Instance.CharacterUpgrade(UISystem.Instance.msgBoxUIMgr.GetId());
                UISystem.Instance.characterUpgradeUIMgr.AddAchievementCount(UISystem.Instance.msgBoxUIMgr.GetId());
                UISystem.Instance.characterUpgradeUIMgr.UpdateGiftOne(UISystem.Instance.msgBoxUIMgr.GetId(), UISystem.Instance.msgBoxUIMgr.GetLevel());
                UISystem.Instance.intensifyUIMgr.SetActivePropsItem();
            }
            else if(UISystem.Instance.msgBoxUIMgr.GetType() == MsgBoxUIMgr.CallType.IntensifyProps)
            {
                UISystem.Instance.intensifyUIMgr.UpdateProps();
                UISystem.Instance.intensifyUIMgr.SetActivePropsItem();
            }
            else if (UISystem.Instance.msgBoxUIMgr.GetId() >= 10001)
            {
                CharacterModule.Instance.CharacterUpgrade(UISystem.Instance.msgBoxUIMgr.GetId());
                UISystem.Instance.characterUpgradeUIMgr.UpgradeSuccessTheChar();
            }
            else
            {
                ActiveItemModule.Instance.UpgradeActiveItem((ActiveItemType)UISystem.Instance.msgBoxUIMgr.GetId());
                UISystem.Instance.propUpgradeUIMgr.UpgradeSuccess();
            }
            
        }
        else if (iapItemType == IAPItem.allPlayerUpgrade)
        {
            UISystem.Instance.characterUpgradeUIMgr.BuyCharToMaxLevelSuccess();
        }
        else if (iapItemType == IAPItem.unlockPlayer_10002 || iapItemType == IAPItem.unlockPlayer_10003)
        {
            CharacterModule.Instance.AddItem(UISystem.Instance.msgBoxUIMgr.GetId(), false, 1);
            UISystem.Instance.characterSelectUIMgr.BuySuccessTheChar();
        }
        else if (iapItemType == IAPItem.unlockPlayer_10099)
        {
            UISystem.Instance.charGiftUIMgr.BuyCharGiftSuccess();
        }
        else if (iapItemType == IAPItem.pet_20003)
        {
            UISystem.Instance.petUIMgr.BuyXiaoLuSuccess();
            PetModule.Instance.CheckedBuyPet(20003);
            UISystem.Instance.petUIMgr.OnClickCallButton(null);
        }
        else if (iapItemType == IAPItem.monthCard)
        {
            UISystem.Instance.menuUIMgr.BuyMonthCardSuccess();
        }
        else if (iapItemType == IAPItem.adventureReward_10)
        {
            UISystem.Instance.lotteryUIMgr.Success();
        }
        else if (iapItemType == IAPItem.diamond_70 || iapItemType == IAPItem.diamond_140 || iapItemType == IAPItem.diamond_500 || iapItemType == IAPItem.gold_10000 || iapItemType == IAPItem.gold_50000)
        {
            gFunction.RechargeCurrencySuccess();
        }
        else if (iapItemType == IAPItem.StarAura)
        {
            // StarAura and SpinachGold take the same steps; the message-box ID selects which
            // passive item is granted.
            PassiveItemType type = (PassiveItemType)UISystem.Instance.msgBoxUIMgr.GetId();
            PassiveItemModule.GetInstance().BuyPassiveItem(type);
            UISystem.Instance.propShopUIMgr.BuyPassiveItemSuccess();
            UISystem.Instance.topStatusUIMgr.UpdateCurrency();
        }
        else if (iapItemType == IAPItem.SpinachGold)
        {
            PassiveItemType type = (PassiveItemType)UISystem.Instance.msgBoxUIMgr.GetId();
            PassiveItemModule.GetInstance().BuyPassiveItem(type);
            UISystem.Instance.propShopUIMgr.BuyPassiveItemSuccess();
            UISystem.Instance.topStatusUIMgr.UpdateCurrency();
        }
        else if (iapItemType == IAPItem.unlockPet_20099)
        {
            UISystem.Instance.petGiftUIMgr.BuyPetGiftSuccess();
        }
        else if (iapItemType == IAPItem.buyFullGradeGift)
        {
            // The gift center handles the purchase when its UI object exists and its close button
            // is shown; otherwise the standalone window for that pack does.
            if (GameObject.Find("UISystem/Root/GiftCenterUI") != null
                && UISystem.Instance.giftCenterUIMgr.giftCenterUI.closeBtn.activeSelf)
            {
                UISystem.Instance.giftCenterUIMgr.BuySuccessBtn3();
            }
            else
            {
                UISystem.Instance.goodGiftOneUIMgr.BuySuccess();
            }
        }
        else if (iapItemType == IAPItem.buyTeHuiuGift)
        {
            if (GameObject.Find("UISystem/Root/GiftCenterUI") != null
                && UISystem.Instance.giftCenterUIMgr.giftCenterUI.closeBtn.activeSelf)
            {
                UISystem.Instance.giftCenterUIMgr.BuySuccessBtn2();
            }
            else
            {
                UISystem.Instance.goodGiftTwoUIMgr.BuySuccess();
            }
        }
        else if (iapItemType == IAPItem.buyJiSuGift)
        {
            if (GameObject.Find("UISystem/Root/GiftCenterUI") != null
                && UISystem.Instance.giftCenterUIMgr.giftCenterUI.closeBtn.activeSelf)
            {
                UISystem.Instance.giftCenterUIMgr.BuySuccessBtn1();
            }
            else
            {
                UISystem.Instance.goodGiftThreeUIMgr.BuySuccess();
            }
        }
		
		// The price is looked up by ID, so a product missing from CashProduct.xml throws
		// KeyNotFoundException here after the item has already been granted. The report must come
		// before the reset below because it reads iapItemType.
		DeviceManager.Instance.TXCEventReport(iapItemType, cashProductList[cashProductID].iCashPrice);
        iapItemType = IAPItem.eNormal;
		// The recharge record uses the price held by the message box, not iCashPrice from the XML.
		ShopModule.Instance.UpdateRechargeRecord( UISystem.Instance.msgBoxUIMgr.GetPrice() );
	}
	
	public void Share()
	{
		DeviceManager.Instance.Share();
	}

	public void Login()
	{
        // Only Qihoo360 and XiaoMi start an SDK login; on other platforms this does nothing.
        if (sdkPlatform == SDKPlatform.Qihoo360 || sdkPlatform == SDKPlatform.XiaoMi)
        {
            DeviceManager.Instance.Login();
        }
	}

	public void MoreGame(){
		DeviceManager.Instance.MoreGame();
	}

	public bool ExitGame(bool quit=true)
	{
		// Returns true when the native side is asked to exit, for Migu, WoStore and AiYouXi;
		// otherwise quits the app if quit is true and returns false.
		if(sdkPlatform == SDKPlatform.Migu || sdkPlatform == SDKPlatform.WoStore || sdkPlatform == SDKPlatform.AiYouXi)
		{
			DeviceManager.Instance.ExitGame();
			return true;
		}
		else
		{
            if (quit)
            {
                Application.Quit();
            }
			return false;
		}
	}

    public void PauseGame() {
        // Only the BaiDu platform gets a native pause call.
        if (sdkPlatform == SDKPlatform.BaiDu) {
            DeviceManager.Instance.PauseGame();
        }
    }
}
