/*
 * Runs the second discounted gift pack popup. It wires the get and cancel buttons and starts a
 * purchase through the shared message box. On BuySuccess it grants items and gold, advances the
 * shop's good-gift state and decides what shows next. Buying and cancelling both either hand
 * control back to the level-select screen when its good-gift flag is set, or, in Queue mode, chain
 * to the third pack's UI. Open resets the static status and isInCharSelectUI, so a caller wanting
 * Once must set status after opening.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static gClass;

public class GoodGiftTwoUIMgr : BaseUIMgr
{
	/// <summary>
	/// Decides whether buying or cancelling may open the third pack next; only Queue allows it.
	/// </summary>
	public enum Status
	{
		Queue 		= 0,			//队列
		Once 		= 1,			//单独弹出
	}
	private GoodGiftTwoUI goodGiftTwoUI;
	public static bool isInCharSelectUI = false;
	public static Status status = Status.Queue;								//弹出方式
	/// <summary>
	/// Reused for every successful purchase and cleared before it is refilled, so repeated
	/// purchases never add a duplicate key.
	/// </summary>
	Dictionary<int,int> rewardDic = new Dictionary<int, int>();

	public GoodGiftTwoUIMgr()
	{
		UISystem.Instance.RegisterUIMgr(GoodGiftTwoUI.UIName, this);
	}

	public override void Init()
	{
		// Routes Android back presses into the cancel path, so back behaves exactly like the
		// cancel button.
		DeviceManager.Instance.AndroidBackEvent = OnClickAndroidBackButton;				//安卓返回按钮响应

		goodGiftTwoUI = new GoodGiftTwoUI();

		UIEventListener.Get(goodGiftTwoUI.getBtn).onClick = OnClickGetBtn;
		UIEventListener.Get(goodGiftTwoUI.cancelBtn).onClick = OnClickCancelBtn;

		// With the declare key on, the button label becomes the localized Buy_Declare text with
		// its @@ placeholder replaced by 0.1, and letter spacing is zeroed.
		if(GlobalConst.bDeclare_Key)                                                       
		{
			goodGiftTwoUI.getBtnLabel.text = LanguageManager.Instance.XMLGetText("Buy_Declare").Replace("@@","0.1");
			goodGiftTwoUI.getBtnLabel.spacingX = 0; 
		}
	}
	public override void Open ()
	{
		status = Status.Queue;
		isInCharSelectUI = false;
	}
	private void OnClickGetBtn(GameObject go)
	{
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0.0f);

		// Without the pay key the player first sees a confirm dialog; with it, the same
		// BuyWithYouGift call type is set and confirmed at once, skipping the dialog.
		if (!GlobalConst.PayKeyFlag)
		{
			UISystem.Instance.ShowUI(MsgBoxUI.UIName);
			UISystem.Instance.msgBoxUIMgr.SetDialogInfo("是否花费¥0.1购买特惠礼包？", null, null);
			UISystem.Instance.msgBoxUIMgr.SetCallType(MsgBoxUIMgr.CallType.BuyWithYouGift, 0, 0);
		}
		else
		{
			UISystem.Instance.msgBoxUIMgr.SetCallType(MsgBoxUIMgr.CallType.BuyWithYouGift, 0, 0);
			UISystem.Instance.msgBoxUIMgr.OnConfirmDialog(null);
		}
	}
	//购买成功
	public void BuySuccess()
	{
		ActiveItemModule.Instance.AddActiveItem(ActiveItemType.Magnet, 3);
		ActiveItemModule.Instance.AddActiveItem(ActiveItemType.Spinach, 2);
		PlayerModule.Instance.HandleGold(3000, true);
		
		// The entries carry the same amounts granted just above (3, 2 and 3000) and are handed to
		// the fly-word effect.
		rewardDic.Clear();
		rewardDic.Add(1001, 3);
		rewardDic.Add(1002, 2);
		rewardDic.Add(0, 3000);
		UISystem.Instance.giftCenterUIMgr.SuccessFlyWord(rewardDic,goodGiftTwoUI.uiRoot,typeof(GoodGiftTwoUI).Name);
		// Each case changes the Two part of the state from No to Get and keeps One and Three; for
		// example OneGetTwoNoThreeNo becomes OneGetTwoGetThreeNo. States that already hold TwoGet
		// fall to default and stay unchanged.
		switch (ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag) 
		{
		case GoodGiftConfig.GoodGiftStat.OneGetTwoNoThreeGet:
			ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeGet;
			if(UISystem.Instance.selectLevelUIMgr.GetShowGoodGift())
			{
				UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
				UISystem.Instance.selectLevelUIMgr.GetGiftBagBtn().SetActive(false);
				UISystem.Instance.selectLevelUIMgr.SetShowGoodGift(false);
			}
			break;
		case GoodGiftConfig.GoodGiftStat.OneGetTwoNoThreeNo:
			ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeNo;
			// Only this case, where the third pack is still unbought, can chain to the third pack,
			// and only outside the level-select flow and in Queue mode.
			if(!UISystem.Instance.selectLevelUIMgr.GetShowGoodGift())
			{
				if(status == Status.Queue)
				{
					UISystem.Instance.ShowUI("GoodGiftThreeUI"); 
				}
			}
			else
			{
				UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
				UISystem.Instance.selectLevelUIMgr.GetGiftBagBtn().SetActive(false);
				UISystem.Instance.selectLevelUIMgr.SetShowGoodGift(false);
			}
			break;
		case GoodGiftConfig.GoodGiftStat.OneNoTwoNoThreeGet:
			ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeGet;
			if(UISystem.Instance.selectLevelUIMgr.GetShowGoodGift())
			{
				UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
				UISystem.Instance.selectLevelUIMgr.GetGiftBagBtn().SetActive(false);
				UISystem.Instance.selectLevelUIMgr.SetShowGoodGift(false);
			}
			break;
		case GoodGiftConfig.GoodGiftStat.None:
			ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeNo;
			if(UISystem.Instance.selectLevelUIMgr.GetShowGoodGift())
			{
				UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
				UISystem.Instance.selectLevelUIMgr.GetGiftBagBtn().SetActive(false);
				UISystem.Instance.selectLevelUIMgr.SetShowGoodGift(false);
			}
			break;
		default:
			break;
		}
	}
	private void OnClickCancelBtn(GameObject go)
	{
		AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0.0f);

		// Records whether the third pack was opened, so the entry type is kept for it.
		bool showThree = false;
		if(!UISystem.Instance.selectLevelUIMgr.GetShowGoodGift())
		{
			//进入GoodGiftTwo的方式是菜单
			if(ShopModule.Instance.goodGiftConfig.EnterGoodGiftType == EnterGoodGift.Menu)
			{
				UISystem.Instance.menuUIMgr.SetAndroidBack();
			}

			// Cancelling leaves the state flag unchanged; only OneGetTwoNoThreeNo and None, where
			// the third pack is not bought, open it, and only in Queue mode.
			switch (ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag) 
			{
			case GoodGiftConfig.GoodGiftStat.OneGetTwoNoThreeNo:
				if(status == Status.Queue)
				{
					showThree = true;
					UISystem.Instance.ShowUI("GoodGiftThreeUI"); 
				}
				break;
			case GoodGiftConfig.GoodGiftStat.None:
				if(status == Status.Queue)
				{
					showThree = true;
					UISystem.Instance.ShowUI("GoodGiftThreeUI"); 
				}
				break;
			default:
				break;
			}
		}
		else
		{
			UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
			UISystem.Instance.selectLevelUIMgr.GetGiftBagBtn().SetActive(false);
			UISystem.Instance.selectLevelUIMgr.SetShowGoodGift(false);
			UISystem.Instance.selectLevelUIMgr.SetAndroidBack();
		}
		// The entry type is reset on close, unless pack three was opened and still needs it, so the
		// next opening sets it again.
		if(!showThree)
		{
			ShopModule.Instance.goodGiftConfig.EnterGoodGiftType = EnterGoodGift.None;
		}
		// Deleted last, after any chained popup has been shown.
		UISystem.Instance.DelUI("GoodGiftTwoUI");
	}

	void OnClickAndroidBackButton()
	{
		OnClickCancelBtn(goodGiftTwoUI.cancelBtn);
	}
	public override void Close()
	{
	}
}
