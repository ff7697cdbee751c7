using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 任务模式地图: the chapters of mission mode (Xml/MissionMap), each with the boss met there and
/// the highest level that boss reaches. The missions of each chapter are in MissionConfig.
/// </summary>
public class MapModule
{
    private class MapData
    {
        public int id;
        public int bossId;
        public int maxBossLevel;
    }

    private static MapModule instance = null;
    public static MapModule Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MapModule();
            }
            return instance;
        }
    }

    private Dictionary<int, MapData> mapDic = new Dictionary<int, MapData>();

    public void Init()
    {
        mapDic.Clear();
        XmlDocument xmlDoc = new XmlDocument();
        TextAsset textAsset = Resources.Load("Xml/" + GlobalConst.XML_DIR_MISSION_MAP) as TextAsset;
        xmlDoc.LoadXml(textAsset.text);

        foreach (XmlNode node in xmlDoc.SelectSingleNode("MissionMap").ChildNodes)
        {
            XmlElement element = node as XmlElement;
            if (element == null)
            {
                continue;
            }
            MapData map = new MapData();
            map.id = int.Parse(element.GetAttribute("Id"));
            map.bossId = int.Parse(element.GetAttribute("Boss"));
            map.maxBossLevel = int.Parse(element.GetAttribute("MaxBossLevel"));
            mapDic[map.id] = map;
        }
    }

    /// <summary>
    /// The highest level of this boss over the chapters it appears in; 0 if it appears in none.
    /// </summary>
    public int GetMaxBossLevel(int bossId)
    {
        int maxLevel = 0;
        foreach (MapData map in mapDic.Values)
        {
            if (map.bossId == bossId && map.maxBossLevel > maxLevel)
            {
                maxLevel = map.maxBossLevel;
            }
        }
        return maxLevel;
    }
}
