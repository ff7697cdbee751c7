/*
 * Shows the character gift purchase panel and returns to the screen recorded in enterType.
 * CharGiftUI finds the panel's objects under its scene root once, when it is constructed.
 * CharGiftUIMgr wires their clicks in Init, then bounces the panel in and starts a countdown label
 * in Open. The buy button, and the shadow when GlobalConst.PayKeyFlag is set, start a 20-diamond
 * purchase through gFunction.BuyItem. BuyCharGiftSuccess then grants characters 10002 and 10003
 * where configured and not owned, removes the panel and routes back by enterType, which is not
 * reset when it is InGame.
 */
using UnityEngine;
using System;

public class CharGiftUI
{
    /// <summary>
    /// Uses the class name as the UI key, so the key is "CharGiftUI".
    /// </summary>
    public static string UIName { get { return typeof(CharGiftUI).Name; } }

    public CharGiftUI()
    {
        //get uiRoot
        uiRoot = UISystem.Instance.FindSceneRoot(UIName);

        // Every later reference is found relative to Anim. Transform.Find returns null for a
        // missing path, so a renamed child makes the following .gameObject or GetComponent access
        // throw.
        giftAnim = uiRoot.Find("Anim").gameObject;
        closeBtn = giftAnim.transform.Find("CloseButton").gameObject;
        buyBtn = giftAnim.transform.Find("BuyBtn").gameObject;
        shadow = giftAnim.transform.Find("Shadow2").gameObject;
        label = giftAnim.transform.Find("BuyBtn/Label").gameObject;
        titleLabel = giftAnim.transform.Find("Title/Label").GetComponent<UILabel>();
        buyBtnLabel = giftAnim.transform.Find("BuyBtn/Label2").GetComponent<UILabel>();
        // BuyBtn/Label2 is kept both as a UILabel and as its GameObject.
        buyBtnLabel2Obj = giftAnim.transform.Find("BuyBtn/Label2").gameObject;
        tipsObj = giftAnim.transform.Find("Tips").gameObject;
		
		buyBtnDiamond = giftAnim.transform.Find("BuyBtn/Diamond").gameObject;
		buyBtnDiamondNum = giftAnim.transform.Find("BuyBtn/DiamondNum").gameObject;
		buyBtnDiamondNumLabel = giftAnim.transform.Find("BuyBtn/DiamondNum").GetComponent<UILabel>();

    }

    public Transform uiRoot;

    public GameObject giftAnim;
    public GameObject closeBtn;
    public GameObject buyBtn;
    public GameObject shadow;
    public GameObject label;
    public UILabel titleLabel;
    public UILabel buyBtnLabel;
    public GameObject buyBtnLabel2Obj;

    public GameObject tipsObj;
	
	public GameObject buyBtnDiamond;
	public GameObject buyBtnDiamondNum;
	public UILabel buyBtnDiamondNumLabel;

}

public class CharGiftUIMgr : BaseUIMgr
{
    public CharGiftUIMgr()
    {
        UISystem.Instance.RegisterUIMgr(CharGiftUI.UIName, this);
    }

    /// <summary>
    /// Records which screen the panel was opened from; the close and purchase handlers branch on it
    /// to restore that screen.
    /// </summary>
    public enum EnterCharGiftType
    {
        Normal,
        SelectLevel,
        InGame,
        CharacterSelect
    }


    public override void Init()
    {
        // Init takes over the Android back action, and Close hands it back through
        // menuUIMgr.SetAndroidBack.
        DeviceManager.Instance.AndroidBackEvent = OnClickAndroidBackButton;

        charGiftUI = new CharGiftUI();
        UIEventListener.Get(charGiftUI.closeBtn).onClick = OnClickCloseBtn;
        UIEventListener.Get(charGiftUI.buyBtn).onClick = OnClickBuyBtn;
        UIEventListener.Get(charGiftUI.shadow).onClick = OnClickShadow;

        // When bDeclare_Key is set, the buy label shows the Buy_Declare text with @@ replaced by
        // 20, and the tips object is hidden.
        if (GlobalConst.bDeclare_Key)
        {
            charGiftUI.buyBtnLabel.text = LanguageManager.Instance.XMLGetText("Buy_Declare").Replace("@@", "20");
            charGiftUI.tipsObj.SetActive(false);
        }
    }

    public override void Open()
    {
        PanelAnim(charGiftUI.giftAnim, 0.4f, new Vector3(-400f, 0f, 0f), Vector3.zero);
        UpdateTimeInfo();

        // With PayKeyFlag set the BuyBtn/Label object is hidden; without it, the label is shown.
        if (GlobalConst.PayKeyFlag)
        {
            charGiftUI.label.SetActive(false);
        }
        else
        {
            charGiftUI.label.SetActive(true);
        }
    }

    public override void Close()
    {
        UISystem.Instance.menuUIMgr.SetAndroidBack();
    }

    void UpdateTimeInfo()
    {
        UITimeLabel timeLabel = charGiftUI.uiRoot.Find("Anim/BuyBtn/LabelTime").GetComponent<UITimeLabel>();
        // Loads the remaining time of the "CharGift" schedule, cast to long, into the LabelTime
        // countdown and starts it; RestartTimeInfo repeats the same steps publicly.
        timeLabel.Value = (long)Schedule<string>.GetRemainTime("CharGift");
        timeLabel.Run = true;
    }

    public void RestartTimeInfo()
    {
        UITimeLabel timeLabel = charGiftUI.uiRoot.Find("Anim/BuyBtn/LabelTime").GetComponent<UITimeLabel>();
        timeLabel.Value = (long)Schedule<string>.GetRemainTime("CharGift");
        timeLabel.Run = true;
    }

    void OnClickCloseBtn(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false,0f);
        // isFirstLanding is cleared on every close; BuyCharGiftSuccess reads it later.
        isFirstLanding = false;
        UISystem.Instance.DelUI(CharGiftUI.UIName);

        // Only the SelectLevel and CharacterSelect branches reset enterType to Normal, so InGame
        // keeps its value after closing.
        if (enterType == EnterCharGiftType.SelectLevel)
        {
            //回到选择关卡界面
            UISystem.Instance.selectLevelUIMgr.SetAndroidBack();
            UISystem.Instance.selectLevelUIMgr.OpenTouchScene();

            enterType = EnterCharGiftType.Normal;
        }
        else if (enterType == EnterCharGiftType.InGame)
        {
            //游戏中
            UISystem.Instance.gameUIMgr.StartFromPauseGame();
        }
        else if (enterType == EnterCharGiftType.CharacterSelect)
        {
            //主菜单界面
            DeviceManager.Instance.AndroidBackEvent = UISystem.Instance.characterSelectUIMgr.CloseCharacterSelectUI;
            enterType = EnterCharGiftType.Normal;
        }
    }

    void OnClickBuyBtn(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false,0f);

        // The same 20 fills the message text's @@ and both numeric arguments of BuyItem.
        int diamond = 20;
        string descText = LanguageManager.Instance.XMLGetText("Rmb_Char_Gift");
        descText = descText.Replace("@@", diamond.ToString());
        gFunction.BuyItem(descText, MsgBoxUIMgr.CallType.BuyCharGift, 20, diamond);
    }

    /// <summary>
    /// Tapping the shadow counts as a buy only when PayKeyFlag is set; otherwise the tap does
    /// nothing.
    /// </summary>
    void OnClickShadow(GameObject go)
    {
        if (GlobalConst.PayKeyFlag)
        {
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false,0f);
            OnClickBuyBtn(charGiftUI.buyBtn);
        }
    }

    /// <summary>
    /// SelectLevel reopens the touch scene. InGame resumes the game and returns early, leaving
    /// enterType and isFirstLanding unchanged. Any other type updates the character select screen
    /// only if this is not the first landing or the top status back button is available.
    /// </summary>
    public void BuyCharGiftSuccess()
    {
        Debug.Log("buy chargift!");
        BuySuccess();

        //充值成功返回之前的界面
        UISystem.Instance.DelUI(CharGiftUI.UIName);
        if (enterType == EnterCharGiftType.SelectLevel)
        {
            //回到选择关卡界面
            UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
        }
        else if (enterType == EnterCharGiftType.InGame)
        {
            //游戏中
            UISystem.Instance.gameUIMgr.StartFromPauseGame();
            return;
        }
        else
        {
            if (isFirstLanding == false || UISystem.Instance.topStatusUIMgr.IsBackButtonAvailabel())
            {//主菜单界面
                UISystem.Instance.characterSelectUIMgr.GetCharGiftSuccess();
                UISystem.Instance.characterSelectUIMgr.characterSelcetUI.fragmentLabel.gameObject.SetActive(false);
            }
        }
        enterType = EnterCharGiftType.Normal;
        isFirstLanding = false;
    }

    /// <summary>
    /// Each character is added only if it exists in config and is not owned yet; each grant
    /// increments the characters achievement plus one achievement specific to that character.
    /// </summary>
    void BuySuccess()
    {
        //拿到Dolly角色
        if (CharacterModule.Instance.FindCharacterFromConfig(10002)
            && !CharacterModule.Instance.FindCharacter(10002))
        {
            CharacterModule.Instance.AddItem(10002, false, 1);

            AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.player_characters, 1);
            AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.player_sunxiaohou, 1);
        }

        //拿到安娜角色
        if (CharacterModule.Instance.FindCharacterFromConfig(10003)
            && !CharacterModule.Instance.FindCharacter(10003))
        {
            CharacterModule.Instance.AddItem(10003, false, 1);

            AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.player_characters, 1);
            AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.player_kaiweinai, 1);
        }
    }

    /// <summary>
    /// The Android back action behaves exactly like the close button.
    /// </summary>
    void OnClickAndroidBackButton()
    {
        OnClickCloseBtn(charGiftUI.closeBtn);
    }

    void SetConstLabelText()
    {
        charGiftUI.titleLabel.text = String.Empty;
        charGiftUI.buyBtnLabel.text = String.Empty;
    }

    void OnCoolDownFinish(int time)
    {
    }

    /// <summary>
    /// Sets the object to start before tweening, so the bounce begins from there every time; the
    /// tween that Begin returns is switched to BounceIn.
    /// </summary>
    void PanelAnim(GameObject go, float time, Vector3 start, Vector3 end)
    {
        go.transform.localPosition = start;
        TweenPosition comp = TweenPosition.Begin(go, time, end);
        comp.method = UITweener.Method.BounceIn;
    }

    public CharGiftUI charGiftUI;
    public EnterCharGiftType enterType = EnterCharGiftType.Normal;
    public bool isFirstLanding = true;
}
