/*
 * Static helpers for small XML files whose root element, Data, holds a flat list of Item elements.
 * Each call reloads the file, changes the in-memory document and saves it back, so nothing is kept
 * between calls. Writers create the file with CreateXml when it is missing; updaters and deleters
 * return silently instead. AddAttrToItem and UpdateAttrToItem pass values through
 * BaseTable.EncryptDES, and UpdateAttrToItem matches on the decrypted Uid.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml;
using System.IO;

public class XmlUtility
{
    /// <summary>
    /// 获得本地文档的路径
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static string GetLocalFilePath(string fileName)
    {
        // Mobile platforms use the writable persistent data folder; other platforms use a
        // Documents folder beside the game data. The folder is created if missing, so callers can
        // write to the returned path at once.
        string prefix = null;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            prefix = Application.persistentDataPath + "/Documents/";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            prefix = Application.persistentDataPath + "/Documents";
        }
        else {
            prefix = Application.dataPath + "/Documents";
        }
        if (!Directory.Exists(prefix))
        {
            Directory.CreateDirectory(prefix);
        }
        return prefix + "/" + fileName;
    }
    /// <summary>
    /// 创建本地Data.xml
    /// </summary>
    /// <param name="filePath"></param>
    public static void CreateXml(string filePath)
    {
        // Writes a file holding only the declaration and an empty Data root with Version=1,
        // replacing any file already at filePath.
        XmlDocument xml = new XmlDocument();
        XmlDeclaration xmlDec;
        xmlDec = xml.CreateXmlDeclaration("1.0", "utf-8", "");
        xml.AppendChild(xmlDec);
        XmlElement root = xml.CreateElement("Data");
        root.SetAttribute("Version", 1.ToString());
        xml.AppendChild(root);
        xml.Save(filePath);
    }
    /// <summary>
    /// 添加一个元素到xml文档中
    /// </summary>
    /// <param name="fileName"></param>
    public static void AddItemToXml(string filePath, string fileName, string itemPath, string itemName, string MD5)
    {
        // Here filePath is a folder and fileName gets .xml appended; the other methods take the
        // full file path.
        string xmlPath = string.Format("{0}/{1}.xml", filePath, fileName);
        if (!File.Exists(xmlPath))
        {
            CreateXml(xmlPath);
        }
        XmlDocument xml = new XmlDocument();
        // With no resolver, external references in the loaded file are not fetched.
        xml.XmlResolver = null;
        xml.Load(xmlPath);
        // Expects the root to be named Data; otherwise root is null and AppendChild throws.
        XmlNode root = xml.SelectSingleNode("Data");
        XmlElement item = xml.CreateElement("Item");

        item.SetAttribute("Path", itemPath);
        item.SetAttribute("Name", itemName);
        item.SetAttribute("MD5", MD5);
        root.AppendChild(item);
        xml.Save(xmlPath);
    }

    public static void AddAttrToItem(string filePath, Hashtable attrValue)
    {
        if (!File.Exists(filePath))
        {
            CreateXml(filePath);
        }
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.Load(filePath);
        XmlNode root = xml.SelectSingleNode("Data");
        XmlElement item = xml.CreateElement("Item");
        // Each Hashtable entry becomes one attribute on a new Item, named by its key and holding
        // its encrypted value.
        foreach(DictionaryEntry d in attrValue){            
		    item.SetAttribute(d.Key.ToString(), BaseTable.EncryptDES(d.Value.ToString(), BaseTable.keyss));
        }
        root.AppendChild(item);
        xml.Save(filePath);
    }

    public static void UpdateAttrToItem(string filePath, ulong uniqueId, Hashtable content)
    {
        if (!File.Exists(filePath))
        {
            return;
        }
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.Load(filePath);
        XmlNode root = xml.SelectSingleNode("Data");
        XmlNodeList xnl = root.ChildNodes; //取得Data节点下的所有子节点 

        // The loop casts each child to XmlElement, so any non-element child under Data makes it
        // throw.
        foreach (XmlElement xe in xnl)
        {
            // Only the first Item whose decrypted Uid equals the decimal text of uniqueId is
            // changed. If none matches, nothing is saved.
            if (BaseTable.DecryptDES(xe.GetAttribute("Uid"), BaseTable.keyss) == uniqueId.ToString())
            {
                foreach(DictionaryEntry d in content){
                    xe.SetAttribute(d.Key.ToString(), BaseTable.EncryptDES(d.Value.ToString(), BaseTable.keyss));
                }                    
                // Saving and returning here stops the walk once the match is handled.
                xml.Save(filePath);
                return;
            }
        }
    }

    public static void DelItemById(string filePath, string itemId, string idType)
    {
        if (!File.Exists(filePath))
        {
            return;
        }
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.Load(filePath);
        XmlNode root = xml.SelectSingleNode("Data");
        XmlNodeList xnl = root.ChildNodes; //取得Data节点下的所有子节点 

        foreach (XmlElement xe in xnl)
        {
            // Compares the raw attribute value, while UpdateAttrToItem decrypts first.
            if (xe.GetAttribute(idType) == itemId.ToString())
            {
                // Returning right after the removal keeps the foreach from going on over the list
                // it has just changed.
                xe.ParentNode.RemoveChild(xe);
                xml.Save(filePath);
                Debug.Log("Del Data for XMl By id.");
                return;
            }
        }
    }

    public static void DelItemFromXml(string filePath, string itemId, string idType)
    {
        if (!File.Exists(filePath))
        {
            return;
        }
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.Load(filePath);
        XmlNode root = xml.SelectSingleNode("Data");
        XmlNodeList xnl = root.ChildNodes; //取得Data节点下的所有子节点    

        foreach (XmlElement xe in xnl)
        {
            // Here the id is the text of a child element named idType, not an attribute, and the
            // whole Item that holds it is removed.
            foreach (XmlElement xe1 in xe.ChildNodes)
            {
                if (xe1.Name == idType && xe1.InnerText == itemId)
                {
                    root.RemoveChild(xe);
                    xml.Save(filePath);

                    Debug.Log("Del Item Data from XMl");
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 从本地XmlDocument中获得文件
    /// </summary>
    /// <returns></returns>
    public static XmlNodeList GetItemFromXml(string filePath)
    {
        // Returns null when the file is missing. The nodes belong to a document that is never
        // saved, so edits to them do not reach the file.
        if (!File.Exists(filePath))
        {
            return null;
        }
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.Load(filePath);
        XmlNodeList xnl = xml.SelectSingleNode("Data").ChildNodes;
        return xnl;
    }
}
