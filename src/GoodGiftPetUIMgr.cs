/*
 * Runs the pet gift popup. On each Open it picks a pet the player does not own from a fixed
 * candidate list, shows its model and title, and routes the buy button through the message-box
 * manager. Both a successful purchase and exit start the game through levelConditionUIMgr and
 * reset petGiftUIMgr's entry type to Normal.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoodGiftPetUIMgr : BaseUIMgr {

    private GoodGiftPetUI goodGiftPetUI;

    /// <summary>
    /// Index into IdList chosen by ChoosePet and reused by SharePetUI and the buy handler, so all
    /// three refer to the same pet.
    /// </summary>
    private int random;

    /// <summary>
    /// Candidate pet ids. ChoosePet keeps only those present in the pet config and not yet owned.
    /// </summary>
    private int[] id = { 20003 };
    private List<int> IdList = new List<int>();

    public GoodGiftPetUIMgr() {
        UISystem.Instance.RegisterUIMgr(GoodGiftPetUI.UIName, this);
    }

    public override void Init() {
        goodGiftPetUI = new GoodGiftPetUI();

        UIEventListener.Get(goodGiftPetUI.getBtn).onClick = OnClickGetBtn;
        UIEventListener.Get(goodGiftPetUI.exitBtn).onClick = OnClickExitBtn;

        // Label priority: declare mode shows Buy_Declare with price 12; otherwise PayKeyFlag false
        // shows the Item_Buy text; otherwise a fixed label is used.
        if (GlobalConst.bDeclare_Key) {
            goodGiftPetUI.getBtnLabel.text = LanguageManager.Instance.XMLGetText("Buy_Declare").Replace("@@", "12");
            goodGiftPetUI.getBtnLabel.spacingX = 0;
        } else if (!GlobalConst.PayKeyFlag) {
            goodGiftPetUI.getBtnLabel.text = LanguageManager.Instance.XMLGetText("Item_Buy");
        } else {
            goodGiftPetUI.getBtnLabel.text = "领取";
        }
    }

    public override void Open() {
        DeviceManager.Instance.AndroidBackEvent = OnClickExitBtn;

        // ChoosePet must run first, because SharePetUI reads the index it sets.
        ChoosePet();
        SharePetUI();
    }

    private void OnClickGetBtn(GameObject go) {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);


        // With PayKeyFlag true, the prompt is skipped, the confirm runs at once, and CheckedBuyPet
        // is also called for the chosen pet id.
        if (IdList[random] == 20003) {//小鹿
            if (GlobalConst.PayKeyFlag == false) {
				UISystem.Instance.ShowUI (MsgBoxUI.UIName);
				UISystem.Instance.msgBoxUIMgr.SetDialogInfo ("是否花费￥12购买宠物小鹿？", null, null);
				UISystem.Instance.msgBoxUIMgr.SetCallType (MsgBoxUIMgr.CallType.BuyXiaoLu, 12, 12);
			} else {
				UISystem.Instance.msgBoxUIMgr.SetCallType (MsgBoxUIMgr.CallType.BuyXiaoLu, 12, 12);
				UISystem.Instance.msgBoxUIMgr.OnConfirmDialog (null);
				PetModule.Instance.CheckedBuyPet (IdList [random]);
			}
        }
    }

    public void BuySuccess() {
        UISystem.Instance.levelConditionUIMgr.EnterGame();

        UISystem.Instance.DelUI(GoodGiftPetUI.UIName);

        // Only the purchase path equips the pet: the current pet data is handed to TeamManager
        // after the popup is removed.
        TeamManager.Instance.SetPet(PetModule.Instance.GetCurrentPetData());
        UISystem.Instance.petGiftUIMgr.enterType = PetGiftUIMgr.EnterPetGiftType.Normal;
    }

    /// <summary>
    /// Parameterless overload, so the exit handler can be assigned to AndroidBackEvent in Open.
    /// </summary>
    private void OnClickExitBtn() {
        OnClickExitBtn(null);
    }

    private void OnClickExitBtn(GameObject go) {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);

        UISystem.Instance.levelConditionUIMgr.EnterGame();

        UISystem.Instance.DelUI(GoodGiftPetUI.UIName);

        UISystem.Instance.petGiftUIMgr.enterType = PetGiftUIMgr.EnterPetGiftType.Normal;
    }

	private void ChoosePet() {
        IdList.Clear();

        for (uint i = 0; i < id.Length; i++) {
            if (PetModule.Instance.petConfig.GetDic().ContainsKey(id[i]) && !PetModule.Instance.HasPet(id[i])) {
                IdList.Add(id[i]);
            }
        }

        // Random.Range with int arguments excludes the upper bound, so with a single candidate the
        // index is always 0.
        random = UnityEngine.Random.Range(0, IdList.Count);
        if (IdList[random] == 20003) {
            goodGiftPetUI.Pet_003.SetActive(true);
        }
    }

    private void SharePetUI() {
        if (IdList[random] == 20003) {
            goodGiftPetUI.titleLabel.text = "小鹿";
        }
    }
}
