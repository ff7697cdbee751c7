/*
 * Plain data holders for month card rewards: a card id and reward id and count pairs keyed by int.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonthCardIdAndCount
{
    public int monthCardRewardId;
    public int monthCardRewardCount;
}

public class MonthCardData
{
    public int id;
    public Dictionary<int, MonthCardIdAndCount> monthCardDic;
}
