/// <summary>
/// Lists recharge shop entry sources, with None at zero and eleven other sources numbered one to
/// eleven.
/// </summary>
public enum EnterRechargeShop
{
	None,
	Vip,
	Pet,
	PetGift,
	CharGift,
	Lottery,
	PropShop,
	Intensify,
	CharaterSelect,
	CharaterUpgrade,
	PropShopPassive,
	PropShopUpgrade
}
