/*
 * Drives the shared message box with its confirm and cancel buttons. Callers open it, set its text
 * and optional one-shot callbacks with SetDialogInfo, and tag it with a CallType plus id, price
 * and level through SetCallType and SetCharLevel. Open resets the tag to None, so tagging has to
 * follow opening. On confirm the tag picks a purchase or upgrade action. When both SDK platform
 * settings are local, or the device is Android, the reward is granted at once; on iPhone only a
 * store purchase is requested. Either button then runs its own handler, which defaults to
 * CloseDialog, and puts the other handler back to CloseDialog.
 */
using UnityEngine;

public class MsgBoxUIMgr : BaseUIMgr
{
    /// <summary>
    /// Built fresh in Init. Every other member reads its buttons, labels and icons, so nothing here
    /// works before Init has run.
    /// </summary>
    public MsgBoxUI msgBoxUI;

    /// <summary>
    /// Button handlers. Both start as CloseDialog in Init and can be replaced through
    /// SetDialogInfo. Each click sets both back to CloseDialog, so a custom handler fires at most
    /// once.
    /// </summary>
    private UIEventListener.VoidDelegate Cancel;
    private UIEventListener.VoidDelegate Confirm;

    #region variable
    /// <summary>
    /// Tag that decides what OnConfirmDialog grants and what CloseDialog does afterwards. None
    /// matches no purchase case, so an untagged box only reaches the revive-flag branch of
    /// CloseDialog.
    /// </summary>
    private CallType type = CallType.None;
    #endregion

    #region CallType Variable
    /// <summary>
    /// Its meaning depends on the tag: a character id for the character cases, an ActiveItemType
    /// for item upgrades, and a PassiveItemType for the star aura and spinach cases.
    /// </summary>
    private int id;
    /// <summary>
    /// Passed to ShopModule.UpdateRechargeRecord when a purchase is granted locally. For BuyDiamond
    /// and BuyGold on iPhone it also selects the store product.
    /// </summary>
    private int price;
    /// <summary>
    /// Set only through SetCharLevel and read by the IntensifyPlayer grant and GetLevel.
    /// SetCallType leaves it untouched, so it keeps the last value set.
    /// </summary>
    private int	level;
    #endregion

    public MsgBoxUIMgr()
    {
        // Registration happens at construction, before Init, under the message box UI name.
        UISystem.Instance.RegisterUIMgr(MsgBoxUI.UIName, this);
    }

    public override void Init()
    {
        // Routes the Android back key through OnCancelDialog, so it behaves exactly like pressing
        // cancel.
        DeviceManager.Instance.AndroidBackEvent = OnClickAndroidBackButton;
        // Created before the listeners below, because they read its button objects.
        msgBoxUI = new MsgBoxUI();
        UIEventListener.Get(msgBoxUI.cancelBtn).onClick = OnCancelDialog;
        UIEventListener.Get(msgBoxUI.confirmBtn).onClick = OnConfirmDialog;
        // With bDeclare_Key the confirm button shows the localized Item_Buy text with a letter
        // spacing of 10 instead of its default label.
        if(GlobalConst.bDeclare_Key)
        {
            SetConfirmBtnLabel(LanguageManager.Instance.XMLGetText("Item_Buy"));
            msgBoxUI.msgConfirmBtnLabel.spacingX =10;
        }
        // Both handlers default to CloseDialog, which is also what each click resets them to.
        Cancel = Confirm = CloseDialog;
    }

    /// <summary>
    /// Runs each time the box is shown. It clears any tag left from the previous use, so
    /// SetCallType must be called after the box is opened.
    /// </summary>
    public override void Open()
    {
        // Pops the panel in from a tenth of its size.
        PanelScale(msgBoxUI.uiRoot.gameObject);
        type = CallType.None;
        // The icon and its background stay hidden unless SetForGuide is called after Open; the
        // message label returns to its no-icon height of 20.
        msgBoxUI.Icon.gameObject.SetActive(false);
        msgBoxUI.IconBg.gameObject.SetActive(false);
        msgBoxUI.msgInfoLabel.transform.localPosition = new Vector3(0,20,0);

        // Blocks character, pet and background swiping while the box is open. Both button handlers
        // turn the two swipe flags back on.
        BackgroundChar.bCanSwiep = false;
        BackgroundPet.bCanSwiep =false;
        Background.SetCurrentSwiepState(Dir.Stop);
    }
    /// <summary>
    /// Cancel path, also taken by the Android back key; the go argument is not read. The tag is
    /// left unchanged, so the clean-up below and CloseDialog still see it.
    /// </summary>
    void OnCancelDialog(UnityEngine.GameObject go)
    {
        BackgroundChar.bCanSwiep = true;
        BackgroundPet.bCanSwiep = true;
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0);
        UISystem.Instance.DelUI(MsgBoxUI.UIName);

        // Cancelling a character purchase while the top status bar allows going back returns the
        // selector to the last played character. Id 10001 maps to index 0, 10002 to 1 and 10003 to
        // 2, each with its own voice sound. Any other id only marks the choice as BuyCancel.
        if(type == CallType.BuyChar&& UISystem.Instance.topStatusUIMgr.IsBackButtonAvailabel())
        {
            UISystem.Instance.characterSelectUIMgr.ct = CharacterSelectUIMgr.choiceType.BuyCancel;
            if( UISystem.Instance.characterSelectUIMgr.lastPlayCharId ==10001 )
            {
                AudioManager.Instance.PlaySound(AudioManager.AudioName.se_player_01, false, 0);
                UISystem.Instance.characterSelectUIMgr.UpdateCharacterInfo(0);
                UISystem.Instance.characterSelectUIMgr.index =0;
                PlayerModule.Instance.SetCharacter(10001);
            }
            else if( UISystem.Instance.characterSelectUIMgr.lastPlayCharId ==10002 )
            {
                AudioManager.Instance.PlaySound(AudioManager.AudioName.se_player_02,false,0);
                UISystem.Instance.characterSelectUIMgr.UpdateCharacterInfo(1);
                UISystem.Instance.characterSelectUIMgr.index =1;
                PlayerModule.Instance.SetCharacter(10002);
            }
            else if( UISystem.Instance.characterSelectUIMgr.lastPlayCharId ==10003 )
            {
                AudioManager.Instance.PlaySound(AudioManager.AudioName.se_player_03,false,0);
                UISystem.Instance.characterSelectUIMgr.UpdateCharacterInfo(2);
                UISystem.Instance.characterSelectUIMgr.index =2;
                PlayerModule.Instance.SetCharacter(10003);
            }
        }
        // If the game was in the in-run prop purchase, cancelling carries on the run as its
        // continue button would.
        if(UISystem.Instance.gameUIMgr.bEnterBuyProps)
        {
            UISystem.Instance.gameUIMgr.ClickBuyContinueBtn(null);
        }
        // The unused confirm handler is reset first, then the cancel handler runs once and returns
        // to CloseDialog. A cancel callback that installs a new cancel handler from inside itself
        // sees it replaced by that reset.
        Confirm = CloseDialog;
        if(Cancel != null)
        {
            Cancel(null);
            Cancel = CloseDialog;
        }
    }

    /// <summary>
    /// Confirm path. The go argument is optional and unread, so the method can also be called
    /// directly. It closes the box, applies the action chosen by the tag, then runs the confirm
    /// handler.
    /// </summary>
    public void OnConfirmDialog(UnityEngine.GameObject go = null)
    {
        BackgroundChar.bCanSwiep = true;
        BackgroundPet.bCanSwiep = true;
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0);
        UISystem.Instance.CloseUI(MsgBoxUI.UIName);
        // Most purchase cases share one pattern. With both payPlatform and sdkPlatform local, the
        // reward is granted and the price recorded here. Otherwise, on iPhone only
        // SDKManager.PurchaseItem is called and nothing is granted in this method, while on
        // Android the local grant runs anyway. On any other platform with a non-local SDK these
        // cases do nothing.
        switch(type)
        {
        // The first three cases grant the reward and record the price without checking the
        // platform.
        case CallType.CharBuy:
            CharacterModule.Instance.AddItem(id);
            UISystem.Instance.characterSelectUIMgr.BuySuccessTheChar();
            ShopModule.Instance.UpdateRechargeRecord(price);
            break;
        case CallType.CharUpgrade:
            CharacterModule.Instance.CharacterUpgrade(id);
            UISystem.Instance.characterUpgradeUIMgr.UpgradeSuccessTheChar();
            ShopModule.Instance.UpdateRechargeRecord(price);
            break;
        case CallType.ItemUpgrade:
            ActiveItemModule.Instance.UpgradeActiveItem((ActiveItemType)id);
            UISystem.Instance.propUpgradeUIMgr.UpgradeSuccess();
            ShopModule.Instance.UpdateRechargeRecord(price);
            break;
        // Uses level from SetCharLevel as well as id. For example, SetCallType(IntensifyPlayer,
        // 10002, price) followed by SetCharLevel(3) passes 10002 and 3 to UpdateGiftOne.
        case CallType.IntensifyPlayer:
            if (SDKManager.Instance.payPlatform == SDKManager.PayPlatformType.local && SDKManager.Instance.sdkPlatform == SDKManager.SdkPlatformType.local)
            {
                CharacterModule.Instance.CharacterUpgrade(id);
                UISystem.Instance.characterUpgradeUIMgr.AddAchievementCount(id);
                UISystem.Instance.characterUpgradeUIMgr.UpdateGiftOne(id,level);
                UISystem.Instance.intensifyUIMgr.SetActivePropsItem();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                SDKManager.Instance.PurchaseItem(IAPItem.allPowerful);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                CharacterModule.Instance.CharacterUpgrade(id);
                UISystem.Instance.characterUpgradeUIMgr.AddAchievementCount(id);
                UISystem.Instance.characterUpgradeUIMgr.UpdateGiftOne(id,level);
                UISystem.Instance.intensifyUIMgr.SetActivePropsItem();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            break;
        // This grant goes through the intensify UI and does not use id.
        case CallType.IntensifyProps:
            if (SDKManager.Instance.payPlatform == SDKManager.PayPlatformType.local && SDKManager.Instance.sdkPlatform == SDKManager.SdkPlatformType.local)
            {
                UISystem.Instance.intensifyUIMgr.UpdateProps();
                UISystem.Instance.intensifyUIMgr.SetActivePropsItem();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                SDKManager.Instance.PurchaseItem(IAPItem.allPowerful);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                UISystem.Instance.intensifyUIMgr.UpdateProps();
                UISystem.Instance.intensifyUIMgr.SetActivePropsItem();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            break;
        // These two cases advance the player guide rather than buying anything.
        case CallType.BuyMagnet:
            UISystem.Instance.gameUIMgr.gameUI.playerguideTwo.SetActive(true);
            break;
        case CallType.UpCharLevel:
            UISystem.Instance.characterSelectUIMgr.PlayerGuideInfo();
            break;
        case CallType.BuyAllPowerFulFragmentToCharUpgrade:
            if (SDKManager.Instance.payPlatform == SDKManager.PayPlatformType.local && SDKManager.Instance.sdkPlatform == SDKManager.SdkPlatformType.local)
            {
                CharacterModule.Instance.CharacterUpgrade(id);
                UISystem.Instance.characterUpgradeUIMgr.UpgradeSuccessTheChar();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                SDKManager.Instance.PurchaseItem(IAPItem.allPowerful);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                CharacterModule.Instance.CharacterUpgrade(id);
                UISystem.Instance.characterUpgradeUIMgr.UpgradeSuccessTheChar();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            break;
        case CallType.BuyAllPowerFulFragmentToItemUpgrade:
            if (SDKManager.Instance.payPlatform == SDKManager.PayPlatformType.local && SDKManager.Instance.sdkPlatform == SDKManager.SdkPlatformType.local)
            {
                ActiveItemModule.Instance.UpgradeActiveItem((ActiveItemType)id);
                UISystem.Instance.propUpgradeUIMgr.UpgradeSuccess();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                SDKManager.Instance.PurchaseItem(IAPItem.allPowerful);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                ActiveItemModule.Instance.UpgradeActiveItem((ActiveItemType)id);
                UISystem.Instance.propUpgradeUIMgr.UpgradeSuccess();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            break;
        // The iPhone product here is allPlayerUpgrade rather than the allPowerful item that the
        // intensify and fragment cases request.
        case CallType.BuyCharToMaxLevel:
            if (SDKManager.Instance.payPlatform == SDKManager.PayPlatformType.local && SDKManager.Instance.sdkPlatform == SDKManager.SdkPlatformType.local)
            {
                UISystem.Instance.characterUpgradeUIMgr.BuyCharToMaxLevelSuccess();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                SDKManager.Instance.PurchaseItem(IAPItem.allPlayerUpgrade);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                UISystem.Instance.characterUpgradeUIMgr.BuyCharToMaxLevelSuccess();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            break;
        case CallType.BuyChar:
            if (SDKManager.Instance.payPlatform == SDKManager.PayPlatformType.local && SDKManager.Instance.sdkPlatform == SDKManager.SdkPlatformType.local)
            {
                CharacterModule.Instance.AddItem(id);
                UISystem.Instance.characterSelectUIMgr.BuySuccessTheChar();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // On iPhone only ids 10002 and 10003 have unlock products; any other id sends no
                // request.
                if(id == 10002)
                {
                    SDKManager.Instance.PurchaseItem(IAPItem.unlockPlayer_10002);
                }
                else if(id == 10003)
                {
                    SDKManager.Instance.PurchaseItem(IAPItem.unlockPlayer_10003);
                }
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                CharacterModule.Instance.AddItem(id);
                UISystem.Instance.characterSelectUIMgr.BuySuccessTheChar();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            break;
        case CallType.BuyCharGift:
            if (SDKManager.Instance.payPlatform == SDKManager.PayPlatformType.local && SDKManager.Instance.sdkPlatform == SDKManager.SdkPlatformType.local)
            {
                UISystem.Instance.charGiftUIMgr.BuyCharGiftSuccess();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {             
                SDKManager.Instance.PurchaseItem(IAPItem.unlockPlayer_10099);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                UISystem.Instance.charGiftUIMgr.BuyCharGiftSuccess();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
                break;
        case CallType.BuyPetGift:
            if (SDKManager.Instance.payPlatform == SDKManager.PayPlatformType.local && SDKManager.Instance.sdkPlatform == SDKManager.SdkPlatformType.local)
            {
                UISystem.Instance.petGiftUIMgr.BuyPetGiftSuccess();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {             
                SDKManager.Instance.PurchaseItem(IAPItem.unlockPet_20099);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                UISystem.Instance.petGiftUIMgr.BuyPetGiftSuccess();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
                break;
        case CallType.BuyXiaoLu:
            if (SDKManager.Instance.payPlatform == SDKManager.PayPlatformType.local && SDKManager.Instance.sdkPlatform == SDKManager.SdkPlatformType.local)
            {
                // After recording the price, the local grant also presses the pet UI's call button
                // and runs the bought-pet check for pet 20003.
                UISystem.Instance.petUIMgr.BuyXiaoLuSuccess();
                ShopModule.Instance.UpdateRechargeRecord(price);
                UISystem.Instance.petUIMgr.OnClickCallButton(null);
                PetModule.Instance.CheckedBuyPet(20003);
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                SDKManager.Instance.PurchaseItem(IAPItem.pet_20003);
            }            
            else if (Application.platform == RuntimePlatform.Android)
            {
                UISystem.Instance.petUIMgr.BuyXiaoLuSuccess();
                ShopModule.Instance.UpdateRechargeRecord(price);
                UISystem.Instance.petUIMgr.OnClickCallButton(null);
                PetModule.Instance.CheckedBuyPet(20003);
            }
            break;
        case CallType.BuyMonthCard:
            if (SDKManager.Instance.payPlatform == SDKManager.PayPlatformType.local && SDKManager.Instance.sdkPlatform == SDKManager.SdkPlatformType.local)
            {
                UISystem.Instance.menuUIMgr.BuyMonthCardSuccess();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                SDKManager.Instance.PurchaseItem(IAPItem.monthCard);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                UISystem.Instance.menuUIMgr.BuyMonthCardSuccess();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            break;
        case CallType.BuyLottery:
            if (SDKManager.Instance.payPlatform == SDKManager.PayPlatformType.local && SDKManager.Instance.sdkPlatform == SDKManager.SdkPlatformType.local)
            {
                UISystem.Instance.lotteryUIMgr.Success();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                SDKManager.Instance.PurchaseItem(IAPItem.adventureReward_10);
            }            
            else if (Application.platform == RuntimePlatform.Android)
            {
                UISystem.Instance.lotteryUIMgr.Success();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            break;
        // Diamonds and gold share the same local grant call; only the iPhone branch looks at
        // price.
        case CallType.BuyDiamond:
            if (SDKManager.Instance.payPlatform == SDKManager.PayPlatformType.local && SDKManager.Instance.sdkPlatform == SDKManager.SdkPlatformType.local)
            {
                gFunction.RechargeCurrencySuccess();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // On iPhone the price picks the product: 6 buys diamond_70, 10 buys diamond_140
                // and 30 buys diamond_500. Any other price sends no request.
                if(price == 6)
                {
                    SDKManager.Instance.PurchaseItem(IAPItem.diamond_70);
                }
                else if(price ==10)
                {
                    SDKManager.Instance.PurchaseItem(IAPItem.diamond_140);
                }
                else if(price == 30)
                {
                    SDKManager.Instance.PurchaseItem(IAPItem.diamond_500);
                }
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                gFunction.RechargeCurrencySuccess();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            break;
        case CallType.BuyGold:
            if (SDKManager.Instance.payPlatform == SDKManager.PayPlatformType.local && SDKManager.Instance.sdkPlatform == SDKManager.SdkPlatformType.local)
            {
                gFunction.RechargeCurrencySuccess();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // Price 5 requests gold_10000 and 15 requests gold_50000; other prices send no
                // request.
                if(price == 5)
                {
                    SDKManager.Instance.PurchaseItem(IAPItem.gold_10000);
                }
                else if(price ==15)
                {
                    SDKManager.Instance.PurchaseItem(IAPItem.gold_50000);
                }
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                gFunction.RechargeCurrencySuccess();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            break;
        case CallType.BuyStarAura:
            if (SDKManager.Instance.payPlatform == SDKManager.PayPlatformType.local && SDKManager.Instance.sdkPlatform == SDKManager.SdkPlatformType.local)
            {
                // The local named type hides the tag field inside this block and holds id cast to
                // a passive item type.
                PassiveItemType type = (PassiveItemType)(this.id);
                PassiveItemModule.GetInstance().BuyPassiveItem(type);
                UISystem.Instance.propShopUIMgr.BuyPassiveItemSuccess();
                ShopModule.Instance.UpdateRechargeRecord(price);  
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                SDKManager.Instance.PurchaseItem(IAPItem.StarAura);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                PassiveItemType type = (PassiveItemType)(this.id);
                PassiveItemModule.GetInstance().BuyPassiveItem(type);
                UISystem.Instance.propShopUIMgr.BuyPassiveItemSuccess();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            break;
        case CallType.BuyGoldSpinach:
            if (SDKManager.Instance.payPlatform == SDKManager.PayPlatformType.local && SDKManager.Instance.sdkPlatform == SDKManager.SdkPlatformType.local)
            {
                PassiveItemType type = (PassiveItemType)(this.id);
                PassiveItemModule.GetInstance().BuyPassiveItem(type);
                UISystem.Instance.propShopUIMgr.BuyPassiveItemSuccess();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                SDKManager.Instance.PurchaseItem(IAPItem.SpinachGold);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                PassiveItemType type = (PassiveItemType)(this.id);
                PassiveItemModule.GetInstance().BuyPassiveItem(type);
                UISystem.Instance.propShopUIMgr.BuyPassiveItemSuccess();
                ShopModule.Instance.UpdateRechargeRecord(price);
            }
            break;
        // The three gift cases report success to the gift center when its GiftCenterUI object
        // exists under UISystem/Root and its close button is active, and otherwise to the
        // standalone gift screen. The gift center buttons used for these three tags are 3, 2 and
        // 1.
        case CallType.BuyFullGradeGift:
            if (SDKManager.Instance.payPlatform == SDKManager.PayPlatformType.local && SDKManager.Instance.sdkPlatform == SDKManager.SdkPlatformType.local)
            {
                if(GameObject.Find("UISystem/Root/GiftCenterUI")!=null && UISystem.Instance.giftCenterUIMgr.giftCenterUI.closeBtn.activeSelf)
                {
                    UISystem.Instance.giftCenterUIMgr.BuySuccessBtn3();
                } 
                else
                {
                    UISystem.Instance.goodGiftOneUIMgr.BuySuccess();
                }    
                    
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                SDKManager.Instance.PurchaseItem(IAPItem.buyFullGradeGift);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                if(GameObject.Find("UISystem/Root/GiftCenterUI")!=null && UISystem.Instance.giftCenterUIMgr.giftCenterUI.closeBtn.activeSelf)
                {
                    UISystem.Instance.giftCenterUIMgr.BuySuccessBtn3();
                } 
                else
                {
                    UISystem.Instance.goodGiftOneUIMgr.BuySuccess();
                }
            }
            break;
        case CallType.BuyWithYouGift:
            if (SDKManager.Instance.payPlatform == SDKManager.PayPlatformType.local && SDKManager.Instance.sdkPlatform == SDKManager.SdkPlatformType.local)
            {
                if(GameObject.Find("UISystem/Root/GiftCenterUI")!=null && UISystem.Instance.giftCenterUIMgr.giftCenterUI.closeBtn.activeSelf)
                {
                    UISystem.Instance.giftCenterUIMgr.BuySuccessBtn2();
                } 
                else
                {
                    UISystem.Instance.goodGiftTwoUIMgr.BuySuccess();
                }
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                SDKManager.Instance.PurchaseItem(IAPItem.buyTeHuiuGift);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                if(GameObject.Find("UISystem/Root/GiftCenterUI")!=null && UISystem.Instance.giftCenterUIMgr.giftCenterUI.closeBtn.activeSelf)
                {
                    UISystem.Instance.giftCenterUIMgr.BuySuccessBtn2();
                } 
                else
                {
                    UISystem.Instance.goodGiftTwoUIMgr.BuySuccess();
                }    
            }
            break;
        case CallType.BuyInvincibleGift:
            if (SDKManager.Instance.payPlatform == SDKManager.PayPlatformType.local && SDKManager.Instance.sdkPlatform == SDKManager.SdkPlatformType.local)
            {
                if(GameObject.Find("UISystem/Root/GiftCenterUI")!=null && UISystem.Instance.giftCenterUIMgr.giftCenterUI.closeBtn.activeSelf)
                {
                    UISystem.Instance.giftCenterUIMgr.BuySuccessBtn1();
                } 
                else
                {
                    UISystem.Instance.goodGiftThreeUIMgr.BuySuccess();
                }
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                SDKManager.Instance.PurchaseItem(IAPItem.buyJiSuGift);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                if(GameObject.Find("UISystem/Root/GiftCenterUI")!=null && UISystem.Instance.giftCenterUIMgr.giftCenterUI.closeBtn.activeSelf)
                {
                    UISystem.Instance.giftCenterUIMgr.BuySuccessBtn1();
                } 
                else
                {
                    UISystem.Instance.goodGiftThreeUIMgr.BuySuccess();
                }
            }
            break;
        default:
            break;
        }
        // Mirrors the cancel path: the unused cancel handler is reset, then the confirm handler
        // runs once and returns to CloseDialog.
        Cancel = CloseDialog;
        if(Confirm != null)
        {
            Confirm(null);
            Confirm = CloseDialog;
        }
    }

    /// <summary>
    /// Sets the message text. A null callback leaves the current handler in place rather than
    /// clearing it, so a handler set earlier and not yet fired stays active.
    /// </summary>
    public void SetDialogInfo(string info, UIEventListener.VoidDelegate confirm = null, UIEventListener.VoidDelegate cancel = null)
    {
        msgBoxUI.msgInfoLabel.text = info;
        if(confirm != null) Confirm = confirm;
        if(cancel != null) Cancel = cancel;
    }

    /// <summary>
    /// Default handler for both buttons, run after the box has been closed. It reads the tag, which
    /// neither button clears. The branches are exclusive, so the revive flag is cleared only when
    /// the tag is none of the four checked here.
    /// </summary>
    void CloseDialog(UnityEngine.GameObject go)
    {
        // After a CharBuy box is confirmed or cancelled, the character gift screen opens only when
        // PayKeyFlag is set.
        if(type == CallType.CharBuy)
        {
            if (GlobalConst.PayKeyFlag)
                {
                    OpenCharGiftUI();
                }
        }
        else if(type == CallType.BuyMagnet)
        {
            UISystem.Instance.gameUIMgr.gameUI.playerguideTwo.SetActive(true);
        }
        else if(type == CallType.UpCharLevel)
        {
            UISystem.Instance.characterSelectUIMgr.PlayerGuideInfo();
        }
        else if (type == CallType.BuyMonthCard)
        {
            // For the month card, the tip screen's EnterGame runs only if the purchase started
            // from that tip.
            if (UISystem.Instance.menuUIMgr.eMonthCardFrom == MenuUIMgr.EMonthCardFrom.MonthCardTip)
            {
                UISystem.Instance.monthCardTipUIMgr.EnterGame();
            }
        }
        else if(UISystem.Instance.gameUIMgr.bEnterRevive)
        {
            UISystem.Instance.gameUIMgr.bEnterRevive = false;
        }
    }

    /// <summary>
    /// Tags the current box; call it after Open, which resets the tag to None. The id and price are
    /// stored as given, with no check against the tag.
    /// </summary>
    public void SetCallType(CallType type, int id, int price)
    {
        this.type = type;
        this.id = id;
        this.price = price;
    }
    /// <summary>
    /// Stores the level used by the IntensifyPlayer grant; it does not depend on SetCallType.
    /// </summary>
    public void SetCharLevel(int level)
    {
        this.level = level;
    }
    public int GetLevel()
    {
        return this.level;
    }
    void OpenCharGiftUI()
    {
        UISystem.Instance.ShowUI("CharGiftUI");
    }
    public int GetPrice()
    {
        return price;
    }
    public int GetId()
    {
        return this.id;
    }
    /// <summary>
    /// Returns the call tag. Because the name matches object.GetType, a call through a MsgBoxUIMgr
    /// reference reaches this method, while a call through an object reference returns the runtime
    /// type.
    /// </summary>
    public CallType GetType()
    {
        return this.type;
    }

    /// <summary>
    /// Android back key handler installed in Init.
    /// </summary>
    void OnClickAndroidBackButton()
    {
        OnCancelDialog(msgBoxUI.cancelBtn);
    }

    /// <summary>
    /// Call after Open, which hides the icon and background again. Shows the icon with the given
    /// sprite, shows its background only when IconBgFlag is true, and moves the message label down
    /// to y -18 to make room.
    /// </summary>
    public void SetForGuide(string iconName,bool IconBgFlag)
    {
        if(IconBgFlag == true)
        {
            msgBoxUI.IconBg.gameObject.SetActive(true);
        }
        else
        {
            msgBoxUI.IconBg.gameObject.SetActive(false);
        }
        msgBoxUI.Icon.gameObject.SetActive(true);
        // The atlas name is set to a fixed value before the sprite name is taken from iconName.
        msgBoxUI.Icon.atlas.name="as_icon_02";
        msgBoxUI.Icon.spriteName=iconName;
        msgBoxUI.msgInfoLabel.transform.localPosition = new Vector3(0,-18,0);
    }
    /// <summary>
    /// Places go at start, then tweens its local position to end over time seconds with a bounce-in
    /// curve.
    /// </summary>
    void PanelAnim(GameObject go,float time,Vector3 start,Vector3 end)
    {
        go.transform.localPosition = start;
        TweenPosition tPos = TweenPosition.Begin(go,time, end);
        tPos.method = UITweener.Method.BounceIn;
    }
    /// <summary>
    /// Starts go at 0.1 scale on x and y and eases it to full size over 0.2 seconds with an
    /// overshoot, in local space; z stays at 1 throughout.
    /// </summary>
    void PanelScale(UnityEngine.GameObject go)
    {
        go.transform.localScale = new Vector3(0.1f,0.1f,1);
        iTween.ScaleTo(go, iTween.Hash(
            "easeType",iTween.EaseType.easeOutBack,
            "time",0.2f,
            "scale",new Vector3(1,1,1),
            "islocal",true));
    }

    /// <summary>
    /// With no argument the label goes back to its built-in default text, undoing the Item_Buy text
    /// that Init may set.
    /// </summary>
    public void SetConfirmBtnLabel(string str="确定")
    {
        msgBoxUI.msgConfirmBtnLabel.text = str;
    }

    /// <summary>
    /// Tags that OnConfirmDialog and CloseDialog switch on. None is the value Open resets to, and
    /// it matches no purchase case.
    /// </summary>
    public enum CallType
    {
        None,
        CharBuy,
        CharUpgrade,
        ItemUpgrade,
        IntensifyPlayer,
        IntensifyProps,
        BuyMagnet,
        UpCharLevel,
        BuyAllPowerFulFragmentToCharUpgrade,
        BuyAllPowerFulFragmentToItemUpgrade,
        BuyCharToMaxLevel,
        BuyChar,
        BuyCharGift,
        BuyMonthCard,
        BuyLottery,
        BuyDiamond,
        BuyGold,
        BuyStarAura,
        BuyGoldSpinach,
        BuyXiaoLu,
        BuyPetGift,
        BuyFullGradeGift,
        BuyWithYouGift,
        BuyInvincibleGift,
    }
}
