/*
 * Caches the buy button, its label and the close button under the scene root registered with this
 * class's name, so a manager can bind clicks and set the button text.
 */
using UnityEngine;

public class GoodGiftOneUI  {
    public static string UIName
    {
        get
        {
            return typeof(GoodGiftOneUI).Name;
        }
    }

    public GameObject getBtn;
    public GameObject cancelBtn;
    public UILabel getBtnLabel;

    public Transform uiRoot;
    public GoodGiftOneUI()
    {
        uiRoot = UISystem.Instance.FindSceneRoot(UIName);

        getBtn = uiRoot.Find("BuyBtn").gameObject;
        cancelBtn = uiRoot.Find("CloseButton").gameObject;
        getBtnLabel = uiRoot.Find("BuyBtn/Label").GetComponent<UILabel>();
    }

}
