/*
 * Nested data classes for a ranking entry and a recharge offer, plus delegate types for callbacks
 * that take an index, nothing, or a RechargeData.
 */
using UnityEngine;


public class gClass
{
    public class RankInfo
    {
        public string sName;
        public int iScore;
        public int iRank;
        public int iDistance;

        public RankInfo()
        {
        }
    }

    public delegate void IntDelegate(int index);
    public delegate void VoidDelegate();
    public delegate void RechargeDelegate(RechargeData data);

    public class RechargeData
    {
        public int id;
        public int value;
        public int price;
        public string iconName;
        public CurrencyType type;

        public RechargeData()
        {
        }
    }
}
