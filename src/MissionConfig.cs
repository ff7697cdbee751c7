/*
 * Reads the mission table once, when constructed, from a TextAsset under Resources/Xml and files
 * each mission by chapter and then mission number, so GetMissionData is a two-level dictionary
 * lookup. Each mission element becomes one MissionData whose Condition children are grouped into
 * lists by their Star attribute.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 任务模式关卡表, Xml/MissionConfig: the missions of every chapter with their star targets.
/// </summary>
public class MissionConfig
{
    // <chapter, <mission, data>>
    private Dictionary<int, Dictionary<int, MissionData>> missionDic = new Dictionary<int, Dictionary<int, MissionData>>();

    public MissionConfig()
    {
        ParseConfig();
    }

    private void ParseConfig()
    {
        XmlDocument xmlDoc = new XmlDocument();
        // A missing asset leaves textAsset null, so reading its text throws and the constructor
        // fails.
        TextAsset textAsset = Resources.Load("Xml/" + GlobalConst.XML_DIR_MISSION) as TextAsset;
        xmlDoc.LoadXml(textAsset.text);

        foreach (XmlNode node in xmlDoc.SelectSingleNode("MissionConfig").ChildNodes)
        {
            XmlElement element = node as XmlElement;
            // Whitespace, comments and other non-element children are skipped.
            if (element == null)
            {
                continue;
            }
            MissionData data = new MissionData();
            data.uid = ulong.Parse(element.GetAttribute("Id"));
            data.chapterId = int.Parse(element.GetAttribute("Chapter"));
            data.missionId = int.Parse(element.GetAttribute("Mission"));
            foreach (XmlNode child in element.ChildNodes)
            {
                XmlElement item = child as XmlElement;
                if (item == null || item.Name != "Condition")
                {
                    continue;
                }
                MissionData.Condition condition = new MissionData.Condition();
                // Enum.Parse here is case-sensitive and throws on a Type that names no
                // ConditionType member.
                condition.eventType = (ConditionType)Enum.Parse(typeof(ConditionType), item.GetAttribute("Type"));
                condition.needCount = int.Parse(item.GetAttribute("Count"));
                // The event counted defaults to the condition's own name, e.g. "CollectCurrency".
                condition.eventName = item.HasAttribute("Event") ? item.GetAttribute("Event") : condition.eventType.ToString();
                // Conditions sharing a Star value go into one list; for example, two with Star="2"
                // must both be reached for the second star.
                int star = int.Parse(item.GetAttribute("Star"));
                if (!data.conditions.ContainsKey(star))
                {
                    data.conditions.Add(star, new List<MissionData.Condition>());
                }
                data.conditions[star].Add(condition);
            }

            if (!missionDic.ContainsKey(data.chapterId))
            {
                missionDic.Add(data.chapterId, new Dictionary<int, MissionData>());
            }
            // Assigning through the indexer means a later entry with the same chapter and mission
            // replaces an earlier one instead of throwing.
            missionDic[data.chapterId][data.missionId] = data;
        }
    }

    /// <summary>
    /// Null for a chapter or mission the table does not have.
    /// </summary>
    public MissionData GetMissionData(int chapterId, int missionId)
    {
        if (missionDic.ContainsKey(chapterId) && missionDic[chapterId].ContainsKey(missionId))
        {
            return missionDic[chapterId][missionId];
        }
        return null;
    }
}
