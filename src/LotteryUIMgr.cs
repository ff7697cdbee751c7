/*
 * Runs the standard lottery screen: Init fills the labels and wires the buttons, Open shows the
 * top bar and slides the panel in, and every click handler does nothing until that slide ends and
 * sets m_bAnimFinish. A single draw checks gold and calls Success directly, while the ten-draw
 * hands off to gFunction.BuyItem. Success rolls prizes against the config's weight table, grants
 * and records them, and opens the result panel, where the SortPrize coroutine reveals the items
 * one by one. m_CurrentType tells single from ten-draw across these steps. The Android back key is
 * switched between closing the screen and closing the result panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//--------------------------/////////////////////////////////////
// 通常抽奖
//--------------------------/////////////////////////////////////
public class LotteryUIMgr : BaseUIMgr
{
    private const int               K_LOTTERY_COST = 1000;          //单次抽取消耗金币
    /// <summary>
    /// Exclusive upper bound for Random.Range in Success, so rolls fall in 0..99999;
    /// IsLeftCloseRange scales the config weights by the same value, so a weight of 1.0 covers the
    /// whole range.
    /// </summary>
    private const int               K_LOTTERY_RANDOM_MAX = 100000;  //随机数上限
    /// <summary>
    /// Only shown as text on the iOS ten-draw price label; the ten-draw passes its own cost to
    /// gFunction.BuyItem.
    /// </summary>
    private const int               K_LOTTERY_MORE_COST = 140;      //连续抽取价格显示

    private LotteryUI               lotteryUI;              //界面脚本
    private LotteryConfig           lotteryConfig;          //表格配置
    private EnterLottery            m_EnterLottery;			//入口
    private GameObject              m_PrebPrizeItem;        //预设，结算界面奖励栏位
    /// <summary>
    /// None outside a draw; the buy handlers set it to Single or More, and closing the result panel
    /// resets it to None.
    /// </summary>
    private ELotteryType            m_CurrentType = ELotteryType.None;
    /// <summary>
    /// False while the entry animation runs and set true by AnimationFinish; every click handler
    /// returns early while it is false.
    /// </summary>
    private bool                    m_bAnimFinish = false;  //界面动画结束识别

	//初始化
	public LotteryUIMgr()
	{
		// Registers this manager with UISystem under LotteryUI.UIName as soon as it is
		// constructed.
		UISystem.Instance.RegisterUIMgr (LotteryUI.UIName, this);
	}

	//界面绑定初始化
	public override void Init()
	{
		lotteryUI = new LotteryUI ();
        lotteryConfig = ShopModule.Instance.lotteryConfig;
        //预设加载
        m_PrebPrizeItem = Resources.Load("UI/Item/" + LotteryPrizeItem.Name) as GameObject;
        //文案配置
        LanguageManager language = LanguageManager.Instance;
        lotteryUI.lb_Title.text = language.XMLGetText("Lottery_Title");
        //关闭iOS审核-奖券按钮配置
        if (GlobalConst.bDeclare_Key)
        {
            // "@@" in the localized text is a placeholder, replaced here by the draw count 10.
            lotteryUI.lb_More.text = language.XMLGetText("Buy_Declare").Replace("@@", "10");
            lotteryUI.lb_More.spacingX = 0;
            lotteryUI.lb_Single.text = language.XMLGetText("Item_Buy");
            lotteryUI.lb_More.fontSize = 40;
            lotteryUI.lb_Single.fontSize = 40;
        }
        //打开iOS审核-挑战按钮
        else
        {
            lotteryUI.lb_More.text = language.XMLGetText("Item_Challenge");
            lotteryUI.lb_Single.text = language.XMLGetText("Item_Challenge");
        }
        
        lotteryUI.lb_SuccessAgain.text = language.XMLGetText("Item_Again");
        lotteryUI.lb_SuccessTitle.text = language.XMLGetText("Success_Title");
        lotteryUI.lb_SuccessConfirm.text = language.XMLGetText("Item_Confirm");
        lotteryUI.lb_MoreIos.text = language.XMLGetText("Item_Challenge");
        lotteryUI.lb_SingleIos.text = language.XMLGetText("Item_Challenge");
        lotteryUI.lb_SinglePrice.text = K_LOTTERY_COST.ToString();
        lotteryUI.lb_SinglePriceIos.text = K_LOTTERY_COST.ToString();
		lotteryUI.lb_MorePriceIos.text = K_LOTTERY_MORE_COST.ToString();
        //按钮绑定
		UIEventListener.Get(lotteryUI.bt_More).onClick = BuyMoreClicked;
        UIEventListener.Get(lotteryUI.bt_Single).onClick = BuySingleClicked;
        UIEventListener.Get(lotteryUI.bt_SuccessAgain).onClick = BuyAgainClicked;
        UIEventListener.Get(lotteryUI.bt_SuccessConfirm).onClick = CloseSuccessPanel;

        // The iOS buttons share the Android handlers, so both button sets run the same purchase
        // logic.
        UIEventListener.Get(lotteryUI.bt_MoreIos).onClick = BuyMoreClicked;
        UIEventListener.Get(lotteryUI.bt_SingleIos).onClick = BuySingleClicked;
	}

	//打开界面
	public override void Open()
    {
        //界面顶栏绑定
        gFunction.ShowTopStatusUI(lotteryUI.obj_Main, EnterRechargeShop.None, CloseLotteryUI, null);
        UISystem.Instance.topStatusUIMgr.HideToRechargeButton(true);
        //界面Android和iOS表现区分
        ButtonPartformSetting(true);
        //界面动画
        m_bAnimFinish = false;
        // Hidden first so the panel does not sit in its final place during the 0.1 second wait
        // before the bounce starts.
        lotteryUI.obj_Animation.SetActive(false);
        Boot.Instance.StartCoroutine(PlayEnterWait());
    }
    private IEnumerator PlayEnterWait()
    {
        yield return new WaitForSeconds(0.1f);
        StartAnimation();
    }
    private void StartAnimation()
    {
        lotteryUI.obj_Animation.SetActive(true);
        // Bounces the panel in from 400 units to the left to its rest position over 0.4 seconds,
        // then calls AnimationFinish.
        CommonFuns.PlayTweenBounceInAnim(lotteryUI.obj_Animation, 0.4f, new Vector3(-400f, 0f), Vector3.zero, AnimationFinish);
    }
    private void AnimationFinish()
    {
        m_bAnimFinish = true;
        Boot.Instance.StopCoroutine("PlayEnterWait");
    }
	public override void Close()
	{

	}
	public override void Destroy()
	{

	}
    //关闭界面
    private void CloseLotteryUI()
    {
        // Ignored until the entry animation has finished; otherwise it deletes the UI and returns
        // to whichever screen opened the lottery.
        if (m_bAnimFinish == false) return;
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0f);
        UISystem.Instance.DelUI(LotteryUI.UIName);
        BackEnterLottery();
    }
    //通常抽奖按钮
    private void BuySingleClicked(GameObject btn)
    {
        // btn is null when called from BuyAgainClicked, which has already played the click sound,
        // so the sound is skipped here.
        if (m_bAnimFinish == false) return;
        if (btn != null)
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0f);
        // With at least 1000 gold the draw runs at once; otherwise a gold shortage tip is shown
        // from the shop's recharge data and nothing is drawn.
        if (PlayerModule.Instance.GetGold() >= K_LOTTERY_COST)
        {
            m_CurrentType = ELotteryType.Single;
            Success();
        }
        else
        {
            //金币不足-跳转金币界面
            var rechargeData = ShopModule.Instance.diamondConfig.GetRechargeData(CurrencyType.Gold, 5);
            gFunction.CurrencyShortageTips(rechargeData);
        }
    }
    //连续抽奖按钮
    private void BuyMoreClicked(GameObject btn)
    {
        if (m_bAnimFinish == false) return;
        if (btn != null)
            AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0f);
        // The type is set before the purchase dialog so that Success, when it runs, draws ten
        // prizes.
        m_CurrentType = ELotteryType.More;
        int cost = 10;
        string tip = LanguageManager.Instance.XMLGetText("Lottery_Buy_Rmb");
        tip = tip.Replace("@@", cost.ToString());
        // No gold check or draw happens here; the confirmation and payment are handed to
        // gFunction.BuyItem with the BuyLottery call type, count 10 and cost 10.
        gFunction.BuyItem(tip, MsgBoxUIMgr.CallType.BuyLottery, 10, cost);
    }
    //再抽一次
    private void BuyAgainClicked(GameObject btn)
    {
        if (m_bAnimFinish == false) return;
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0f);
        // Any type other than Single, including None, repeats the ten-draw.
        if (m_CurrentType == ELotteryType.Single){
            BuySingleClicked(null);
            return;
        }
        else {
            BuyMoreClicked(null);
            return;
        }
    }
    //关闭奖励结算界面
    private void CloseSuccessPanel()
    {
        // This parameterless overload suits a no-argument callback such as AndroidBackEvent; it
        // forwards null to the button overload.
        CloseSuccessPanel(null);
    }
    private void CloseSuccessPanel(GameObject btn)
    {
        if (m_bAnimFinish == false) return;
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false, 0f);
        // Clearing the type ends the current draw, and the back key is handed back to closing the
        // whole screen.
        m_CurrentType = ELotteryType.None;
        lotteryUI.obj_SuccessPanel.SetActive(false);
        Boot.Instance.StopCoroutine("UpdateSuccessInfo");
        DeviceManager.Instance.AndroidBackEvent = CloseLotteryUI;
    }
    //抽奖结果
    public void Success()
    {
        // The back key is disabled during the reveal; SortPrize sets it to close the result panel
        // once the buttons appear.
        DeviceManager.Instance.AndroidBackEvent = null;
        //抽到物品
        List<RewardInfo> dropList = new List<RewardInfo>();
        // Single gives one roll; any other type gives ten.
        int mode = m_CurrentType == ELotteryType.Single ? 1 : 10;
        for (int i = 0; i < mode; i++)
        {
            int random = UnityEngine.Random.Range(0, K_LOTTERY_RANDOM_MAX);
            // Each roll is an independent integer in 0..99999, mapped to a prize id through the
            // weight table for the current type.
            int prizeID = GetPrizeID(random, lotteryConfig.GetPercentDic(m_CurrentType));
            // A roll that matches no band ends Success at once: nothing is granted, recorded or
            // charged, the result panel stays hidden, and the back key stays cleared.
            if (prizeID == -1) return;
            RewardInfo prizeInfo = new RewardInfo();
            prizeInfo = lotteryConfig.GetPrizeInfoByID(prizeID);
            dropList.Add(prizeInfo);
        }
        // The coroutine only displays dropList; the next line grants the rewards immediately,
        // whatever stage the animation is at.
        Boot.Instance.StartCoroutine(SortPrize(dropList));
        RewardTools.AddRewardInfo(dropList);
        lotteryConfig.AddRecord(m_CurrentType);
        //通常抽奖扣除金币
        if (m_CurrentType == ELotteryType.Single){
            // Only the single draw deducts gold here, K_LOTTERY_COST once; the ten-draw is charged
            // nothing inside this method.
            PlayerModule.Instance.HandleGold(-K_LOTTERY_COST, true);
        }
        UISystem.Instance.topStatusUIMgr.UpdateCurrency();
        lotteryUI.obj_SuccessPanel.SetActive(true);
    }
    private IEnumerator SortPrize(List<RewardInfo> prizeDic)
    {
        lotteryUI.bt_SuccessAgain.SetActive(false);
        lotteryUI.bt_SuccessConfirm.SetActive(false);
        lotteryUI.lb_SuccessName.gameObject.SetActive(false);
        // Old result items are removed from last to first so the child indices stay valid;
        // DestroyImmediate removes them at once, before the new items are added.
        int count = lotteryUI.tf_SuccessReward.childCount;
        for (int i = count; i > 0; i--)
            GameObject.DestroyImmediate(lotteryUI.tf_SuccessReward.GetChild(i-1).gameObject);
        count = 0;
        for (int i = 0; i < prizeDic.Count; i++)
        {
            GameObject obj = CommonFuns.InstantiateObject(m_PrebPrizeItem, lotteryUI.tf_SuccessReward);
            // Replaces the "(Clone)" suffix with a two-digit index, so the third item ends in
            // "03".
            obj.name = obj.name.Replace("(Clone)", (count + 1).ToString("D2"));
            obj.transform.localPosition = Vector3.zero;
            var script = obj.GetComponent<LotteryPrizeItem>();
            script.SetIcon(prizeDic[i].type.ToLower());
            script.SetNum(prizeDic[i].num);
            //通常抽奖-关卡图片表现
            if (m_CurrentType == ELotteryType.Single)
            {
                //关卡名
                lotteryUI.lb_SuccessName.text = RewardTools.GetSingleRewardName(prizeDic[i].type);
                //动画
                script.PlayTweenAnim(0.5f, Vector3.zero, new Vector3(0f, 50f, 0f));
                //等待动画
                yield return new WaitForSeconds(0.7f);
            }
            //连续抽奖-物品图片表现
            else
            {
                // Places items in a grid of five columns. Item 7 gets column 2 and row 1, so it
                // moves to x = -240 + 240 = 0 and y = 120 - 150 = -30. Columns span x -240 to 240,
                // and rows sit at y 120 and -30.
                int widthID = count % 5;
                int heightID = count / 5;
                obj.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                script.PlayTweenAnim(0.2f, Vector3.zero, new Vector3(-240 + 120 * widthID, 120 - 150 * heightID, 0f));
                yield return new WaitForSeconds(0.4f);
            }
            count += 1;
        }
        if (m_CurrentType == ELotteryType.Single)
        {
            lotteryUI.lb_SuccessName.gameObject.SetActive(true);
        }
        lotteryUI.bt_SuccessAgain.SetActive(true);
        lotteryUI.bt_SuccessConfirm.SetActive(true);
        // The back key is set to close the result panel only after the buttons have shown for 0.2
        // seconds.
        yield return new WaitForSeconds(0.2f);
        DeviceManager.Instance.AndroidBackEvent = CloseSuccessPanel;
    }

    /// <summary>
    /// Write-only; the caller that opens the lottery sets it so BackEnterLottery knows which screen
    /// to return to.
    /// </summary>
    public EnterLottery EnterLotteryType
    {
        set
        {
            m_EnterLottery = value;
        }
    }

	public void BackEnterLottery()
	{
		// Any other EnterLottery value does nothing on return.
		switch (m_EnterLottery)
        {
        case EnterLottery.Menu:
            //关闭通用扣费UI
            UISystem.Instance.DelUI(TopStatusUI.UIName);
            UISystem.Instance.menuUIMgr.SetAndroidBack();
            break;

        // Unlike the other cases, the top status UI is not deleted here; only the pet manager's
        // close event is called.
        case EnterLottery.Pet:
            UISystem.Instance.petUIMgr.LotteryCloseEvent();
			break;	
			
		case EnterLottery.SelectLevel:
			//关闭通用扣费UI
			UISystem.Instance.DelUI(TopStatusUI.UIName);
			UISystem.Instance.selectLevelUIMgr.OpenTouchScene();
			UISystem.Instance.selectLevelUIMgr.SetAndroidBack();
			break;	
        }
	}

    /// <summary>
    /// Walks the weights in dictionary enumeration order, giving each id a band that starts where
    /// the previous one ended. With weights 0.3, 0.5 and 0.2 the bands are [0,30000), [30000,80000)
    /// and [80000,100000), so a roll of 45000 returns the second id. If the weights add up to less
    /// than 1, rolls past the last band return -1.
    /// </summary>
    private int GetPrizeID(int index, Dictionary<int, float> pointDic)
    {
        float minPercent = 0;
        foreach (var prizeId in pointDic.Keys)
        {
            var maxPercent = minPercent + pointDic[prizeId];
            var isLeftClose =IsLeftCloseRange(index, minPercent, maxPercent);
            if (isLeftClose)
                return prizeId;

            minPercent = maxPercent;
        }
        return -1;
    }

    //左闭右开，防止出现两个id满足条件
    private bool IsLeftCloseRange(int index, float minPercent, float maxPercent)
    {
        // Both bounds are truncated to int after scaling, so neighbouring bands share the same
        // edge and each roll matches at most one id.
        var minIndex = (int)(K_LOTTERY_RANDOM_MAX * minPercent);
        var maxIndex = (int)(K_LOTTERY_RANDOM_MAX * maxPercent);
        if (index >= minIndex && index < maxIndex)
            return true;
        return false;
    }

    //根据平台显示，进入抽奖界面时使用
    private void ButtonPartformSetting(bool isAndroid)
    {
        // Open always passes true, so the Android buttons and single price are shown and the iOS
        // pair is hidden.
        lotteryUI.bt_More.SetActive(isAndroid);
        lotteryUI.bt_Single.SetActive(isAndroid);
        lotteryUI.bt_MoreIos.SetActive(!isAndroid);
        lotteryUI.bt_SingleIos.SetActive(!isAndroid);
        lotteryUI.obj_SinglePrice.SetActive(isAndroid);
    }
}
