/// <summary>
/// Lists two values, with None at zero as the default and Intensify at one.
/// </summary>
public enum UpgradeLessToRecharge
{
	None,
	Intensify
}
