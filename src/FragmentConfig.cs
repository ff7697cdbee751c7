/*
 * Keeps fragment counts in an encrypted save XML under the persistent data path, seeded from a
 * read-only resource XML that defines each fragment. The constructor runs Init, which reads the
 * resource IDs, creates the save file or appends any resource IDs it lacks, and then loads every
 * saved entry into fragmentDic along with static data rebuilt from the resource XML. Static
 * fragment data is not cached: GetFragment parses the resource document on each call. UpdateData
 * writes one entry's count back to disk, so callers change the FragmentData in fragmentDic first.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Collections.Generic;

//xml配置
public class FragmentConfig
{
    /// <summary>
    /// Resource XML, loaded once in LoadResourcesXmlData and read by GetFragment, so it must be set
    /// before any lookup.
    /// </summary>
    private XmlDocument xmlResDoc;
    /// <summary>
    /// Save document; UpdateData reloads it from disk before each write.
    /// </summary>
    private XmlDocument xmlPerDoc;
    
    /// <summary>
    /// Keyed by fragment ID; only IDs present in both the save file and the resource XML get an
    /// entry.
    /// </summary>
    public Dictionary<int,FragmentData> fragmentDic = new Dictionary<int, FragmentData>();

    /// <summary>
    /// Fragment IDs in resource-file order, used to seed a new save file.
    /// </summary>
    private List<int> idList= new List<int>();
    public FragmentConfig()
    {
        Init();
    }
    


    //名称
    static string xmlName = "/FragmentConfig.xml";

   
   //初始化xml数据
    void Init()
    {
        // Resource data must load first, because InitItemData reads idList and
        // LoadPersistentXmlData needs xmlResDoc through GetFragment.
        LoadResourcesXmlData();
        if (!File.Exists(CommonFuns.GetPersistentDataPath(xmlName)))
        {
            CreatePersistentXml();
        }
        else
        {
            // An existing save is brought up to date so that fragments added to the resource XML
            // get a zero count.
            CheckPersistenXml();
        }    
        LoadPersistentXmlData();
    }
   
  
    //加载资源的xml
    void LoadResourcesXmlData()
    {
        xmlResDoc = new XmlDocument();

        TextAsset xmlText = Resources.Load("Xml/FragmentConfig", typeof(TextAsset)) as TextAsset;
        xmlResDoc.LoadXml(xmlText.text);
        
        XmlNodeList nodeList = xmlResDoc.SelectSingleNode("FragmentConfig").ChildNodes;

        foreach (XmlNode node in nodeList)
        {
            // Every child of the root must carry an integer ID attribute, or int.Parse throws.
            idList.Add(int.Parse(node.Attributes["ID"].Value));
        }
    }

    //检测持久化的xml有没有更新数据
    void CheckPersistenXml()
    {
        XmlDocument xmlDoc = new XmlDocument();

        xmlDoc.Load(CommonFuns.GetPersistentDataPath(xmlName));

        XmlNode fragmentConfig = xmlDoc.SelectSingleNode("FragmentConfig");
        XmlNodeList nodeList = fragmentConfig.ChildNodes;


        XmlDocument resDoc = new XmlDocument();        
        TextAsset xmlText = Resources.Load("Xml/FragmentConfig") as TextAsset;
        resDoc.LoadXml(xmlText.text);

        XmlNodeList resList = resDoc.SelectSingleNode("FragmentConfig").ChildNodes;


        foreach (XmlNode node in resList)
        {
            // add ends true when the save already has a node with the same ID, and in that case
            // nothing is appended.
            bool add = false;
            string id = string.Empty;
            id = node.Attributes["ID"].Value;
            foreach (XmlNode node2 in nodeList)
            {
                if (node.Attributes["ID"].Value == node2.Attributes["ID"].Value)
                {
                    add = true;
                    id = string.Empty;
                }
            }
            if (!add)
            {
                // New entries match those from InitItemData: a Fragment node with the ID attribute
                // and an encrypted zero count. Save entries whose IDs are gone from the resource
                // XML are left in place.
                XmlElement eFragment = xmlDoc.CreateElement("Fragment");
                eFragment.SetAttribute("ID", id);
              
                XmlElement eCurrentNum = xmlDoc.CreateElement("CurrentNum");
                eCurrentNum.InnerText = BaseTable.EncryptDES("0", BaseTable.keyss);
                eFragment.AppendChild(eCurrentNum);
   
                fragmentConfig.AppendChild(eFragment);
                xmlDoc.Save(CommonFuns.GetPersistentDataPath(xmlName));
            }
        }
    }
    //创建持久化的xml
    void CreatePersistentXml()
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlDeclaration dec = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
        xmlDoc.AppendChild(dec);

        XmlElement root = xmlDoc.CreateElement("FragmentConfig");
        xmlDoc.AppendChild(root);
        // The empty root is saved first because InitItemData reloads the document from disk before
        // filling it.
        xmlDoc.Save(CommonFuns.GetPersistentDataPath(xmlName));

        InitItemData();
    }

    //创建初始化数据
    void InitItemData()
    {
        //读取资源 道具xml      创建存档 道具xml
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(CommonFuns.GetPersistentDataPath(xmlName));
        XmlNode fragmentConfig = xmlDoc.SelectSingleNode("FragmentConfig");

        //去配置xml的id列表
        foreach (int i in idList)
        {
            // One node per resource ID, each holding a count of zero encrypted through
            // BaseTable.EncryptDES.
            XmlElement eItem = xmlDoc.CreateElement("Fragment");
            eItem.SetAttribute("ID", i.ToString());
            
            //currentNum
            XmlElement eCurrentNum = xmlDoc.CreateElement("CurrentNum");
            eCurrentNum.InnerText = BaseTable.EncryptDES("0", BaseTable.keyss);
            eItem.AppendChild(eCurrentNum);
                        
            fragmentConfig.AppendChild(eItem);
            xmlDoc.Save(CommonFuns.GetPersistentDataPath(xmlName));
        }
    }
  

    //加载持久化的xml
    void LoadPersistentXmlData()
    {
        xmlPerDoc = new XmlDocument();
        xmlPerDoc.Load(CommonFuns.GetPersistentDataPath(xmlName));
        XmlNodeList nodeList = xmlPerDoc.SelectSingleNode("FragmentConfig").ChildNodes;
        foreach (XmlNode node in nodeList)
        {

            FragmentData data = new FragmentData();
            foreach (XmlElement element in node)
            {
                if (element.Name == "CurrentNum")
                {
                    // Counts are stored encrypted, and decryption must yield an integer string or
                    // int.Parse throws.
                    data.currentNum = int.Parse(BaseTable.DecryptDES(element.InnerText, BaseTable.keyss));
                }

            }
            data.fragment = GetFragment(int.Parse(node.Attributes["ID"].Value));
            // Save entries whose ID no longer exists in the resource XML are left out of the
            // dictionary but stay in the file.
            if (data.fragment == null)
            {
                continue;
            }
            // Dictionary.Add throws if the save file holds two nodes with the same ID.
            fragmentDic.Add(data.fragment.id, data);
        }
    }

    public Fragment GetFragment(int id)
    {
        // XPath lookup on the ID attribute: the first match is used, and no match returns null.
        XmlNode node = xmlResDoc.SelectSingleNode("FragmentConfig/Fragment[@ID='" + id + "']");
        if (node == null)
        {
            return null;
        }

        //这部分可以算出静态的数据          
        Fragment fragment = new Fragment();

        fragment.id = id;
        foreach (XmlElement element in node)
        {
            if (element.Name == "Type")          
            {
                // Enum.Parse accepts either a member name or its numeric text.
                fragment.type = (FragmentType)(int)System.Enum.Parse(typeof(FragmentType), element.InnerText);
            }
            if (element.Name == "Attribute")    
            {
                fragment.attribute = (FragmentAttribute)(int)System.Enum.Parse(typeof(FragmentAttribute), element.InnerText);
            }
            if (element.Name == "IconName")    
            {
                fragment.iconName = element.InnerText;
            }
            if (element.Name == "Name_ChiJ")
            {
                fragment.name_chij = element.InnerText;
            }
            if (element.Name == "Name_ChiF")
            {
                fragment.name_chif = element.InnerText;
            }
            if (element.Name == "Name_Eng")
            {
                fragment.name_eng = element.InnerText;
            }
            if (element.Name == "Name_Jap")
            {
                fragment.name_jap = element.InnerText;
            }
            if (element.Name == "Name_Kor")
            {
                fragment.name_kor = element.InnerText;
            }
            if (element.Name == "Des_ChiJ")
            {
                fragment.description_chij = element.InnerText;
            }
            if (element.Name == "Des_ChiF")
            {
                fragment.description_chif = element.InnerText;
            }
            if (element.Name == "Des_Eng")
            {
                fragment.description_eng = element.InnerText;
            }
            if (element.Name == "Des_Jap")
            {
                fragment.description_jap = element.InnerText;
            }
            if (element.Name == "Des_Kor")
            {
                fragment.description_kor = element.InnerText;
            }         
        }
        return fragment;
    }
    //更新整个物品
    public void UpdateData(FragmentData data)
    {
        // The document is reloaded before editing, so the write starts from the file's current
        // contents.
        xmlPerDoc.Load(CommonFuns.GetPersistentDataPath(xmlName));
        // Precondition: data.fragment must be set and its ID must have a node in the save file.
        XmlNode node = xmlPerDoc.SelectSingleNode("FragmentConfig/Fragment[@ID='" + data.fragment.id + "']");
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
    /// 根据配的碎片ID获取对应的碎片名字
    /// </summary>
    public string GetFragmentName(int fragmentID)
    {
        // Builds a new Fragment from the resource XML on each call, so an unknown ID returns null.
        Fragment fragment = GetFragment(fragmentID);
        if (fragment != null)
        {
            switch(LanguageManager.Instance.lanType)
            {
                case LanguageManager.LanguageType.CHIJ:
                    return fragment.name_chij;                    
                case LanguageManager.LanguageType.CHIF:
                    return fragment.name_chif;
                case LanguageManager.LanguageType.ENG:
                    return fragment.name_eng;
                case LanguageManager.LanguageType.JAP:
                    return fragment.name_jap;
                case LanguageManager.LanguageType.KOR:
                    return fragment.name_kor;
            }            
        }
        // Also reached when the current language has no case above.
        return null;
    }
}
