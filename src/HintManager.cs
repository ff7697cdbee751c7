using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 出场提示: the tips shown on the loading screen (Xml/Tips), one picked at random per load.
/// </summary>
public class HintManager
{
    private static HintManager instance = null;
    public static HintManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new HintManager();
            }
            return instance;
        }
    }

    private List<string> tips = new List<string>();

    public void Init()
    {
        tips.Clear();
        XmlDocument xmlDoc = new XmlDocument();
        TextAsset textAsset = Resources.Load("Xml/" + GlobalConst.XML_DIR_TIPS) as TextAsset;
        xmlDoc.LoadXml(textAsset.text);
        foreach (XmlNode node in xmlDoc.SelectSingleNode("Tips").ChildNodes)
        {
            if (node is XmlElement)
            {
                tips.Add(node.InnerText);
            }
        }
    }

    /// <summary>
    /// A random tip, for LoadSceneUIMgr.SetTips; empty before Init or with no tips.
    /// </summary>
    public string GetTip()
    {
        if (tips.Count == 0)
        {
            return string.Empty;
        }
        return tips[Random.Range(0, tips.Count)];
    }
}
