/*
 * Singleton front end for fragment counts. Init builds a FragmentConfig, and every query or change
 * then goes through its fragmentDic; AddFragment and SetFragmentNum write the new count to the
 * save file at once. Init must run before any other member, because FragmentDic reads the config
 * it creates.
 */
using UnityEngine;
using System.Collections.Generic;

public class FragmentModule
{ 
    public FragmentConfig fragmentConfig;
    /// <summary>
    /// Returns the config's dictionary itself, not a copy.
    /// </summary>
    public Dictionary<int, FragmentData> FragmentDic
    {
        get
        {
            return fragmentConfig.fragmentDic;
        }
    }
    public FragmentModule(){}

    static FragmentModule instance = null;

    public static FragmentModule GetInstance()
    {
        if (instance == null)
        {
            instance = new FragmentModule();
          
        }
        return instance;
    }
    //初始化
    public void Init()
    {
        fragmentConfig = new FragmentConfig();
    }
    //根据id获得对应道具的当前拥有量
    public int GetCurrentFragmentNum(int id)
    {
        // An unknown ID counts as zero owned.
        if (FragmentDic.ContainsKey(id) == true)
        {
            return FragmentDic[id].currentNum;
        }

        return 0;
    }
    //根据id判断是不是碎片
    public bool IsFragment(int id)
    {
        if (FragmentDic.ContainsKey(id) == true)
        {
            return true;
        }
        return false;
    }

    //根据id获得道具动态数据
    public FragmentData GetFragmentData(int id)
    {
        if (FragmentDic.ContainsKey(id) == true)
        {
            return FragmentDic[id];
        }
        return null;
    }


    //添加碎片的数量
    public void AddFragment(int id,int count = 1)
    {
        if (FragmentDic.ContainsKey(id) == false)
        {
            return;
        }
        // No bound is applied: 3 owned plus a count of 2 saves 5.
        FragmentDic[id].currentNum += count;
        fragmentConfig.UpdateData(FragmentDic[id]);
    }

    //设置碎片的数量
    public void SetFragmentNum(int id ,int num)
    {
        if (FragmentDic.ContainsKey(id) == false)
        {
            return;
        }
        FragmentDic[id].currentNum = num;
        fragmentConfig.UpdateData(FragmentDic[id]);
    }
}
