/*
 * Holds the widgets of the update-check screen, looked up by path under the scene root registered
 * under this class's name.
 */
using UnityEngine;

public class CheckUpdateUI
{

    public static string UIName
    {
        get
        {
            // Resolves to the class name, "CheckUpdateUI", which is used both to find the scene
            // root and to register the manager.
            return typeof(CheckUpdateUI).Name;
        }
    }

    public UILabel updateResLabel;       // 更新资源进度条
    public UITexture background;
    public GameObject anchorObj;
    public GameObject newVerPanel;
    public GameObject newVerConfirmBtn;
    public GameObject newVerCancelBtn;
    public UISprite newVerShadow;

    public CheckUpdateUI()
    {
        // Each child path below must exist under that root, or the lookup that follows throws.
        Transform uiRoot = UISystem.Instance.FindSceneRoot(UIName);
        background = uiRoot.FindChild("Background").GetComponent<UITexture>();
        updateResLabel = uiRoot.Find("Progress/UpdateResProgress").GetComponent<UILabel>();
        newVerPanel = uiRoot.FindChild("NewVersion").gameObject;
        newVerConfirmBtn = newVerPanel.transform.FindChild("ConfirmButton").gameObject;
        newVerCancelBtn = newVerPanel.transform.FindChild("CancelButton").gameObject;
        newVerShadow = newVerPanel.transform.FindChild("Shadow").GetComponent<UISprite>();
    }
}
