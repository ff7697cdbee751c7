/*
 * Loads passive item definitions from a resource XML and keeps owned counts in an encrypted save
 * XML under the persistent data path. The resource XML comes from an asset bundle when one was
 * loaded and from Resources otherwise. The constructor hands Init to StartLoad as its callback, so
 * itemDataDic stays empty until that callback runs. Init creates the save file if it is missing,
 * with one zero-count node per PassiveItemType value, then loads each saved node into itemDataDic
 * with its static item data. Nodes in both files are keyed by the enum's integer value in an
 * ItemType attribute.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// 处理被动道具Config 
/// </summary>
public class PassiveItemConfig :LoadAssetBundle
{
    /// <summary>
    /// 就是被动道具的静态和动态数据集合
    /// </summary>
    public Dictionary<PassiveItemType, PassiveItemData> itemDataDic = new Dictionary<PassiveItemType, PassiveItemData>();
    private XmlDocument xmlResDoc;
    private XmlDocument xmlPerDoc;
    private static string xmlName = "/PassiveItemConfig.xml";

    public PassiveItemConfig()
    {
        StartLoad(false, "PassiveItemConfig", Init);
    }

    /// <summary>
    /// 初始化xml数据
    /// 1.判断为不为首次读取资源文件，是调用创建Persistent文件 创建道具初始数据重制存档
    /// 2.读取资源表，读取persistent文件
    /// 3.如果不存在，创建Persistent文件并且写入初始化数据
    /// 4.加载持久化的xml文件读到dictionary中
    /// </summary>
    private void Init()
    {
        LoadResourcesXmlData();

        // An existing save file is used as is, so no node is added for enum values it lacks, and
        // those types get no dictionary entry.
        if (!File.Exists(CommonFuns.GetPersistentDataPath(xmlName)))
        {
            CreatePersistentXml();
        }
        LoadPersistentXmlData();
    }

    /// <summary>
    /// 加载资源的xml
    /// Resources
    /// </summary>
    private void LoadResourcesXmlData()
    {
        xmlResDoc = new XmlDocument();
        TextAsset xmlText = null;
        // assetConfig comes from LoadAssetBundle; when it is null the built-in resource copy is
        // used.
        if (assetConfig != null)
        {
            xmlText = assetConfig;
        }
        else
        {
            xmlText = Resources.Load("Xml/PassiveItemConfig", typeof(TextAsset)) as TextAsset;
        }
        xmlResDoc.LoadXml(xmlText.text);
    }     
    
    /// <summary>
    /// 创建持久化的xml文件
    /// 创建一个空的xml文件并赋予道具初始化数据
    /// </summary>
    void CreatePersistentXml()
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlDeclaration dec = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
        xmlDoc.AppendChild(dec);
        XmlElement root = xmlDoc.CreateElement("PassiveItemConfig");
        xmlDoc.AppendChild(root);
        xmlDoc.Save(CommonFuns.GetPersistentDataPath(xmlName));

        InitItemData();
    }

    //创建初始化数据
    void InitItemData()
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(CommonFuns.GetPersistentDataPath(xmlName));
        XmlNode itemsConfig = xmlDoc.SelectSingleNode("PassiveItemConfig");


        // Iterating as int writes each member's numeric value, such as "3", into the ItemType
        // attribute, which matches the (int)type lookups in UpdateData and GetPassiveItem.
        foreach (int itemtype in System.Enum.GetValues(typeof(PassiveItemType)))
        {
            XmlElement eItem = xmlDoc.CreateElement("PassiveItem");
            eItem.SetAttribute("ItemType", itemtype.ToString());          

            XmlElement eCurrentNum = xmlDoc.CreateElement("CurrentNum");
            eCurrentNum.InnerText = BaseTable.EncryptDES("0", BaseTable.keyss);
            eItem.AppendChild(eCurrentNum);

            itemsConfig.AppendChild(eItem);
            xmlDoc.Save(CommonFuns.GetPersistentDataPath(xmlName));
        }
    }

    /// <summary>
    /// 加载持久化的xml文件到字典数据结构当中
    /// </summary>
    private void LoadPersistentXmlData()
    {
        xmlPerDoc = new XmlDocument();
        xmlPerDoc.Load(CommonFuns.GetPersistentDataPath(xmlName));
        XmlNodeList nodeList = xmlPerDoc.SelectSingleNode("PassiveItemConfig").ChildNodes;
        foreach (XmlNode node in nodeList)
        {
            PassiveItemData data = new PassiveItemData();
            // Enum.Parse turns the numeric attribute text back into the enum member.
            data.type = (PassiveItemType)(int)System.Enum.Parse(typeof(PassiveItemType), node.Attributes["ItemType"].Value);
            foreach (XmlElement element in node)
            {
                if (element.Name == "CurrentNum")
                {
                    data.currentNum = int.Parse(BaseTable.DecryptDES(element.InnerText, BaseTable.keyss));
                }
            }
            // Every saved type needs static data in the resource XML, because the dictionary key
            // below is read from item.
            data.item = GetPassiveItem(data.type);

            itemDataDic.Add(data.item.itemType, data);
        }
    }

    /// <summary>
    /// 更新动态数据
    /// </summary>
    /// <param name="data"></param>
    public void UpdateData(PassiveItemData data)
    {
        // Reloads the file first, so the edit starts from what is on disk.
        xmlPerDoc.Load(CommonFuns.GetPersistentDataPath(xmlName));
        // Matches on the integer form of the type, as written by InitItemData.
        XmlNode node = xmlPerDoc.SelectSingleNode("PassiveItemConfig/PassiveItem[@ItemType='" + (int)data.type + "']");
        foreach (XmlElement element in node)
        {
            if (element.Name == "CurrentNum")
            {
                element.InnerText = BaseTable.EncryptDES(data.currentNum.ToString(), BaseTable.keyss);
            }
        }
        xmlPerDoc.Save(CommonFuns.GetPersistentDataPath(xmlName));
    }

    /// <summary>
    /// 在资源配置表中获取道具的静态数据
    /// </summary>
    /// <param name="type">道具类型</param>
    /// <returns></returns>
    public PassiveItem GetPassiveItem(PassiveItemType type)
    {
        XmlNode node = xmlResDoc.SelectSingleNode("PassiveItemConfig/PassiveItem[@ItemType='" + (int)type + "']");
        if (node == null)
        {
            return null;
        }

        //这部分可以算出静态的数据          
        PassiveItem item = new PassiveItem();

        item.itemType = type;
        // The default icon name is the lower-cased enum member name, and an IconName element
        // overrides it.
        item.iconName = "icon_" + item.itemType.ToString().ToLower();
        foreach (XmlElement element in node)
        {
            if (element.Name == "Name_ChiJ")          //名字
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
            if (element.Name == "IconName")           //icon名
            {
                item.iconName = element.InnerText;
            }
            if (element.Name == "Description_ChiJ")  //描述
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
            if (element.Name == "Duration")     //持续时间
            {
                item.duration = (DurationType)(int)System.Enum.Parse(typeof(DurationType), element.InnerText);
            }
            if (element.Name == "Parameter")         //参数
            {
                item.parameter = int.Parse(element.InnerText);
            }
            if (element.Name == "MaxNum")       //最大持有量
            {
                item.maxNum = int.Parse(element.InnerText);
            }
            if (element.Name == "CurrencyType") //购买所需货币类型
            {
                item.currencyType = (CurrencyType)(int)System.Enum.Parse(typeof(CurrencyType), element.InnerText);
            }
            if (element.Name == "Price")        //购买价格
            {
                item.price = int.Parse(element.InnerText);
            }
        }
        return item;
    }
}
