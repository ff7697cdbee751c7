/*
 * Loads per-level item definitions from a read-only XML, taken from the asset bundle or from
 * Resources, and pairs them with a per-player save file under the persistent data path that holds
 * each item type's owned count and current level, both passed through BaseTable.EncryptDES. The
 * constructor hands Init to StartLoad. Init reads the definitions first, seeds the save file with
 * one record per ActiveItemType if it is absent, then reads the save back into itemDataDic. Each
 * saved record is resolved to the ActiveItem for its current level via GetActiveItem and to
 * fragment data from FragmentModule. UpdateData writes a changed record back to disk and forwards
 * the fragment count.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Xml;
using System;


//道具
public class ActiveItem
{    
    public int level; //等級
    public int parameter; //技能參數
    public int fragmentID; //碎片ID
    public int requiredFragment; //升級所需碎片數量
    public int maxNum; //能擁有的最大上限值
    public int price; //解鎖或升級的價格

    public ActiveItemType itemType; //道具類型
    public CurrencyType currencyType;  //貨幣類型

    public string name_chij; //名稱（繁體）
    public string name_chif; //名稱（简体）
    public string name_eng; //名稱（英文）
    public string name_jap; //名稱（日語）
    public string name_kor; //名稱（韓語）

    /// <summary>
    /// Set by GetActiveItem to "icon_" plus the lowercased type name, and replaced only when the
    /// definition has an IconName element.
    /// </summary>
    public string iconName;

    public string description_chij; //描述（繁体）
    public string description_chif; //描述（简体）
    public string description_eng; //描述（英文）
    public string description_jap; //描述（日语）
    public string description_kor; //描述（韩语）
}


//活動道具配置表
public class ActiveItemConfig : LoadAssetBundle
{
    /// <summary>
    /// Parsed definitions, kept in memory and queried by XPath on every GetActiveItem and
    /// GetMaxLevel call, so it must be loaded before either is used.
    /// </summary>
    private XmlDocument xmlResDoc;
    /// <summary>
    /// Save document, built once in LoadPersistentXmlData and reused by UpdateData, which reloads
    /// it from disk before each edit.
    /// </summary>
    private XmlDocument xmlPerDoc;

    /// <summary>
    /// Keyed by item type and filled only in LoadPersistentXmlData; a type whose saved level has no
    /// definition is left out, so lookups here can miss.
    /// </summary>
    public Dictionary<ActiveItemType, ActiveItemData> itemDataDic = new Dictionary<ActiveItemType, ActiveItemData>();

    public ActiveItemConfig()
    {
        // Init runs as the load callback and reads assetConfig, which is set before that callback
        // fires.
        StartLoad(false, "ActiveItemConfig", Init);
    }

    /// <summary>
    /// One name is used for every read, write and existence check of the save file.
    /// </summary>
    private static string xmlName = "/ActiveItemConfig.xml";

    //初始化
    private void Init()
    {
        // Definitions must be parsed before the save is read, because LoadPersistentXmlData calls
        // GetActiveItem, which queries xmlResDoc.
        LoadResourcesXmlData();
        // Records are seeded only when the file is missing; an existing file is read as it stands,
        // with no record added for an ActiveItemType value it lacks.
        if (!File.Exists(CommonFuns.GetPersistentDataPath(xmlName)))//存档文件不存在
        {
            CreatePersistentXml();
        }
        LoadPersistentXmlData();
    }
    //加载本地化数据
    private void LoadResourcesXmlData()
    {
        xmlResDoc = new XmlDocument();
        TextAsset textAsset = null;
        if (assetConfig != null)
        {
            textAsset = assetConfig;
        }
        else
        {
            // Fallback when the bundle supplied no text asset.
            textAsset = Resources.Load("Xml/ActiveItemConfig", typeof(TextAsset)) as TextAsset;
        }
        xmlResDoc.LoadXml(textAsset.text);
    }

    //生成本地配置存档
    private void CreatePersistentXml()
    {
        XmlDocument xmlDoc = new XmlDocument();
        //创建xml类型列表
        XmlDeclaration dec = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
        xmlDoc.AppendChild(dec);//向XML文件添加新创建的节点 
        XmlElement root = xmlDoc.CreateElement("ActiveItemConfig");
        xmlDoc.AppendChild(root);
        xmlDoc.Save(CommonFuns.GetPersistentDataPath(xmlName));
        // The new file holds only the root, so InitItemData reloads it and appends the per-type
        // records.
        InitItemData();
    }
    //初始化道具数据
    private void InitItemData()
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(CommonFuns.GetPersistentDataPath(xmlName));
        XmlNode root = xmlDoc.SelectSingleNode("ActiveItemConfig");
        // One record per enum value, with the numeric value as the ItemType attribute so
        // UpdateData and LoadPersistentXmlData can find it by XPath.
        foreach (ActiveItemType val in System.Enum.GetValues(typeof(ActiveItemType)))
        {
            XmlElement ele = xmlDoc.CreateElement("ActiveItem");
            ele.SetAttribute("ItemType", ((int)val).ToString());
            XmlElement element1 = xmlDoc.CreateElement("CurrentNum");
            // A new item starts with 0 owned and level 1; both values are stored through
            // EncryptDES with the same key that DecryptDES uses when reading.
            element1.InnerText = BaseTable.EncryptDES("0",BaseTable.keyss);
            ele.AppendChild(element1);
            XmlElement element2 = xmlDoc.CreateElement("CurrentLevel");
            element2.InnerText = BaseTable.EncryptDES("1", BaseTable.keyss);
            ele.AppendChild(element2);            
            root.AppendChild(ele);
            xmlDoc.Save(CommonFuns.GetPersistentDataPath(xmlName));
        }
    }

    //读取本地配置数据
    private void LoadPersistentXmlData()
    {       
        xmlPerDoc = new XmlDocument();
        xmlPerDoc.Load(CommonFuns.GetPersistentDataPath(xmlName));
        // Every child of the root is treated as an ActiveItem record; the root must exist or this
        // throws.
        XmlNodeList nodeList = xmlPerDoc.SelectSingleNode("ActiveItemConfig").ChildNodes;        
        foreach (XmlNode node in nodeList)
        {            
            ActiveItemData data = new ActiveItemData();
            // The attribute holds the numeric value, such as "2", which Enum.Parse maps to the
            // member whose value is 2.
            data.type = (ActiveItemType)System.Enum.Parse(typeof(ActiveItemType), node.Attributes["ItemType"].Value);
            foreach (XmlElement element in node)
            {
                if (element.Name == "CurrentNum")
                {
                    // Decrypted then parsed as an int; a tampered or undecodable value makes
                    // int.Parse throw and stops the load.
                    data.currentNum = int.Parse(BaseTable.DecryptDES(element.InnerText, BaseTable.keyss));
                }
                if (element.Name == "CurrentLevel")
                {                   
                    data.currentLevel = int.Parse(BaseTable.DecryptDES(element.InnerText, BaseTable.keyss));                    
                }
            }
            // If a record lacks a CurrentLevel element, currentLevel keeps its default and that
            // level is looked up instead.
            data.item = GetActiveItem(data.type, data.currentLevel);
            // No definition exists for this type at this level, so the record is skipped and never
            // enters itemDataDic.
            if (data.item == null)
            {
                continue;
            }
            data.fragmentData = FragmentModule.GetInstance().GetFragmentData(data.item.fragmentID);           
            // Keyed by the definition's type, which GetActiveItem copies from data.type; two
            // records with the same ItemType make Add throw.
            itemDataDic.Add(data.item.itemType, data);
        }        
    }

    //更新存档数据
    public void UpdateData(ActiveItemData data)
    {
        // Reload from disk so the edit starts from the saved file rather than from whatever
        // xmlPerDoc last held.
        xmlPerDoc.Load(CommonFuns.GetPersistentDataPath(xmlName));
        // Finds the record whose ItemType equals the enum's numeric value; the record must exist,
        // since a null node makes the foreach throw.
        XmlNode node = xmlPerDoc.
            SelectSingleNode("ActiveItemConfig/ActiveItem[@ItemType=" + "'" + (int)data.type + "']");
        foreach (XmlElement element in node)
        {
            if (element.Name == "CurrentNum")
            {
                // Re-encrypted with the same key so LoadPersistentXmlData can decode it on the
                // next launch.
                element.InnerText = BaseTable.EncryptDES(data.currentNum.ToString(), BaseTable.keyss);
            }
            if (element.Name == "CurrentLevel")
            {
                element.InnerText = BaseTable.EncryptDES(data.currentLevel.ToString(), BaseTable.keyss); 
            }
        }
        xmlPerDoc.Save(CommonFuns.GetPersistentDataPath(xmlName));
        // Fragment count lives in FragmentModule, so it is forwarded there keyed by the current
        // level's fragment ID; data.item must be set when fragmentData is.
        if (data.fragmentData != null)
        {
            FragmentModule.GetInstance().SetFragmentNum(data.item.fragmentID, data.fragmentData.currentNum);
        }
    }

    //获取道具（类型，等级）
    public ActiveItem GetActiveItem(ActiveItemType type,int level)
    {
        // Selects the Item child with matching Level under the ActiveItem with matching ItemType,
        // for example ItemType='3' and Level='2'; attributes compare as strings.
        XmlNode node = xmlResDoc.SelectSingleNode("ActiveItemConfig/ActiveItem[@ItemType=" + "'" + (int)type + "']/Item[@Level=" + "'" + level + "']");
        if (node == null)
        {
            // Returns null for an unknown type or a level past the last defined one, which callers
            // use to detect missing data.
            return null;
        }
        ActiveItem item = new ActiveItem();
        item.itemType = type;
        item.level = level;
        // Default icon; for an enum member named Abc this gives "icon_abc".
        item.iconName = "icon_" + item.itemType.ToString().ToLower();
        // Child elements are matched by exact name; unknown elements are ignored and missing ones
        // leave the field at its default.
        foreach (XmlElement element in node)
        {
            if (element.Name == "Name_ChiJ")
            {
                item.name_chij = element.InnerText;
            }
            if (element.Name == "Name_ChiF")
            {
                item.name_chif = element.InnerText;
            }
            if (element.Name == "Name_Eng")
            {
                item.name_eng = element.InnerText;
            }
            if (element.Name == "Name_Jap")
            {
                item.name_jap = element.InnerText;
            }
            if (element.Name == "Name_Kor")
            {
                item.name_kor = element.InnerText;
            }
            if (element.Name == "IconName")
            {
                item.iconName = element.InnerText;
            }
            if (element.Name == "Description_ChiJ")
            {
                item.description_chij = element.InnerText;
            }
            if (element.Name == "Description_ChiF")
            {
                item.description_chif = element.InnerText;
            }
            if (element.Name == "Description_Eng")
            {
                item.description_eng = element.InnerText;
            }
            if (element.Name == "Description_Jap")
            {
                item.description_jap = element.InnerText;
            }
            if (element.Name == "Description_Kor")
            {
                item.description_kor = element.InnerText;
            }
            if (element.Name == "Parameter")
            {
                // Numeric fields are parsed with int.Parse, so non-numeric text throws.
                item.parameter = int.Parse(element.InnerText);
            }
            if (element.Name == "FragmentID")
            {
                item.fragmentID = int.Parse(element.InnerText);
            }
            if (element.Name == "RequiredFragment")
            {
                item.requiredFragment = int.Parse(element.InnerText);
            }
            if (element.Name == "MaxNum")
            {
                item.maxNum = int.Parse(element.InnerText);
            }
            if (element.Name == "CurrencyType")
            {
                // Accepts either a CurrencyType member name or its numeric value as text.
                item.currencyType = (CurrencyType)System.Enum.Parse(typeof(CurrencyType), element.InnerText);
            }
            if (element.Name == "Price")
            {
                item.price = int.Parse(element.InnerText);
            }         
        }
        return item;
    }

    //获取道具的最大等级
    public int GetMaxLevel(ActiveItemType type)
    {
        // The level count is the number of child nodes under the type's entry, so levels are
        // assumed to run 1..count; the type must be present or SelectSingleNode returns null and
        // ChildNodes throws.
        XmlNodeList nodeList = xmlResDoc.SelectSingleNode("/ActiveItemConfig/ActiveItem[@ItemType=" + "'" + (int)type + "']").ChildNodes;
        return nodeList.Count;
    }
    //获取道具名称
    public string GetItemName(ActiveItemType type)
    {
        // Names are read from the level 1 definition, so a type without level 1 yields null.
        ActiveItem item = GetActiveItem(type, 1);
        if (item != null)
        {
            switch (LanguageManager.Instance.lanType)
            {
                case LanguageManager.LanguageType.CHIJ:
                    return item.name_chij;                   
                case LanguageManager.LanguageType.CHIF:
                    return item.name_chif;                    
                case LanguageManager.LanguageType.ENG:
                    return item.name_eng;                    
                case LanguageManager.LanguageType.JAP:
                    return item.name_jap;                    
                case LanguageManager.LanguageType.KOR:
                    return item.name_kor;                    
            }
        }
        // Reached when there is no level 1 definition or the current language is none of the five
        // handled.
        return null;       
    }
}
