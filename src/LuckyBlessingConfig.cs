/*
 * Loads the list of lucky blessing entries from a bundled XML resource when constructed and
 * exposes it as a list. Each child of the LuckyBlessing root becomes one entry, in file order,
 * filled from child elements matched by name. A missing element leaves its field at 0 or null.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// 1.Type 标识奖励类型
/// 2.Parameter 标识奖励对应的参数
/// 3.Probability 概率表示是真正得到的概率
/// </summary>
public class LuckyBlessing
{
    public LuckyBlessingType type;
    public int parameter;
    public int probability;
    public string description_chij;
    public string description_chif;
    public string description_eng;
    public string description_jap;
    public string description_kor;
}

public class LuckyBlessingConfig {

    private XmlDocument xmlResDoc;
    List<LuckyBlessing> luckyBlessingList = new List<LuckyBlessing>();

	public LuckyBlessingConfig()
    {
        Init();
    }

    void Init()
    {
        LoadResourcesXmlData();
    }

    #region Resource XML

    void LoadResourcesXmlData()
    {
        xmlResDoc = new XmlDocument();
        // Loaded synchronously from Resources, so the list is complete once the constructor
        // returns.
        TextAsset textRes = Resources.Load("Xml/LuckyBlessingConfig", typeof(TextAsset)) as TextAsset;
        xmlResDoc.LoadXml(textRes.text);
        InitItemData();
    }

    void InitItemData()
    {
        XmlNodeList luckNodeList = xmlResDoc.SelectSingleNode("LuckyBlessing").ChildNodes;
        foreach (XmlNode node in luckNodeList)
        {
            LuckyBlessing luckyBlessing = new LuckyBlessing();
            // Every child of an entry must be an element, because the loop casts each one to
            // XmlElement.
            foreach (XmlElement element in node)
            {
                if(element.Name=="Type")
                {
                    // Enum.Parse is case-sensitive here and throws on a name that is not a
                    // LuckyBlessingType member.
                    luckyBlessing.type = (LuckyBlessingType)Enum.Parse(typeof(LuckyBlessingType), element.InnerText);
                }
                if (element.Name == "Parameter")
                {
                    luckyBlessing.parameter = int.Parse(element.InnerText);
                }
                if (element.Name == "Probability")
                {
                    luckyBlessing.probability = int.Parse(element.InnerText);
                }
                if (element.Name == "Description_ChiJ")
                {
                    luckyBlessing.description_chij = element.InnerText;
                }
                if (element.Name == "Description_ChiF")
                {
                    luckyBlessing.description_chif = element.InnerText;
                }
                if (element.Name == "Description_Eng")
                {
                    luckyBlessing.description_eng = element.InnerText;
                }
                if (element.Name == "Description_Jap")
                {
                    luckyBlessing.description_jap = element.InnerText;
                }
                if (element.Name == "Description_Kor")
                {
                    luckyBlessing.description_kor = element.InnerText;
                }
            }

            luckyBlessingList.Add(luckyBlessing);
        }
    }



    #endregion




    /// <summary>
    /// Returns the stored list itself, so changes made by one caller are seen by every later
    /// reader.
    /// </summary>
    public List<LuckyBlessing> LuckyBlessingList
    {
        get
        {
            return luckyBlessingList;
        }
    }
}
