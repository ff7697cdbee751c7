/// <summary>
/// Lists VIP entry sources, with None at zero as the default, then Menu at one and Pet at two.
/// </summary>
public enum EnterVip
{
	None,
	Menu,
	Pet
}
