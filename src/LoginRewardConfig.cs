/*
 * Loads a per-day login reward table and keeps a sign-in count and per-day received flags in an
 * XML file under the persistent data path. The constructor hands Init to StartLoad. Init parses
 * the table into dailyInfoDic, creates the persistent file if needed, then reads it into
 * signRecord and receiveRecordDic and decides whether the cycle resets and whether today's reward
 * is already taken. The update methods reload the file, change the matching items, mirror the
 * change in memory and save. The table must be parsed before the file is created, because the
 * initial per-day items are built from its keys.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// In-memory copy of the SignRecord item: the number of days signed in this cycle and when that
/// last changed, kept as a culture-formatted string.
/// </summary>
public class SignRecord
{
    public int count;
    public string updateTime;
}

/// <summary>
/// One day's entry from the ReceiveRecord section, stored in receiveRecordDic under its count.
/// </summary>
public class ReceiveRecord
{
    public bool isReceived;
    public int count;
    public string name;
    public string updateTime;
}
/// <summary>
/// One day's rewards from the table. rewardItem is keyed by reward type, so a day holds at most one
/// entry per type.
/// </summary>
public class DailyInfo
{
    public int count;
    public string name;
    public Dictionary<string, RewardInfo> rewardItem = new Dictionary<string, RewardInfo>();
}
public class LoginRewardConfig : LoadAssetBundle
{
    // 登入獎勵，一週
    private const int LOGIN_MAX_DAY = 7;

    /// <summary>
    /// False while today's reward can still be taken. LoadPersistentXmlData sets it, and
    /// UpdateSignRecord forces it to true.
    /// </summary>
    public bool TodayReceived;

    private XmlDocument xmlPerDoc;
    private TextAsset textAsset;
    private SignRecord signRecord = new SignRecord();
    private Dictionary<int, ReceiveRecord> receiveRecordDic = new Dictionary<int, ReceiveRecord>();
    private Dictionary<int, DailyInfo> dailyInfoDic = new Dictionary<int, DailyInfo>();

    private static string xmlPerName = "/LoginLog.xml";

    public LoginRewardConfig(InitFinishBack back)
    {
        initFinishBack = back;
        StartLoad(false, "LoginReward", Init);
    }

    void Init()
    {
        XmlDocument xml = new XmlDocument();
        // Prefers the asset supplied by the load step and falls back to the bundled Resources
        // copy.
        if(assetConfig != null)
            textAsset = assetConfig;
        else
            textAsset = Resources.Load("Xml/LoginReward") as TextAsset;
        xml.LoadXml(textAsset.text);

        XmlNodeList childNote = xml.SelectSingleNode("Data").ChildNodes;

        foreach (XmlNode node in childNote)
        {
            //Detailed infomation that be included in per-day.
            DailyInfo info = new DailyInfo();

            XmlElement element = (XmlElement)node;
            info.name = element.GetAttribute("Name").ToString();
            // Count is the day number and the key in dailyInfoDic. A repeated Count, or a repeated
            // Type within one day, makes Dictionary.Add throw.
            info.count = int.Parse(element.GetAttribute("Count"));

            // Gey sub-node of (DAY)
            XmlNodeList dailyItemList = node.ChildNodes;
            // Every child of a day node must be an element, because the loop casts each one to
            // XmlElement.
            foreach (XmlElement dailyItem in dailyItemList)
            {
                RewardInfo rewardInfo = new RewardInfo();
                rewardInfo.type = dailyItem.GetAttribute("Type").ToString();
                rewardInfo.num = int.Parse(dailyItem.GetAttribute("Num"));
                info.rewardItem.Add(rewardInfo.type, rewardInfo);
            }

            dailyInfoDic.Add(info.count, info);
        }

        if (!File.Exists(CommonFuns.GetPersistentDataPath(xmlPerName)))
        {
            CreatePersistentXml();
        }

        // Reads the file whether it was just created or already existed.
        LoadPersistentXmlData();

        if (initFinishBack != null)
            initFinishBack();
    }

    //////////////////////////////////////////////////////////////////////////
    #region Get ResXml data
    public Dictionary<int, DailyInfo> GetDailyDic
    {
        get
        {
            return dailyInfoDic;
        }
    }

    //Get information(DailyInfo.rewardItem) by current daily count.
    public DailyInfo GetDailyInfo(int dayCount)
    {
        if (!dailyInfoDic.ContainsKey(dayCount))
        {
            Debug.Log("對不起，今天沒有獎勵可以領！");
            return null;
        }

        return dailyInfoDic[dayCount];
    }

    /// <summary>
    /// Hands the day's reward dictionary to RewardTools.AddRewardInfo. An unknown day only logs a
    /// message.
    /// </summary>
    public void AddDailyInfo(int dayCount)
    {
        if (!dailyInfoDic.ContainsKey(dayCount))
        {
            Debug.Log("對不起，今天沒有獎勵可以領！");
            return;
        }

        RewardTools.AddRewardInfo(dailyInfoDic[dayCount].rewardItem);
    }

    #endregion

    //////////////////////////////////////////////////////////////////////////
    #region LoginLog xml
    /// <summary>
    ///  Create xml by CommonFuns.GetPersistentDataPath.
    ///  Data that include in this file:SignRecord& ReceiveRecord.
    /// </summary>
    void CreatePersistentXml()
    {
        XmlDocument xml = new XmlDocument();
        XmlDeclaration declaraction = xml.CreateXmlDeclaration("1.0", "utf-8", null);
        xml.AppendChild(declaraction);
        XmlElement root = xml.CreateElement("Login");
        xml.AppendChild(root);
        xml.Save(CommonFuns.GetPersistentDataPath(xmlPerName));
        InitItemData();
    }

    void InitItemData()
    {
        XmlDocument xml = new XmlDocument();
        xml.Load(CommonFuns.GetPersistentDataPath(xmlPerName));

        XmlNode root = xml.SelectSingleNode("Login");

        XmlElement signRecord = xml.CreateElement("SignRecord");

        XmlElement element = xml.CreateElement("Item");
        element.SetAttribute("Count", "0");
        element.SetAttribute("UpdateTime", System.DateTime.Now.ToString());
        signRecord.AppendChild(element);
        root.AppendChild(signRecord);

        // Receive record to each days(currentcount&Date to next login)
        XmlElement receiveRecord = xml.CreateElement("ReceiveRecord");
        foreach (int dailyCount in dailyInfoDic.Keys)
        {
            XmlElement rewardItem = xml.CreateElement("Item");
            rewardItem.SetAttribute("Name", dailyInfoDic[dailyCount].name);
            rewardItem.SetAttribute("Count", dailyCount.ToString());
            rewardItem.SetAttribute("State", "false");
            rewardItem.SetAttribute("UpdateTime", System.DateTime.Now.ToString());
            receiveRecord.AppendChild(rewardItem);
        }
        
        root.AppendChild(receiveRecord);
        xml.Save(CommonFuns.GetPersistentDataPath(xmlPerName));
    }

    void LoadPersistentXmlData()
    {
        xmlPerDoc = new XmlDocument();
        xmlPerDoc.Load(CommonFuns.GetPersistentDataPath(xmlPerName));

        //Sign record init
        XmlNode signRecorddata = xmlPerDoc.SelectSingleNode("Login/SignRecord");
        // If several Item elements exist, the last one read wins.
        foreach (XmlElement element in signRecorddata)
        {
            signRecord.count = int.Parse(element.GetAttribute("Count").ToString());
            signRecord.updateTime = element.GetAttribute("UpdateTime").ToString();
        }

        //Receive record data init
        XmlNode receiveData = xmlPerDoc.SelectSingleNode("Login/ReceiveRecord");
        XmlNodeList receiveRecordNodeList = receiveData.ChildNodes;
        foreach (XmlElement element in receiveRecordNodeList)
        {
            ReceiveRecord receiveRecord = new ReceiveRecord();
            receiveRecord.isReceived = bool.Parse(element.GetAttribute("State"));
            receiveRecord.count = int.Parse(element.GetAttribute("Count"));
            receiveRecord.name = element.GetAttribute("Name");
            receiveRecord.updateTime = element.GetAttribute("UpdateTime");
            receiveRecordDic.Add(receiveRecord.count,receiveRecord);
        }

        //Reset the record at new of today.
        DateTime today = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 06, 0, 0);
        // Parses, with the current culture, a string written by DateTime.Now.ToString(), so both
        // steps must run under the same culture settings.
        DateTime updateTime = System.Convert.ToDateTime(signRecord.updateTime);

        TimeSpan todayTimeValue = new TimeSpan(DateTime.Now.Ticks);
        TimeSpan updateTimeValue = new TimeSpan(updateTime.Ticks);
        TimeSpan differenceTimeValue = todayTimeValue.Subtract(updateTimeValue).Duration();

        // Resets when the gap since the last sign-in is two days or more, or when the seven-day
        // cycle is full and the last sign-in was before 06:00 today. Example: updated Monday 20:00
        // and now Wednesday 21:00 gives 49 hours, Days 2, so it resets. Updated Monday 20:00 and
        // now Tuesday 23:00 gives 27 hours, Days 1, so it does not.
        if (differenceTimeValue.Days > 1 || (signRecord.count >= LOGIN_MAX_DAY && updateTime < today))
        {
            Debug.Log("重置簽到！");
            ResetRecord();
        }

        // Runs after any reset, so the count of 0 written there yields false and overrides the
        // true that UpdateSignRecord set. Example: last update yesterday 22:00 and now 07:00 gives
        // false. At 05:00 it gives true unless the count is 0.
        if (signRecord.count == 0 || (DateTime.Now > today && updateTime < today))
        {
            TodayReceived = false;
        }
        else
        {
            TodayReceived = true;
        }
    }

    void ResetRecord()
    {
        signRecord.count = 0;
        signRecord.updateTime = System.DateTime.Now.ToString();
        UpdateSignRecord(signRecord);

        // Only the objects held in the dictionary change here, never its keys, so iterating Keys
        // stays valid.
        foreach(int count in receiveRecordDic.Keys)
        {
            receiveRecordDic[count].isReceived = false;
            UpdateReceiveRecord(count, receiveRecordDic[count]);
        }
    }

    /// <summary>
    /// Reloads the file first so xmlPerDoc matches the disk. It then writes sign.count and the
    /// current time into every Item and into signRecord, ignoring sign.updateTime, and saves.
    /// </summary>
    public void UpdateSignRecord(SignRecord sign)
    {
        xmlPerDoc.Load(CommonFuns.GetPersistentDataPath(xmlPerName));
        XmlNode root = xmlPerDoc.SelectSingleNode("Login/SignRecord");
        foreach (XmlElement item in root)
        {
            item.SetAttribute("Count", sign.count.ToString());
            item.SetAttribute("UpdateTime", System.DateTime.Now.ToString());

            signRecord.count = sign.count;
            signRecord.updateTime = System.DateTime.Now.ToString();

            TodayReceived = true;
        }
        xmlPerDoc.Save(CommonFuns.GetPersistentDataPath(xmlPerName));
    }

    /// <summary>
    /// Finds the items whose Count equals count and writes the received state and the current time
    /// there and in receiveRecordDic. count must be a key of receiveRecordDic, or the in-memory
    /// write for a matching item throws.
    /// </summary>
    public void UpdateReceiveRecord(int count, ReceiveRecord receive)
    {
        xmlPerDoc.Load(CommonFuns.GetPersistentDataPath(xmlPerName));
        XmlNode root = xmlPerDoc.SelectSingleNode("Login/ReceiveRecord");
        XmlNodeList nodeList = root.ChildNodes;
        foreach (XmlElement element in nodeList)
        {
            int dayIndex = int.Parse(element.GetAttribute("Count"));
            if (dayIndex == count)
            {
                element.SetAttribute("State", receive.isReceived.ToString());
                element.SetAttribute("UpdateTime", System.DateTime.Now.ToString());

                receiveRecordDic[count].isReceived = receive.isReceived;
                receiveRecordDic[count].updateTime = System.DateTime.Now.ToString();
            }
        }

        xmlPerDoc.Save(CommonFuns.GetPersistentDataPath(xmlPerName));
    }

    #endregion


    //////////////////////////////////////////////////////////////////////////////
    #region output communique

    public SignRecord GetSignRecord
    {
        get
        {
            return signRecord;
        }
    }

    /// <summary>
    /// Returns null, with a log line, for a day that is not in the file.
    /// </summary>
    public ReceiveRecord GetReceiveRecord(int dailyCount)
    {
        if (!receiveRecordDic.ContainsKey(dailyCount))
        {
            Debug.Log("未包含此項");
            return null;
        }
        return receiveRecordDic[dailyCount];
    }

    #endregion
}
