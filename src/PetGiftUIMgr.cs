/*
 * Drives the pet gift popup by wiring the view's buttons, sliding it in, sending a purchase
 * request and, on success, granting the gift pets and handing control back to the screen that
 * opened it. Callers set enterType before opening, and the close path reads it to resume level
 * entry or give the Android back key to the pet screen. isFirstLanding is cleared on close and
 * after any successful purchase.
 */
using UnityEngine;

public class PetGiftUIMgr:BaseUIMgr
{

    public enum EnterPetGiftType
    {
        Normal = 0,
        SelectLevel = 1,
        Pet = 2,
    }

    public EnterPetGiftType enterType;

    public PetGiftUI petGiftUI = null;
    public PetGiftUIMgr()
    {
        UISystem.Instance.RegisterUIMgr(PetGiftUI.UIName, this);
    }

    //是否首次进入宠物礼包界面--用来判断宠物背包界面是否解锁
    public bool isFirstLanding = true;

    public override void Init()
    {
        // Takes over the Android back key while the popup is up; Close hands it back to the menu,
        // and closing after entry from the pet screen gives it to that screen instead.
        DeviceManager.Instance.AndroidBackEvent = OnClickAndroidBackButton;
        petGiftUI = new PetGiftUI();

        UIEventListener.Get(petGiftUI.closeBtn).onClick = OnClickCloseBtn;
        UIEventListener.Get(petGiftUI.buyBtn).onClick = OnClickBuyBtn;

        UIEventListener.Get(petGiftUI.shadow).onClick = OnClickShadow;

        // With the declare flag on, the buy label fills its "@@" placeholder with 20, the same
        // price OnClickBuyBtn charges, and the tips object is hidden.
        if (GlobalConst.bDeclare_Key)
        {
            petGiftUI.buyBtnLabel2Value.text = LanguageManager.Instance.XMLGetText("Buy_Declare").Replace("@@", "20");
            petGiftUI.tipsObj.SetActive(false);
        }
    }

    public override void Open()
    {
        PanelAnim(petGiftUI.petGiftAnim, 0.4f, new Vector3(-400, 0, 0), Vector3.zero);
    }

    public override void Close()
    {
        UISystem.Instance.menuUIMgr.SetAndroidBack();
    }

    //点击关闭按钮
    void OnClickCloseBtn(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        // Cleared before leaving so that BuyPetGiftSuccess later treats the popup as already seen
        // and notifies the pet screen.
        isFirstLanding = false;
        UISystem.Instance.DelUI("PetGiftUI");
        if (enterType == EnterPetGiftType.SelectLevel)
        {
            UISystem.Instance.levelConditionUIMgr.EnterGame();
        }
        else if (enterType == EnterPetGiftType.Pet)
        {
            DeviceManager.Instance.AndroidBackEvent = UISystem.Instance.petUIMgr.ClosePetUI;
        }
        enterType = EnterPetGiftType.Normal;
    }


    //点击购买按钮
    void OnClickBuyBtn(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button);
        int price = 20;
        string msgBoxContent = LanguageManager.Instance.XMLGetText("Rmb_Pet_Gift");
        msgBoxContent = msgBoxContent.Replace("@@", price.ToString());
        gFunction.BuyItem(msgBoxContent, MsgBoxUIMgr.CallType.BuyPetGift, 20099, price);
    }

    public void BuyPetGiftSuccess()
    {
        Debug.Log("buy petgift!");
        BuySuccess();

        UISystem.Instance.DelUI("PetGiftUI");
        // After entry from level selection the game starts and the type resets; otherwise the pet
        // screen is told of the purchase if the popup was closed before or its close button is
        // showing.
        if (enterType == EnterPetGiftType.SelectLevel)
        {
            UISystem.Instance.levelConditionUIMgr.EnterGame();
            enterType = EnterPetGiftType.Normal;
        }
        else if (isFirstLanding == false || UISystem.Instance.petGiftUIMgr.petGiftUI.closeBtn.activeSelf == true)//区分首次从大厅进入礼包界面的购买跟宠物背包界面拥有宠物时购买礼包作判断
        {
            UISystem.Instance.petUIMgr.GetPetGiftSuccess();
            Debug.Log("<color=red>buy petgift!</color>");

        }
        // The condition holds whenever isFirstLanding is true, so after every successful purchase
        // the flag ends up false.
        if (enterType != EnterPetGiftType.Normal || isFirstLanding)
        {
            isFirstLanding = false;
        }
    }

    public void BuySuccess()
    {
        // Each pet is granted only if it is in the pet config and not yet owned, with its own
        // achievement and pet_totalnum each raised by 1; a player owning only 20001 gets 20002 and
        // 20003, and pet_totalnum rises by 2.
        if (PetModule.Instance.petConfig.GetDic().ContainsKey(20001) && PetModule.Instance.HasPet(20001) == false)
        {
            PetModule.Instance.AddItem(20001, 1);
            AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_coco, 1);
            AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_totalnum, 1);
        }
        if (PetModule.Instance.petConfig.GetDic().ContainsKey(20002) && PetModule.Instance.HasPet(20002) == false)
        {
            PetModule.Instance.AddItem(20002, 1);
            AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_ham, 1);
            AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_totalnum, 1);
        }
        if (PetModule.Instance.petConfig.GetDic().ContainsKey(20003) && PetModule.Instance.HasPet(20003) == false)
        {
            PetModule.Instance.AddItem(20003, 1);
            AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_xiaolu, 1);
            AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_totalnum, 1);
        }
    }

    //点击遮罩
    void OnClickShadow(GameObject go)
    {
        // A mask click counts as a buy only while PayKeyFlag is set; otherwise it does nothing.
        if (GlobalConst.PayKeyFlag)
        {
            OnClickBuyBtn(petGiftUI.buyBtn);
        }
    }

    //Android 下按返回键时执行
    void OnClickAndroidBackButton()
    {
        OnClickCloseBtn(petGiftUI.closeBtn);
    }

    //界面动画
    void PanelAnim(GameObject go, float time, Vector3 start, Vector3 end)
    {
        // Snapping to the start first makes every open replay the full slide, even if an earlier
        // tween left the panel elsewhere.
        go.transform.localPosition = start;
        TweenPosition tp = TweenPosition.Begin(go, time, end);
        tp.method = UITweener.Method.BounceIn;
    }
}
