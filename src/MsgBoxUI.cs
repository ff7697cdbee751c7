/*
 * Holds the message box's widgets, found by child name under the scene root whose name matches the
 * class.
 */
using UnityEngine;


public class MsgBoxUI
{
    public GameObject cancelBtn;
    public GameObject confirmBtn;
    public UILabel msgInfoLabel;
    public UILabel msgConfirmBtnLabel;
    public UISprite shadow;
    public UISprite IconBg;
    public UISprite Icon;

    public Transform uiRoot;

    public MsgBoxUI()
    {
        // UIName returns "MsgBoxUI", so the scene root must use exactly that name.
        uiRoot = UISystem.Instance.FindSceneRoot(UIName);
        shadow = uiRoot.FindChild("Shadow").GetComponent<UISprite>();
        cancelBtn = uiRoot.Find("Cancel").gameObject;
        confirmBtn = uiRoot.Find("Confirm").gameObject;
        msgInfoLabel = uiRoot.Find("Info").GetComponent<UILabel>();
        IconBg = uiRoot.Find("IconBg").GetComponent<UISprite>();
        Icon = uiRoot.Find("Icon").GetComponent<UISprite>();
        // "Confirm/Label" is a nested path to the label under the Confirm button.
        msgConfirmBtnLabel = uiRoot.Find("Confirm/Label").GetComponent<UILabel>();
    }

    public static string UIName
    {
        get
        {
            return typeof(MsgBoxUI).Name;
        }
    }
}
