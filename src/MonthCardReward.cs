/*
 * Shows one month-card reward as an icon sprite and an "xN" count label, finding the Value and Num
 * child components on first use.
 */
using UnityEngine;

public class MonthCardReward : MonoBehaviour {
    UISprite monthCardValue;
    UILabel monthCardNum;

    void Start()
    {
    }
	void Update () {
	
	}
    /// <summary>
    /// The icon name is picked by checks run in order: active item, passive item, fragment, then
    /// ids 0 and 1. A later match overwrites an earlier one. An id that matches nothing sets an
    /// empty sprite name.
    /// </summary>
    public void SetMonthCard(int id)
    {
        if (monthCardValue == null)
        {
            monthCardValue = transform.FindChild("Value").GetComponent<UISprite>();
        }
        string iconname=string.Empty;
        if (ActiveItemModule.Instance.IsActiveItem((ActiveItemType)id))
        {
            iconname = ActiveItemModule.Instance.GetActiveItem((ActiveItemType)id).iconName;
        }
        if (PassiveItemModule.GetInstance().IsPassiveItem((PassiveItemType)id))
        {
            iconname = PassiveItemModule.GetInstance().GetPassiveItem((PassiveItemType)id).iconName;
        }
        if (FragmentModule.GetInstance().IsFragment(id))
        {
            iconname = FragmentModule.GetInstance().GetFragmentData(id).fragment.iconName;
        }
        if (id==0)
        {
            iconname = "icon_gold";
        }
        if (id == 1)
        {
            iconname = "icon_diamond";
        }
        monthCardValue.spriteName = iconname;
    }
    public void SetMonthCardNum(int num)
    {
        if (monthCardNum == null)
        {
            monthCardNum = transform.FindChild("Num").GetComponent<UILabel>();
        }
        // For example, 5 gives "x5".
        monthCardNum.text = "x"+num.ToString();
    }
}
