/*
 * Parses recharge offers from a read-only XML into a list of RechargeData, plus a map from each
 * offer to its discount value, and answers lookups over that list by currency and price. Loading
 * runs through StartLoad with LoadXmlData as its callback. The list and the map are handed out as
 * the live collections.
 */
using System.Collections.Generic;
using System.Xml;
using static gClass;
using UnityEngine;
using System;

//钻石配置表
public class DiamondConfig : LoadAssetBundle
{
    private List<RechargeData> rechargeDataList = new List<RechargeData>();
    /// <summary>
    /// Keyed by the RechargeData object made for each XML entry; offers with no Discount element
    /// map to 0.
    /// </summary>
    private Dictionary<RechargeData,int> discountDataDic = new Dictionary<RechargeData,int>();

    public DiamondConfig()
    {
        StartLoad(false, "DiamondConfig", LoadXmlData);
    }

    //初始化（解析xml）
    private void LoadXmlData()
    {     
        XmlDocument doc = new XmlDocument();
        TextAsset textAsset = null;
        if (assetConfig != null)
        {
            textAsset = assetConfig;
        }
        else
        {
            textAsset = Resources.Load("Xml/DiamondConfig", typeof(TextAsset)) as TextAsset;
        }
        
        doc.LoadXml(textAsset.text);
        XmlNodeList nodeList = doc.SelectSingleNode("DiamondConfig").ChildNodes;
        // Each child of the DiamondConfig root is one offer; child elements are matched by name
        // and missing ones leave defaults.
        foreach (XmlNode node in nodeList)
        {
            int discount = 0;
            RechargeData data = new RechargeData();
            foreach (XmlElement element in node)
            {
                if (element.Name == "Index")
                {
                    data.id = int.Parse(element.InnerText);
                }
                if (element.Name == "Price")
                {
                    data.price = int.Parse(element.InnerText);
                }
                if (element.Name == "Count")
                {
                    data.value = int.Parse(element.InnerText);
                }
                if (element.Name == "CurrencyType")
                {
                    data.type = (CurrencyType)Enum.Parse(typeof(CurrencyType), element.InnerText);
                }
                if (element.Name == "IconName")
                {
                    data.iconName = element.InnerText;
                }
                if (element.Name == "Discount")
                {
                    discount = int.Parse(element.InnerText);
                }
            }
            rechargeDataList.Add(data);
            // Added in the same pass as the list, so every list entry has a discount entry.
            discountDataDic.Add(data, discount);
        }
    }

    //獲取充值價格最小Data（貨幣種類）
    public RechargeData GetMinData(CurrencyType type)
    {
        // Starts at 100, so only offers priced below 100 can be chosen: with prices 30, 6 and 120
        // in this currency, 6 is returned, and if all are 100 or more the result is null.
        int minPrice = 100;
        RechargeData minData = null;
        for (int i = 0; i < rechargeDataList.Count; i++)
        {
            if (rechargeDataList[i].type == type)
            {
                if (minPrice > rechargeDataList[i].price)
                {
                    minPrice = rechargeDataList[i].price;
                    minData = rechargeDataList[i];
                }
            }
        }
        return minData;
    }

    //獲取充值數據（貨幣種類，價格）
    public RechargeData GetRechargeData(CurrencyType type, int price)
    {      
        // Scans the whole list without stopping, so if several offers share this currency and
        // price the last one is returned; null when none match.
        RechargeData data = null;
        for (int i = 0; i < rechargeDataList.Count; i++)
        {
            if (rechargeDataList[i].type == type && rechargeDataList[i].price == price)
            {
                data = rechargeDataList[i];
            }          
        }
        return data;
    }

    //獲取充值數據list
    public List<RechargeData> GetRechargeDataList()
    {
        return rechargeDataList;
    }

    //獲取金幣list
    public List<RechargeData> GetGoldList()
    {     
        // Builds a new list on every call, holding only Gold offers in file order.
        return rechargeDataList.FindAll((RechargeData obj) => {
            return obj.type.Equals(CurrencyType.Gold);
        });
    }

    //獲取鑽石list
    public List<RechargeData> GetDiamondList()
    {
        return rechargeDataList.FindAll((RechargeData obj) => {
            return obj.type.Equals(CurrencyType.Diamond);
        });
    }

    //獲取充值打折數據
    public Dictionary<RechargeData, int> GetDiscountDic()
    {
        return discountDataDic;
    }
}
