/// <summary>
/// Lists pause menu choices, with MainMenu at zero as the default and Resume at one.
/// </summary>
public enum PauseMenuEvents
{
	MainMenu,
	Resume
}
