/// <summary>
/// Lists active item kinds numbered from Magnet at 1001 up to Plane at 1010. None sits in the
/// middle at 1005, so a zero default matches no member.
/// </summary>
public enum ActiveItemType
{
	Magnet = 1001,
	Spinach,
	ProtectiveCap,
	Aircraft,
	None,
	Invincible,
	Gift,
	GoldHorn,
	Frenzy,
	Plane
}
