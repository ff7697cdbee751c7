/// <summary>
/// Lists entry sources for the good gift flow, with None at zero as the default and three others
/// from one to three.
/// </summary>
public enum EnterGoodGift
{
	None,
	Menu,
	Game,
	SelectLevel
}
