/// <summary>
/// Lists lottery entry sources, with None at zero as the default and Menu, Pet and SelectLevel from
/// one to three.
/// </summary>
public enum EnterLottery
{
	None,
	Menu,
	Pet,
	SelectLevel
}
