/// <summary>
/// Holds game settings, and a default struct leaves openAgainConfirm false.
/// </summary>
public struct GameConfig
{
	public bool openAgainConfirm;
}
