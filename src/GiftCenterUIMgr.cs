/*
 * Runs the gift center screen: three gift purchases, a success panel and floating reward text.
 * Init builds the view and binds clicks, and Open greys buttons from a stored purchase code and a
 * character's level. A click either opens the message box or confirms straight away through
 * msgBoxUIMgr, which is handed the call type first. The BuySuccessBtn methods grant rewards, fill
 * rewardDic, show the result and move the shared GoodGiftStatFlag to a new state. Closing deletes
 * the UI and runs the callback set by SetCloseEvent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GiftCenterUIMgr : BaseUIMgr
{
    public GiftCenterUI giftCenterUI;
    public delegate void CloseEvent();
    /// <summary>
    /// Callback run after the screen closes; it stays null until SetCloseEvent gets a non-null
    /// delegate.
    /// </summary>
    private CloseEvent closeEvent = null;

    /// <summary>
    /// Reward key to amount for the latest purchase, rebuilt by BuySuccessBtn1, BuySuccessBtn2 and
    /// BuySuccessBtn3. Key 0 means gold and other keys are cast to ActiveItemType for names.
    /// SuccessPanel writes one slot per entry, so it must hold no more than the three slots the
    /// view has.
    /// </summary>
    private Dictionary<int, int> rewardDic = new Dictionary<int, int>();
    public GiftCenterUIMgr()
    {
        // Registers under the view's UI name so UISystem can look this manager up by that name.
        UISystem.Instance.RegisterUIMgr(GiftCenterUI.UIName, this);
    }
    public override void Init()
    {
        // The view constructor looks up its scene root, so Init must run only once that root is
        // loaded; every handler below reads the widgets cached here.
        giftCenterUI = new GiftCenterUI();

        UIEventListener.Get(giftCenterUI.btn1).onClick = OnClickBtn1;
        UIEventListener.Get(giftCenterUI.btn2).onClick = OnClickBtn2;
        UIEventListener.Get(giftCenterUI.btn3).onClick = OnClickBtn3;
        UIEventListener.Get(giftCenterUI.closeBtn).onClick = OnCloseBtn;
        UIEventListener.Get(giftCenterUI.confirmBtn).onClick = OnClickSuccessConfirmBtn;

        // When bDeclare_Key is set, all three button labels get the same localized "Buy_Declare"
        // text, with its "@@" placeholder replaced by the price "0.1".
        if (GlobalConst.bDeclare_Key)
        {
            LanguageManager lm = LanguageManager.Instance;
            string keyName = "Buy_Declare";
            string str = lm.XMLGetText(keyName).Replace("@@", "0.1");
            giftCenterUI.la1.text = str;
            giftCenterUI.la2.text = str;
            giftCenterUI.la3.text = str;
        }
		
    }
    public override void Open()
    {
        // The parameterless overload is used so the Android back key closes the screen the same
        // way as the close button.
        DeviceManager.Instance.AndroidBackEvent = OnCloseBtn;
		
        // Reads a stored purchase code; 0, which is also what GetInt returns when the key is
        // missing, leaves every button active.
        int stat = PlayerPrefs.GetInt("GoodGiftStat");

        Debug.Log("<color=green>~~~~" + ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag + "~~~~~</color>");
        Debug.Log("<color=green>~~~~" + stat + "~~~~~</color>");

        // Each code greys a fixed set of buttons: 1 greys only button 3, 3 greys only button 1, 5
        // greys buttons 1 and 3, and 7 greys all. A code outside 0 to 7 matches no case and leaves
        // the buttons as they were.
        switch (stat)
        {
            case 0:
                SetBtnGray(false, false, false);
                break;
            case 1:
                SetBtnGray(false, false, true);
                break;
            case 2:
                SetBtnGray(false, true, false);
                break;
            case 3:
                SetBtnGray(true, false, false);
                break;
            case 4:
                SetBtnGray(false, true, true);
                break;
            case 5:
                SetBtnGray(true, false, true);
                break;
            case 6:
                SetBtnGray(true, true, false);
                break;
            case 7:
                SetBtnGray(true, true, true);
                break;
        }
        // After the code is applied, button 3 is greyed whenever character 10001 in the selection
        // list has reached its max level, whatever the stored code says.
        foreach (CharacterData item in UISystem.Instance.characterSelectUIMgr.tempList)
        {
            if (item.id == 10001 && item.level >= CharacterModule.Instance.FindCharacterMaxLevel(10001))
            {
                SetBtnGray(true, 3);
                break;
            }
        }
    }
   
    /// <summary>
    /// Greys one button by index 1 to 3: grey sprite, grey label, white outline and a disabled
    /// collider so it no longer receives clicks. Any other index changes nothing, and this overload
    /// never restores a button.
    /// </summary>
    void SetBtnGray(bool isGray,int index)
    {
        if (index == 1)
        {
            giftCenterUI.btn1.GetComponent<UISprite>().spriteName = "cm_btn_04";
            giftCenterUI.btn1.GetComponent<UIButton>().normalSprite = "cm_btn_04";
            giftCenterUI.btn1.transform.FindChild("la").GetComponent<UILabel>().color = new Color(106f / 255f, 106f / 255f, 106f / 255f);
            giftCenterUI.btn1.transform.FindChild("la").GetComponent<UILabel>().effectColor = Color.white;
            giftCenterUI.btn1.GetComponent<BoxCollider>().enabled = false;
        }
        else if (index == 2)
        {
            giftCenterUI.btn2.GetComponent<UISprite>().spriteName = "cm_btn_04";
            giftCenterUI.btn2.GetComponent<UIButton>().normalSprite = "cm_btn_04";
            giftCenterUI.btn2.transform.FindChild("la").GetComponent<UILabel>().color = new Color(106f / 255f, 106f / 255f, 106f / 255f);
            giftCenterUI.btn2.transform.FindChild("la").GetComponent<UILabel>().effectColor = Color.white;
            giftCenterUI.btn2.GetComponent<BoxCollider>().enabled = false;
        }
        else if(index == 3)
        {
            giftCenterUI.btn3.GetComponent<UISprite>().spriteName = "cm_btn_04";
            giftCenterUI.btn3.GetComponent<UIButton>().normalSprite = "cm_btn_04";
            giftCenterUI.btn3.transform.FindChild("la").GetComponent<UILabel>().color = new Color(106f / 255f, 106f / 255f, 106f / 255f);
            giftCenterUI.btn3.transform.FindChild("la").GetComponent<UILabel>().effectColor = Color.white;
            giftCenterUI.btn3.GetComponent<BoxCollider>().enabled = false;
        }
    }
    /// <summary>
    /// Sets all three buttons at once. True gives the greyed, unclickable look; false restores
    /// sprite "cm_btn_02", a white label with a brown outline and an enabled collider, so every
    /// button ends in a known state.
    /// </summary>
    void SetBtnGray(bool one, bool two, bool three)
    {
        if (one)
        {
            giftCenterUI.btn1.GetComponent<UISprite>().spriteName = "cm_btn_04";
            giftCenterUI.btn1.GetComponent<UIButton>().normalSprite = "cm_btn_04";
            giftCenterUI.btn1.transform.FindChild("la").GetComponent<UILabel>().color = new Color(106f / 255f, 106f / 255f, 106f / 255f);
            giftCenterUI.btn1.transform.FindChild("la").GetComponent<UILabel>().effectColor = Color.white;
            giftCenterUI.btn1.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            giftCenterUI.btn1.GetComponent<UISprite>().spriteName = "cm_btn_02";
            giftCenterUI.btn1.GetComponent<UIButton>().normalSprite = "cm_btn_02";
            giftCenterUI.btn1.transform.FindChild("la").GetComponent<UILabel>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f);
            giftCenterUI.btn1.transform.FindChild("la").GetComponent<UILabel>().effectColor = new Color(159f / 255f, 91f / 255f, 27f / 255f);
            giftCenterUI.btn1.GetComponent<BoxCollider>().enabled = true;
        }
        if(two)
        {
            giftCenterUI.btn2.GetComponent<UISprite>().spriteName = "cm_btn_04";
            giftCenterUI.btn2.GetComponent<UIButton>().normalSprite = "cm_btn_04";
            giftCenterUI.btn2.transform.FindChild("la").GetComponent<UILabel>().color = new Color(106f / 255f, 106f / 255f, 106f / 255f);
            giftCenterUI.btn2.transform.FindChild("la").GetComponent<UILabel>().effectColor = Color.white;
            giftCenterUI.btn2.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            giftCenterUI.btn2.GetComponent<UISprite>().spriteName = "cm_btn_02";
            giftCenterUI.btn2.GetComponent<UIButton>().normalSprite = "cm_btn_02";
            giftCenterUI.btn2.transform.FindChild("la").GetComponent<UILabel>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f);
            giftCenterUI.btn2.transform.FindChild("la").GetComponent<UILabel>().effectColor = new Color(159f / 255f, 91f / 255f, 27f / 255f);
            giftCenterUI.btn2.GetComponent<BoxCollider>().enabled = true;
        }
        if(three)
        {
            giftCenterUI.btn3.GetComponent<UISprite>().spriteName = "cm_btn_04";
            giftCenterUI.btn3.GetComponent<UIButton>().normalSprite = "cm_btn_04";
            giftCenterUI.btn3.transform.FindChild("la").GetComponent<UILabel>().color = new Color(106f / 255f, 106f / 255f, 106f / 255f);
            giftCenterUI.btn3.transform.FindChild("la").GetComponent<UILabel>().effectColor = Color.white;
            giftCenterUI.btn3.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            giftCenterUI.btn3.GetComponent<UISprite>().spriteName = "cm_btn_02";
            giftCenterUI.btn3.GetComponent<UIButton>().normalSprite = "cm_btn_02";
            giftCenterUI.btn3.transform.FindChild("la").GetComponent<UILabel>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f);
            giftCenterUI.btn3.transform.FindChild("la").GetComponent<UILabel>().effectColor = new Color(159f / 255f, 91f / 255f, 27f / 255f);
            giftCenterUI.btn3.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Without PayKeyFlag the message box asks for confirmation first; with it the call type is set
    /// and the confirm is fired directly. SetCallType must precede OnConfirmDialog so the confirm
    /// knows which gift is bought.
    /// </summary>
    void OnClickBtn1(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0f);
		
        if (!GlobalConst.PayKeyFlag)
        {

            UISystem.Instance.ShowUI(MsgBoxUI.UIName);
            UISystem.Instance.msgBoxUIMgr.SetDialogInfo("是否花费¥0.1购买极速礼包？", null, null);
            UISystem.Instance.msgBoxUIMgr.SetCallType(MsgBoxUIMgr.CallType.BuyInvincibleGift, 0, 0);

        }
        else
        {
            UISystem.Instance.msgBoxUIMgr.SetCallType(MsgBoxUIMgr.CallType.BuyInvincibleGift, 0, 0);
            UISystem.Instance.msgBoxUIMgr.OnConfirmDialog(null);
        }
    }
    /// <summary>
    /// Same flow as button 1, for the BuyWithYouGift call type.
    /// </summary>
    void OnClickBtn2(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0f);
		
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
    /// <summary>
    /// Same flow as button 1, for the BuyFullGradeGift call type.
    /// </summary>
    void OnClickBtn3(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0f);
		
        if (!GlobalConst.PayKeyFlag)
        {
            UISystem.Instance.ShowUI(MsgBoxUI.UIName);
            UISystem.Instance.msgBoxUIMgr.SetDialogInfo("是否花费¥0.1购买满级礼包？", null, null);
            UISystem.Instance.msgBoxUIMgr.SetCallType(MsgBoxUIMgr.CallType.BuyFullGradeGift, 0, 0);
        }
        else
        {
            UISystem.Instance.msgBoxUIMgr.SetCallType(MsgBoxUIMgr.CallType.BuyFullGradeGift, 0, 0);
            UISystem.Instance.msgBoxUIMgr.OnConfirmDialog(null);
        }
    }

    /// <summary>
    /// Grants the first gift's items and 3000 gold and shows them in the success panel. It then
    /// greys button 1 and disables its collider.
    /// </summary>
    public void BuySuccessBtn1()
    {
        ActiveItemModule.Instance.AddActiveItem(ActiveItemType.ProtectiveCap, 3);
        ActiveItemModule.Instance.AddActiveItem(ActiveItemType.Aircraft, 2);
        PlayerModule.Instance.HandleGold(3000, true);

        rewardDic.Clear();
        rewardDic.Add(1003,3);
        rewardDic.Add(1004, 2);
        rewardDic.Add(0, 3000);

        SuccessPanel();
        // Each listed state moves to the state named in its case; any other state is left
        // unchanged.
        switch (ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag)
        {
            case GoodGiftConfig.GoodGiftStat.None:
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneNoTwoNoThreeGet;
                break;
            case GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeNo:
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeGet;
                break;
            case GoodGiftConfig.GoodGiftStat.OneGetTwoNoThreeNo:
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoNoThreeGet;
                break;
            case GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeNo:
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeGet;
                break;
            default:
                break;
        }
        giftCenterUI.btn1.GetComponent<UISprite>().spriteName = "cm_btn_04";
        giftCenterUI.btn1.GetComponent<UIButton>().normalSprite = "cm_btn_04";
        giftCenterUI.btn1.transform.FindChild("la").GetComponent<UILabel>().color = new Color(106f / 255f, 106f / 255f, 106f / 255f);
        giftCenterUI.btn1.transform.FindChild("la").GetComponent<UILabel>().effectColor = Color.white;
        giftCenterUI.btn1.GetComponent<BoxCollider>().enabled = false;

        Debug.Log("Btn1-----------");
    }
    /// <summary>
    /// Same shape as BuySuccessBtn1, with the second gift's items and 3000 gold, ending with button
    /// 2 greyed.
    /// </summary>
    public void BuySuccessBtn2()
    {
        ActiveItemModule.Instance.AddActiveItem(ActiveItemType.Magnet, 3);
        ActiveItemModule.Instance.AddActiveItem(ActiveItemType.Spinach, 2);
        PlayerModule.Instance.HandleGold(3000, true);

        rewardDic.Clear();
        rewardDic.Add(1001, 3);
        rewardDic.Add(1002, 2);
        rewardDic.Add(0, 3000);

        SuccessPanel();

        // Transitions for this gift, following the same pattern as BuySuccessBtn1; states not
        // listed keep their value.
        switch (ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag)
        {
            case GoodGiftConfig.GoodGiftStat.None:
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeNo;
                break;
            case GoodGiftConfig.GoodGiftStat.OneGetTwoNoThreeGet:
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeGet;
                break;
            case GoodGiftConfig.GoodGiftStat.OneGetTwoNoThreeNo:
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeNo;
                break;
            case GoodGiftConfig.GoodGiftStat.OneNoTwoNoThreeGet:
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeGet;
                break;
            default:
                break;
        }
        giftCenterUI.btn2.GetComponent<UISprite>().spriteName = "cm_btn_04";
        giftCenterUI.btn2.GetComponent<UIButton>().normalSprite = "cm_btn_04";
        giftCenterUI.btn2.transform.FindChild("la").GetComponent<UILabel>().color = new Color(106f / 255f, 106f / 255f, 106f / 255f);
        giftCenterUI.btn2.transform.FindChild("la").GetComponent<UILabel>().effectColor = Color.white;
        giftCenterUI.btn2.GetComponent<BoxCollider>().enabled = false;

        Debug.Log("Btn2-----------");
    }
    /// <summary>
    /// Raises character 10001 to its max level and reports it with floating text instead of the
    /// success panel.
    /// </summary>
    public void BuySuccessBtn3()
    {
        int grade = CharacterModule.Instance.FindCharacterMaxLevel(10001);
		
		// The achievement count grows by the levels gained, so it has to be read before the
		// upgrade below. For example, max 30 and current 12 add 18, while after the upgrade the
		// difference would be 0.
		AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.player_baixiaofei,grade - CharacterModule.Instance.GetCharacter(10001).level);
		
        CharacterModule.Instance.CharacterUpgradeToMaxLevel(10001);

        rewardDic.Clear();
        // Key 10001 hits the fixed-text branch in SuccessFlyWord, so its amount 5 is never
        // displayed.
        rewardDic.Add(10001, 5);

        // A null uiName means the fly-word coroutines delete no UI when their labels expire.
        SuccessFlyWord(rewardDic, giftCenterUI.giftCenterAnim.transform, null);

        // Sets the level on the selection list entry that Open checks, so the next open greys
        // button 3.
        foreach (CharacterData item in UISystem.Instance.characterSelectUIMgr.tempList)
        {
            if (item.id == 10001)
            {
                item.level = grade;
                break;
            }
        }

        switch (ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag)
        {
            case GoodGiftConfig.GoodGiftStat.None:
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoNoThreeNo;
                break;
            case GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeNo:
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeNo;
                break;
            case GoodGiftConfig.GoodGiftStat.OneNoTwoNoThreeGet:
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoNoThreeGet;
                break;
            case GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeGet:
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeGet;
                break;
            default:
                break;
        }
        // Greys button 3, setting the sprite tint to white and disabling its collider.
        giftCenterUI.btn3.GetComponent<UISprite>().spriteName = "cm_btn_04";
        giftCenterUI.btn3.GetComponent<UISprite>().color = Color.white;
        giftCenterUI.btn3.transform.FindChild("la").GetComponent<UILabel>().color = new Color(106f / 255f, 106f / 255f, 106f / 255f);
        giftCenterUI.btn3.transform.FindChild("la").GetComponent<UILabel>().effectColor = Color.white;
        giftCenterUI.btn3.GetComponent<BoxCollider>().enabled = false;

        Debug.Log("Btn3-----------");
    }

    /// <summary>
    /// A null argument is ignored, so an earlier callback stays in place.
    /// </summary>
    public void SetCloseEvent(CloseEvent close)
    {
        if (close != null)
        {
            closeEvent = close;
        }
    }
    /// <summary>
    /// Parameterless form for AndroidBackEvent; it forwards with a null sender.
    /// </summary>
    void OnCloseBtn()
    {
        OnCloseBtn(null);
    }

    public void OnCloseBtn(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0f);

        // Deletes this screen, hands the Android back key back to the menu, then runs the close
        // callback if one was set.
        UISystem.Instance.DelUI(GiftCenterUI.UIName);

        UISystem.Instance.menuUIMgr.SetAndroidBack();

        if (closeEvent != null)
        {
            closeEvent();
        }
    }
    #region Reward
    /// <summary>
    /// Shows the panel and slides its content in from x = -600 to 0 over 0.4 s. It fills slots in
    /// the order rewardDic enumerates its keys.
    /// </summary>
    void SuccessPanel()
    {
        giftCenterUI.giftCenterSuccessPanel.SetActive(true);
        PanelAnim(giftCenterUI.successAnim, 0.4f, new Vector3(-600f, 0, 0), Vector3.zero);
        int count = 0;
        foreach (int key in rewardDic.Keys)
        {
            // The icon comes from the key's text, so gold uses "0". The name is "Gold" for key 0
            // and otherwise the ActiveItemType name of the key, and the amount shows as "x" plus
            // the value, e.g. "x3000".
            giftCenterUI.obj_rewardIconList[count].spriteName = gFunction.GetIconSpriteName(key.ToString());
            giftCenterUI.obj_rewardIconList[count].MakePixelPerfect();
            if (key == 0)
            {
                giftCenterUI.obj_rewardNameList[count].text = RewardTools.GetSingleRewardName("Gold");
                giftCenterUI.obj_rewardNumList[count].text = "x" + rewardDic[key].ToString();
            }
            else
            {
                giftCenterUI.obj_rewardNameList[count].text = RewardTools.GetSingleRewardName(((ActiveItemType)key).ToString());
                giftCenterUI.obj_rewardNumList[count].text = "x" + rewardDic[key].ToString();
            }
            count++;
        }
    }
    /// <summary>
    /// Only hides the panel; the purchase effects were already applied by the BuySuccessBtn
    /// methods.
    /// </summary>
    void OnClickSuccessConfirmBtn(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0f);
        giftCenterUI.giftCenterSuccessPanel.SetActive(false);
    }
    /// <summary>
    /// Places go at start first so the tween always runs from the same point, then tweens
    /// localPosition to end with a BounceIn curve.
    /// </summary>
    void PanelAnim(GameObject go, float time, Vector3 start, Vector3 end)
    {
        go.transform.localPosition = start;
        TweenPosition TPos = TweenPosition.Begin(go, time, end);
        TPos.method = UITweener.Method.BounceIn;
    }

    /// <summary>
    /// 奖励飘字
    /// </summary>
    public void SuccessFlyWord(Dictionary<int, int> rewardDic, Transform tParent, string uiName)
    {
        // Builds one comma-terminated piece per entry; for example, {0: 3000} gives the gold name
        // plus "x3000,", and key 10001 gives a fixed text instead of a count. The pieces are shown
        // later by Reward, started on Boot's coroutine runner.
        string str = string.Empty;
        int count = 0;
        foreach (int key in rewardDic.Keys)
        {
            if (key == 0)
            {
                str += RewardTools.GetSingleRewardName("Gold") + "x" + rewardDic[key].ToString() + ",";
            }
            else if(key==10001)
            {
                str += "白小飞满级,";
            }
            else
            {
                str += RewardTools.GetSingleRewardName(((ActiveItemType)key).ToString()) + "x" + rewardDic[key].ToString() + ",";
            }
            count++;
        }

        Boot.Instance.StartCoroutine(Reward(str, tParent, uiName));
    }
    IEnumerator Reward(string reward, Transform tParent, string uiName)
    {
        // The label prefab is loaded once and reused for every piece.
        GameObject giftCenterValue = Resources.Load("UI/Item/MonthCardValue") as GameObject;

        string[] rewardArray = reward.Split(',');
        // Pieces appear one every 0.2 s, for example at 0.2 s and 0.4 s, and each gets its own 1 s
        // removal timer.
        for (int i = 0; i < rewardArray.Length; i++)
        {
            yield return new WaitForSeconds(0.2f);
            GameObject obj = CommonFuns.InstantiateObject(giftCenterValue, tParent);
            UILabel la = obj.GetComponent<UILabel>();
            la.text = rewardArray[i];
            Boot.Instance.StartCoroutine(destory(obj, uiName));
        }
    }
    IEnumerator destory(GameObject obj, string uiName)
    {
        // Each label is removed 1 s after it appears. When uiName is set, that UI is deleted each
        // time a label expires, not just once.
        yield return new WaitForSeconds(1.0f);

        Object.Destroy(obj);
        if (uiName != null)
        {
            UISystem.Instance.DelUI(uiName);
        }
    }
    #endregion
}
