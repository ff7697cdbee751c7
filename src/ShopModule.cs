/*
 * Holds the shop's configuration objects and the month-card state. MonthCardConfig reads each
 * card's reward list from the MonthCard XML. It keeps the remaining card days, the last login time
 * and a first-login flag in PlayerPrefs, and counts the days down when the game starts on a later
 * day. ShopModule is a lazily created shared instance whose Init builds every config and
 * initialises the item modules. Its helpers read the month-card days and add to the VIP recharge
 * total through VipConfig.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;


public class MonthCardConfig : LoadAssetBundle
{
    public int monthCardDays;
    public string lastLandingTime;
    public int firstLanding;
    /// <summary>
    /// Ids from the latest RewardId element, kept so that the following RewardCount element can
    /// pair its counts with them by position.
    /// </summary>
    string[] tempItemId = new string[10];
    Dictionary<int, MonthCardData> MonthCardsData = new Dictionary<int, MonthCardData>();
    /// <summary>
    /// Collects every card's reward entries in parse order.
    /// </summary>
    List<MonthCardIdAndCount> MonthCardList = new List<MonthCardIdAndCount>();
        /// <summary>
        /// Registers ParseConfig with the base loader, then reads the saved month-card values from
        /// PlayerPrefs.
        /// </summary>
        public MonthCardConfig()
    {
        StartLoad(false, "MonthCard", ParseConfig);
        LoadPlayerPrefs();
    }

    /// <summary>
    /// Reads Xml/MonthCard from Resources; each child of &lt;Data&gt; becomes a MonthCardData keyed
    /// by its ID element.
    /// </summary>
    private void ParseConfig()
    {
        // Only the dictionary is cleared, so MonthCardList grows if parsing runs again.
        MonthCardsData.Clear();
        XmlDocument xmlDoc = new XmlDocument();
        TextAsset asstet = null;
        asstet = Resources.Load("Xml/MonthCard") as TextAsset;
        xmlDoc.LoadXml(asstet.text);
        XmlNodeList xnlist = xmlDoc.SelectSingleNode("Data").ChildNodes;
        foreach (XmlElement xe in xnlist)
        {
            MonthCardData data = new MonthCardData();
            Dictionary<int, MonthCardIdAndCount> dic = new Dictionary<int, MonthCardIdAndCount>();
            foreach (XmlElement element in xe)
            {
                if (element.Name == "ID")
                {
                    data.id = Int32.Parse(element.InnerText);
                }
                else if (element.Name == "RewardId")
                {

                    // Repeated ids in one RewardId list keep a single entry; with ids "101,101"
                    // and counts "5,3", the later count 3 wins.
                    string[] tempArr = element.InnerText.Split(',');
                    tempItemId = tempArr;

                    for (int i = 0; i < tempArr.Length; i++)
                    {
                            if (!dic.ContainsKey(Int32.Parse(tempArr[i])))
                        {
                            MonthCardIdAndCount vr = new MonthCardIdAndCount();
                            vr.monthCardRewardId = Int32.Parse(tempArr[i]);
                            dic.Add(Int32.Parse(tempArr[i]), vr);
                        }
                    }
                }
                else if (element.Name == "RewardCount")
                {
                    // Counts pair with ids by position, so RewardId must come before RewardCount
                    // inside a card. Ids "101,102" with counts "5,3" give 101 a count of 5 and 102
                    // a count of 3.
                    string[] tempArr = element.InnerText.Split(',');
                    for (int i = 0; i < tempArr.Length; i++)
                    {
                        dic[Int32.Parse(tempItemId[i])].monthCardRewardCount = Int32.Parse(tempArr[i]);
                    }
                }
            }
            data.monthCardDic = dic;
            // A repeated card ID keeps the first card, but its rewards are still appended to
            // MonthCardList below.
            if (!MonthCardsData.ContainsKey(data.id))
            {
                MonthCardsData.Add(data.id, data);
            }

            foreach (int id in dic.Keys)
            {
                MonthCardList.Add(dic[id]);
            }
        }
    }
    public MonthCardData GetMonthCardDataById(int Id)
    {
        if (MonthCardsData.ContainsKey(Id))
        {
            return MonthCardsData[Id];
        }
        return null;
    }
    public Dictionary<int, MonthCardData> GetMonthCardDataDic
    {
        get { return MonthCardsData; }
    }
    public List<MonthCardIdAndCount> GetRewardIdAndCountList
    {
        get { return MonthCardList; }
    }
    /// <summary>
    /// Missing keys are created with defaults: the current time, 0 days and 0 for the flag. The
    /// fields keep their own defaults on that run.
    /// </summary>
    public void LoadPlayerPrefs()
    {
        if (PlayerPrefs.HasKey("lastLandingTime"))
        {
            lastLandingTime = PlayerPrefs.GetString("lastLandingTime");
        }
        else
        {
            PlayerPrefs.SetString("lastLandingTime", System.DateTime.Now.ToString());
        }
        if (PlayerPrefs.HasKey("monthCardDays"))
        {
            // Whole days are counted from the saved time to 23:59:59 today. Saved yesterday at
            // 10:00 gives 1 day 13:59:59, so Days is 1 and nothing is deducted. Saved three days
            // ago gives Days 3, which deducts 2. Any Days of 1 or more resets FirstLanding to 0.
            DateTime nowTime = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month,
                System.DateTime.Now.Day, 23, 59, 59);
            DateTime savedTime = Convert.ToDateTime(LastLandingTime);
            TimeSpan ts1 = new TimeSpan(nowTime.Ticks);
            TimeSpan ts2 = new TimeSpan(savedTime.Ticks);
            TimeSpan ts = ts1.Subtract(ts2).Duration();

            if (ts.Days >= 1)
            {
                FirstLanding = 0;
                // The reduced value is clamped to 0 but only kept in the field; PlayerPrefs holds
                // the old count until MonthCardDays is set.
                monthCardDays = PlayerPrefs.GetInt("monthCardDays") - (ts.Days - 1);
                if (monthCardDays < 0)
                {
                    monthCardDays = 0;
                }
            }
            else
            {
                monthCardDays = PlayerPrefs.GetInt("monthCardDays");
            }
        }
        else
        {
            PlayerPrefs.SetInt("monthCardDays", 0);
        }

        if (PlayerPrefs.HasKey("firstLanding"))
        {
            firstLanding = PlayerPrefs.GetInt("firstLanding");
        }
        else
        {
            PlayerPrefs.SetInt("firstLanding", 0);
        }
    }

    /// <summary>
    /// Setting clamps negative values to 0 and writes the result to PlayerPrefs.
    /// </summary>
    public int MonthCardDays
    {
        get { return monthCardDays; }
        set
        {
            monthCardDays = value;
            if (monthCardDays < 0)
            {
                monthCardDays = 0;
            }
            PlayerPrefs.SetInt("monthCardDays", monthCardDays);
        }
    }

    /// <summary>
    /// Setting writes the value through to PlayerPrefs.
    /// </summary>
    public string LastLandingTime
    {
        get { return lastLandingTime; }
        set
        {
            lastLandingTime = value;
            PlayerPrefs.SetString("lastLandingTime", lastLandingTime);
        }
    }

    /// <summary>
    /// Setting writes the value through to PlayerPrefs.
    /// </summary>
    public int FirstLanding
    {
        get { return firstLanding; }
        set
        {
            firstLanding = value;
            PlayerPrefs.SetInt("firstLanding", firstLanding);
        }
    }
}


public class ShopModule
{
    private static ShopModule instance = null;
    public VipConfig vipConfig;
    public LotteryConfig lotteryConfig;
    public DiamondConfig diamondConfig;
    public GoodGiftConfig goodGiftConfig;
    public MonthCardConfig monthCardConfig;

    public static ShopModule Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ShopModule();
            }
            return instance;
        }
    }

    public ShopModule()
    {

    }

    /// <summary>
    /// Must run before GetMonthCardDays, SetLastLandTime or UpdateRechargeRecord, which dereference
    /// the configs it creates.
    /// </summary>
    public void Init()
    {
        vipConfig = new VipConfig();
        lotteryConfig = new LotteryConfig(null);
        diamondConfig = new DiamondConfig();
        monthCardConfig = new MonthCardConfig();
        goodGiftConfig = new GoodGiftConfig();

        ActiveItemModule.Instance.Init();
        PassiveItemModule.GetInstance().Init();
        LuckyBlessingModule.GetInstance().Init();
        FragmentModule.GetInstance().Init();
    }

    public int GetMonthCardDays()
    {
        return monthCardConfig.monthCardDays;
    }
    public void SetLastLandTime(string timeText)
    {
        goodGiftConfig.ILastLandingTime = timeText;
    }

    /// <summary>
    /// GetRechargeRecord returns VipConfig's own record object, so the addition changes the
    /// in-memory total before UpdateRechargeRecord writes it; a total of 30 plus 10 stores 40.
    /// </summary>
    public void UpdateRechargeRecord(int addCount)
    {
        VipConfig.RechargeRecord recharge = vipConfig.GetRechargeRecord;
        recharge.count += addCount;
        vipConfig.UpdateRechargeRecord(recharge);
    }
}
