/// <summary>
/// Lists broad currency groups numbered zero to two, with Gold at zero as the default.
/// </summary>
public enum CurrencyType
{
	Gold,
	Diamond,
	Fragment
}
