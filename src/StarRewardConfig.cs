/*
 * Loads the star-reward table and keeps a per-device log of which rewards have been claimed. The
 * constructor passes Init to StartLoad from LoadAssetBundle. Init reads the table from the loaded
 * asset or the bundled resource and builds starRewardDic keyed by star count. It then makes sure
 * StarRewardLog.xml exists under the persistent data path, loads it into receiveRecordDic and
 * calls the finish callback. The log is rebuilt with every reward unclaimed whenever a reward
 * count has no record, and UpdateReceiveRecord and ResetReceivedRecord keep file and memory in
 * step.
 */
using UnityEngine;

using System;

using System.Xml;


using System.Collections.Generic;

using System.IO;

public class StarRewardConfig : LoadAssetBundle
{
	/// <summary>
	/// LoadPersistentXmlData creates this document and UpdateReceiveRecord reuses it, so updates
	/// need Init to have finished.
	/// </summary>
	private XmlDocument xmlPerDoc;
	
	private TextAsset textAsset;
	
	private static string xmlPerName = "/StarRewardLog.xml";
	
	private Dictionary<int, ReceiveRecord> receiveRecordDic = new Dictionary<int, ReceiveRecord>();
	/// <summary>
	/// The outer key is the star count and the inner key is the reward type string.
	/// </summary>
	private Dictionary<int, Dictionary<string, RewardInfo>> starRewardDic = new Dictionary<int, Dictionary<string,RewardInfo>>();

  public StarRewardConfig(InitFinishBack back)
  {
  	initFinishBack = back;
  	StartLoad(false, "StarRewardConfig", Init);
  } 
  
  private void Init()
  {
  	XmlDocument xmldoc = new XmlDocument();
    // A table delivered by the asset load is used first; otherwise the bundled resource is read.
    if(assetConfig != null)
    {
        textAsset = assetConfig;
    }
    else
    {
        textAsset = Resources.Load(  "Xml/StarRewardConfig") as TextAsset;
    }
    
    xmldoc.LoadXml(textAsset.text);
  		
  	XmlNodeList xmlNodeList = xmldoc.SelectSingleNode("Data").ChildNodes;
  	
		foreach (XmlNode node in xmlNodeList) {
			int count = 0;
			Dictionary<string, RewardInfo> rewardDic = new Dictionary<string, RewardInfo>();
			XmlElement xmlElement = (XmlElement)node;
			// Count is the key, so a repeated Count, or a repeated Type inside one node, makes Add
			// throw.
			count = int.Parse(xmlElement.GetAttribute("Count"));
			XmlNodeList rewardList = node.ChildNodes;
			foreach (XmlElement childNode in rewardList)
			{
				RewardInfo rInfo = new RewardInfo();
				rInfo.type = childNode.GetAttribute("Type").ToString();
				rInfo.num = int.Parse(childNode.GetAttribute("Num"));
				rewardDic.Add(rInfo.type, rInfo);
			}
			
			starRewardDic.Add(count, rewardDic);
		}		
  		
		string filePath = CommonFuns.GetPersistentDataPath(xmlPerName);
		// On the first run the log is created with one unclaimed record per reward count.
		if(!File.Exists(filePath))
		{
			CreatePersistentXml();
		}
		   	
  		LoadPersistentXmlData();
  		
  		// The callback runs only after both the table and the log are loaded; null skips it.
  		if(initFinishBack != null)
  			initFinishBack();
  }
    
	public Dictionary<int, Dictionary<string, RewardInfo>> GetStarRewardDic{
		  get { return starRewardDic; }
		}
	
  public Dictionary<string, RewardInfo> GetRewardInfo(int count)
  {
    if(!starRewardDic.ContainsKey(count))
    {
			Debug.Log ("對不起，沒有此項獎勵！");
			return null;
  	}
    
    return starRewardDic[count];
  }

  /// <summary>
  /// Grants the rewards for a count through RewardTools without marking the record as received,
  /// which UpdateReceiveRecord does separately; an unknown count only logs.
  /// </summary>
  public void AddRewardInfo(int count)
  {
    if(!starRewardDic.ContainsKey(count))
    {
			Debug.Log ("對不起，沒有此項獎勵！");
			return;
  	}
  	
  	RewardTools.AddRewardInfo(starRewardDic[count]);
  }
  
  //創建xml
  private void CreatePersistentXml()
  {
  	XmlDocument xmlLogDoc = new XmlDocument();
  	XmlDeclaration xmldecl = xmlLogDoc.CreateXmlDeclaration("1.0", "utf-8", null);
  	xmlLogDoc.AppendChild(xmldecl);
  	
  	XmlElement rootNode = xmlLogDoc.CreateElement("StarReward");
  	xmlLogDoc.AppendChild(rootNode);
  	xmlLogDoc.Save(CommonFuns.GetPersistentDataPath(xmlPerName));
  	
  	// The file is first saved with just its root, then InitItemData reloads it and adds the
  	// records.
  	InitItemData();
  }
  
  private void InitItemData()
  {
  	XmlDocument xmlLogDoc = new XmlDocument();
  	xmlLogDoc.Load(CommonFuns.GetPersistentDataPath(xmlPerName));
  
  	XmlNode rootNode = xmlLogDoc.SelectSingleNode("StarReward");
  	
  	XmlElement starReward = xmlLogDoc.CreateElement("ReceiveRecord");
  	
		foreach(int key in starRewardDic.Keys)
		{
		  XmlElement node = xmlLogDoc.CreateElement("Item");
	  	// Each record starts unclaimed, with an empty name and the current local time as text.
	  	node.SetAttribute("Name", string.Empty);
	  	node.SetAttribute("Count", key.ToString());
	  	node.SetAttribute("State", "false");
	  	node.SetAttribute("UpdateTime", System.DateTime.Now.ToString());
	  	starReward.AppendChild(node);
		}
  		
  	rootNode.AppendChild(starReward);
  	xmlLogDoc.Save(CommonFuns.GetPersistentDataPath(xmlPerName));
  }
  
  private void LoadPersistentXmlData()
  {
  	if(receiveRecordDic.Count != 0)
  	{
  		receiveRecordDic.Clear();
  	}
  	
  	xmlPerDoc = new XmlDocument();
  	xmlPerDoc.Load(CommonFuns.GetPersistentDataPath(xmlPerName));
  	
  	XmlNodeList logList = xmlPerDoc.SelectSingleNode("StarReward/ReceiveRecord").ChildNodes;
  	foreach(XmlElement node in logList)
  	{
  		ReceiveRecord record = new ReceiveRecord();
  		record.name = node.GetAttribute("Name");
  		record.updateTime = node.GetAttribute("UpdateTime");
  		record.count = int.Parse(node.GetAttribute("Count"));
   		// bool.Parse ignores case, so both the "false" written here and the "True"/"False" written
   		// by UpdateReceiveRecord read back.
   		record.isReceived = bool.Parse(node.GetAttribute("State"));
	
   		// A repeated Count in the file makes Add throw.
   		receiveRecordDic.Add(record.count, record);
   	}
   	
   	// If any reward count lacks a record, the file is discarded and rebuilt. The recursive call
   	// then stops, because the new file holds one record per reward count.
   	if(!IsKeysEqual())
   	{
   		CommonFuns.DeletePersistentFile(xmlPerName);
   		CreatePersistentXml();
   		LoadPersistentXmlData();
   	}
  }
  
  private bool IsKeysEqual()
  {
  	bool isExcute = true;
  	// True only if every reward count has a record; extra records in the log are ignored, and an
  	// empty reward table gives true.
  	foreach(int count in starRewardDic.Keys)
  	{
  		if(!receiveRecordDic.ContainsKey(count))
  		{
  			isExcute = false;
  			break;
  		}
  		
  		isExcute = true;
  	}
  	
  	return isExcute;
  }
  
  public void UpdateReceiveRecord(int count, bool isReceived)
  {
    // Re-reads the file, then updates every node with a matching Count together with its record in
    // memory.
    xmlPerDoc.Load(CommonFuns.GetPersistentDataPath(xmlPerName));

  	XmlNodeList logList = xmlPerDoc.SelectSingleNode("StarReward/ReceiveRecord").ChildNodes;
  	foreach(XmlElement node in logList)
  	{
  		int curCount = int.Parse(node.GetAttribute("Count"));
  		if(curCount == count)
  		{
  			// isReceived.ToString() writes "True" or "False".
  			node.SetAttribute("State", isReceived.ToString());
  			node.SetAttribute("UpdateTime", System.DateTime.Now.ToString());
  			receiveRecordDic[count].isReceived = isReceived;
  			receiveRecordDic[count].updateTime = System.DateTime.Now.ToString();
  		}
   	}
  	
  	xmlPerDoc.Save(CommonFuns.GetPersistentDataPath(xmlPerName));
  } 
  
  public Dictionary<int, ReceiveRecord> ReceiveRecordDic{
  		get { return receiveRecordDic; }
  }
  
  public ReceiveRecord GetReceiveRecord(int count)
  {
  	if(!receiveRecordDic.ContainsKey(count))
  	{
  		Debug.Log("未包含此項");
  		return null;
  	}
  	
  	return receiveRecordDic[count];
  }
  
  public void ResetReceivedRecord()
  {
  	// If the keys match, each count is set to unclaimed through UpdateReceiveRecord, which loads
  	// and saves the file once per count. Otherwise the file is rebuilt, which already leaves every
  	// reward unclaimed.
  	if(IsKeysEqual())
  	{
			foreach(int count in starRewardDic.Keys)
			{
				UpdateReceiveRecord(count, false);
			}  		
  	}
  	else
  	{
  		CommonFuns.DeletePersistentFile(xmlPerName);
  		CreatePersistentXml();
  		LoadPersistentXmlData();   
  	}
  }
}
