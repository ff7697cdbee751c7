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
