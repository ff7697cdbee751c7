/*
 * Caches the login screen's widgets: the background, the resource load panel with its label, bar
 * and thumb, and a test-version panel with a confirm button and a shadow.
 */
using UnityEngine;

public class LoginUI
{
    public UITexture background;
    public GameObject loadResPanel;
    public UILabel updateResLabel;
    public UIProgressBar progressBar;
    public UISprite thumbSprite;
    public GameObject testVerPanel;
    public GameObject testVerConfirmBtn;
    public UISprite testVerShadow;

    public LoginUI()
    {
        Transform scene_root = UISystem.Instance.FindSceneRoot(UIName);
        background = scene_root.FindChild("Background").GetComponent<UITexture>();
		loadResPanel = scene_root.FindChild("LoadProgress").gameObject;
        progressBar = scene_root.FindChild("LoadProgress/Progress Bar").GetComponent<UIProgressBar>();
        updateResLabel = scene_root.Find("LoadProgress/UpdateResProgress").GetComponent<UILabel>();
        thumbSprite = scene_root.FindChild("LoadProgress/Progress Bar/Foreground/thumb").GetComponent<UISprite>();

        // Found here and shown only through LoginUIMgr.ShowTestVersionPanel.
        testVerPanel = scene_root.FindChild("TestVersionPanel").gameObject;
        testVerConfirmBtn = testVerPanel.transform.FindChild("ConfirmButton").gameObject;
        testVerShadow = testVerPanel.transform.FindChild("Shadow").GetComponent<UISprite>();
    }

    public static string UIName { get { return typeof(LoginUI).Name; } }
}
