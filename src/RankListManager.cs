/*
 * Builds a small leaderboard around the player from RankListConfig's rows: entry 0 is the player,
 * entries 1 to 7 are generated rows just above and entries 8 and 9 just below. Whenever the player
 * row changes, the other rows are rebuilt from it with random gaps and the whole list is saved
 * through RankListConfig. Init must run first, and the file must hold at least ten rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankListManager
{
    private static RankListManager instance = null;
    
    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <returns>The instance.</returns>
    public static RankListManager GetInstance()
    {
        if (instance == null)
        {
            instance = new RankListManager();
        }
        
        return instance;
    }

	RankListConfig rankListConfig;
    private gClass.RankInfo playerInfo;
    private List<gClass.RankInfo> currentRankList = new List<gClass.RankInfo>();
    
	// Use this for initialization
	public void Init()
    {
	    rankListConfig = new RankListConfig();
        // This is the config's own list, and playerInfo is its first element, so changes made here
        // are the ones the config saves.
        currentRankList = rankListConfig.RankInfoList;
        playerInfo = rankListConfig.RankInfoList[0];
        if (rankListConfig.IsNewCreate)
            UpdateRankList(true);
        RankDownEveryDay();
	}

    public gClass.RankInfo GetPlayerInfo()
    {
        return playerInfo;
    }
    
    public List<gClass.RankInfo> GetRankList()
    {
        return currentRankList;
    }
    
    public void UpdatePlayerRankInfo(int currentScore)
    {
        bool isChange = false;
        int bestScore = PlayerModule.Instance.GetBestScoreRecord();
        int bestDistance = PlayerModule.Instance.GetBestDistanceRecord();
        if (currentScore >= bestScore)
        {
            isChange = true;
            // A score at or above the best record improves the rank by 1 to 3.
            playerInfo.iRank -= Random.Range(1, 4);
            playerInfo.iScore = currentScore;
        }
        // Rank stays at 8 or more so the seven rows above keep ranks of at least 1: with rank 8,
        // row 1 gets 8 - 7 = 1.
        if (playerInfo.iRank < 8)
        {
            isChange = true;
            playerInfo.iRank = 8;
        }
        if (playerInfo.iDistance < bestDistance)
        {
            isChange = true;
            playerInfo.iDistance = bestDistance;
        }
        if (isChange)
        {
            currentRankList[0] = playerInfo;
        }
		UpdateRankList();
    }
    
    private void UpdateRankList(bool initFlag = false)
    {
        // Walks upward from row 7, each row taking the row below's score plus 200 to 1999 and
        // distance plus 10 to 199; row i gets rank playerRank - (8 - i), so player rank 50 gives
        // row 7 rank 49 and row 1 rank 43.
        for (int i = 7; i > 0; i--)
        {
            if (i == 7)
            {
                currentRankList[i].iScore = AddScoreNext(currentRankList[7 - i].iScore);
                currentRankList[i].iDistance = AddDistanceNext(currentRankList[7 - i].iDistance);
            }
            else
            {
                currentRankList[i].iScore = AddScoreNext(currentRankList[i + 1].iScore);
                currentRankList[i].iDistance = AddDistanceNext(currentRankList[i + 1].iDistance);
            }
            currentRankList[i].iRank = playerInfo.iRank - (8 - i);
        }
        
        for (int i = 8; i < 10; i++)
        {
            // On first creation rows 8 and 9 get score 0 and keep their distances; otherwise each
            // subtracts from the row above, floored at 0, with ranks playerRank + 1 and + 2.
            if(initFlag)
            {
                currentRankList[i].iScore = 0;
            }
            else if (i == 8)
            {
                currentRankList[i].iScore = DelScoreNext(currentRankList[i - 8].iScore);
                currentRankList[i].iDistance = DelDistanceNext(currentRankList[i - 8].iDistance);
            }
            else
            {
                currentRankList[i].iScore = DelScoreNext(currentRankList[i - 1].iScore);
                currentRankList[i].iDistance = DelDistanceNext(currentRankList[i - 1].iDistance);
            }
            currentRankList[i].iRank = playerInfo.iRank + (i - 7);
        }
        
        rankListConfig.UpdateXmlData(currentRankList);
    }
    
    private int AddDistanceNext(int distance)
    {
        return distance + Random.Range(10, 200);
    }
    
    private int DelDistanceNext(int distance)
    {
        int dis = distance - Random.Range(10, 200);
        if (dis <= 0)
            dis = 0;
        return dis;
    }
    
    private int AddScoreNext(int score)
    {
        return score + Random.Range(200, 2000);
    }

    private int DelScoreNext(int score)
    {
        int cur = score - Random.Range(200, 2000);
        if (cur <= 0)
            cur = 0;
        return cur;
    }
    
    private void RankDownEveryDay()
    {
        // GetInt gives 0 for a missing key; the rank worsens by 1 to 3, capped at 997 so row 9
        // tops out at 999.
        if (PlayerPrefs.GetInt("isFirstLanding") == 0)
        {
			playerInfo.iRank += Random.Range(1,4);
            if(playerInfo.iRank >= 997)
            {
                playerInfo.iRank = 997;
            }

            currentRankList[0] = playerInfo;
            UpdateRankList();
        }
    }
}
