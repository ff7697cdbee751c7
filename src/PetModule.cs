/*
 * Keeps the player's owned pets as Pet objects built from PetConfig level rows, and mirrors each
 * one as an item in a local Pet.xml file keyed by a uid. Init must run first: it builds the three
 * config tables that AddItem, AddToList and the skill lookups read, then fills the list from the
 * file, or adds one pet through AddItem when no file exists. Adding and upgrading change the
 * in-memory Pet first and then write the change to the file. PlayerModule, not this class, stores
 * which pet is equipped.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

public class PetModule
{
	public struct PetXmlData
	{
		public ulong uid;
		public int id;
		public int level;
		public bool isChecked;
	}
	
	private static PetModule instance = null;
	
	public static PetModule Instance{
		
		get{
			if (instance == null) {
				instance = new PetModule();
			}
			return instance;
		}
	}
	
	/// <summary>
	/// Scratch record shared by loading and AddItem; every field that AddToList reads is
	/// overwritten before each use, so no state carries between calls.
	/// </summary>
	private PetModule.PetXmlData tmpXmlData;
	
	private string filePath;
	
    private List<Pet> petDataList = new List<Pet>();
    
	public PetConfig petConfig;
	
	public PetConstSkillConfig petConstSkillConfig;
	
	public PetAddSkillConfig petAddSkillConfig;
	
	public void Init()
    {
        petConfig = new PetConfig();
        petConstSkillConfig = new PetConstSkillConfig();
        petAddSkillConfig = new PetAddSkillConfig();
        LoadFromLocalFile();
    }
    
    private void LoadFromLocalFile()
	{
		filePath = XmlUtility.GetLocalFilePath("Pet.xml");
		
		if (!File.Exists(filePath)) {
			
			// filePath is set just above, so AddItem can both build the first list entry and write
			// the first file item.
			AddItem(20099, 1); // first learning.
			
		} else {
			
			XmlNodeList XmlNodes = XmlUtility.GetItemFromXml(filePath);
			
			foreach (XmlElement XmlItem in XmlNodes)
			{
				// Each attribute goes through BaseTable.DecryptDES before parsing; a value that
				// fails to parse throws and ends the load, keeping the items already added.
				tmpXmlData.uid = ulong.Parse(BaseTable.DecryptDES(XmlItem.GetAttribute("Uid"),BaseTable.keyss));
				tmpXmlData.id = int.Parse(BaseTable.DecryptDES(XmlItem.GetAttribute("Id"),BaseTable.keyss));
				tmpXmlData.level = int.Parse(BaseTable.DecryptDES(XmlItem.GetAttribute("Level"),BaseTable.keyss));
				
				AddToList(tmpXmlData);
			}
		}
		
	}
	
	/// <summary>
	/// Returns without change when the id is already owned or has no level-1 row in PetConfig;
	/// otherwise takes a new uid from PlayerModule, adds the Pet, then appends uid, id and level to
	/// the file.
	/// </summary>
	public void AddItem(int petId, int level = 1)
	{
        // judge before add item.
        if (petDataList.Find(o => o.id == petId) != null)
        {
            return;
        }
		
        if (!petConfig.Contain(petId, 1))
        {
            return;
        }
        
        ulong uniqueID = PlayerModule.Instance.CreateUniqueID();
        tmpXmlData.uid = uniqueID;
		tmpXmlData.id = petId;
		tmpXmlData.level = level;
		
		AddToList (tmpXmlData);
		
		XmlUtility.AddAttrToItem(filePath,CreateTable(tmpXmlData));
	}
	
	private Hashtable CreateTable(PetModule.PetXmlData xmlData)
    {
        Hashtable xmlAttributes = new Hashtable();
        xmlAttributes.Add("Uid", xmlData.uid);
        xmlAttributes.Add("Id", xmlData.id);
        xmlAttributes.Add("Level", xmlData.level);
        return xmlAttributes;
    }
    
    
    /// <summary>
    /// The stored uid is copied onto the Pet so the upgrade methods can find the matching file
    /// item.
    /// </summary>
    private void AddToList(PetModule.PetXmlData xmlData)
    {
    	PetData petData = petConfig.GetPetDataByLevel(xmlData.id,xmlData.level);
    	
    	Pet pd = Pet.CreateFromData(petData);
    	pd.uid = xmlData.uid;
    	
    	petDataList.Add(pd);
    	
    }
    
	public void BuyPetById (int id)
	{
		AddItem(id,1);
	}

	/// <summary>
	/// Does nothing when the file is missing or the pet is not owned; only the Level attribute of
	/// the item with the pet's uid is rewritten.
	/// </summary>
	public void UpgradePetToMaxLevelById (int id)
	{
		filePath = XmlUtility.GetLocalFilePath("Pet.xml");
		
		if (!File.Exists(filePath)) {
			return;
		}
		
		int maxLv = petConfig.FindPetMaxLevel(id);
		
		Pet pd = petDataList.Find(o=>o.id == id);
			
		if (pd != null) {
			
				pd.level = maxLv;
				
				// update xml to maxlevel.
		
				Hashtable plistTable = new Hashtable();
				
				plistTable.Add("Level",maxLv);
				
				XmlUtility.UpdateAttrToItem(filePath,pd.uid,plistTable);
			}
	}
	
	
	public void UpgradePetById (int id)
	{

		filePath = XmlUtility.GetLocalFilePath("Pet.xml");
		
		if (!File.Exists(filePath)) {
			return;
		}
		
		Pet pd = petDataList.Find(o=>o.id == id);
			
		if (pd != null) {
			
				// No upper bound is checked here: level 3 becomes 4 both on the Pet and in the
				// item's Level attribute.
				pd.level++;
				
				// update xml level.
		
				Hashtable plistTable = new Hashtable();
				
				plistTable.Add("Level",pd.level);
				
				XmlUtility.UpdateAttrToItem(filePath,pd.uid,plistTable);
			}
	}
	
	/// <summary>
	/// The live list is returned, so changes made by callers change this module's state.
	/// </summary>
	public List<Pet> GetPetDataList()
	{
		return petDataList;
	}


    
    // get current play equiped pet.
    public Pet GetCurrentPet()
    {
        int petId = PlayerModule.Instance.GetPet();
        Pet pd = petDataList.Find(o => o.id == petId);

        // A stored id that is not owned is deleted, so later calls see no pet; an id of 0 means
        // none and is left alone.
        if (petId != 0 && pd == null)
        {
            PlayerModule.Instance.UnloadPet();
        }

        return pd;
    }
    
    public Pet GetPetById(int id)
    {
        return petDataList.Find(o => o.id == id);
    }
    
    public PetData GetCurrentPetData()
    {
        PetData petData = null;
        
        Pet pd = GetCurrentPet();
        
        if (pd != null)
        {
            petData = petConfig.GetPetDataByLevel(pd.id, pd.level);
        }
        
        return petData;
    }

    public PetData GetPetData(int id, int level)
    {
        return petConfig.GetPetDataByLevel(id,level);
    }
    
	public void CheckedBuyPet (int id)
	{
		PlayerModule.Instance.SetPet(id);
	}
    
    // Choose pet.
    public void ChoosePet(int id)
    {
        PlayerModule.Instance.SetPet(id);
    }

    // has pet or not.
    public bool HasPet(int pid)
    {
        Pet p = petDataList.Find(o => o.id == pid);
        
        return p != null;
    }
    
    // pet skill data.
    public PetAddSkillData GetPetSkill(PetData data)
    {
        PetAddSkillData addSkillData = null;

        // Returns null for null data or a pet whose physicalName is "jeep"; otherwise the row for
        // AddSkillID at the pet's level.
        if (data != null && !data.physicalName.Equals("jeep"))
        {
            addSkillData = petAddSkillConfig.GetPetAddSkillDataByIdAndLevel(Convert.ToInt32(data.AddSkillID), data.level);
        }

        return addSkillData;
    }
    
    public PetAddSkillData GetPetAddSkillDataByIdAndLevel(int id, int level)
    {
        return petAddSkillConfig.GetPetAddSkillDataByIdAndLevel(id, level);
    }
    
    public PetConstSkillData GetPetConstSkillDataById(int id)
    {
        if (id == 0)
        {
            return null;
        }
        return petConstSkillConfig.GetPetConstSkillDataById(id);
    }
    
    public int GetPetCount()
    {
        return petDataList.Count;
    }

    public PetConfig GetPetConfig()
    {
        return petConfig;
    }
}
