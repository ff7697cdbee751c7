/*
 * Holds the third gift popup's buy and close buttons, its buy label and its root, found under the
 * scene root named after the class. The root is passed to the reward animation.
 */
using UnityEngine;

public class GoodGiftThreeUI {

    public GameObject getBtn;
    public GameObject cancelBtn;
    public UILabel getBtnLabel;
    public Transform uiRoot;

    public GoodGiftThreeUI() {
        uiRoot = UISystem.Instance.FindSceneRoot(UIName);

        getBtn = uiRoot.Find("BuyBtn").gameObject;
        cancelBtn = uiRoot.Find("CloseButton").gameObject;
        getBtnLabel = uiRoot.Find("BuyBtn/Label").GetComponent<UILabel>();
    }

    public static string UIName {
        get { return typeof(GoodGiftThreeUI).Name; }
    }
}
