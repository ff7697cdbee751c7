/*
 * Holds the loading screen's view: the constructor finds the background texture, tip label and
 * progress bar under the scene root named by UIName.
 */
using UnityEngine;

public class LoadSceneUI
{
    public UILabel tipsLabel;
    public UITexture background;
    public UIProgressBar progressBar;

    public LoadSceneUI()
    {
        Transform scene_root = UISystem.Instance.FindSceneRoot(UIName);
        background = scene_root.FindChild("Background").GetComponent<UITexture>();
        tipsLabel = scene_root.Find("Anchor/GameTips").GetComponent<UILabel>();
        progressBar = scene_root.Find("Anchor/Progress Bar").GetComponent<UIProgressBar>();
    }

    public static string UIName { get { return typeof(LoadSceneUI).Name; } }
}
