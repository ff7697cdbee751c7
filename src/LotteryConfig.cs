/*
 * Loads lottery prize entries with their single-draw and multi-draw weights from an XML table, and
 * keeps a draw log file under the persistent data path. Init, run through StartLoad, fills the
 * prize dictionary and two weight dictionaries keyed by the same id, then creates the log file if
 * it is missing. GetPrizeInfoByID swaps an already owned pet prize for entry 10001. For a pet not
 * yet owned, it adds the pet to PetModule as a side effect. AddRecord increments the counter for
 * the draw type and appends a timestamped Item.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System.IO;

public class LotteryConfig : LoadAssetBundle {

    public class LotteryData
    {
        public int id;
        public string name;
        public float oncePercent;
        public float morePercent;
        public RewardInfo prizeInfo;
    }

    private TextAsset textAsset;
    private Dictionary<int, LotteryData> lotteryDataDic = new Dictionary<int, LotteryData>();
    private Dictionary<int, float> singlePercentDic = new Dictionary<int, float>();
    private Dictionary<int, float> morePercentDic = new Dictionary<int, float>();

    private static string xmlPerName = "/LotteryLog.xml";

    public LotteryConfig(InitFinishBack back=null)
    {
        initFinishBack = back;
        StartLoad(false, "LotteryConfig", Init);
    }

	void Init()
    {
        if (lotteryDataDic.Count != 0)
        {
            lotteryDataDic.Clear();
        }

        XmlDocument xml = new XmlDocument();

        if(assetConfig != null)
            textAsset = assetConfig;
        else
            textAsset = Resources.Load("Xml/LotteryConfig") as TextAsset;

        xml.LoadXml(textAsset.text);

        XmlNodeList childNote = xml.SelectSingleNode("Data").ChildNodes;

        foreach (XmlElement node in childNote)
        {
            LotteryData info = new LotteryData();
            RewardInfo rewardInfo = new RewardInfo();

            // Child elements are matched by name, so their order does not matter. Unknown names
            // are ignored, and missing ones leave defaults.
            foreach (XmlElement element in node)
            {
                if (element.Name == "ID")
                {
                    info.id = int.Parse(element.InnerText);
                }
                else if (element.Name == "Type")
                {
                    info.name = element.InnerText;
                    rewardInfo.type = element.InnerText;
                }
                else if (element.Name == "OncePercent")
                {
                    // The invariant culture makes a value such as 0.25 parse the same in every
                    // locale.
                    info.oncePercent = float.Parse(element.InnerText, System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (element.Name == "MorePercent")
                {
                    info.morePercent = float.Parse(element.InnerText, System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (element.Name == "Num")
                {
                    rewardInfo.num = int.Parse(element.InnerText);
                }

                // The same RewardInfo object is assigned on every pass, so prizeInfo ends up
                // holding the Type and Num read for this entry.
                info.prizeInfo = rewardInfo;
            }

            // Ids must be unique, because a repeated id makes Add throw.
            lotteryDataDic.Add(info.id, info);
            singlePercentDic.Add(info.id, info.oncePercent);
            morePercentDic.Add(info.id, info.morePercent);
        }

        if (!File.Exists(CommonFuns.GetPersistentDataPath(xmlPerName)))
        {
            CreatePersistentXml();
        }

        if (initFinishBack != null)
            initFinishBack();
    }

    /// <summary>
    /// Returns the stored dictionary itself. Any type other than Single or More gives null.
    /// </summary>
    public Dictionary<int, float> GetPercentDic(ELotteryType type)
    {
        switch (type)
        { 
            case ELotteryType.Single:
                return singlePercentDic;
            case ELotteryType.More:
                return morePercentDic;
        }

        return null;
    }

    /// <summary>
    /// Calling this can change pet ownership through IsExistCurrentPet, and id must be a key of
    /// lotteryDataDic. Example: for a HamuPet entry when pet 20002 is owned, it returns entry
    /// 10001's prize. When that pet is not owned, it adds pet 20002 and returns the HamuPet prize.
    /// </summary>
    public RewardInfo GetPrizeInfoByID(int id)
    {
        if (IsExistCurrentPet(id))
        {
            return lotteryDataDic[10001].prizeInfo;
        }

        return lotteryDataDic[id].prizeInfo;
    }

    /// <summary>
    /// 判断是否是重复的宠物
    /// </summary>
    private bool IsExistCurrentPet(int id)
    {
        int petId = GetPetID(id);
        if(petId == -1)
        {
            return false;
        }

        if (PetModule.Instance.HasPet(petId))
        {
            return true;
        }
        else
        {
            PetModule.Instance.AddItem(petId, 1);
            return false;
        }
    }

    /// <summary>
    /// Maps the three pet type names to pet ids. Any other type gives -1, which IsExistCurrentPet
    /// treats as not a pet.
    /// </summary>
    private int GetPetID(int id)
    {
        RewardInfo info = lotteryDataDic[id].prizeInfo;
        string name = info.type;
        if (name.Equals("CocoPet"))
        {
            return 20001;
        }
        else if (name.Equals("HamuPet"))
        {
            return 20002;

        }
        else if (name.Equals("XiaoluPet"))
        {
            return 20003;
        }

        return -1;
    }

    void CreatePersistentXml()
    {
        XmlDocument xml = new XmlDocument();
        XmlDeclaration declaraction = xml.CreateXmlDeclaration("1.0", "utf-8", null);
        xml.AppendChild(declaraction);

        XmlElement root = xml.CreateElement("Lottery");
        xml.AppendChild(root);
        xml.Save(CommonFuns.GetPersistentDataPath(xmlPerName));

        InitItemData();
    }

    void InitItemData()
    {
        XmlDocument xml = new XmlDocument();
        xml.Load(CommonFuns.GetPersistentDataPath(xmlPerName));

        XmlNode root = xml.SelectSingleNode("Lottery");

        XmlElement singleRecord = xml.CreateElement("SingleRecord");
        singleRecord.SetAttribute("Count", "0");
        singleRecord.SetAttribute("UpdateTime", System.DateTime.Now.ToString());
        root.AppendChild(singleRecord);

        XmlElement moreRecord = xml.CreateElement("MoreRecord");
        moreRecord.SetAttribute("Count", "0");
        moreRecord.SetAttribute("UpdateTime", System.DateTime.Now.ToString());
        root.AppendChild(moreRecord);

        xml.Save(CommonFuns.GetPersistentDataPath(xmlPerName));
    }

    /// <summary>
    /// type must be Single or More, or root stays null. Example: a Count of 3 becomes 4, and a new
    /// Item carrying BuyTime is added under that record.
    /// </summary>
    public void AddRecord(ELotteryType type)
    {
        XmlDocument xml = new XmlDocument();
        xml.Load(CommonFuns.GetPersistentDataPath(xmlPerName));

        XmlNode root = null;
        switch (type)
        {
            case ELotteryType.Single:
                root = xml.SelectSingleNode("Lottery/SingleRecord");
                break;
            case ELotteryType.More:
                root = xml.SelectSingleNode("Lottery/MoreRecord");
                break;
        }

        XmlElement record = (XmlElement)root;
        int index = int.Parse(record.GetAttribute("Count"));
        index++;
        record.SetAttribute("Count",index.ToString());
        record.SetAttribute("UpdateTime", System.DateTime.Now.ToString());

        XmlElement item = xml.CreateElement("Item");
        item.SetAttribute("BuyTime", System.DateTime.Now.ToString());

        root.AppendChild(item);
        xml.Save(CommonFuns.GetPersistentDataPath(xmlPerName));

    }


}
