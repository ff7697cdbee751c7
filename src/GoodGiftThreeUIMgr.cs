/*
 * Runs the third gift popup, which grants three ProtectiveCap items, two Aircraft items and 3000
 * gold. Init builds the view, wires the buttons and takes the back key. The buy button goes
 * through the message-box manager with the BuyInvincibleGift call type. BuySuccess applies the
 * rewards, plays the reward animation and advances ShopModule's GoodGiftStatFlag. Unlike the first
 * popup, it never opens another gift popup: purchase may close the level-select overlay, and
 * cancel may do that or restore the menu's back handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoodGiftThreeUIMgr : BaseUIMgr {

    private GoodGiftThreeUI goodGiftThreeUI;

    /// <summary>
    /// Reset to Queue by Open. It has the same name as the first popup's field but is a separate
    /// static.
    /// </summary>
    public static Status status = Status.Queue;

    public static bool isInCharSelectUI = false;

    private Dictionary<int, int> rewardDic = new Dictionary<int, int>();

    public GoodGiftThreeUIMgr() {
        UISystem.Instance.RegisterUIMgr(GoodGiftThreeUI.UIName, this);
    }

    public override void Init() {
        // The back key is bound when the view is built and routes to the cancel handler.
        DeviceManager.Instance.AndroidBackEvent = OnClickAndroidBackButton;

        goodGiftThreeUI = new GoodGiftThreeUI();

        UIEventListener.Get(goodGiftThreeUI.getBtn).onClick = OnClickGetBtn;
        UIEventListener.Get(goodGiftThreeUI.cancelBtn).onClick = OnClickCancelBtn;

        // In declare mode, the Buy_Declare text gets 0.1 in place of its @@ placeholder.
        if (GlobalConst.bDeclare_Key) {
            goodGiftThreeUI.getBtnLabel.text = LanguageManager.Instance.XMLGetText("Buy_Declare").Replace("@@", "0.1");
            goodGiftThreeUI.getBtnLabel.spacingX = 0;
        }
    }

    public override void Open() {
        status = Status.Queue;
        isInCharSelectUI = false;
    }

    private void OnClickGetBtn(GameObject go) {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);

        // With PayKeyFlag false, a confirmation box is shown first. With it true, the call type is
        // set and confirmed at once with no prompt.
        if (GlobalConst.PayKeyFlag == false) {
			UISystem.Instance.ShowUI (MsgBoxUI.UIName);

			UISystem.Instance.msgBoxUIMgr.SetDialogInfo ("是否花费¥0.1购买极速礼包？", null, null);

			UISystem.Instance.msgBoxUIMgr.SetCallType (MsgBoxUIMgr.CallType.BuyInvincibleGift, 0, 0);

		} else {
			UISystem.Instance.msgBoxUIMgr.SetCallType (MsgBoxUIMgr.CallType.BuyInvincibleGift, 0, 0);
			UISystem.Instance.msgBoxUIMgr.OnConfirmDialog (null);
		}
    }

    public void BuySuccess() {
        ActiveItemModule.Instance.AddActiveItem(ActiveItemType.ProtectiveCap, 3);
        ActiveItemModule.Instance.AddActiveItem(ActiveItemType.Aircraft, 2);

        PlayerModule.Instance.HandleGold(3000, true);

        // Reward table for the animation: keys 1003, 1004 and 0 with counts 3, 2 and 3000,
        // matching the amounts granted above. It is cleared first so nothing from an earlier
        // purchase remains.
        rewardDic.Clear();
        rewardDic.Add(1003, 3);
        rewardDic.Add(1004, 2);
        rewardDic.Add(0, 3000);
        UISystem.Instance.giftCenterUIMgr.SuccessFlyWord(rewardDic, goodGiftThreeUI.uiRoot, GoodGiftThreeUI.UIName);

        // Each listed case sets the flag to the same value with its last part switched to
        // ThreeGet; for example, OneGetTwoNoThreeNo becomes OneGetTwoNoThreeGet, and None becomes
        // OneNoTwoNoThreeGet. Values not listed are left unchanged. The overlay is closed only
        // when GetShowGoodGift is true.
        switch (ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag) {
            case GoodGiftConfig.GoodGiftStat.None:
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneNoTwoNoThreeGet;
                if (UISystem.Instance.selectLevelUIMgr.GetShowGoodGift()) {//主菜单中购买了此礼包
                    UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
                    UISystem.Instance.selectLevelUIMgr.GetGiftBagBtn().SetActive(false);
                    UISystem.Instance.selectLevelUIMgr.SetShowGoodGift(false);
                }
                break;
            case GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeNo:
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeGet;
                if (UISystem.Instance.selectLevelUIMgr.GetShowGoodGift()) {//主菜单中购买了此商品
                    UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
                    UISystem.Instance.selectLevelUIMgr.GetGiftBagBtn().SetActive(false);
                    UISystem.Instance.selectLevelUIMgr.SetShowGoodGift(false);
                }
                break;
            case GoodGiftConfig.GoodGiftStat.OneGetTwoNoThreeNo:
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoNoThreeGet;
                if (UISystem.Instance.selectLevelUIMgr.GetShowGoodGift()) {//主菜单中购买了此礼包
                    UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
                    UISystem.Instance.selectLevelUIMgr.GetGiftBagBtn().SetActive(false);
                    UISystem.Instance.selectLevelUIMgr.SetShowGoodGift(false);
                }
                break;
            case GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeNo:
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeGet;
                if (UISystem.Instance.selectLevelUIMgr.GetShowGoodGift()) {//主菜单中购买了此礼包
                    UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
                    UISystem.Instance.selectLevelUIMgr.GetGiftBagBtn().SetActive(false);
                    UISystem.Instance.selectLevelUIMgr.SetShowGoodGift(false);
                }
                break;
        }
    }

    private void OnClickCancelBtn(GameObject go) {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);

        // Unlike the first popup, this view is removed before the previous screen is restored.
        UISystem.Instance.DelUI(GoodGiftThreeUI.UIName);

        // GetShowGoodGift true takes precedence. Otherwise, the menu's back handler is restored
        // only when the popup was entered from the menu.
        if (UISystem.Instance.selectLevelUIMgr.GetShowGoodGift()) {
            UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
            UISystem.Instance.selectLevelUIMgr.GetGiftBagBtn().SetActive(false);
            UISystem.Instance.selectLevelUIMgr.SetShowGoodGift(false);
            UISystem.Instance.selectLevelUIMgr.SetAndroidBack();
        } else if (ShopModule.Instance.goodGiftConfig.EnterGoodGiftType == EnterGoodGift.Menu) {
            UISystem.Instance.menuUIMgr.SetAndroidBack();
        }

        // Cleared on every cancel, so the entry source does not carry over.
        ShopModule.Instance.goodGiftConfig.EnterGoodGiftType = EnterGoodGift.None;
    }

    /// <summary>
    /// Makes the back key act exactly like the close button.
    /// </summary>
    private void OnClickAndroidBackButton() {
        OnClickCancelBtn(goodGiftThreeUI.cancelBtn);
    }

    public override void Close() { }

    public enum Status {
        Queue,//排队购买
        Once//一次购买
    }
}
