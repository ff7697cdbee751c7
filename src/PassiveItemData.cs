/*
 * Pairs a passive item's static data and type with the owned count.
 */
using UnityEngine;

/// <summary>
/// 被动道具动态数据
/// </summary>
public class PassiveItemData
{
    public PassiveItem item;
    public PassiveItemType type;
    public int currentNum;  
}
