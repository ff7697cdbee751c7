using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// 成就模块. The definitions come from Xml/AchievementConfig; each achievement's progress and
/// state is saved in Achievement.xml (XmlUtility save file, one Item per achievement, Uid = the
/// achievement id). Progress counts what the player does (IncrementAchievementCount) until the
/// target is reached; the reward can then be claimed once (AchievementGet).
/// </summary>
public class AchievementModlue
{
    private static AchievementModlue instance = null;
    public static AchievementModlue GetInstance()
    {
        if (instance == null)
        {
            instance = new AchievementModlue();
        }
        return instance;
    }

    private string filePath;
    private Dictionary<int, AchievementData> achievementDataDic;
    private List<Achievement> achievements;

    /// <summary>
    /// Loads the table and the save (adding a record for every achievement the save lacks), then
    /// the message box, which lists achievements ready to claim.
    /// </summary>
    public void Init()
    {
        achievementDataDic = new Dictionary<int, AchievementData>();
        achievements = new List<Achievement>();
        ParseConfig();
        LoadFromLocalFile();
        MessageModule.GetInstance().Init();
    }

    private void EnsureInit()
    {
        if (achievements == null)
        {
            Init();
        }
    }

    private void ParseConfig()
    {
        XmlDocument xmlDoc = new XmlDocument();
        TextAsset textAsset = Resources.Load("Xml/" + GlobalConst.XML_DIR_ACHIEVEMENT) as TextAsset;
        xmlDoc.LoadXml(textAsset.text);

        XmlNodeList nodeList = xmlDoc.SelectSingleNode("AchievementConfig").ChildNodes;
        foreach (XmlNode node in nodeList)
        {
            XmlElement element = node as XmlElement;
            if (element == null)
            {
                continue;
            }
            AchievementData data = new AchievementData();
            data.id = int.Parse(element.GetAttribute("Id"));
            data.type = (AchievementType)Enum.Parse(typeof(AchievementType), element.GetAttribute("Type"));
            data.descCount = int.Parse(element.GetAttribute("Count"));
            data.icon = element.GetAttribute("Icon");
            data.itemDic = new Dictionary<int, ItemIdAndCount>();

            foreach (XmlNode child in element.ChildNodes)
            {
                XmlElement item = child as XmlElement;
                if (item == null)
                {
                    continue;
                }
                switch (item.Name)
                {
                    case "Name_ChiJ": data.name_chij = item.InnerText; break;
                    case "Name_ChiF": data.name_chif = item.InnerText; break;
                    case "Name_Eng": data.name_eng = item.InnerText; break;
                    case "Name_Jap": data.name_jap = item.InnerText; break;
                    case "Name_Kor": data.name_kor = item.InnerText; break;
                    case "Desc_ChiJ": data.desc_chij = item.InnerText; break;
                    case "Desc_ChiF": data.desc_chif = item.InnerText; break;
                    case "Desc_Eng": data.desc_eng = item.InnerText; break;
                    case "Desc_Jap": data.desc_jap = item.InnerText; break;
                    case "Desc_Kor": data.desc_kor = item.InnerText; break;
                    case "Reward":
                        ItemIdAndCount reward = new ItemIdAndCount();
                        reward.rewardItemId = int.Parse(item.GetAttribute("Id"));
                        reward.rewardItemCount = int.Parse(item.GetAttribute("Count"));
                        data.itemDic.Add(data.itemDic.Count, reward);
                        break;
                }
            }
            // Languages the table leaves out show the ChiJ text.
            data.name_chif = data.name_chif ?? data.name_chij;
            data.name_eng = data.name_eng ?? data.name_chij;
            data.name_jap = data.name_jap ?? data.name_chij;
            data.name_kor = data.name_kor ?? data.name_chij;
            data.desc_chif = data.desc_chif ?? data.desc_chij;
            data.desc_eng = data.desc_eng ?? data.desc_chij;
            data.desc_jap = data.desc_jap ?? data.desc_chij;
            data.desc_kor = data.desc_kor ?? data.desc_chij;

            // The first reward decides the reward kind: id 0 is gold, id 1 diamonds, others items.
            data.rewardType = AchievementRewardType.item;
            if (data.itemDic.Count > 0 && data.itemDic[0].rewardItemId == 0)
            {
                data.rewardType = AchievementRewardType.money;
            }
            else if (data.itemDic.Count > 0 && data.itemDic[0].rewardItemId == 1)
            {
                data.rewardType = AchievementRewardType.diamond;
            }

            achievementDataDic.Add(data.id, data);
        }
    }

    private void LoadFromLocalFile()
    {
        filePath = XmlUtility.GetLocalFilePath("Achievement.xml");
        Dictionary<int, Achievement> saved = new Dictionary<int, Achievement>();
        if (File.Exists(filePath))
        {
            foreach (XmlElement node in XmlUtility.GetItemFromXml(filePath))
            {
                Achievement achievement = new Achievement();
                achievement.id = int.Parse(BaseTable.DecryptDES(node.GetAttribute("Uid"), BaseTable.keyss));
                achievement.count = int.Parse(BaseTable.DecryptDES(node.GetAttribute("Count"), BaseTable.keyss));
                achievement.state = (AchievementState)int.Parse(BaseTable.DecryptDES(node.GetAttribute("State"), BaseTable.keyss));
                if (!saved.ContainsKey(achievement.id))
                {
                    saved.Add(achievement.id, achievement);
                }
            }
        }

        foreach (AchievementData data in achievementDataDic.Values)
        {
            Achievement achievement = Achievement.CreateFromData(data);
            if (saved.ContainsKey(data.id))
            {
                achievement.count = saved[data.id].count;
                achievement.state = saved[data.id].state;
            }
            else
            {
                XmlUtility.AddAttrToItem(filePath, CreateTable(achievement));
            }
            achievements.Add(achievement);
        }
    }

    private Hashtable CreateTable(Achievement achievement)
    {
        Hashtable table = new Hashtable();
        table.Add("Uid", achievement.id);
        table.Add("Count", achievement.count);
        table.Add("State", (int)achievement.state);
        return table;
    }

    private void Save(Achievement achievement)
    {
        XmlUtility.UpdateAttrToItem(filePath, (ulong)achievement.id, CreateTable(achievement));
    }

    /// <summary>
    /// Sets the progress of an unclaimed achievement; reaching the target makes it claimable and
    /// posts a system message about it.
    /// </summary>
    private void SetProgress(Achievement achievement, int count)
    {
        if (achievement.state == AchievementState.Get || achievement.count == count)
        {
            return;
        }
        achievement.count = count;
        AchievementData data = achievementDataDic[achievement.id];
        if (achievement.state == AchievementState.NoAccess && achievement.count >= data.descCount)
        {
            achievement.state = AchievementState.AccessButNoGet;
            MessageModule.GetInstance().AddAchievementToMessage(data, MessageBoxType.System);
        }
        Save(achievement);
    }

    /// <summary>
    /// Adds count to the progress of every unclaimed achievement of this type.
    /// </summary>
    public void IncrementAchievementCount(AchievementType type, int count)
    {
        EnsureInit();
        if (count <= 0)
        {
            return;
        }
        foreach (Achievement achievement in achievements)
        {
            if (achievement.type == type)
            {
                SetProgress(achievement, achievement.count + count);
            }
        }
    }

    /// <summary>
    /// Progress that is a state rather than a sum (an item's level): raised to value, never
    /// lowered.
    /// </summary>
    private void RaiseAchievementCount(AchievementType type, int value)
    {
        foreach (Achievement achievement in achievements)
        {
            if (achievement.type == type && value > achievement.count)
            {
                SetProgress(achievement, value);
            }
        }
    }

    /// <summary>
    /// The item-level achievements follow the level of the upgraded item.
    /// </summary>
    public void UpdatePropAchievement(ActiveItemType type)
    {
        EnsureInit();
        int level = ActiveItemModule.Instance.GetCurrentLevel(type);
        switch (type)
        {
            case ActiveItemType.Magnet:
                RaiseAchievementCount(AchievementType.item_xitieshi, level);
                break;
            case ActiveItemType.ProtectiveCap:
                RaiseAchievementCount(AchievementType.item_anquanmao, level);
                break;
            case ActiveItemType.Spinach:
                RaiseAchievementCount(AchievementType.item_bocai, level);
                break;
            case ActiveItemType.Aircraft:
                RaiseAchievementCount(AchievementType.item_feixingqi, level);
                break;
        }
    }

    /// <summary>
    /// The passive-item achievements are reached by buying the item.
    /// </summary>
    public void UpdatePassivePropAchievement()
    {
        EnsureInit();
        if (PassiveItemModule.GetInstance().IsPurchased(PassiveItemType.LuckyHamburger))
        {
            RaiseAchievementCount(AchievementType.item_lead_aura, 1);
        }
        if (PassiveItemModule.GetInstance().IsPurchased(PassiveItemType.SpinachGold))
        {
            RaiseAchievementCount(AchievementType.item_gold_yellow, 1);
        }
    }

    /// <summary>
    /// Marks a claimable achievement as claimed, once, and takes its message out of the box. The
    /// caller hands out the reward.
    /// </summary>
    public void AchievementGet(int id)
    {
        EnsureInit();
        Achievement achievement = achievements.Find(o => o.id == id);
        if (achievement == null || achievement.state != AchievementState.AccessButNoGet)
        {
            return;
        }
        achievement.state = AchievementState.Get;
        Save(achievement);
        MessageModule.GetInstance().GetAchievement(id);
    }

    public AchievementData GetAchievementDataById(int id)
    {
        EnsureInit();
        if (achievementDataDic.ContainsKey(id))
        {
            return achievementDataDic[id];
        }
        return null;
    }

    public int GetAchievementDataCount()
    {
        EnsureInit();
        return achievementDataDic.Count;
    }

    /// <summary>
    /// The list the achievement panel shows: claimable ones first, then those in progress, then
    /// the claimed ones, each group in id order.
    /// </summary>
    public List<Achievement> GetAchievementForUI()
    {
        EnsureInit();
        List<Achievement> list = new List<Achievement>();
        AchievementState[] order = { AchievementState.AccessButNoGet, AchievementState.NoAccess, AchievementState.Get };
        foreach (AchievementState state in order)
        {
            List<Achievement> group = achievements.FindAll(o => o.state == state);
            group.Sort((a, b) => a.id.CompareTo(b.id));
            list.AddRange(group);
        }
        return list;
    }
}
