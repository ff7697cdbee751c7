/*
 * Holds one passive item's static data as read from the resource XML: localized names and
 * descriptions, icon, duration, an integer parameter, the purchase cap, the price and the currency
 * it costs.
 */
using UnityEngine;

//被动道具数据结构
public class PassiveItem
{
    public PassiveItemType itemType;                       //类型
	public string name_chij;   				//物品名称
    public string name_chif;                    
    public string name_eng;                    
    public string name_jap;                    
    public string name_kor;  
    public string iconName;                               //图标名称
    public string description_chij;            //物品描述
    public string description_chif;
    public string description_eng;                   
    public string description_jap;                   
    public string description_kor;                  
    public DurationType duration;                  //使用时长  
    public int parameter;                         //参数
    /// <summary>
    /// Caps the owned count, and PassiveItemModule treats reaching it exactly as purchased.
    /// </summary>
    public int maxNum;                       //可购买最大数量
    public int price;                           //购买单价
    public CurrencyType currencyType;            //购买货币
    

}
