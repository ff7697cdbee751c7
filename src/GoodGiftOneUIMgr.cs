/*
 * Drives the first gift popup, which sells a max-level upgrade for character 10001 and then,
 * depending on a shared gift flag, may open the second or third gift popup. The constructor
 * registers the manager with UISystem, Init builds the view and wires the buttons, and Open resets
 * the static fields that decide whether another popup opens. A purchase goes through the
 * message-box manager. BuySuccess then applies the upgrade, refreshes the character-select list
 * and advances ShopModule's GoodGiftStatFlag. Cancelling reads the same flag to pick the next
 * popup, or closes the level-select overlay when selectLevelUIMgr reports GetShowGoodGift true.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoodGiftOneUIMgr : BaseUIMgr {

    private GoodGiftOneUI goodGiftOneUI;

    /// <summary>
    /// Static, so other code can change it while the popup is open. Only Queue lets BuySuccess and
    /// the cancel handler open the next gift popup, and Open puts it back to Queue.
    /// </summary>
    public static Status status = Status.Queue;

    /// <summary>
    /// Static flag read by BuySuccess; when true, the character-select screen is refreshed after
    /// the upgrade. Open clears it, so it only takes effect if it is set after Open.
    /// </summary>
    public static bool isInCharSelectUI = false;

    /// <summary>
    /// Reused on each purchase to pass the reward table to SuccessFlyWord. BuySuccess clears it
    /// before filling it, so entries from an earlier purchase do not show again.
    /// </summary>
    private Dictionary<int, int> rewardDic = new Dictionary<int, int>();

    public GoodGiftOneUIMgr() {
        UISystem.Instance.RegisterUIMgr(GoodGiftOneUI.UIName, this);
    }

    public override void Init() {
        // The back key is routed to the cancel handler while this assignment is the current
        // AndroidBackEvent.
        DeviceManager.Instance.AndroidBackEvent = OnClickAndroidBackButton;

        goodGiftOneUI = new GoodGiftOneUI();

        UIEventListener.Get(goodGiftOneUI.getBtn).onClick = OnClickGetBtn;
        UIEventListener.Get(goodGiftOneUI.cancelBtn).onClick = OnClickCancelBtn;

        // In declare mode, the button text comes from the localized Buy_Declare string with its @@
        // placeholder replaced by the price 0.1. Spacing is zeroed for that text.
        if (GlobalConst.bDeclare_Key) {
            goodGiftOneUI.getBtnLabel.text = LanguageManager.Instance.XMLGetText("Buy_Declare").Replace("@@", "0.1");
            goodGiftOneUI.getBtnLabel.spacingX = 0;
        }
    }

    public override void Open() {
        status = Status.Queue;
        isInCharSelectUI = false;
    }

    private void OnClickGetBtn(GameObject go) {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);

        // With PayKeyFlag false, the player sees a confirmation box first. With it true, the call
        // type is set and confirmed at once, so the purchase runs with no prompt. SetCallType must
        // come before OnConfirmDialog, because the confirm acts on the call type set last.
        if (GlobalConst.PayKeyFlag == false) {
			UISystem.Instance.ShowUI (MsgBoxUI.UIName);

			UISystem.Instance.msgBoxUIMgr.SetDialogInfo ("是否花费¥0.1购买满级礼包？", null, null);

			UISystem.Instance.msgBoxUIMgr.SetCallType (MsgBoxUIMgr.CallType.BuyFullGradeGift, 0, 0);
		} else {
			UISystem.Instance.msgBoxUIMgr.SetCallType (MsgBoxUIMgr.CallType.BuyFullGradeGift, 0, 0);
			UISystem.Instance.msgBoxUIMgr.OnConfirmDialog (null);
		}
    }

    public void BuySuccess() {

        // The gain is counted before the upgrade: the achievement gets the max level minus the
        // current level, so max 30 with current 12 adds 18. Upgrading first would make the
        // difference 0.
        int baixiaofeiMaxLevel = CharacterModule.Instance.FindCharacterMaxLevel(10001);

        AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.player_baixiaofei, baixiaofeiMaxLevel - CharacterModule.Instance.GetCharacter(10001).level);

        CharacterModule.Instance.CharacterUpgradeToMaxLevel(10001);

        rewardDic.Clear();
        rewardDic.Add(10001, 5);
        UISystem.Instance.giftCenterUIMgr.SuccessFlyWord(rewardDic, goodGiftOneUI.uiRoot, GoodGiftOneUI.UIName);

        // The character-select list holds its own entries, so the entry for 10001 is set to the
        // new level directly. The loop stops at the first match.
        foreach (CharacterData tempCharData in UISystem.Instance.characterSelectUIMgr.tempList) {
            if (tempCharData.id == 10001) {
                tempCharData.level = baixiaofeiMaxLevel;
                break;
            }
        }

        if (isInCharSelectUI == true) {
            UISystem.Instance.characterSelectUIMgr.ct = CharacterSelectUIMgr.choiceType.Buy;
            UISystem.Instance.characterSelectUIMgr.UpdateCharacterInfo(0);
        }

        // Advances the shared flag from its value before this purchase: None becomes
        // OneGetTwoNoThreeNo, OneNoTwoGetThreeNo becomes OneGetTwoGetThreeNo, and so on. Each case
        // then either closes the level-select overlay (when GetShowGoodGift is true) or, if status
        // is Queue, opens the next popup. Flag values not listed here are left unchanged and open
        // nothing.
        switch (ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag) {
            case GoodGiftConfig.GoodGiftStat.None:
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoNoThreeNo;
                if (UISystem.Instance.selectLevelUIMgr.GetShowGoodGift()) {//主菜单中购买了此商品
                    UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
                    UISystem.Instance.selectLevelUIMgr.GetGiftBagBtn().SetActive(false);
                    UISystem.Instance.selectLevelUIMgr.SetShowGoodGift(false);
                } else {//关卡选择界面中购买了此商品
                    if (status == Status.Queue) {
                    	UISystem.Instance.ShowUI(GoodGiftTwoUI.UIName);
                    }

                }
                break;
            case GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeNo:
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeNo;
                if (UISystem.Instance.selectLevelUIMgr.GetShowGoodGift()) {//主菜单中购买了此商品
                    UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
                    UISystem.Instance.selectLevelUIMgr.GetGiftBagBtn().SetActive(false);
                    UISystem.Instance.selectLevelUIMgr.SetShowGoodGift(false);
                } else {//关卡选择界面中购买了此商品
                    if (status == Status.Queue) {
                    	UISystem.Instance.ShowUI(GoodGiftThreeUI.UIName);
                    }
                    
                }
                break;
            case GoodGiftConfig.GoodGiftStat.OneNoTwoNoThreeGet:
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoNoThreeGet;
                if (UISystem.Instance.selectLevelUIMgr.GetShowGoodGift()) {//主菜单中购买了此商品
                    UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
                    UISystem.Instance.selectLevelUIMgr.GetGiftBagBtn().SetActive(false);
                    UISystem.Instance.selectLevelUIMgr.SetShowGoodGift(false);
                } else {//关卡选择界面中购买了此商品
                    if (status == Status.Queue) {
                    	UISystem.Instance.ShowUI(GoodGiftTwoUI.UIName);
                    }

                    
                }
                break;
            // Unlike the other cases, this one has no follow-up popup; it only closes the overlay.
            case GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeGet:
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeGet;
                if (UISystem.Instance.selectLevelUIMgr.GetShowGoodGift()) {//主菜单中购买了此商品
                    UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
                    UISystem.Instance.selectLevelUIMgr.GetGiftBagBtn().SetActive(false);
                    UISystem.Instance.selectLevelUIMgr.SetShowGoodGift(false);
                }
                break;
        }
    }

    /// <summary>
    /// Cancel follows BuySuccess's routing but never changes the flag. With GetShowGoodGift false,
    /// it restores the menu's back handler if the popup was entered from the menu. It then opens
    /// the next popup by the current flag: None and OneNoTwoNoThreeGet lead to the second popup,
    /// and OneNoTwoGetThreeNo leads to the third. Otherwise it restores the level-select scene and
    /// its back handler.
    /// </summary>
    private void OnClickCancelBtn(GameObject go) {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);

        if (!UISystem.Instance.selectLevelUIMgr.GetShowGoodGift()) {//玩家未主菜单中购买了此商品
            if (ShopModule.Instance.goodGiftConfig.EnterGoodGiftType == EnterGoodGift.Menu) {
                UISystem.Instance.menuUIMgr.SetAndroidBack();
            }

            switch (ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag) {
                case GoodGiftConfig.GoodGiftStat.None:
                    if (status == Status.Queue) {
                    	UISystem.Instance.ShowUI(GoodGiftTwoUI.UIName);
                    }
                    break;
                case GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeNo:
                    if (status == Status.Queue) {
                    	UISystem.Instance.ShowUI(GoodGiftThreeUI.UIName);
                    }
                    break;
                case GoodGiftConfig.GoodGiftStat.OneNoTwoNoThreeGet:
                    if (status == Status.Queue) {
                    	UISystem.Instance.ShowUI(GoodGiftTwoUI.UIName);
                    }
                    break;
            }
        } else {
            UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
            UISystem.Instance.selectLevelUIMgr.GetGiftBagBtn().SetActive(false);
            UISystem.Instance.selectLevelUIMgr.SetShowGoodGift(false);
            UISystem.Instance.selectLevelUIMgr.SetAndroidBack();
        }

        // Cleared on every cancel, whichever branch ran, so the entry source does not carry over
        // to the next gift popup.
        ShopModule.Instance.goodGiftConfig.EnterGoodGiftType = EnterGoodGift.None;

        // This popup is removed only after any next popup has been shown.
        UISystem.Instance.DelUI(GoodGiftOneUI.UIName);
    }

    /// <summary>
    /// Makes the back key act exactly like the cancel button.
    /// </summary>
    private void OnClickAndroidBackButton() {
        OnClickCancelBtn(goodGiftOneUI.cancelBtn);
    }

    public override void Close() { }

    public enum Status {
        Queue,//排队购买
        Once//一次购买
    }
}
