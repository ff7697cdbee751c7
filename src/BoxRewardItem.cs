using UnityEngine;

/// <summary>
/// One prize drawn from a gift box during a run (GamingRewardModule), shown on the result screen.
/// </summary>
public class BoxRewardItem
{
    public GameRewardItemType type;
    public int id;
    public int count;
}
