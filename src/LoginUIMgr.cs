/*
 * Controls the login screen. Init binds the test-version confirm button to quit, makes the thumb
 * follow the bar, and stretches the background and shadow to full screen. Open resets the caption
 * and bar, and callers update both during resource loading.
 */
using UnityEngine;

public class LoginUIMgr : BaseUIMgr 
{
    private LoginUI loginUI;

    public LoginUIMgr()
    {
        UISystem.Instance.RegisterUIMgr(LoginUI.UIName, this);
    }

    public override void Init()
    {
        loginUI = new LoginUI();
        UIEventListener.Get(loginUI.testVerConfirmBtn).onClick = OnClickToQuitGame;
        loginUI.progressBar.onChange.Add(new EventDelegate(() =>
        {
            // Thumb x is the bar value times 505, so 0.5 puts it at 252.5.
            loginUI.thumbSprite.transform.localPosition = new Vector3(loginUI.progressBar.value * 505, 0, 0);
        }));
        UISystem.Instance.SetSpriteFullScreen(loginUI.background);
        UISystem.Instance.SetSpriteFullScreen(loginUI.testVerShadow);
    }

    private void OnClickToQuitGame(GameObject go)
    {
        // Confirming on the test-version panel exits the game through the SDK manager.
        SDKManager.Instance.ExitGame(true);
    }

    public override void Open()
    {
        UpdateProgressText("正在加载资源...");
        UpdateProgressBar(0f);
    }

    public void UpdateProgressText(string text)
    {
        loginUI.updateResLabel.text = text;
    }

    public void UpdateProgressBar(float value)
    {
        loginUI.progressBar.value = value;
    }

    public void ShowTestVersionPanel()
    {
        if (loginUI.testVerPanel.activeSelf == false)
        {
            loginUI.testVerPanel.SetActive(true);
        }
    }

    /// <summary>
    /// True shows the load panel and false hides it.
    /// </summary>
    public void SetLoadProgress(bool isDraw)
    {
        if (!isDraw)
        {
            loginUI.loadResPanel.SetActive(false);
        }
        else
        {
            loginUI.loadResPanel.SetActive(true);
        }
    }

    public override void Close()
    {
    }

    public override void Destroy()
    {
    }
}
