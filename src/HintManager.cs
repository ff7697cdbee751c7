/*
 * Reads the Tips table from Resources into a private list of strings, one string per child element
 * of the Tips root. The list lives on one lazily created instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 出场提示: the tips for the loading screen (Xml/Tips, GlobalConst.XML_DIR_TIPS), loaded at login.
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
        // Clearing first makes a second Init replace the list rather than append a second copy of
        // every tip.
        tips.Clear();
        XmlDocument xmlDoc = new XmlDocument();
        TextAsset textAsset = Resources.Load("Xml/" + GlobalConst.XML_DIR_TIPS) as TextAsset;
        xmlDoc.LoadXml(textAsset.text);
        foreach (XmlNode node in xmlDoc.SelectSingleNode("Tips").ChildNodes)
        {
            // Only element children become tips, so comments and whitespace text under Tips are
            // skipped.
            if (node is XmlElement)
            {
                tips.Add(node.InnerText);
            }
        }
    }
}
