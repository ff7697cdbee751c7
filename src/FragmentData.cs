/*
 * Pairs a fragment's static data with the player's current count.
 */
using UnityEngine;

//碎片动态数据
public class FragmentData
{
    public Fragment fragment;
    public int currentNum;
}
