/*
 * Tracks the player's mission progress and builds mission previews. Init creates the mission and
 * star-reward configs, reads condition texts from the bundled Condition XML resource, then loads
 * saved star results from a local Mission.xml. Each attribute in that file is passed through
 * BaseTable.DecryptDES before it is parsed. Progress lives in a chapter → mission → MissionStatus
 * map: UpdateMissionStatus adds to it or raises it and writes the change through XmlUtility, and
 * the star totals and GetMissionPreview read it. GetInstance hands out one shared object, and Init
 * must run before the other methods because it sets the config and the file path they use.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using System.IO;

public class MissionModule
{
	/// <summary>
	/// Saved progress for one mission. It is a class, so UpdateMissionStatus raises star in place
	/// on the object held in the map.
	/// </summary>
	public class MissionStatus
	{
		public ulong	uid;
		public int 		chapter;
		public int 		mission;
		public int 		star;
	}
	
	/// <summary>
    /// 用來储存条件状态对应所有信息
    /// </summary>
    public struct ConditionStatus
    {
        /// <summary>
        /// uid is the key in conditionStatus and is matched against the event type of a mission's
        /// first-star condition.
        /// </summary>
        public int      uid;
        public string   logicName;
        /// <summary>
        /// count is kept as raw text and copied into MissionPreview.starTarget without parsing.
        /// </summary>
        public string 	count;
        public string	desc_chij;
        public string	desc_chif;
        public string	desc_eng;
        public string 	desc_jap;
        public string 	desc_kor;
    }

    /// <summary>
    /// 關卡預覽信息
    /// </summary>
    public struct MissionPreview
    {
		/// <summary>
		/// currentStar is 0 when the mission has no saved progress.
		/// </summary>
		public int			currentStar;
        public int[]        starReward;
        public int[]        starNeedCount;
        public string       missionTarget_chij;
        public string       missionTarget_chif;
        public string       missionTarget_eng;
        public string       missionTarget_jap;
        public string       missionTarget_kor;
        public string       starTarget;
        public string       name;
        public int          Id;
    }

	/// <summary>
	/// Only ParseMissionStatus sets filePath, so UpdateMissionStatus writes to the right file only
	/// after Init.
	/// </summary>
	private string 	filePath;
	private MissionConfig missionConfig;
	/// <summary>
	/// The outer key is the chapter id and the inner key is the mission id; each pair holds one
	/// record, and the first record read for a pair wins.
	/// </summary>
	private Dictionary<int, Dictionary<int, MissionStatus>> missionStatus = new Dictionary<int, Dictionary<int, MissionStatus>>();
	private Dictionary<int, ConditionStatus> conditionStatus = new Dictionary<int, ConditionStatus>();

    public StarRewardConfig starRewardConfig;

	private static MissionModule instance = null;
	/// <summary>
	/// Creates the object on the first call; every later call returns that same object.
	/// </summary>
	public static MissionModule GetInstance()
	{
		if (instance == null)
		{
			instance = new MissionModule();
		}
		return instance;
	}

  public void Init ()
  {
    missionConfig  = new MissionConfig();
    // Passing null means no callback runs when the star-reward config finishes loading.
    starRewardConfig = new StarRewardConfig(null);
    ParseMissionCondition();
    ParseMissionStatus();
  }
  
  private void ParseMissionCondition()
  {
    conditionStatus.Clear();

    ConditionStatus cs = new ConditionStatus();

    XmlDocument xmldoc  = new XmlDocument();
    // If the resource is missing, xmlAsset is null and the next line throws.
    TextAsset xmlAsset = Resources.Load("Xml/Condition") as TextAsset;
    xmldoc.LoadXml(xmlAsset.text);

    XmlNodeList xmlNodeData = xmldoc.SelectSingleNode("Data").ChildNodes; 
    // Each child of Data is one condition; its child elements are matched by name, and unknown
    // names are ignored.
    foreach (XmlElement node in xmlNodeData)
    {   
      foreach (XmlElement item in node)
      {
        if(item.Name == "Id")
        {
            // int.Parse throws on a non-numeric Id, which aborts Init.
            cs.uid = int.Parse(item.InnerText);
        }
        else if(item.Name == "LogicName")
        {
            cs.logicName = item.InnerText;
        }
        else if(item.Name == "Count")
        {
            cs.count = item.InnerText;
        }
        else if(item.Name == "Desc_ChiJ")
        {
            cs.desc_chij = item.InnerText;
        }
        else if(item.Name == "Desc_ChiF")
        {
            cs.desc_chif = item.InnerText;
        }
        else if(item.Name == "Desc_Eng")
        {
            cs.desc_eng = item.InnerText;
        }
        else if(item.Name == "Desc_Jap")
        {
            cs.desc_jap = item.InnerText;
        }
        else if(item.Name == "Desc_Kor")
        {
            cs.desc_kor = item.InnerText;
        }
      }
      // When an Id repeats, the first entry is kept and later ones are dropped.
      if(!conditionStatus.ContainsKey(cs.uid))
      {
        conditionStatus.Add(cs.uid, cs);
      }
    }
  }
  
  private void ParseMissionStatus()
  {
		filePath = XmlUtility.GetLocalFilePath("Mission.xml");
		// With no saved file the map stays empty, so every mission reads as 0 stars until
		// UpdateMissionStatus adds it.
		if (File.Exists(filePath))
		{
			XmlNodeList nodeList = XmlUtility.GetItemFromXml(filePath);
			foreach (XmlElement node in nodeList)
			{
				MissionStatus ms = new MissionStatus();
				
				// Each attribute is decrypted with BaseTable.DecryptDES using BaseTable.keyss and
				// then parsed; a missing attribute or a result that is not a number makes Parse
				// throw.
				ms.uid = ulong.Parse(BaseTable.DecryptDES(node.GetAttribute("Uid").ToString(), BaseTable.keyss));
                ms.star = int.Parse(BaseTable.DecryptDES(node.GetAttribute("Star").ToString(), BaseTable.keyss));
                ms.chapter = int.Parse(BaseTable.DecryptDES(node.GetAttribute("Chapter").ToString(), BaseTable.keyss));
                ms.mission = int.Parse(BaseTable.DecryptDES(node.GetAttribute("Mission").ToString(), BaseTable.keyss));
				
				// Chapter maps are created on demand; a repeated chapter/mission pair keeps the
				// first record.
				if (!missionStatus.ContainsKey(ms.chapter))
				{
					missionStatus.Add(ms.chapter, new Dictionary<int, MissionStatus>());
				}
				if (!missionStatus[ms.chapter].ContainsKey(ms.mission))
				{
					missionStatus[ms.chapter].Add(ms.mission, ms);
				}
			}
		}
  }
  
  public void UpdateMissionStatus(MissionData mission, int star)
  {
    // The keys are the same attribute names that ParseMissionStatus reads back.
    Hashtable item = new Hashtable (); 
    item.Add("Uid", mission.uid);
    item.Add("Star", star);
    item.Add("Chapter", mission.chapterId);
    item.Add("Mission", mission.missionId);

    // For a known mission only a better result is stored. Example: stored 2 and new 1 changes
    // nothing; new 3 sets both memory and file to 3.
    if (missionStatus.ContainsKey(mission.chapterId) && missionStatus[mission.chapterId].ContainsKey(mission.missionId))
    {
      if (missionStatus[mission.chapterId][mission.missionId].star < star)
      {
        missionStatus[mission.chapterId][mission.missionId].star = star;
        // The file entry is located by mission.uid.
        XmlUtility.UpdateAttrToItem(filePath, mission.uid, item);
      }
    }
    else
    {
			// For a first clear, the record is added to the map and appended to the file with
			// AddAttrToItem.
			MissionStatus ms = new MissionStatus();
			ms.uid = mission.uid;
            ms.star = star;
			ms.chapter = mission.chapterId;
			ms.mission = mission.missionId;
			
			if (!missionStatus.ContainsKey(ms.chapter))
			{
				missionStatus.Add(ms.chapter, new Dictionary<int, MissionStatus>());
			}
			if (!missionStatus[ms.chapter].ContainsKey(ms.mission))
			{
				missionStatus[ms.chapter].Add(ms.mission, ms);
			}
			
			XmlUtility.AddAttrToItem(filePath, item);
    }
  }
  
  public MissionPreview GetMissionPreview(int chapter, int mission)
  {
    MissionPreview preview = new MissionPreview();

    MissionData md = missionConfig.GetMissionData(chapter, mission);

    // For an unknown mission the default preview comes back: currentStar 0 and every array and
    // string null.
    if(md == null)
    {
        return preview;
    }
 
    if (missionStatus.ContainsKey(chapter) && missionStatus[chapter].ContainsKey(mission))
	{
		preview.currentStar = missionStatus[chapter][mission].star;
	}
	else
	{
		preview.currentStar = 0;
	}
	
    // The rewards for stars one to three are fixed and do not depend on the mission.
    preview.starReward = new int[]{200, 400, 800};
    // Requires md.conditions to have keys 1, 2 and 3, each with at least one element.
    // starNeedCount[n-1] is the need count of the first condition for star n.
    preview.starNeedCount = new int[]{md.conditions[1][0].needCount, md.conditions[2][0].needCount, md.conditions[3][0].needCount};

    // The target text comes from star one's first condition, using its event type as the condition
    // id; if that id is unknown, the target fields stay null.
    int conditionId = (int)md.conditions[1][0].eventType;
    if(conditionStatus.ContainsKey(conditionId))
    {
        preview.missionTarget_chij = conditionStatus[conditionId].desc_chij;
        preview.missionTarget_chif = conditionStatus[conditionId].desc_chif;
        preview.missionTarget_eng = conditionStatus[conditionId].desc_eng;
        preview.missionTarget_jap = conditionStatus[conditionId].desc_jap;
        preview.missionTarget_kor = conditionStatus[conditionId].desc_kor;
        preview.starTarget = conditionStatus[conditionId].count;
        preview.name = conditionStatus[conditionId].logicName;
        preview.Id = conditionStatus[conditionId].uid;
    }

    return preview;
  }
  
  public int GetTotalStar()
  {
    int totalStar = 0;
    // Adds the stars of every recorded mission; missions with no saved progress add nothing.
    // Example: chapter 1 with 3 and 2 stars plus chapter 2 with 1 star gives 6.
    foreach(int chapter in missionStatus.Keys)
    {
        foreach(int mission in missionStatus[chapter].Keys)
            {
                totalStar += missionStatus[chapter][mission].star;
            }
    }
    
    return totalStar;
  }
  
  public int GetStarPerChapter(int chapterID)
  {
    int starAmountPerChapter  = 0;
    // An unknown chapter gives 0.
    if(missionStatus.ContainsKey(chapterID))
    {
        foreach(int missionID in missionStatus[chapterID].Keys)
            {
                starAmountPerChapter += missionStatus[chapterID][missionID].star;
            }
    }
    return starAmountPerChapter;
  }
  
  public MissionData GetMissionData(int cid, int mid)
  {
  	// Forwards to missionConfig, so it returns whatever that config holds for the pair.
  	return missionConfig.GetMissionData(cid, mid); 
  }
}
