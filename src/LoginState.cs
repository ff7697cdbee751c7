using UnityEngine;

/// <summary>
/// Loading state: shows the login screen and runs LoginModule.LoginResource, which initialises
/// every module and raises randProgressMax stage by stage (100 once the game config reply is in).
/// The progress bar moves towards randProgressMax; when it reaches 100, OnProgressFinish runs once
/// (LoginModule.StartGame, which shows the menu and records MenuState).
/// </summary>
public class LoginState : State
{
    public static string StateName { get { return typeof(LoginState).Name; } }

    /// <summary>
    /// Set by LoginModule.Init; called once the bar is full.
    /// </summary>
    public static gClass.VoidDelegate OnProgressFinish;

    /// <summary>
    /// Percent (0 to 100) the bar may advance to; raised by LoginModule as loading goes on.
    /// </summary>
    public static int randProgressMax;

    /// <summary>
    /// Percent of the bar filled per second while it is below randProgressMax.
    /// </summary>
    private const float PROGRESS_SPEED = 50f;

    private float progress;
    private bool finished;

    public override void Enter()
    {
        progress = 0f;
        finished = false;
        randProgressMax = 0;

        UISystem.Instance.ShowUI(LoginUI.UIName);
        UISystem.Instance.loginUIMgr.SetLoadProgress(true);

        LoginModule.Instance.Init();
        Boot.Instance.StartCoroutine(LoginModule.Instance.LoginResource());
    }

    public override void Update()
    {
        if (finished)
        {
            return;
        }

        if (progress < randProgressMax)
        {
            progress = System.Math.Min(progress + PROGRESS_SPEED * Time.deltaTime, randProgressMax);
            UISystem.Instance.loginUIMgr.UpdateProgressBar(progress / 100f);
        }

        if (progress >= 100f)
        {
            finished = true;
            if (OnProgressFinish != null)
            {
                OnProgressFinish();
            }
        }
    }
}
