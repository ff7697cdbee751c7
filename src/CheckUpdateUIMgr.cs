/*
 * Drives the update-check screen: it shows download progress or tip text, and opens a new-version
 * dialog whose buttons either open the download link or exit the game.
 */
using UnityEngine;

public class CheckUpdateUIMgr : BaseUIMgr
{

    private CheckUpdateUI checkUpdateUI;

    public CheckUpdateUIMgr()
    {
        UISystem.Instance.RegisterUIMgr(CheckUpdateUI.UIName, this);
    }

    public override void Init()
    {
        // The view is built first so the buttons can be wired and both full-screen sprites
        // stretched.
        checkUpdateUI = new CheckUpdateUI();
        UIEventListener.Get(checkUpdateUI.newVerConfirmBtn).onClick = OnClickDownLoadApk;
        UIEventListener.Get(checkUpdateUI.newVerCancelBtn).onClick = OnClickCloseDownLoadTip;

        UISystem.Instance.SetSpriteFullScreen(checkUpdateUI.background);
        UISystem.Instance.SetSpriteFullScreen(checkUpdateUI.newVerShadow);
    }

    public override void Open()
    {
        checkUpdateUI.updateResLabel.text = "游戏初始化中,请稍后...";
    }

    /// <summary>
    /// 更新资源加载进度条
    /// </summary>
    public void UpdateResProgress(int nowFileNum, int maxFileNum, float value)
    {
        if (!checkUpdateUI.updateResLabel.gameObject.activeSelf)
        {
            checkUpdateUI.updateResLabel.gameObject.SetActive(true);
        }

        // Arguments are placed total first, then current file, then percent: (3, 10, 45.5f) shows
        // "文件总数:10 正在下载第3个文件> 45.5%".
        checkUpdateUI.updateResLabel.text = string.Format("文件总数:{0} 正在下载第{1}个文件> {2}%", maxFileNum, nowFileNum, value);

    }

    /// <summary>
    /// Like the overload above, it turns the label on if hidden, but shows the given text as it is.
    /// </summary>
    public void UpdateResProgress(string tips)
    {
        if (!checkUpdateUI.updateResLabel.gameObject.activeSelf)
        {
            checkUpdateUI.updateResLabel.gameObject.SetActive(true);
        }
        checkUpdateUI.updateResLabel.text = tips;
    }

    /// <summary>
    /// 打开关闭下载应用程序的提示对话框
    /// </summary>
    /// <param name="open"></param>
    public void OpenNewVersionDialog(bool open)
    {
        checkUpdateUI.newVerPanel.SetActive(open);
    }

    /// <summary>
    /// 不下载新应用程序
    /// </summary>
    /// <param name="go"></param>
    void OnClickCloseDownLoadTip(GameObject go)
    {
        // Declining the new version exits the game through the SDK manager.
        SDKManager.Instance.ExitGame(true);
    }

    /// <summary>
    /// 前往下载应用程序路径
    /// </summary>
    /// <param name="go"></param>
    void OnClickDownLoadApk(GameObject go)
    {
        // Opens the fixed update link held in GlobalConst.
        Application.OpenURL(GlobalConst.UPDATE_APK_URL);
    }
}
