/// <summary>
/// Lists payment platforms, with None at zero, three Android entries from one to three, and IOS at
/// 1000.
/// </summary>
public enum PayPlatform
{
	None,
	Android_MM,
	Android_WoStore,
	Android_EGame,
	IOS = 1000
}
