/// <summary>
/// Lists prop shop kinds, with Active at zero as the default and Passive at one.
/// </summary>
public enum PropShopType
{
	Active,
	Passive
}
