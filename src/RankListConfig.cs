/*
 * Holds leaderboard rows read from UserInfos.xml in the persistent data path and writes changes
 * back to that file. The constructor copies a bundled template there when the file is absent,
 * parses every Data/UserInfo node into the rank list in document order, and after a fresh copy
 * turns entry 0 into the player's own row. Each update changes the matching XML nodes and list
 * entries, then saves the whole document.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Collections.Generic;

public class RankListConfig
{
    private static string xmlName = "/UserInfos.xml";
    /// <summary>
    /// Set only when the template has just been copied; RankListManager reads it through
    /// IsNewCreate to seed the list.
    /// </summary>
    private bool m_bCreate = false;
	private XmlDocument xmlDoc;
	private	XmlNodeList userInfoList;
	private List<gClass.RankInfo> rankList = new List<gClass.RankInfo>();
    
	public RankListConfig()
	{
		Init();
	}

    private void Init()
    {
        string rankFilePath = CommonFuns.GetPersistentDataPath(xmlName);
        if (!File.Exists(rankFilePath))
        {

            m_bCreate = true;

            CommonFuns.CopyResXmlToPath(rankFilePath, "Xml/UserInfos");
        }

        LoadXmlData();
        UpdateNewCreateXml();
    }
    
    private void LoadXmlData()
    {
        xmlDoc = new XmlDocument();
		xmlDoc.Load (CommonFuns.GetPersistentDataPath(xmlName));
		userInfoList = xmlDoc.SelectNodes("Data/UserInfo");
		
		foreach (XmlNode userInfo in userInfoList)
        {
			gClass.RankInfo rankInfo = new gClass.RankInfo();
			rankInfo.sName = userInfo.Attributes ["name"].Value;
			// Only child elements named Score, Rank and Distance are read; a missing one leaves
			// that field at its default.
			foreach(XmlElement rankData in userInfo)
            {
				if(rankData.Name == "Score")
                {
					rankInfo.iScore = int.Parse(rankData.InnerText);
				}
				if(rankData.Name == "Rank")
                {
					rankInfo.iRank = int.Parse(rankData.InnerText);
				}
				if(rankData.Name == "Distance")
                {
					rankInfo.iDistance = int.Parse(rankData.InnerText);
				}
			}
			rankList.Add(rankInfo);
        }
    }
    
    public bool IsNewCreate
    {
        get
        {
            return m_bCreate;
        }
    }
    
    
    public List<gClass.RankInfo> RankInfoList
	{
		get
        {
			return rankList;
		}
	}
	
	public void UpdateXmlData(gClass.RankInfo rankInfo)
    {
        // The node is found by the entry's name, and list entries with the same name are then
        // replaced.
        XmlNode modifyNode = xmlDoc.SelectSingleNode("/Data/UserInfo[@name='" + rankInfo.sName + "']");
        foreach(XmlElement rankData in modifyNode)
        {
            if(rankData.Name == "Score")
            {
                rankData.InnerText = rankInfo.iScore.ToString();
            }
            if(rankData.Name == "Rank")
            {
                rankData.InnerText = rankInfo.iRank.ToString();
            }
            if(rankData.Name == "Distance")
            {
                rankData.InnerText = rankInfo.iDistance.ToString();
            }
        }

        UpdateRankListInfo(rankInfo.sName, rankInfo);
        
		xmlDoc.Save (CommonFuns.GetPersistentDataPath(xmlName));
	}
	
	/// <summary>
	/// Lists are matched by position, so newRankList[i] replaces rankList[i] and must not be longer
	/// than rankList; XML nodes are matched by name. Null or empty input writes nothing.
	/// </summary>
	public void UpdateXmlData(List<gClass.RankInfo> newRankList)
	{
        if (newRankList == null || newRankList.Count == 0)
            return;
        for (int i = 0; i < newRankList.Count; i++)
        {
            rankList[i] = newRankList[i];
            
            foreach (XmlNode userInfo in userInfoList)
            {
                string userName = userInfo.Attributes ["name"].Value;
                if (newRankList[i].sName.Equals(userName))
                {
                    foreach(XmlElement rankData in userInfo)
                    {
                        if(rankData.Name == "Score")
                        {
                            rankData.InnerText = newRankList[i].iScore.ToString();
                        }
                        if(rankData.Name == "Rank")
                        {
                            rankData.InnerText = newRankList[i].iRank.ToString();
                        }
                        if(rankData.Name == "Distance")
                        {
                            rankData.InnerText = newRankList[i].iDistance.ToString();
                        }
                    }
                }
                
            }
            
        }
        
		xmlDoc.Save (CommonFuns.GetPersistentDataPath(xmlName));
	}

    /// <summary>
    /// Used for renaming: the node is found by originalName, given the new name and values, then
    /// saved.
    /// </summary>
    private void UpdateXmlData(gClass.RankInfo rankInfo, string originalName)
    {
        XmlNode modifyNode = xmlDoc.SelectSingleNode("/Data/UserInfo[@name='" + originalName + "']");
        modifyNode.Attributes["name"].Value = rankInfo.sName;
        foreach(XmlElement rankData in modifyNode)
        {
            if(rankData.Name == "Score")
            {
                rankData.InnerText = rankInfo.iScore.ToString();
            }
            if(rankData.Name == "Rank")
            {
                rankData.InnerText = rankInfo.iRank.ToString();
            }
            if(rankData.Name == "Distance")
            {
                rankData.InnerText = rankInfo.iDistance.ToString();
            }
        }

        UpdateRankListInfo(originalName, rankInfo);
        
        xmlDoc.Save (CommonFuns.GetPersistentDataPath(xmlName));
    }

    private void UpdateRankListInfo(string userName, gClass.RankInfo rankInfo)
    {
        for (int i = 0; i < rankList.Count; i++)
        {
            if (rankList[i].sName.Equals(userName))
            {
                rankList[i] = rankInfo;
            }
        }
    }
    #region NPC Created part
    /// <summary>
    /// Runs only after a fresh copy. Entry 0 gets rank 800 to 899, a name of "ID" plus 100000 to
    /// 999998 (Random.Range excludes the upper int bound) and score 0; its node is found by the
    /// localized PlayerName text, so the template row must carry that name.
    /// </summary>
    private void UpdateNewCreateXml()
    {
        if(!m_bCreate)
            return;

        rankList[0].iRank = Random.Range(800, 900);
        rankList[0].sName = "ID" + Random.Range(100000, 999999);
        rankList[0].iScore = 0;
        
        UpdateXmlData(rankList[0],LanguageManager.Instance.XMLGetText("PlayerName"));
    }
    #endregion
}
