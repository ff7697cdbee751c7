using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 主动道具 (magnet, spinach, cap, aircraft): owned count, level and upgrade fragments. The data
/// lives in ActiveItemConfig (table ActiveItemConfig.xml, save ActiveItemConfig.xml in the
/// persistent folder); Init must run before any lookup.
/// </summary>
public class ActiveItemModule
{
    private ActiveItemConfig activeItemConfig;

    private static ActiveItemModule instance = null;
    public static ActiveItemModule Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ActiveItemModule();
            }
            return instance;
        }
    }

    public void Init()
    {
        activeItemConfig = new ActiveItemConfig();
    }

    /// <summary>
    /// Every item type that has a save record and a table row at its saved level.
    /// </summary>
    public Dictionary<ActiveItemType, ActiveItemData> ItemDataDic
    {
        get { return activeItemConfig.itemDataDic; }
    }

    public bool IsActiveItem(ActiveItemType type)
    {
        return ItemDataDic.ContainsKey(type);
    }

    /// <summary>
    /// The table row at the owned level, or null for a type that is not an active item.
    /// </summary>
    public ActiveItem GetActiveItem(ActiveItemType type)
    {
        if (ItemDataDic.ContainsKey(type))
        {
            return ItemDataDic[type].item;
        }
        return null;
    }

    public ActiveItem GetNextLevelActiveItem(ActiveItemType type)
    {
        if (ItemDataDic.ContainsKey(type))
        {
            return activeItemConfig.GetActiveItem(type, ItemDataDic[type].currentLevel + 1);
        }
        return null;
    }

    public int GetCurrentNum(ActiveItemType type)
    {
        if (ItemDataDic.ContainsKey(type))
        {
            return ItemDataDic[type].currentNum;
        }
        return 0;
    }

    public int GetCurrentLevel(ActiveItemType type)
    {
        if (ItemDataDic.ContainsKey(type))
        {
            return ItemDataDic[type].currentLevel;
        }
        return 0;
    }

    public int GetMaxLevel(ActiveItemType type)
    {
        if (ItemDataDic.ContainsKey(type))
        {
            return activeItemConfig.GetMaxLevel(type);
        }
        return 0;
    }

    /// <summary>
    /// Fragments owned toward the next level.
    /// </summary>
    public int GetCurrentFragment(ActiveItemType type)
    {
        if (ItemDataDic.ContainsKey(type) && ItemDataDic[type].fragmentData != null)
        {
            return ItemDataDic[type].fragmentData.currentNum;
        }
        return 0;
    }

    /// <summary>
    /// Fragments the next level needs.
    /// </summary>
    public int GetMaxFragment(ActiveItemType type)
    {
        if (ItemDataDic.ContainsKey(type))
        {
            return ItemDataDic[type].item.requiredFragment;
        }
        return 0;
    }

    /// <summary>
    /// Adds (or, with a negative count, uses up) items; the count stays between 0 and the
    /// table's maxNum, and every change is saved.
    /// </summary>
    public void AddActiveItem(ActiveItemType type, int count)
    {
        if (!ItemDataDic.ContainsKey(type))
        {
            return;
        }
        ActiveItemData data = ItemDataDic[type];
        int num = data.currentNum + count;
        if (num > data.item.maxNum)
        {
            num = data.item.maxNum;
        }
        if (num < 0)
        {
            num = 0;
        }
        data.currentNum = num;
        activeItemConfig.UpdateData(data);
    }

    /// <summary>
    /// Raises the item one level. With enough fragments (isUseAllPowerful false) the level's
    /// fragments are spent; an upgrade bought in place of missing fragments uses up all of them,
    /// as CharacterModule.CharacterUpgrade does for characters. Nothing happens at the top level.
    /// </summary>
    public void UpgradeActiveItem(ActiveItemType type, bool isUseAllPowerful = true)
    {
        if (!ItemDataDic.ContainsKey(type))
        {
            return;
        }
        ActiveItemData data = ItemDataDic[type];
        ActiveItem next = activeItemConfig.GetActiveItem(type, data.currentLevel + 1);
        if (next == null)
        {
            return;
        }
        if (data.fragmentData != null)
        {
            if (isUseAllPowerful)
            {
                data.fragmentData.currentNum = 0;
            }
            else
            {
                data.fragmentData.currentNum -= data.item.requiredFragment;
                if (data.fragmentData.currentNum < 0)
                {
                    data.fragmentData.currentNum = 0;
                }
            }
        }
        data.currentLevel = next.level;
        // Saved while data.item still names the fragment that was spent.
        activeItemConfig.UpdateData(data);
        data.item = next;
        data.fragmentData = FragmentModule.GetInstance().GetFragmentData(next.fragmentID);
    }
}
