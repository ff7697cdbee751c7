/// <summary>
/// Lists passive items as LuckyHamburger at 1021 and SpinachGold at 1022, so the zero default has
/// no member.
/// </summary>
public enum PassiveItemType
{
	LuckyHamburger = 1021,
	SpinachGold
}
