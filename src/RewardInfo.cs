using UnityEngine;

/// <summary>
/// One reward of a config table: the reward name (for example "gold", "diamond" or an item id as
/// text, see RewardTools) and how many.
/// </summary>
public class RewardInfo
{
    public string type;
    public int num;
}
