/*
 * Singleton access to passive items. Init builds a PassiveItemConfig, and every query reads its
 * itemDataDic, which stays empty until the config's load callback runs. BuyPassiveItem and
 * AddPassiveItem raise an owned count within the item's maxNum and save it at once through
 * UpdateData.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 这块处理被动道具
/// </summary>
public class PassiveItemModule
{    
    PassiveItemConfig passiveItemConfig;
    
    public PassiveItemModule()
    {
       
    }

    private static PassiveItemModule instance = null;

    public static PassiveItemModule GetInstance()
    {
        if (instance == null)
        {
            instance = new PassiveItemModule();
        }

        return instance;
    }

    public void Init()
    {
        passiveItemConfig = new PassiveItemConfig();
    }


    /// <summary>
    /// 外部返回是否是被动道具类型的静态数据
    /// </summary>
    /// <param name="type">接收被动道具的类型</param>
    /// <returns></returns>
    public bool IsPassiveItem(PassiveItemType type)
    {
        if (ItemDataDic.ContainsKey(type) == true)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 外部获取道具的静态数据
    /// </summary>
    /// <param name="type">接收道具类型</param>
    /// <returns></returns>
    public PassiveItem GetPassiveItem(PassiveItemType type)
    {
        if (ItemDataDic.ContainsKey(type) == true)
        {
            return ItemDataDic[type].item;
        }

        return null;
    }

    /// <summary>
    /// 外部获取是否已经被购买
    /// </summary>
    /// <param name="type">接收被动道具类型</param>
    /// <returns></returns>
    public bool IsPurchased(PassiveItemType type)
    {
        // Purchased means the owned count equals maxNum exactly; with maxNum 1, owning one returns
        // true.
        if (ItemDataDic.ContainsKey(type) == true && ItemDataDic[type].currentNum == ItemDataDic[type].item.maxNum)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 外部购买被动道具
    /// 这个是为了购买因为最大数量是1的时候购买道具
    /// </summary>
    /// <param name="type">购买被动道具类型</param>
    public void BuyPassiveItem(PassiveItemType type)
    {
        if (ItemDataDic.ContainsKey(type) == false)
        {
            return;
        }
        // One more than the owned count must not exceed maxNum: with maxNum 1 and one owned, num
        // is 2 and the purchase is ignored.
        int num = ItemDataDic[type].currentNum + 1;
        if (num > ItemDataDic[type].item.maxNum)
        {
            return;
        }
        if (ItemDataDic.ContainsKey(type) == true)
        {
            ItemDataDic[type].currentNum += 1;
            passiveItemConfig.UpdateData(ItemDataDic[type]);
        }        
    }

    /// <summary>
    /// 控制台调用方法 增加道具数量
    /// </summary>
    /// <param name="type">道具种类</param>
    /// <param name="count">增加数量</param>
    public void AddPassiveItem(PassiveItemType type, int count = 1)
    {
        if (ItemDataDic.ContainsKey(type) == false)
        {
            return;
        }
        // Excess is clamped rather than rejected: 2 owned plus 5 with maxNum 3 stores 3.
        int num = ItemDataDic[type].currentNum + count;
        if (num > ItemDataDic[type].item.maxNum)
        {
            num = ItemDataDic[type].item.maxNum;
        }
        if (ItemDataDic.ContainsKey(type) == true)
        {
            ItemDataDic[type].currentNum = num;
            passiveItemConfig.UpdateData(ItemDataDic[type]);
        }
    }

    /// <summary>
    /// 就是被动道具的静态和动态数据集合
    /// </summary>
    public Dictionary<PassiveItemType, PassiveItemData> ItemDataDic
    {
        // Returns the config's dictionary itself; Init must have run, or passiveItemConfig is
        // null.
        get { return passiveItemConfig.itemDataDic; }
    }
}
