using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gift boxes (endless) and red packets (missions) picked up during a run. Each one draws a prize
/// (gold, an active item or a fragment), which goes to the player at once and is listed for the
/// result screen. The result screen has room for three kinds of prize, so once three kinds are
/// drawn further boxes add to those. ModeSelector resets it when a run starts.
/// </summary>
public class GamingRewardModule
{
    private const int MaxRewardKinds = 3;

    private static GamingRewardModule instance = null;
    public static GamingRewardModule GetInstance()
    {
        if (instance == null)
        {
            instance = new GamingRewardModule();
        }
        return instance;
    }

    private int curBoxCount;
    private List<BoxRewardItem> rewardList = new List<BoxRewardItem>();

    public void Reset()
    {
        curBoxCount = 0;
        rewardList.Clear();
    }

    public int getCurBoxCount()
    {
        return curBoxCount;
    }

    /// <summary>
    /// The prizes of this run, one entry per kind with the summed count.
    /// </summary>
    public List<BoxRewardItem> GetRewardList()
    {
        return rewardList;
    }

    public void GetRewardBox()
    {
        curBoxCount++;

        BoxRewardItem prize = DrawPrize();
        BoxRewardItem entry = rewardList.Find(o => o.type == prize.type && o.id == prize.id);
        if (entry == null && rewardList.Count >= MaxRewardKinds)
        {
            // No room for a new kind: the box gives more of a kind already drawn.
            entry = rewardList[Random.Range(0, rewardList.Count)];
            prize.type = entry.type;
            prize.id = entry.id;
            prize.count = entry.type == GameRewardItemType.Money1 ? 10 : 1;
        }
        if (entry == null)
        {
            rewardList.Add(prize);
        }
        else
        {
            entry.count += prize.count;
        }
        Grant(prize);
    }

    private BoxRewardItem DrawPrize()
    {
        BoxRewardItem prize = new BoxRewardItem();
        List<ActiveItemType> items = new List<ActiveItemType>(ActiveItemModule.Instance.ItemDataDic.Keys);
        List<int> fragments = new List<int>(FragmentModule.GetInstance().FragmentDic.Keys);
        int roll = Random.Range(0, 3);
        if (roll == 1 && items.Count > 0)
        {
            prize.type = GameRewardItemType.ActiveItem;
            prize.id = (int)items[Random.Range(0, items.Count)];
            prize.count = 1;
        }
        else if (roll == 2 && fragments.Count > 0)
        {
            prize.type = GameRewardItemType.Fragment;
            prize.id = fragments[Random.Range(0, fragments.Count)];
            prize.count = Random.Range(1, 4);
        }
        else
        {
            prize.type = GameRewardItemType.Money1;
            prize.id = 0;
            prize.count = Random.Range(1, 6) * 10;
        }
        return prize;
    }

    private void Grant(BoxRewardItem prize)
    {
        switch (prize.type)
        {
            case GameRewardItemType.ActiveItem:
                ActiveItemModule.Instance.AddActiveItem((ActiveItemType)prize.id, prize.count);
                break;
            case GameRewardItemType.Fragment:
                FragmentModule.GetInstance().AddFragment(prize.id, prize.count);
                break;
            default:
                PlayerModule.Instance.HandleGold(prize.count, true);
                break;
        }
    }
}
