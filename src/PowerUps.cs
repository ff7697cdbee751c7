/// <summary>
/// Lists power-up kinds numbered zero to thirteen, with Magnetism at zero and Other last.
/// </summary>
public enum PowerUps
{
	Magnetism,
	Ghost,
	Currency,
	Springboard,
	AcceleratingRibbon,
	ProtectiveCap,
	Aircraft,
	LuckyBlessing,
	GiftBox,
	Bumbersoll,
	Crystal,
	RedPacket,
	DecelerationRibbon,
	Other
}
