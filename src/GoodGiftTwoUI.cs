/*
 * Holds the second gift popup's buy and close buttons, its buy label and its root, found under the
 * scene root named after the class.
 */
using UnityEngine;

public class GoodGiftTwoUI {

    public GameObject getBtn;
    public GameObject cancelBtn;
    public UILabel getBtnLabel;
    public Transform uiRoot;

    public GoodGiftTwoUI() {
        uiRoot = UISystem.Instance.FindSceneRoot(UIName);

        getBtn = uiRoot.Find("BuyBtn").gameObject;
        cancelBtn = uiRoot.Find("CloseButton").gameObject;
        getBtnLabel = uiRoot.Find("BuyBtn/Label").GetComponent<UILabel>();
    }

    public static string UIName {
        get { return typeof(GoodGiftTwoUI).Name; }
    }
}
