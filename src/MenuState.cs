/// <summary>
/// Lobby state: the main menu over the lobby scene. The first entry comes from the login
/// (LoginModule.StartGame shows the menu itself and only records this state); a return from a run
/// (ChangeState) rebuilds the lobby objects if they were lost, shows the menu and its music.
/// </summary>
public class MenuState : State
{
    public static string StateName { get { return typeof(MenuState).Name; } }

    public override void Enter()
    {
        GameDataManager.Instance.PreloadLobbyObject();
        UISystem.Instance.ShowUI(MenuUI.UIName);
        AudioManager.Instance.PlayLoginBGM();
    }
}
