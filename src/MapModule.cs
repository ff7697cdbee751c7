/*
 * Parses two XML tables from Resources into lookup dictionaries when Init runs: chapter rows keyed
 * by chapter id, and boss behaviours keyed by a string made of boss id and level. The lookups read
 * these dictionaries directly, so Init must run before GetBossId, GetBossBehavior or
 * GetMaxBossLevel. A lookup for an id or key that was not loaded throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

/// <summary>
/// 任务模式地图: the chapters of mission mode (Xml/MissionMap), each with the boss met there and
/// the highest level that boss reaches, and each boss's behaviour per level (Xml/BossBehavior).
/// The missions of each chapter are in MissionConfig.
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
    // <"bossId_level", behaviour>
    private Dictionary<string, BossBehavior> bossDic = new Dictionary<string, BossBehavior>();

    public void Init()
    {
        // Both dictionaries are cleared before loading, so a repeated Init rebuilds them instead
        // of mixing in old rows.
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
            // Every attribute read here must hold an integer; otherwise int.Parse throws and Init
            // stops part way.
            map.id = int.Parse(element.GetAttribute("Id"));
            map.bossId = int.Parse(element.GetAttribute("Boss"));
            map.maxBossLevel = int.Parse(element.GetAttribute("MaxBossLevel"));
            // Indexer assignment rather than Add means a repeated chapter Id keeps the last row
            // instead of throwing.
            mapDic[map.id] = map;
        }

        bossDic.Clear();
        textAsset = Resources.Load("Xml/" + GlobalConst.XML_DIR_BOSS_BEHAVIOR) as TextAsset;
        xmlDoc.LoadXml(textAsset.text);
        // GetElementsByTagName finds Boss elements at any depth, unlike the chapter loop, which
        // reads only direct children of the root.
        foreach (XmlElement element in xmlDoc.GetElementsByTagName("Boss"))
        {
            BossBehavior boss = new BossBehavior();
            boss.bossId = int.Parse(element.GetAttribute("Id"));
            boss.level = int.Parse(element.GetAttribute("Level"));
            boss.hp = int.Parse(element.GetAttribute("Hp"));
            boss.createObstacle = ReadObjects(element.GetAttribute("Obstacles"));
            boss.createWeapon = ReadObjects(element.GetAttribute("Weapons"));
            // Each Boss element needs Simple, Medium and Hard children, since ReadAttack reads
            // attributes from whatever element it is given.
            boss.attackSimple = ReadAttack(element["Simple"]);
            boss.attackMedium = ReadAttack(element["Medium"]);
            boss.attackHard = ReadAttack(element["Hard"]);
            // Key example: boss 3 at level 2 is stored under "3_2", the same string
            // GetBossBehavior builds. A repeated pair keeps the last row.
            bossDic[boss.bossId + "_" + boss.level] = boss;
        }
    }

    /// <summary>
    /// "uid,uid": the layout's elements (their uid in Xml/PatchLayout) a boss creates.
    /// </summary>
    private static List<MapObject> ReadObjects(string uids)
    {
        List<MapObject> objects = new List<MapObject>();
        // Example: "12,40" splits into uids 12 and 40, each becoming a MapObject with only its uid
        // set; every comma-separated piece must parse as an integer.
        foreach (string uid in uids.Split(','))
        {
            MapObject obj = new MapObject();
            obj.uid = int.Parse(uid);
            objects.Add(obj);
        }
        return objects;
    }

    private static BossBehavior.AttackState ReadAttack(XmlElement element)
    {
        BossBehavior.AttackState attack = new BossBehavior.AttackState();
        // Frequency is parsed with the invariant culture, so a decimal point reads the same on
        // devices whose locale uses a comma.
        attack.frequency = float.Parse(element.GetAttribute("Frequency"), CultureInfo.InvariantCulture);
        attack.createWeaponPro = int.Parse(element.GetAttribute("WeaponPro"));
        attack.createObjectNum = int.Parse(element.GetAttribute("ObjectNum"));
        return attack;
    }

    public int GetBossId(int mapId)
    {
        return mapDic[mapId].bossId;
    }

    public BossBehavior GetBossBehavior(int bossId, int level)
    {
        return bossDic[bossId + "_" + level];
    }

    /// <summary>
    /// The highest level of this boss over the chapters it appears in; 0 if it appears in none.
    /// </summary>
    public int GetMaxBossLevel(int bossId)
    {
        int maxLevel = 0;
        // Example: if chapters 1 and 4 both use boss 2 with maxima 3 and 5, the scan returns 5.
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
