/*
 * Binds the month card popup: the constructor finds the scene root by the type name and looks up
 * its close button, buy button, title label and the buy button's label.
 */
using UnityEngine;

/// <summary>
/// 月卡弹出界面
/// </summary>
public class MonthCardTipUI
{
    public GameObject closeBtn;
    public GameObject getBtn;

    public UILabel titleLabel;
    public UILabel getLabel;
    public MonthCardTipUI()
    {
        Transform trans = UISystem.Instance.FindSceneRoot(UIName);

        closeBtn = trans.Find("CloseButton").gameObject;
        getBtn = trans.Find("BuyBtn").gameObject;

        titleLabel = trans.Find("Title/Label").GetComponent<UILabel>();
        getLabel = trans.Find("BuyBtn/Label").GetComponent<UILabel>();
    }

    public static string UIName
    {
        get
        {
            return typeof(MonthCardTipUI).Name;
        }
    }
}
