/*
 * Loads the pet add-skill table from the bundled PetAddSkillConfig XML resource when constructed
 * and indexes it by skill id, then by skill level. Each child of the Data root becomes one
 * PetAddSkillData, filled from child elements matched by name; unknown names are ignored.
 * GetPetAddSkillDataByIdAndLevel looks up one row and returns null on a miss, while
 * GetPetAddSkillDataDict hands out the live dictionary itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// One table row: names and descriptions come in five language variants, and num is kept as the raw
/// SkillNum text.
/// </summary>
public class PetAddSkillData
{
    public int id;
    public string name_chij;
    public string name_chif;
    public string name_eng;
    public string name_jap;
    public string name_kor;
    public int level;
    public string des_chij;
    public string des_chif;
    public string des_eng;
    public string des_jap;
    public string des_kor;
    public string num;
}

public class PetAddSkillConfig{

    /// <summary>
    /// The outer key is the skill id and the inner key is the skill level.
    /// </summary>
    Dictionary<int, Dictionary<int, PetAddSkillData>> petAddSkillDataDict = new Dictionary<int, Dictionary<int, PetAddSkillData>>();

    public PetAddSkillConfig()
    {
        ParseConfig();
    }
    
    void ParseConfig()
    {
        petAddSkillDataDict.Clear();
            
        XmlDocument xmldoc  = new XmlDocument();
        // A missing resource gives a null xmlAsset, and the next line throws.
        TextAsset xmlAsset = Resources.Load("Xml/PetAddSkillConfig") as TextAsset;
        xmldoc.LoadXml(xmlAsset.text);

        XmlNodeList xmlNodeData = xmldoc.SelectSingleNode("Data").ChildNodes; 
        foreach (XmlElement node in xmlNodeData)
        {  
            // A fresh object per node keeps rows apart; any element a row leaves out stays at its
            // default of 0 or null.
            PetAddSkillData ed = new PetAddSkillData();
            
            foreach (XmlElement item in node)
            {
                if(item.Name == "SkillId")
                {
                    // int.Parse throws on a non-numeric SkillId or SkillLevel, which aborts
                    // construction.
                    ed.id = int.Parse(item.InnerText);
                }
                else if(item.Name == "SkillName_ChiJ")
                {
                    ed.name_chij =  item.InnerText;
                }
                else if(item.Name == "SkillName_ChiF")
                {
                    ed.name_chif = item.InnerText;
                }
                else if(item.Name == "SkillName_Eng")
                {
                    ed.name_eng =  item.InnerText;
                }
                else if(item.Name == "SkillName_Jap")
                {
                    ed.name_jap =  item.InnerText;
                }
                else if(item.Name == "SkillName_Kor")
                {
                    ed.name_kor =  item.InnerText;
                }
                else if(item.Name == "SkillLevel")
                {
                    ed.level = int.Parse(item.InnerText);
                }
                else if(item.Name == "SkillDesc_ChiJ")
                {
                    ed.des_chij =  item.InnerText;
                }
                else if(item.Name == "SkillDesc_ChiF")
                {
                    ed.des_chif =  item.InnerText;
                }
                else if(item.Name == "SkillDesc_Eng")
                {
                    ed.des_eng =  item.InnerText;
                }
                else if(item.Name == "SkillDesc_Jap")
                {
                    ed.des_jap =  item.InnerText;
                }
                else if(item.Name == "SkillDesc_Kor")
                {
                    ed.des_kor =  item.InnerText;
                }
                else if(item.Name == "SkillNum")
                {
                    ed.num =  item.InnerText;
                }
            }

            // The level map for an id is created the first time that id appears, so rows for one
            // id may be spread anywhere in the file.
            if(!petAddSkillDataDict.ContainsKey(ed.id))
            {
                Dictionary<int, PetAddSkillData> tempDic = new Dictionary<int, PetAddSkillData>();
                petAddSkillDataDict.Add(ed.id, tempDic);
            }

            // Dictionary.Add throws if an id/level pair appears twice, so each pair must be unique
            // in the XML.
            petAddSkillDataDict[ed.id].Add(ed.level ,ed);
        }
    }

    /// <summary>
    /// Returns the internal dictionary, so changes made by a caller alter this config.
    /// </summary>
    public Dictionary<int, Dictionary<int, PetAddSkillData>> GetPetAddSkillDataDict()
    {
        return petAddSkillDataDict;
    }

    public PetAddSkillData GetPetAddSkillDataByIdAndLevel(int id, int level)
    {
        // Returns null when either the id or the level is absent. Example: an id with levels 1 and
        // 2, asked for level 3, gives null.
        if(petAddSkillDataDict.ContainsKey(id))
        {
            Dictionary<int, PetAddSkillData> tempDic = petAddSkillDataDict[id];
            
            if(tempDic.ContainsKey(level))
            {
                return tempDic[level];
            }
        }
        
        return null;
    }


}
