using UnityEngine;

/// <summary>
/// View of the top status bar shown over the shop-like screens: the player's gold and diamonds, a
/// back button and a button to the recharge shop, all under the sliding "Main" panel. Widgets are
/// found by path under the scene root named after this class.
/// </summary>
public class TopStatusUI
{
    public static string UIName { get { return typeof(TopStatusUI).Name; } }

    public Transform uiRoot;
    public UIPanel panel;
    public GameObject mainObj;
    public GameObject backBtn;
    public GameObject rechargeBtn;
    public UILabel goldLabel;
    public UILabel diamondLabel;

    public TopStatusUI()
    {
        uiRoot = UISystem.Instance.FindSceneRoot(UIName);
        panel = uiRoot.GetComponent<UIPanel>();
        mainObj = uiRoot.FindChild("Main").gameObject;
        backBtn = mainObj.transform.FindChild("BackButton").gameObject;
        rechargeBtn = mainObj.transform.FindChild("RechargeButton").gameObject;
        goldLabel = mainObj.transform.FindChild("Gold/Value").GetComponent<UILabel>();
        diamondLabel = mainObj.transform.FindChild("Diamond/Value").GetComponent<UILabel>();
    }
}
