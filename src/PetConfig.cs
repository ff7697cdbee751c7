/*
 * Loads pet definitions from the bundled PetConfig XML resource on construction and indexes them
 * by pet id, then by level. ParseConfig turns each Data child into a PetData and stores it in
 * PetsData. For the first row of each id it also appends that id's level map to petDataList, so
 * ids keep the order in which they first appear in the file. Contain guards lookups and logs an
 * error on a miss. FindPetMaxLevel, GetPetName and GetPetsIndexInUI read the same maps, and the
 * last two go through each pet's level-1 entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

public class PetData
{
    public int id;
    public string physicalName;
    public string logicName;
    public int level;
    public float scoreAddition;
    public float moneyAddition;
    public string constSkillID;
    public string AddSkillID;
    public PetCostType upgradeCostType;
    public int upgradeCost;
    /// <summary>
    /// ParseConfig does not set character, so it is null on every row built here.
    /// </summary>
    public GameObject character;
}

public class PetConfig {

	   /// <summary>
	   /// Set true at the end of ParseConfig. The constructor parses, so Contain re-parses only if
	   /// that run did not finish.
	   /// </summary>
	   bool isCached;

    //两层字典
    Dictionary<int , Dictionary<int, PetData>> PetsData = 
        new Dictionary<int , Dictionary<int, PetData>>();
    
    /// <summary>
    /// A list index is the pet's position in UI order. The entries are the same inner maps stored
    /// in PetsData, so levels added later for an id also show up here.
    /// </summary>
    List<Dictionary<int, PetData>> petDataList = new List<Dictionary<int,PetData>>();

    public PetConfig()
    {
        ParseConfig();
    }
    
    void ParseConfig()
    {
        PetsData.Clear();
            
        XmlDocument xmldoc  = new XmlDocument();
        TextAsset xmlAsset = Resources.Load("Xml/PetConfig") as TextAsset;
        xmldoc.LoadXml(xmlAsset.text);

        XmlNodeList xmlNodeData = xmldoc.SelectSingleNode("Data").ChildNodes; 
        foreach (XmlElement node in xmlNodeData)
        {  
            PetData ed = new PetData();
            
            foreach (XmlElement item in node)
            {
                if(item.Name == "Id")
                {
                    ed.id = int.Parse(item.InnerText);
                }
                else if(item.Name == "PhysicalName")
                {
                    ed.physicalName =  item.InnerText;
                }
                else if(item.Name == "Level")
                {
                    ed.level =  int.Parse(item.InnerText);
                }
                else if(item.Name == "ScoreAddition")
                {
                    // InvariantCulture makes a value such as "1.5" parse with a dot whatever the
                    // device locale.
                    ed.scoreAddition =  float.Parse(item.InnerText, CultureInfo.InvariantCulture);
                }
                else if(item.Name == "MoneyAddition")
                {
                    ed.moneyAddition =  float.Parse(item.InnerText, CultureInfo.InvariantCulture);
                }
                else if(item.Name == "ConstSkillID")
                {
                    ed.constSkillID =  item.InnerText;
                }
                else if(item.Name == "AddSkillID")
                {
                    ed.AddSkillID =  item.InnerText;
                }
                else if(item.Name == "UpgradeType")
                {
                    // The comparison is case-sensitive; any other text leaves the enum's default
                    // value.
                    if(item.InnerText.Equals("money"))
                    {
                        ed.upgradeCostType = PetCostType.money;
                    }
                    else if(item.InnerText.Equals("diamond"))
                    {
                        ed.upgradeCostType = PetCostType.diamond;
                    }
                }
                else if(item.Name == "UpgradeCost")
                {
                    ed.upgradeCost = int.Parse(item.InnerText);
                }
                else if(item.Name == "LogicName")
                {
                    ed.logicName = item.InnerText;
                }
            }
            
            //首先判断是否存在这个宠物ID
            if(!PetsData.ContainsKey(ed.id))
            {
            	 // The first row of an id creates its level map and registers that map in
            	 // petDataList.
            	 Dictionary<int, PetData> tempDic  = new Dictionary< int, PetData>();
            	 tempDic.Add(ed.level, ed);
               PetsData.Add(ed.id, tempDic);
               petDataList.Add (tempDic);
            }
            else
            {
                // Add throws if an id/level pair repeats.
                PetsData[ed.id].Add(ed.level ,ed);
            }
        }

        isCached = true;
    }
    
    public bool Contain(int petId,int petLevel = 1)
    {
        if(!isCached)
        {
            ParseConfig();
        }
        
        // petLevel defaults to 1. Every miss is logged as an error, so GetPetDataByLevel also logs
        // before it returns null.
        if(PetsData.ContainsKey(petId))
        {
            
            if(PetsData[petId].ContainsKey(petLevel))
            {
                return true;
            }
        }
        
        Debug.LogError("Pet config has no id: " + petId + " level: " + petLevel);
        return false;
    }
    
    public PetData GetPetDataByLevel(int petId, int petLevel)
    {
        if(Contain(petId, petLevel))
            return  PetsData[petId][petLevel];

        return null;
    }
    
    public Dictionary<int , Dictionary<int, PetData>> GetDic()
    {
    	return PetsData;
    }
    
    /// <summary>
    /// 根據petId, 找到該pet Level大於1時的等級值
    /// </summary>
    public int FindPetMaxLevel(int petId)
    {
    	// Starting at 1 means an unknown id, or one with no level above 1, returns 1; otherwise
    	// the largest level key wins. Example: levels 1, 2 and 5 give 5.
    	int petLevel = 1;
    	Dictionary<int, Dictionary<int ,PetData>> dic = GetDic();
    	
    	foreach(KeyValuePair<int, Dictionary<int, PetData>> data in dic)
    	{
    		if(data.Key == petId)
    		{
    			foreach(KeyValuePair<int, PetData> item in data.Value)
    			{
    				if(item.Key > petLevel)
    				{
    					petLevel = item.Key;
    				}
    			}
    		}
    	}
    	return petLevel;
    }
    
    public string GetPetName(int petID)
    {
    	// Requires a level-1 row for the id; an unknown id returns null.
    	if(PetsData.ContainsKey(petID))
    		return PetsData[petID][1].physicalName;
    	
    	return null;
    }

    public int GetPetsListLength()
    {
        // Counts distinct pet ids.
        return petDataList.Count;
    }

    public int GetPetsIndexInUI(int value)
    {
        int count = petDataList.Count;
        // A linear scan matched on each entry's level-1 id, returning -1 if nothing matches.
        // Example: file rows with ids 3, 3 and 7 give the list [3, 7], so GetPetsIndexInUI(7)
        // returns 1.
        for(int i = 0; i < count; i++)
        {
            if (value == petDataList[i][1].id)
            {
                return i;
            }
        }
        return -1;
    }
}
