using UnityEngine;

/// <summary>
/// 主动道具动态数据: the table row at the owned level, the owned count and level, and the
/// fragments used to upgrade it.
/// </summary>
public class ActiveItemData
{
    public ActiveItem item;
    public ActiveItemType type;
    public int currentNum;
    public int currentLevel;
    public FragmentData fragmentData;
}
