/*
 * Runs the VIP screen. The constructor registers this manager with UISystem under VipUI.UIName.
 * Init builds the VipUI view wrapper, sets localized labels and binds the buttons, and Open
 * refreshes the level and progress text and then starts a delayed slide-in. When the slide-in
 * ends, input is unlocked and UpdateSuccessInfo may reveal reward items one by one for a level not
 * yet acknowledged. m_EnterVip, set by the caller before showing, decides which screen is restored
 * or hidden when this one closes or hands off to the recharge shop.
 */
using System.Collections;
using UnityEngine;

public class VipUIMgr : BaseUIMgr
{
    private VipUI vipUI = null;
    private VipConfig vipConfig = null;
    /// <summary>
    /// Read from vipConfig in UpdateCurrentInfo and compared with PlayerModule's acknowledged count
    /// to decide whether the success panel appears.
    /// </summary>
    private int m_iCurrentLevel;
    /// <summary>
    /// Info page being shown; it starts at the current level and wraps between 0 and 2 while
    /// browsing.
    /// </summary>
    private int m_iShowInfoIndex;
    /// <summary>
    /// False from Open until the slide-in finishes; every button handler returns early while it is
    /// false.
    /// </summary>
    private bool m_bAnimFinish;

    /// <summary>
    /// Screen that opened this one, set through EnterVipType; only Menu and Pet are acted on.
    /// </summary>
    private EnterVip m_EnterVip;

    public VipUIMgr()
    {
        UISystem.Instance.RegisterUIMgr(VipUI.UIName, this);
    }

    public override void Init()
    {
        vipUI = new VipUI();
        vipConfig = ShopModule.Instance.vipConfig;

        LanguageManager language = LanguageManager.Instance;

        vipUI.lb_BuyVip.text = language.XMLGetText("Vip_Buy");
        vipUI.lb_Title.text = language.XMLGetText("Vip_Title");
        vipUI.lb_SuccessConfirm.text = language.XMLGetText("Item_Confirm");
        vipUI.lb_CurrentTitle.text = language.XMLGetText("Vip_Level_Title");
        vipUI.lb_SuccessTitle.text = language.XMLGetText("Vip_Success_Title");
        vipUI.lb_SuccessLevelTitle.text = language.XMLGetText("Vip_Success_Level_Title");
        vipUI.lb_SuccessEffectTitle.text = language.XMLGetText("Vip_Success_Effect_Title");

        UIEventListener.Get(vipUI.bt_Close).onClick = CloseVipUI;
        UIEventListener.Get(vipUI.bt_Left).onClick = LeftButtonClicked;
        UIEventListener.Get(vipUI.bt_Right).onClick = RightButtonClicked;
        UIEventListener.Get(vipUI.bt_BuyVip).onClick = BuyVipButtonClicked;
        UIEventListener.Get(vipUI.bt_SuccessConfirm).onClick = CloseSuccessPanel;

        // Both shadow sprites are stretched to the full UI size.
        UISystem.Instance.SetSpriteFullScreen(vipUI.sp_Shadow);
        UISystem.Instance.SetSpriteFullScreen(vipUI.sp_SuccessShadow);
    }

    public override void Open()
    {
        // The Android back key uses the same close path as the close button, so it is also ignored
        // until the slide-in has finished.
        DeviceManager.Instance.AndroidBackEvent = CloseVipUI;

        UpdateCurrentInfo();

        m_bAnimFinish = false;
        vipUI.obj_Animation.SetActive(false);
        // The panel is hidden now and shown 0.1 seconds later, when the slide-in starts.
        Boot.Instance.StartCoroutine(PlayEnterWait());
    }

    public override void Close()
    {

    }

    public override void Destroy()
    {
    }

    private IEnumerator PlayEnterWait()
    {
        yield return new WaitForSeconds(0.1f);  //预防列表未初始化
        StartAnimation();
    }

    private void StartAnimation()
    {
        vipUI.obj_Animation.SetActive(true);
        // Slides the panel over 0.4 seconds from x -400 to x 0 at height 50, then calls
        // AnimationFinish.
        CommonFuns.PlayTweenBounceInAnim(vipUI.obj_Animation, 0.4f, new Vector3(-400.0f, 50.0f, 0.0f), new Vector3(0.0f, 50.0f, 0.0f), AnimationFinish);
    }

    private void AnimationFinish()
    {
        m_bAnimFinish = true;
        Boot.Instance.StopCoroutine("PlayEnterWait");
        // The reward reveal starts only after the slide-in has ended.
        Boot.Instance.StartCoroutine(UpdateSuccessInfo());
    }

    private void CloseVipUI()
    {
        CloseVipUI(null);
    }

    private void CloseVipUI(GameObject btn)
    {
        if (!m_bAnimFinish)
            return;

        //播放音效
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0.0f);

        // The view is destroyed, not hidden, so the next visit runs Init and binds the buttons
        // again.
        UISystem.Instance.DelUI(VipUI.UIName);
        // Restores the calling screen and refreshes the menu's VIP hint; the Menu case also hands
        // the back key back to the menu.
        HandleEnterUI();
        UISystem.Instance.menuUIMgr.SetVipTips();

        if (m_EnterVip == EnterVip.Menu)
        {
            UISystem.Instance.menuUIMgr.SetAndroidBack();
        }
    }

    private void BuyVipButtonClicked(GameObject btn)
    {
        if (!m_bAnimFinish)
            return;

        //播放音效
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0.0f);

        // The calling screen and this one are hidden but not destroyed, and the shop is told it
        // was entered from VIP.
        HandleEnterUI(false);
        UISystem.Instance.CloseUI(VipUI.UIName);

        UISystem.Instance.rechargeShopUIMgr.EnterRechargeShopType = EnterRechargeShop.Vip;
        UISystem.Instance.ShowUI(RechargeShopUI.UIName);
    }

    private void LeftButtonClicked(GameObject btn)
    {
        if (!m_bAnimFinish)
            return;

        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0.0f);
        ExchangeLevelInfo(false);
    }

    private void RightButtonClicked(GameObject btn)
    {
        if (!m_bAnimFinish)
            return;

        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0.0f);
        ExchangeLevelInfo(true);
    }

    private void CloseSuccessPanel(GameObject btn)
    {
        if (!m_bAnimFinish)
            return;

        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0.0f);

        // UpdateSuccessInfo runs again and reopens the panel only while m_iCurrentLevel is still
        // above iVipReceiveTimes.
        vipUI.obj_SuccessPanel.SetActive(false);
        Boot.Instance.StopCoroutine("UpdateSuccessInfo");
        Boot.Instance.StartCoroutine(UpdateSuccessInfo());
    }

    public void UpdateCurrentInfo()
    {
        m_iCurrentLevel = vipConfig.GetVipLevel();

        LanguageManager language = LanguageManager.Instance;
        int count = vipConfig.GetRechargeRecord.count;
        string desc = null;
        string str_level = language.XMLGetText("Vip_Current_Level");

        //进度条与经验描述
        //当前等级已达最高等级
        if (m_iCurrentLevel >= vipConfig.GetMaxLevel)
        {
            desc = language.XMLGetText("Vip_Max_Level").Replace("@@", str_level.Replace("@@", m_iCurrentLevel.ToString()));
            vipUI.sd_CurrentProgress.value = 1.0f;
            vipUI.lb_CurrentProgress.gameObject.SetActive(false);
            vipUI.obj_Max.SetActive(true);
        }
        else
        {
            VipData currentData = vipConfig.GetVipDataById(m_iCurrentLevel);
            // The current level's count is the target for the next level: at level 1 with a target
            // of 300 and 120 recorded, XX becomes 180 and the bar reads 0.4; @@ and OO take the
            // current and next level names.
            int spendCount = currentData.count - count;
            desc = language.XMLGetText("Vip_Level_Desc");
            desc = desc.Replace("@@", str_level.Replace("@@", m_iCurrentLevel.ToString()));
            desc = desc.Replace("XX", spendCount.ToString());
            desc = desc.Replace("OO", str_level.Replace("@@", (m_iCurrentLevel + 1).ToString()));
            // Converting to float first keeps integer division from truncating the ratio to 0.
            vipUI.sd_CurrentProgress.value = System.Convert.ToSingle(count) / currentData.count;
            vipUI.lb_CurrentProgress.text = string.Format(language.XMLGetText("Item_Progress_Desc"), count, currentData.count);
        }
        vipUI.lb_CurrentDesc.text = desc;

        //等级名字的显示
        vipUI.lb_CurrentLevel.text = language.XMLGetText("Vip_Current_Level").Replace("@@", m_iCurrentLevel.ToString());

        //购买按钮
        if (m_iCurrentLevel <= 0)   //当前等级为0时，为首次购买
            vipUI.lb_BuyVip.text = language.XMLGetText("Vip_Buy");
        else
            vipUI.lb_BuyVip.text = language.XMLGetText("Item_Recharge");

        // Browsing restarts from the current level's page, clamped by SetVipRewardPicture to the
        // pages that exist.
        m_iShowInfoIndex = m_iCurrentLevel;
        SetVipRewardPicture(m_iShowInfoIndex);
    }

    private IEnumerator UpdateSuccessInfo()
    {
        // Runs only when the current level is above the count of levels already celebrated; the
        // tables below have three rows, one each for iVipReceiveTimes 0, 1 and 2.
        if (m_iCurrentLevel > PlayerModule.Instance.iVipReceiveTimes)
        {
            vipUI.bt_SuccessConfirm.SetActive(false);
            vipUI.obj_SuccessPanel.SetActive(true);

            for (int i = 0; i < vipUI.obj_SuccessRewardList.Count; ++i)
                vipUI.obj_SuccessRewardList[i].SetActive(false);

            LanguageManager language = LanguageManager.Instance;

            //Vip等级的ICON
            string materialName = vipUI.tex_SuccessLevel.material.name.Substring(0, 9) + (PlayerModule.Instance.iVipReceiveTimes + 1);
            vipUI.tex_SuccessLevel.material = null;
            vipUI.tex_SuccessLevel.material = Resources.Load("Material/" + materialName) as Material;

            // Per celebrated level: how many items appear, and the percentage shown on each of the
            // first three.
            int[] vipRewardArray = { 3, 4, 4 };
            int[][] addPrecentArray = new int[3][] { new int[] { 5, 4, 4 }, new int[] { 10, 8, 8 }, new int[] { 15, 15, 12 } };
            Vector3[] posArray = GetRewardsPos(PlayerModule.Instance.iVipReceiveTimes + 1);

            // Items 0 to 2 show a percentage label; the fourth item uses slot 3 when
            // iVipReceiveTimes is 1 and slot 4 when it is 2, both at the fourth position. Each
            // reveal waits 0.5 seconds.
            for (int i = 0; i < vipRewardArray[PlayerModule.Instance.iVipReceiveTimes]; ++i)
            {
                if (i < 3)
                {
                    vipUI.tp_SuccessRewardList[i].to = Vector3.zero;
                    vipUI.tp_SuccessRewardList[i].to = posArray[i];
                    vipUI.obj_SuccessRewardList[i].SetActive(true);
                    vipUI.lb_SuccessRewardList[i].text = language.XMLGetText("Item_Add_Precent").Replace("@@", (addPrecentArray[PlayerModule.Instance.iVipReceiveTimes][i]).ToString());
                    PlayItemTweenAnim(vipUI.obj_SuccessRewardList[i]);
                }
                else if (PlayerModule.Instance.iVipReceiveTimes == 1)
                {
                    vipUI.tp_SuccessRewardList[i].to = Vector3.zero;
                    vipUI.tp_SuccessRewardList[i].to = posArray[i];
                    vipUI.obj_SuccessRewardList[i].SetActive(true);
                    PlayItemTweenAnim(vipUI.obj_SuccessRewardList[i]);
                }
                else if (PlayerModule.Instance.iVipReceiveTimes == 2)
                {
                    vipUI.tp_SuccessRewardList[4].to = Vector3.zero;
                    vipUI.tp_SuccessRewardList[4].to = posArray[i];
                    vipUI.obj_SuccessRewardList[4].SetActive(true);
                    PlayItemTweenAnim(vipUI.obj_SuccessRewardList[4]);
                }

                yield return new WaitForSeconds(0.5f);
            }
            // Confirm appears after the last item; the acknowledged count and the level reward are
            // updated only then.
            vipUI.bt_SuccessConfirm.SetActive(true);
            PlayerModule.Instance.SetVipRecevieTimes(1);
            AddLevelReward(m_iCurrentLevel);
        }
    }

    private void AddLevelReward(int currentLevel)
    {
        // Reaching level 3 adds pet 20002 if the player lacks it; when entered from the pet
        // screen, its GetPetGiftSuccess is also called.
        if (currentLevel == 3 && !PetModule.Instance.HasPet(20002))
        {
            PetModule.Instance.AddItem(20002, 1);
            if (m_EnterVip == EnterVip.Pet)
                UISystem.Instance.petUIMgr.GetPetGiftSuccess();
        }
    }

    public EnterVip EnterVipType
    {
        set
        {
            m_EnterVip = value;
        }
    }

    /// <summary>
    /// Shows, when bShow is true, or hides the screen named by m_EnterVip; other values do nothing.
    /// Going back to the menu first deletes the top status bar if it is open.
    /// </summary>
    public void HandleEnterUI(bool bShow = true)
    {
        switch (m_EnterVip)
        {
            case EnterVip.Menu:
                if (bShow)
                {
                    if (UISystem.Instance.IsOpening(TopStatusUI.UIName))
                        UISystem.Instance.DelUI(TopStatusUI.UIName);

                    UISystem.Instance.ShowUI(MenuUI.UIName);
                }
                else
                    UISystem.Instance.CloseUI(MenuUI.UIName);
                break;
            case EnterVip.Pet:
                if (bShow)
                    UISystem.Instance.ShowUI(PetUI.UIName);
                else
                    UISystem.Instance.CloseUI(PetUI.UIName);
                break;
        }
    }

    private void ExchangeLevelInfo(bool bRight)
    {
        if (bRight)
            m_iShowInfoIndex++;
        else
            m_iShowInfoIndex--;

        // Wraps over three pages: right from 2 goes to 0, left from 0 goes to 2.
        if (m_iShowInfoIndex > 2)
            m_iShowInfoIndex = 0;
        else if (m_iShowInfoIndex < 0)
            m_iShowInfoIndex = 2;

        SetVipRewardPicture(m_iShowInfoIndex);
    }

    private void SetVipRewardPicture(int showIndex)
    {
        // Clamps into obj_InfoList's range, then shows that page and hides the rest; with three
        // pages, index 5 shows page 2.
        if (showIndex >= vipUI.obj_InfoList.Count)
            showIndex = vipUI.obj_InfoList.Count - 1;
        else if (showIndex < 0)
            showIndex = 0;

        for (int i = 0; i < vipUI.obj_InfoList.Count; ++i)
        {
            if (i == showIndex)
                vipUI.obj_InfoList[showIndex].SetActive(true);
            else
                vipUI.obj_InfoList[i].SetActive(false);
        }
    }

    private void PlayItemTweenAnim(GameObject rewardItem)
    {
        TweenPosition tp = rewardItem.GetComponent<TweenPosition>();
        TweenRotation tr = rewardItem.GetComponent<TweenRotation>();
        // Each item needs a TweenPosition, a TweenRotation and a child named Light with a
        // TweenAlpha; the light is hidden once its fade ends.
        TweenAlpha ta = rewardItem.transform.FindChild("Light").GetComponent<TweenAlpha>();

        tp.ResetToBeginning();
        tr.ResetToBeginning();
        ta.ResetToBeginning();

        tp.PlayForward();
        tr.PlayForward();
        ta.PlayForward();

        ta.SetOnFinished(delegate
        {
            ta.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Slot positions at y -120: three for level 1, four for levels 2 and 3; any other level gets
    /// null.
    /// </summary>
    private Vector3[] GetRewardsPos(int level)
    {
        switch (level)
        {
            case 1:
                return new Vector3[] { new Vector3(-140, -120, 0), new Vector3(0, -120, 0), new Vector3(140, -120, 0) };
            case 2:
            case 3:
                return new Vector3[] { new Vector3(-200, -120, 0), new Vector3(-65, -120, 0), new Vector3(65, -120, 0), new Vector3(200, -120, 0) };
            default:
                return null;
        }
    }
}
