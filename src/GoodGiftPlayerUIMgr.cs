/*
 * Runs the character gift popup, which offers one of two characters the player does not own.
 * Callers set enterType before opening. Open picks a character, sets its title and price, and
 * shows the banner only for InGame. It then writes the buy label, which needs the price just set.
 * Buying goes through the message-box manager with the character id and price. Exit removes the
 * popup, returns to the screen given by enterType and resets it to Normal.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoodGiftPlayerUIMgr : BaseUIMgr {

    private GoodGiftPlayerUI goodGiftPlayerUI;

    private int random;

    /// <summary>
    /// Public so the opener can record where the popup was entered from. It is read in Open and on
    /// exit, and reset to Normal on exit.
    /// </summary>
    public EnterPlayerGiftType enterType = EnterPlayerGiftType.Normal;

    /// <summary>
    /// Set by SharePlayerUI to 10 for 10002 or 15 for 10003. Only the declare-mode label reads it.
    /// </summary>
    private int price;

    private UnityEngine.GameObject PlayerModel;

    public GoodGiftPlayerUIMgr() {
        UISystem.Instance.RegisterUIMgr(GoodGiftPlayerUI.UIName, this);
    }

    private int[] id = { 10002,10003 };
    private List<int> IdList = new List<int>();

    public override void Init() {
        goodGiftPlayerUI = new GoodGiftPlayerUI();

        UIEventListener.Get(goodGiftPlayerUI.getBtn).onClick = OnClickGetBtn;
        UIEventListener.Get(goodGiftPlayerUI.exitBtn).onClick = OnClickExitBtn;
    }

    public override void Open() {
         // Order matters: ChoosePlayer sets the index, SharePlayerUI reads it and sets price, and
         // the label below uses price.
         ChoosePlayer();
         SharePlayerUI();

         if (enterType == EnterPlayerGiftType.InGame) {
            goodGiftPlayerUI.titleBg.SetActive(true);
         } else {
            goodGiftPlayerUI.titleBg.SetActive(false);
         }

        // Same label priority as the pet popup, except the declare text carries the chosen
        // character's price.
        if (GlobalConst.bDeclare_Key) {
            goodGiftPlayerUI.getBtnLabel.text = LanguageManager.Instance.XMLGetText("Buy_Declare").Replace("@@", price.ToString());
            goodGiftPlayerUI.getBtnLabel.spacingX = 0;
        } else if (!GlobalConst.PayKeyFlag) {
            goodGiftPlayerUI.getBtnLabel.text = LanguageManager.Instance.XMLGetText("Item_Buy");
        } else {
            goodGiftPlayerUI.getBtnLabel.text = "领取";
        }
    }

    private void OnClickGetBtn(GameObject go) {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);

        // With no candidate there is nothing to sell, so the click only plays the sound.
        if (IdList.Count == 0) {
            return;
        }

		// The id and its price go to SetCallType together. With PayKeyFlag true, the prompt is
		// skipped and the confirm runs at once.
		if (GlobalConst.PayKeyFlag == false) {
			UISystem.Instance.ShowUI (MsgBoxUI.UIName);

			if (IdList [random] == 10002) { //孙小猴
				UISystem.Instance.msgBoxUIMgr.SetDialogInfo ("是否花费￥10购买孙小猴？", null, null);
				UISystem.Instance.msgBoxUIMgr.SetCallType (MsgBoxUIMgr.CallType.BuyChar, IdList[random], 10);
			} else if (IdList [random] == 10003) { //开胃奶
				UISystem.Instance.msgBoxUIMgr.SetDialogInfo ("是否花费￥15购买开胃奶？", null, null);
				UISystem.Instance.msgBoxUIMgr.SetCallType (MsgBoxUIMgr.CallType.BuyChar, IdList[random], 15);
			}


		} else {

			if (IdList [random] == 10002) { //孙小猴
				UISystem.Instance.msgBoxUIMgr.SetCallType (MsgBoxUIMgr.CallType.BuyChar, IdList[random], 10);
				UISystem.Instance.msgBoxUIMgr.OnConfirmDialog (null);
			} else if (IdList [random] == 10003) { //开胃奶
				UISystem.Instance.msgBoxUIMgr.SetCallType (MsgBoxUIMgr.CallType.BuyChar, IdList[random], 15);
				UISystem.Instance.msgBoxUIMgr.OnConfirmDialog (null);
			}

		}
    }

    public void OnClickExitBtn(GameObject go) {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);

        // The popup is removed before the previous screen is restored.
        UISystem.Instance.DelUI(GoodGiftPlayerUI.UIName);

        if (enterType == EnterPlayerGiftType.SelectLevel) {
            UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
            UISystem.Instance.selectLevelUIMgr.GetGiftBagBtn().SetActive(false);
            UISystem.Instance.selectLevelUIMgr.SetAndroidBack();
        } else if (enterType == EnterPlayerGiftType.InGame) {
            // The in-game entry resumes the paused game.
            UISystem.Instance.gameUIMgr.StartFromPauseGame();
        }

        // Reset so the next opening defaults to Normal unless the caller sets it again.
        enterType = EnterPlayerGiftType.Normal;
    }

	private void ChoosePlayer() {
        IdList.Clear();

        // Keeps ids that exist in the character config and are not owned. For example, owning
        // 10002 leaves only 10003, so the random index below is 0.
        for (uint i = 0; i < id.Length; i++) {
            if (CharacterModule.Instance.FindCharacterFromConfig(id[i]) && !CharacterModule.Instance.FindCharacter(id[i])) {
                IdList.Add(id[i]);
            }
        }

        // With both characters owned, IdList is empty and no model is shown.
        if (IdList.Count == 0) {
            goodGiftPlayerUI.Player_002.SetActive(false);
            goodGiftPlayerUI.Player_003.SetActive(false);
            return;
        }
        random = UnityEngine.Random.Range(0, IdList.Count);
		// Exactly one of the two models ends up active. The banner text is set only for the
		// in-game entry.
		if (IdList[random] == 10002) {
            goodGiftPlayerUI.Player_002.SetActive(true);
            goodGiftPlayerUI.Player_003.SetActive(false);

            if (enterType == EnterPlayerGiftType.InGame) {
                goodGiftPlayerUI.titleBgValueLabel.text = "恭喜您获得孙小猴！";
            }
		} else if (IdList[random] == 10003) {
            goodGiftPlayerUI.Player_002.SetActive(false);
            goodGiftPlayerUI.Player_003.SetActive(true);

            if (enterType == EnterPlayerGiftType.InGame) {
                goodGiftPlayerUI.titleBgValueLabel.text = "恭喜您获得开胃奶！";
            }
		}
    }

    private void SharePlayerUI() {
        if (IdList.Count == 0) {
            return;
        }
		if (IdList[random] == 10002) {
			goodGiftPlayerUI.titleLabel.text = "孙小猴";
            price = 10;
		} else if (IdList[random] == 10003) {
			goodGiftPlayerUI.titleLabel.text = "开胃奶";
            price = 15;
		}
    }

    public enum EnterPlayerGiftType {
        Normal,//在 menuUI 界面进入
        SelectLevel,//在 selectLevelUI 界面进入
        InGame//在 游戏内 进入
    }
}
