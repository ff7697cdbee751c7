/*
 * Loads the pet constant-skill table from the bundled PetConstSkillConfig XML resource when
 * constructed and keys it by skill id, one entry per id. Each child of the Data root becomes a
 * PetConstSkillData, filled from child elements matched by name; unknown element names are
 * ignored. GetPetConstSkillDataById returns null for an unknown id, and GetPetConstSkillDataDict
 * returns the internal dictionary itself, so caller changes affect every user.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class PetConstSkillData
{
    public int id;
    public string name_chij;
    public string name_chif;
    public string name_eng;
    public string name_jap;
    public string name_kor;
    public string des_chij;
    public string des_chif;
    public string des_eng;
    public string des_jap;
    public string des_kor;
    /// <summary>
    /// nums holds the raw SkillNum text, unparsed.
    /// </summary>
    public string nums;
}

public class PetConstSkillConfig{

    Dictionary<int, PetConstSkillData> petConstSkillDataDict = new Dictionary<int, PetConstSkillData>(); 

    public PetConstSkillConfig()
    {
        ParseConfig();
    }
    
    void ParseConfig()
    {
        petConstSkillDataDict.Clear();
            
        XmlDocument xmldoc  = new XmlDocument();
        // A missing resource leaves xmlAsset null, and the next line throws.
        TextAsset xmlAsset = Resources.Load("Xml/PetConstSkillConfig") as TextAsset;
        xmldoc.LoadXml(xmlAsset.text);

        XmlNodeList xmlNodeData = xmldoc.SelectSingleNode("Data").ChildNodes; 
        foreach (XmlElement node in xmlNodeData)
        {  
            // Each node gets a new object, so a row's missing elements stay at their defaults
            // rather than coming from the row before.
            PetConstSkillData ed = new PetConstSkillData();
            
            foreach (XmlElement item in node)
            {
                if(item.Name == "SkillId")
                {
                    // int.Parse throws on a non-numeric SkillId, which aborts construction.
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
                    ed.nums =  item.InnerText;
                }
            }
            
            // These skills have no levels: a repeated id keeps the first row and only logs a
            // message. Example: two rows with SkillId 4 leave the first one stored.
            if(!petConstSkillDataDict.ContainsKey(ed.id))
            {
               petConstSkillDataDict.Add(ed.id, ed);
            }
            else
            {
	            	Debug.Log("exits");
            }
        }
    }

    public Dictionary<int, PetConstSkillData> GetPetConstSkillDataDict()
    {
        return petConstSkillDataDict;
    }
    
    public PetConstSkillData GetPetConstSkillDataById(int id)
    {
        // An unknown id gives null, not an exception.
        if(petConstSkillDataDict.ContainsKey(id))
        {
            return petConstSkillDataDict[id];
        }
        
        return null;
    }
}
