using UnityEngine;

/// <summary>
/// First state: shows the logo splash (LogoUI) for the total time of its logos, then moves on to
/// the update check.
/// </summary>
public class LogoState : State
{
    public static string StateName { get { return typeof(LogoState).Name; } }

    private float shownTime;

    public override void Enter()
    {
        shownTime = 0f;
        // The phone's pay and SDK platform, and the cash products (read by the purchase answer and
        // by the login's channel).
        SDKManager.Instance.Init();
        UISystem.Instance.ShowUI(LogoUI.UIName);
    }

    public override void Update()
    {
        shownTime += Time.deltaTime;
        if (shownTime >= UISystem.Instance.logoUIMgr.LogoTime)
        {
            Boot.Instance.stateMachine.ChangeState(CheckUpdateState.StateName);
        }
    }

    public override void Exit()
    {
        UISystem.Instance.DelUI(LogoUI.UIName);
    }
}
