/*
 * Drives the loading screen. Init builds the view, stretches the background and makes the thumb
 * follow the bar. SetLoadProgress and SetTips are called from outside, and Close resets the bar.
 */
using UnityEngine;

public class LoadSceneUIMgr : BaseUIMgr
{
    private LoadSceneUI loadSceneUI;
    private float currentProgress = 0f;
    private float maxTmpProgress = 0f;

    public LoadSceneUIMgr()
    {
        UISystem.Instance.RegisterUIMgr(LoadSceneUI.UIName, this);
    }

    public override void Init()
    {
        loadSceneUI = new LoadSceneUI();
        UISystem.Instance.SetSpriteFullScreen(loadSceneUI.background);
        loadSceneUI.progressBar.onChange.Add(new EventDelegate(() =>
        {
            loadSceneUI.progressBar.transform.FindChild("Foreground/thumb").transform.localPosition =
                new Vector3(loadSceneUI.progressBar.value * 505, 0, 0);
        })
        );
    }

    public void SetLoadProgress(int progress)
    {
        // Maps a 0 to 100 percentage to the bar's 0 to 1 value; 40 gives 0.4, which puts the thumb
        // at x = 202.
        loadSceneUI.progressBar.value = System.Convert.ToSingle(progress) / 100f;
    }

    public override void Close()
    {
        loadSceneUI.progressBar.value = 0f;
    }

    public void SetTips(string text)
    {
        loadSceneUI.tipsLabel.text = text;
    }
}
