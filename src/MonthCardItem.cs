/*
 * Drives a month-card claim button and shows the rewards it grants. Start caches the GetBtn child
 * and its components, loads the reward label prefab, wires the click and paints the button from
 * the shared config. A click goes through ClickMonthCard, which either claims one day or asks the
 * menu manager to start a purchase; initMonthCard then repaints the button. On a claim,
 * MonthCardReward grants each reward to its module and builds a comma-separated text. The Reward
 * coroutine turns that text into short-lived labels under the Reward child.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MonthCardItem : MonoBehaviour {

    /// <summary>
    /// Child named GetBtn, found in Start. Its UIButton, TweenScale and Value label are cached in
    /// the fields below, and its click is routed to OnClickGetMonthCard.
    /// </summary>
    GameObject monthCardBtn;
    //月卡获得按钮
    UIButton monthCardGetButton;
    //月卡获得标签
    UILabel monthCardGetLabel;
    //月卡获得TweenScale
    TweenScale monthCardGetScale;

    /// <summary>
    /// Shared config taken from ShopModule in Start. ClickMonthCard changes FirstLanding,
    /// MonthCardDays and LastLandingTime on this object directly, and initMonthCard reads
    /// FirstLanding to choose the button look.
    /// </summary>
    MonthCardConfig monthCardConfig;

    //月卡预制
    private GameObject monthcardValue;
    //月卡奖励父节点
    private Transform rewardParent;

    /// <summary>
    /// Has to run before ClickMonthCard or initMonthCard are used, because both read
    /// monthCardConfig and the cached button components that are only filled in here. The Reward
    /// and GetBtn children and the Value label under GetBtn must exist in the hierarchy.
    /// </summary>
    private void Start()
    {
        monthCardConfig = ShopModule.Instance.monthCardConfig;
        //月卡预制
        monthcardValue = Resources.Load("UI/Item/MonthCardValue")as GameObject;

        if (rewardParent == null)
        {
            //月卡parent
            rewardParent = transform.FindChild("Reward");
        }
        if (monthCardBtn == null)
        {
            //月卡按钮
            monthCardBtn = transform.FindChild("GetBtn").gameObject;
        }

        if (monthCardGetButton == null)
        {
            //月卡按钮获得
            monthCardGetButton = monthCardBtn.transform.GetComponent<UIButton>();
        }

        if (monthCardGetScale == null)
        {
            //月卡获得TweenScale
            monthCardGetScale = monthCardBtn.transform.GetComponent<TweenScale>();
        }

        if (monthCardGetLabel == null)
        {
            //月卡获得标签
            monthCardGetLabel = monthCardBtn.transform.FindChild("Value").GetComponent<UILabel>();
        }
        //添加Button方法
        UIEventListener.Get(monthCardBtn).onClick = OnClickGetMonthCard;

        //赋值
        initMonthCard();
    }
    private void Update()
    {

    }
    //点击获得月卡
    private void OnClickGetMonthCard(GameObject go)
    {
        // The entry point is recorded on the menu manager before ClickMonthCard runs, so it is
        // already set if that call reaches BuyMonthChard.
        UISystem.Instance.menuUIMgr.eMonthCardFrom = MenuUIMgr.EMonthCardFrom.MonthCardItem;
        ClickMonthCard();
		// Repaints right after the claim, so a successful claim at once shows the disabled look
		// that FirstLanding == 1 selects.
		initMonthCard();
    }
    // 点击是否需要购买月卡
    public void ClickMonthCard()
    {
        // Only an unclaimed state (FirstLanding == 0) does anything. With any other value a click
        // neither grants rewards nor opens the purchase, so a second click after a claim is
        // ignored.
        if (monthCardConfig.FirstLanding == 0)
        {
            // Days remaining decide between claiming and buying. For example, MonthCardDays 30 and
            // FirstLanding 0 become 29 and 1 and grant the rewards. MonthCardDays 0 (or less) goes
            // to BuyMonthChard and leaves both values unchanged.
            if (monthCardConfig.MonthCardDays > 0)
            {
                Debug.Log("领取月卡成功！！！");
                // The counter and the flag change before any reward is granted, so they are
                // already updated when MonthCardReward runs.
                monthCardConfig.MonthCardDays--;
                monthCardConfig.FirstLanding = 1;
                // Stores today's date at 23:59:59 local time. DateTime.ToString uses the current
                // culture's format, so the stored text depends on the device culture.
                DateTime t = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                monthCardConfig.LastLandingTime = t.ToString();
                    //获得月卡奖励
                    Dictionary<int, MonthCardData> monthCardDataDic = monthCardConfig.GetMonthCardDataDic;        
                    // Each MonthCardData entry in the config is granted separately, and the
                    // language code is read again on each pass. A code outside the five checked
                    // below makes no MonthCardReward call for that entry.
                    foreach (int key in monthCardDataDic.Keys)
                    {
                        if (LanguageManager.Instance.GetLanguage().Equals("CHIJ"))
                        {
                            MonthCardReward(monthCardDataDic[key], LanguageManager.LanguageType.CHIJ);
                        }
                        else if (LanguageManager.Instance.GetLanguage().Equals("CHIF"))
                        {
                            MonthCardReward(monthCardDataDic[key], LanguageManager.LanguageType.CHIF );
                        }
                        else if (LanguageManager.Instance.GetLanguage().Equals("ENG"))
                        {
                            MonthCardReward(monthCardDataDic[key], LanguageManager.LanguageType.ENG);
                        }
                        else if (LanguageManager.Instance.GetLanguage().Equals("JAP"))
                        {
                            MonthCardReward(monthCardDataDic[key], LanguageManager.LanguageType.JAP);
                        }
                        else if (LanguageManager.Instance.GetLanguage().Equals("KOR"))
                        {
                            MonthCardReward(monthCardDataDic[key], LanguageManager.LanguageType.KOR);
                        }
                    }
                   
            }
            else
            {
                //购买月卡
                UISystem.Instance.menuUIMgr.BuyMonthChard();
            }
        }
    }
    //月卡不可领取样式
    public void initMonthCard()
    {
        // FirstLanding == 1 gives the claimed look: the button is disabled and its scale tween is
        // stopped. Every other value gives the claimable look.
        if (monthCardConfig.FirstLanding == 1)
        {
            monthCardGetButton.isEnabled = false;      
            monthCardGetScale.enabled = false;
            // Both spriteName and normalSprite are set. UIButton switches back to normalSprite
            // after hover or press, so setting only spriteName would be undone on the next state
            // change.
            monthCardGetButton.gameObject.GetComponent<UISprite>().spriteName = "cm_btn_04";
            monthCardGetButton.gameObject.GetComponent<UIButton>().normalSprite = "cm_btn_04";
            // Label outline colour for the claimed look.
            monthCardGetLabel.effectColor = new Color(0.3372549f, 0.3372549f, 0.3372549f);
        }
        else
        {         
            // This branch leaves isEnabled and the TweenScale as they are. It only swaps the
            // sprite and the label outline colour.
            monthCardGetButton.gameObject.GetComponent<UISprite>().spriteName = "cm_btn_02";
            monthCardGetButton.gameObject.GetComponent<UIButton>().normalSprite = "cm_btn_02";
            monthCardGetLabel.effectColor = new Color(0.6156863f, 0.32156864f, 0.011764706f);
        }
    }

    //月卡奖励
    public void MonthCardReward(MonthCardData data, LanguageManager.LanguageType type)
    {
		//奖励文本
        string rewardText = string.Empty;

        // Each reward entry is tested against six categories in turn: active item, passive item,
        // fragment, id 0 gold, id 1 diamond, and character. The tests are separate ifs, so an id
        // that passes more than one is granted and listed once for each match. Each match appends
        // "name x count," to rewardText. For example, gold 100 then diamond 20 gives "<gold
        // text>x100,钻石x20,".
        foreach (int key in data.monthCardDic.Keys)
        {
            //1.激活道具ActiveItemType
            if (ActiveItemModule.Instance.IsActiveItem((ActiveItemType)data.monthCardDic[key].monthCardRewardId))
            {
                // Active items are added with the entry's count, and the name field matching the
                // language is appended.
                ActiveItemModule.Instance.AddActiveItem((ActiveItemType)data.monthCardDic[key].monthCardRewardId, data.monthCardDic[key].monthCardRewardCount);
                if (type == LanguageManager.LanguageType.CHIJ)
                {
                    rewardText += ActiveItemModule.Instance.GetActiveItem((ActiveItemType)data.monthCardDic[key].monthCardRewardId).name_chij + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
                else if (type == LanguageManager.LanguageType.CHIF)
                {
                    rewardText += ActiveItemModule.Instance.GetActiveItem((ActiveItemType)data.monthCardDic[key].monthCardRewardId).name_chif + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
                else if (type == LanguageManager.LanguageType.ENG)
                {
                    rewardText += ActiveItemModule.Instance.GetActiveItem((ActiveItemType)data.monthCardDic[key].monthCardRewardId).name_eng + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
                else if (type == LanguageManager.LanguageType.JAP)
                {
                    rewardText += ActiveItemModule.Instance.GetActiveItem((ActiveItemType)data.monthCardDic[key].monthCardRewardId).name_jap + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
                else if (type == LanguageManager.LanguageType.KOR)
                {
                    rewardText += ActiveItemModule.Instance.GetActiveItem((ActiveItemType)data.monthCardDic[key].monthCardRewardId).name_kor + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
            }
            //2.遥控道具PassiveItemType
            if (PassiveItemModule.GetInstance().IsPassiveItem((PassiveItemType)data.monthCardDic[key].monthCardRewardId))
            {
                // Passive items follow the same pattern through PassiveItemModule.
                PassiveItemModule.GetInstance().AddPassiveItem((PassiveItemType)data.monthCardDic[key].monthCardRewardId, data.monthCardDic[key].monthCardRewardCount);
                if (type == LanguageManager.LanguageType.CHIJ)
                {
                    rewardText += PassiveItemModule.GetInstance().GetPassiveItem((PassiveItemType)data.monthCardDic[key].monthCardRewardId).name_chij + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
                else if (type == LanguageManager.LanguageType.CHIF)
                {
                    rewardText += PassiveItemModule.GetInstance().GetPassiveItem((PassiveItemType)data.monthCardDic[key].monthCardRewardId).name_chif + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
                else if (type == LanguageManager.LanguageType.ENG)
                {
                    rewardText += PassiveItemModule.GetInstance().GetPassiveItem((PassiveItemType)data.monthCardDic[key].monthCardRewardId).name_eng + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
                else if (type == LanguageManager.LanguageType.JAP)
                {
                    rewardText += PassiveItemModule.GetInstance().GetPassiveItem((PassiveItemType)data.monthCardDic[key].monthCardRewardId).name_jap + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
                else if (type == LanguageManager.LanguageType.KOR)
                {
                    rewardText += PassiveItemModule.GetInstance().GetPassiveItem((PassiveItemType)data.monthCardDic[key].monthCardRewardId).name_kor + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
            }

            //3.碎片
            if (FragmentModule.GetInstance().IsFragment(data.monthCardDic[key].monthCardRewardId))
            {
                // Fragments are looked up by the raw id. Their display name comes from the
                // fragment record inside the fragment data.
                FragmentModule.GetInstance().AddFragment(data.monthCardDic[key].monthCardRewardId, data.monthCardDic[key].monthCardRewardCount);
                if (type == LanguageManager.LanguageType.CHIJ)
                {
                    rewardText += FragmentModule.GetInstance().GetFragmentData(data.monthCardDic[key].monthCardRewardId).fragment.name_chij + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
                else if (type == LanguageManager.LanguageType.CHIF)
                {
                    rewardText += FragmentModule.GetInstance().GetFragmentData(data.monthCardDic[key].monthCardRewardId).fragment.name_chif + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
                else if (type == LanguageManager.LanguageType.ENG)
                {
                    rewardText += FragmentModule.GetInstance().GetFragmentData(data.monthCardDic[key].monthCardRewardId).fragment.name_eng + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
                else if (type == LanguageManager.LanguageType.JAP)
                {
                    rewardText += FragmentModule.GetInstance().GetFragmentData(data.monthCardDic[key].monthCardRewardId).fragment.name_jap + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
                else if (type == LanguageManager.LanguageType.KOR)
                {
                    rewardText += FragmentModule.GetInstance().GetFragmentData(data.monthCardDic[key].monthCardRewardId).fragment.name_kor + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
            }

            //4.金币
            if (data.monthCardDic[key].monthCardRewardId == 0)
            {
                // Id 0 is gold. The second argument true is passed to HandleGold, and the
                // displayed name comes from the XML text key for the chosen language.
                PlayerModule.Instance.HandleGold(data.monthCardDic[key].monthCardRewardCount, true);
                if(type == LanguageManager.LanguageType.CHIJ)
                {
                    rewardText += LanguageManager.Instance.XMLGetText("youxizhong004", LanguageManager.LanguageType.CHIJ) + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
                else if (type == LanguageManager.LanguageType.CHIF)
                {
                    rewardText += LanguageManager.Instance.XMLGetText("youxizhong004", LanguageManager.LanguageType.CHIF) + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
                else if (type == LanguageManager.LanguageType.ENG)
                {
                    rewardText += LanguageManager.Instance.XMLGetText("youxizhong004", LanguageManager.LanguageType.ENG) + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
                else if (type == LanguageManager.LanguageType.JAP)
                {
                    rewardText += LanguageManager.Instance.XMLGetText("youxizhong004", LanguageManager.LanguageType.JAP) + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
                else if (type == LanguageManager.LanguageType.KOR)
                {
                    rewardText += LanguageManager.Instance.XMLGetText("youxizhong004", LanguageManager.LanguageType.KOR) + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }

            }

            //5.钻石
            if (data.monthCardDic[key].monthCardRewardId == 1)
            {
                PlayerModule.Instance.HandleDiamond(data.monthCardDic[key].monthCardRewardCount, true);                //钻石不会变成小数
                //没有XML
                if (type == LanguageManager.LanguageType.CHIJ)
                {
                    // The diamond text is the same fixed literal in all five language branches. It
                    // is not read from XML.
                    rewardText += "钻石" + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
                else if (type == LanguageManager.LanguageType.CHIF)
                {
                    rewardText += "钻石" + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
                else if (type == LanguageManager.LanguageType.ENG)
                {
                    rewardText += "钻石" + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
                else if (type == LanguageManager.LanguageType.JAP)
                {
                    rewardText += "钻石" + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
                else if (type == LanguageManager.LanguageType.KOR)
                {
                    rewardText += "钻石" + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                }
            }

            //6.角色
            if (CharacterModule.Instance.FindCharacterFromConfig(data.monthCardDic[key].monthCardRewardId))
            {
                // A character is granted only if it exists in the config and the player does not
                // own it yet. An owned character adds nothing and no text.
                if (!CharacterModule.Instance.FindCharacter(data.monthCardDic[key].monthCardRewardId))
                {
                    CharacterModule.Instance.AddItem(data.monthCardDic[key].monthCardRewardId, false, 1);
                    if (type == LanguageManager.LanguageType.CHIJ)
                    {
                        // The display name is taken from the character's level-1 data.
                        rewardText += CharacterModule.Instance.GetCharacterDataByLevel(data.monthCardDic[key].monthCardRewardId,1).physicalName_chij + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                    }
                    else if (type == LanguageManager.LanguageType.CHIF)
                    {
                        rewardText += CharacterModule.Instance.GetCharacterDataByLevel(data.monthCardDic[key].monthCardRewardId, 1).physicalName_chif + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                    }
                    else if (type == LanguageManager.LanguageType.ENG)
                    {
                        rewardText += CharacterModule.Instance.GetCharacterDataByLevel(data.monthCardDic[key].monthCardRewardId, 1).physicalName_eng + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                    }
                    else if (type == LanguageManager.LanguageType.JAP)
                    {
                        rewardText += CharacterModule.Instance.GetCharacterDataByLevel(data.monthCardDic[key].monthCardRewardId, 1).physicalName_jap + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                    }
                    else if (type == LanguageManager.LanguageType.KOR)
                    {
                        rewardText += CharacterModule.Instance.GetCharacterDataByLevel(data.monthCardDic[key].monthCardRewardId, 1).physicalName_kor + "x" + data.monthCardDic[key].monthCardRewardCount.ToString() + ",";
                    }
                }
            }
        }

        // Each MonthCardReward call starts its own coroutine, so several reward entries display
        // their labels at the same time.
        StartCoroutine(Reward(rewardText));
    }
    //每个0.2秒创建一个月卡
    private IEnumerator Reward(string reward)
    {
        // rewardText always ends with a comma, so Split returns one extra empty element, which
        // produces one more label with empty text. For example, "Ax1,Bx2," splits into three
        // elements.
        string[] rewardArray = reward.Split(',');
        for (int i = 0; i < rewardArray.Length; i++)
        {
            // The wait comes before each label, including the first. Three elements appear at 0.2,
            // 0.4 and 0.6 seconds.
            yield return new WaitForSeconds(0.2f);
            // The label is created from the prefab loaded in Start, under the Reward child.
            GameObject obj = CommonFuns.InstantiateObject(monthcardValue, rewardParent);
            UILabel la = obj.GetComponent<UILabel>();
            la.text = rewardArray[i];
            // Each label gets its own one-second removal timer, so labels disappear in the same
            // 0.2-second rhythm in which they appeared.
            StartCoroutine(destory(obj));
        }

    }
    private IEnumerator destory(GameObject obj)
    {
        yield return new WaitForSeconds(1f);
        UnityEngine.GameObject.Destroy(obj);
    }
}
