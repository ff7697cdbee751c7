/// <summary>
/// Second state: shows the update screen and runs the resource update check (VersionManager,
/// reported through CheckUpdateModule). CheckUpdateModule moves on to LoginState when the update
/// is done or the check fails.
/// </summary>
public class CheckUpdateState : State
{
    public static string StateName { get { return typeof(CheckUpdateState).Name; } }

    public override void Enter()
    {
        UISystem.Instance.ShowUI(CheckUpdateUI.UIName);
        CheckUpdateModule.Instance.Init();
        VersionManager.Instance.StartUpdate();
    }

    public override void Exit()
    {
        UISystem.Instance.DelUI(CheckUpdateUI.UIName);
    }
}
