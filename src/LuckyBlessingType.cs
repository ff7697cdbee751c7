/// <summary>
/// Lists blessing kinds numbered zero to three, with IncreaseGold at zero as the default.
/// </summary>
public enum LuckyBlessingType
{
	IncreaseGold,
	IncreaseScore,
	Rebirth,
	Life
}
