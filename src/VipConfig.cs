/*
 * Loads the VIP tier table from XML and keeps the player's recharge total and reward claim states
 * in a file under the persistent data path. ParseConfig fills the tier dictionary and list,
 * creates the persistent file on first run with a claim entry for each tier, loads it and then
 * runs the optional finish callback. The VIP level and the score, coin and power-up bonuses come
 * from comparing the recharge total with the tiers' thresholds. Each update method reloads the
 * persistent document, edits it, saves it and mirrors the change in memory, so
 * LoadPersistentXmlData must run before them.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// One reward line of a tier, an item id and its amount, filled from RewardId and RewardCount.
/// </summary>
public class VipIdAndCount
{
    public int vipRewardId;
    public int vipRewardCount;
}

/// <summary>
/// One VIP tier: count is the recharge total needed to reach it, the icon, name and reward fields
/// hold per-language text, and the three additions are percentages that GetAddPrecent turns into
/// fractions.
/// </summary>
public class VipData
{
    public int id;
    public int count;
    public string icon_chij;
    public string icon_chif;
    public string icon_eng;
    public string icon_jap;
    public string icon_kor;
    public string name_chij;
    public string name_chif;
    public string name_eng;
    public string name_jap;
    public string name_kor;
    public Dictionary<int, VipIdAndCount> vipDic;//id , count
    public string reward_chij;
    public string reward_chif;
    public string reward_eng;
    public string reward_jap;
    public string reward_kor;
    public int scoreAddition;
    public int coinAddition;
    public int powerUpTimeAddition;
}

public class VipConfig : LoadAssetBundle
{
    /// <summary>
    /// Selects the bonus that GetAddPrecent reads; Max matches no case and yields 0.
    /// </summary>
    public enum AddType
    {
        Score,
        Gold,
        Time,
        Max
    }

    /// <summary>
    /// Total recharged so far and the time it was last written, mirrored from the persistent file.
    /// </summary>
    public class RechargeRecord
    {
        public int count;
        public string updateTime;
    }

    /// <summary>
    /// Claim state of one tier's reward, as read from the persistent file.
    /// </summary>
    public class GetRecord
    {
        public bool isGet;
        public int id;
        public int count;
        public string name;
        public string updateTime;
    }
    /// <summary>
    /// Set by LoadPersistentXmlData; the update methods reload it from disk before they edit and
    /// save it, so they need that call to have run first.
    /// </summary>
    private XmlDocument xmlPerDoc;
    Dictionary<int, VipData> VipsData = new Dictionary<int, VipData>();
    List<VipData> VipDataList = new List<VipData>();
    /// <summary>
    /// Ids from the latest RewardId element, which the following RewardCount element pairs with by
    /// position.
    /// </summary>
    string[] tempItemId = new string[10];
    /// <summary>
    /// In-memory copy of the recharge record; GetVipLevel compares its count with the tier
    /// thresholds.
    /// </summary>
    RechargeRecord rechargeRecord = new RechargeRecord();
    /// <summary>
    /// Claim records keyed by tier id, rebuilt on each LoadPersistentXmlData call.
    /// </summary>
    Dictionary<int, GetRecord> getRecordDic = new Dictionary<int, GetRecord>();

    public VipConfig()
    {
        StartLoad(false, "VipConfig", ParseConfig);
    }
    /// <summary>
    /// The callback runs at the end of ParseConfig, after the persistent data has been loaded.
    /// </summary>
    public VipConfig(InitFinishBack back)
    {
        initFinishBack = back;
        StartLoad(false, "VipConfig", ParseConfig);
    }
    /// <summary>
    /// File name passed to CommonFuns.GetPersistentDataPath for the saved recharge and claim
    /// records.
    /// </summary>
    static string xmlPerName = "/VipLog.xml";

    /// <summary>
    /// Unknown element names are ignored, and a missing element leaves its field at the default.
    /// </summary>
    private void ParseConfig()
    {
        // VipDataList is not cleared here, so a second parse appends to it.
        VipsData.Clear();
        XmlDocument xmlDoc = new XmlDocument();
        TextAsset asstet = null;
        // Prefers the asset delivered by the base loader and falls back to Xml/VipConfig from
        // Resources.
        if (assetConfig != null)
        {
            asstet = assetConfig;
        }
        else
        {
            asstet = Resources.Load("Xml/VipConfig") as TextAsset;
        }

        xmlDoc.LoadXml(asstet.text);
        XmlNodeList xnlist = xmlDoc.SelectSingleNode("Data").ChildNodes;
        foreach (XmlElement xe in xnlist)
        {
            VipData data = new VipData();
            Dictionary<int, VipIdAndCount> dic = new Dictionary<int, VipIdAndCount>();
            foreach (XmlElement element in xe)
            {
                if (element.Name == "ID")
                {
                    data.id = Int32.Parse(element.InnerText);
                }
                else if (element.Name == "Count")
                {
                    data.count = Int32.Parse(element.InnerText);
                }
                else if (element.Name == "Icon_ChiJ")
                {
                    data.icon_chij = element.InnerText;
                }
                else if (element.Name == "Icon_ChiF")
                {
                    data.icon_chif = element.InnerText;
                }
                else if (element.Name == "Icon_Eng")
                {
                    data.icon_eng = element.InnerText;
                }
                else if (element.Name == "Icon_Jap")
                {
                    data.icon_jap = element.InnerText;
                }
                else if (element.Name == "Icon_Kor")
                {
                    data.icon_kor = element.InnerText;
                }
                else if (element.Name == "Name_ChiJ")
                {
                    data.name_chij = element.InnerText;
                }
                else if (element.Name == "Name_ChiF")
                {
                    data.name_chif = element.InnerText.ToString();
                }
                else if (element.Name == "Name_Eng")
                {
                    data.name_eng = element.InnerText.ToString();
                }
                else if (element.Name == "Name_Jap")
                {
                    data.name_jap = element.InnerText.ToString();
                }
                else if (element.Name == "Name_Kor")
                {
                    data.name_kor = element.InnerText.ToString();
                }
                else if (element.Name == "Reward_ChiJ")
                {
                    data.reward_chij = element.InnerText.ToString();
                }
                else if (element.Name == "Reward_ChiF")
                {
                    data.reward_chif = element.InnerText.ToString();
                }
                else if (element.Name == "Reward_Eng")
                {
                    data.reward_eng = element.InnerText.ToString();
                }
                else if (element.Name == "Reward_Jap")
                {
                    data.reward_jap = element.InnerText.ToString();
                }
                else if (element.Name == "Reward_Kor")
                {
                    data.reward_kor = element.InnerText.ToString();
                }
                else if (element.Name == "RewardId")
                {

                    string[] tempArr = element.InnerText.Split(',');
                    tempItemId = tempArr;

                    for (int i = 0; i < tempArr.Length; i++)
                    {
                        if (!dic.ContainsKey(Int32.Parse(tempArr[i])))
                        {
                            VipIdAndCount vr = new VipIdAndCount();
                            vr.vipRewardId = Int32.Parse(tempArr[i]);
                            dic.Add(Int32.Parse(tempArr[i]), vr);
                        }
                    }
                }
                else if (element.Name == "RewardCount")
                {
                    // Counts pair with the RewardId ids by position, so RewardId must come first;
                    // ids "7,8" with counts "2,5" give item 7 a count of 2 and item 8 a count of
                    // 5.
                    string[] tempArr = element.InnerText.Split(',');
                    for (int i = 0; i < tempArr.Length; i++)
                    {
                        dic[Int32.Parse(tempItemId[i])].vipRewardCount = Int32.Parse(tempArr[i]);
                    }
                }
                else if (element.Name == "ScoreAddition")
                {
                    data.scoreAddition = Int32.Parse(element.InnerText);
                }
                else if (element.Name == "CoinAddition")
                {
                    data.coinAddition = Int32.Parse(element.InnerText);
                }
                else if (element.Name == "PowerUpTimeAddition")
                {
                    data.powerUpTimeAddition = Int32.Parse(element.InnerText);
                }
            }
            data.vipDic = dic;
            // A repeated ID keeps the first tier in both the dictionary and the list, so
            // VipDataList follows file order without duplicates.
            if (!VipsData.ContainsKey(data.id))
            {
                VipsData.Add(data.id, data);
                VipDataList.Add(data);
            }
        }
        // The persistent file is created only once, from the tiers parsed above, and then read.
        // Tiers added to the config later get no claim entry in an existing file.
        if (!File.Exists(CommonFuns.GetPersistentDataPath(xmlPerName)))
        {
            CreatePersistentXml();
        }
        LoadPersistentXmlData();
        if (initFinishBack != null)
            initFinishBack();
    }

    public VipData GetVipDataById(int vipId)
    {
        if (VipsData.ContainsKey(vipId))
        {
            return VipsData[vipId];
        }
        return null;
    }
    public List<VipData> GetVipDataList()
    {
        return VipDataList;
    }
    public Dictionary<int, VipData> GetVipDataDic
    {
        get { return VipsData; }
    }
    /// <summary>
    /// Returns one more than the id of the last tier, in the dictionary's enumeration order, whose
    /// count the total reaches. Tiers 0, 1 and 2 needing 100, 500 and 1000 with a total of 600 give
    /// 2. A total below every tier gives 0.
    /// </summary>
    public int GetVipLevel()
    {
        int vipLevel = 0;
        foreach (int key in VipsData.Keys)
        {
            if (rechargeRecord.count >= VipsData[key].count)
            {
                vipLevel = key + 1;
            }
        }
        return vipLevel;
    }

    /// <summary>
    /// One more than the highest non-negative tier id, whatever the enumeration order: ids 0 to 9
    /// give 10, and an empty table gives 0.
    /// </summary>
    public int GetMaxLevel
    {
        get
        {
            int max = 0;
            foreach (int key in VipsData.Keys)
            {
                if (max <= VipsData[key].id)
                {
                    max = VipsData[key].id + 1;
                }
            }
            return max;
        }
    }

    /// <summary>
    /// True once the level reaches GetMaxLevel; with no tiers both are 0, so it returns true.
    /// </summary>
    public bool IsMaxLevel()
    {
        int lv = GetVipLevel();
        int max = GetMaxLevel;
        if (lv >= max)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A level above 0 is always some tier id plus one, so level - 1 is a key. Level 2 with a
    /// ScoreAddition of 15 reads tier 1 and returns 0.15, and level 0 returns 0.
    /// </summary>
    public float GetAddPrecent(AddType type)
    {
        float r = 0;
        int index = GetVipLevel() - 1;
        if (index < 0)
        {
            return r;
        }
        switch (type)
        {
            case AddType.Score:
                r = VipsData[index].scoreAddition / 100.0f;
                break;
            case AddType.Gold:
                r = VipsData[index].coinAddition / 100.0f;
                break;
            case AddType.Time:
                r = VipsData[index].powerUpTimeAddition / 100.0f;
                break;
        }
        return r;
    }

    /// <summary>
    /// Writes a new file holding only a &lt;Vip&gt; root; InitItemData then reopens it to add the
    /// records.
    /// </summary>
    private void CreatePersistentXml()
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlDeclaration xmldecl;
        xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
        xmlDoc.AppendChild(xmldecl);
        XmlElement root = xmlDoc.CreateElement("Vip");
        xmlDoc.AppendChild(root);
        xmlDoc.Save(CommonFuns.GetPersistentDataPath(xmlPerName));
        InitItemData();
    }

    /// <summary>
    /// Adds a RechargeRecord with one Item of Count 0 and the current time, and a GetRecord with
    /// one Item per tier whose State is "false".
    /// </summary>
    private void InitItemData()
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(CommonFuns.GetPersistentDataPath(xmlPerName));
        XmlNode xn = xmlDoc.SelectSingleNode("Vip");
        XmlElement recharge = xmlDoc.CreateElement("RechargeRecord");
        XmlElement item = xmlDoc.CreateElement("Item");
        item.SetAttribute("Count", "0");
        item.SetAttribute("UpdateTime", System.DateTime.Now.ToString());
        recharge.AppendChild(item);
        xn.AppendChild(recharge);

        XmlElement getRecord = xmlDoc.CreateElement("GetRecord");
        foreach (int key in VipsData.Keys)
        {
            XmlElement item2 = xmlDoc.CreateElement("Item");
            item2.SetAttribute("ID", key.ToString());
            item2.SetAttribute("Name_ChiJ", VipsData[key].name_chij);
            item2.SetAttribute("Name_ChiF", VipsData[key].name_chif);
            item2.SetAttribute("Name_Eng", VipsData[key].name_eng);
            item2.SetAttribute("Name_Jap", VipsData[key].name_jap);
            item2.SetAttribute("Name_Kor", VipsData[key].name_kor);
            item2.SetAttribute("Count", VipsData[key].count.ToString());
            item2.SetAttribute("State", "false");
            item2.SetAttribute("UpdateTime", System.DateTime.Now.ToString());
            getRecord.AppendChild(item2);
        }
        xn.AppendChild(getRecord);
        xmlDoc.Save(CommonFuns.GetPersistentDataPath(xmlPerName));
    }

    /// <summary>
    /// Rebuilds getRecordDic and rechargeRecord from the file, and with several recharge Items the
    /// last one wins. A repeated ID throws from Dictionary.Add, and a malformed number or State
    /// throws from the parse calls.
    /// </summary>
    public void LoadPersistentXmlData()
    {
        if (getRecordDic.Count != 0)
        {
            getRecordDic.Clear();
        }
        xmlPerDoc = new XmlDocument();
        xmlPerDoc.Load(CommonFuns.GetPersistentDataPath(xmlPerName));

        XmlNode xmlNode1 = xmlPerDoc.SelectSingleNode("Vip/RechargeRecord");
        foreach (XmlElement item in xmlNode1)
        {
            rechargeRecord.count = int.Parse(item.GetAttribute("Count").ToString());
            rechargeRecord.updateTime = item.GetAttribute("UpdateTime").ToString();
        }

        XmlNodeList xnList = xmlPerDoc.SelectSingleNode("Vip/GetRecord").ChildNodes;
        foreach (XmlElement item in xnList)
        {
            GetRecord recharge = new GetRecord();
            recharge.id = int.Parse(item.GetAttribute("ID"));
            // bool.Parse ignores case, so it reads back both the "false" written at creation and
            // the "True" or "False" written by UpdateGetRecord.
            recharge.isGet = bool.Parse(item.GetAttribute("State"));
            recharge.count = int.Parse(item.GetAttribute("Count"));
            recharge.name = item.GetAttribute("Name");
            recharge.updateTime = item.GetAttribute("UpdateTime");
            getRecordDic.Add(recharge.id, recharge);
        }
    }

    /// <summary>
    /// Reloads the file so edits start from what is on disk. Sets Count and UpdateTime on every
    /// recharge Item, mirrors the count into rechargeRecord and saves. The passed record's
    /// updateTime is set too, and when called from ShopModule that record is rechargeRecord itself.
    /// </summary>
    public void UpdateRechargeRecord(RechargeRecord recharge)
    {
        xmlPerDoc.Load(CommonFuns.GetPersistentDataPath(xmlPerName));
        XmlNode xmlNode1 = xmlPerDoc.SelectSingleNode("Vip/RechargeRecord");
        foreach (XmlElement item in xmlNode1)
        {
            item.SetAttribute("Count", recharge.count.ToString());
            item.SetAttribute("UpdateTime", System.DateTime.Now.ToString());
            Debug.Log("Update Recharge Record Success~!");
            rechargeRecord.count = recharge.count;
            recharge.updateTime = System.DateTime.Now.ToString();
        }
        xmlPerDoc.Save(CommonFuns.GetPersistentDataPath(xmlPerName));
    }

    /// <summary>
    /// Sets State from receive.isGet and refreshes UpdateTime on each item whose ID equals id, then
    /// updates the matching in-memory record. It saves even when nothing matched, and takes only
    /// isGet from receive.
    /// </summary>
    public void UpdateGetRecord(int id, GetRecord receive)
    {
        xmlPerDoc.Load(CommonFuns.GetPersistentDataPath(xmlPerName));
        XmlNodeList xnList = xmlPerDoc.SelectSingleNode("Vip/GetRecord").ChildNodes;
        foreach (XmlElement item in xnList)
        {
            int tid = int.Parse(item.GetAttribute("ID"));
            if (tid == id)
            {
                item.SetAttribute("State", receive.isGet.ToString());
                item.SetAttribute("UpdateTime", System.DateTime.Now.ToString());
                if (getRecordDic.ContainsKey(tid))
                {
                    getRecordDic[tid].isGet = receive.isGet;
                    getRecordDic[tid].updateTime = System.DateTime.Now.ToString();
                }
            }
        }
        xmlPerDoc.Save(CommonFuns.GetPersistentDataPath(xmlPerName));
    }

    /// <summary>
    /// Returns the live object, so a caller's changes alter the in-memory total without touching
    /// the file.
    /// </summary>
    public RechargeRecord GetRechargeRecord
    {
        get { return rechargeRecord; }
    }

    public Dictionary<int, GetRecord> GetGetRecordDic
    {
        get
        {
            return getRecordDic;
        }
    }
    /// <summary>
    /// Logs a message and returns null for an id with no claim record.
    /// </summary>
    public GetRecord GetGetRecord(int id)
    {
        if (!getRecordDic.ContainsKey(id))
        {
            Debug.Log("對不起，未包含此項");
            return null;
        }
        return getRecordDic[id];
    }
}
