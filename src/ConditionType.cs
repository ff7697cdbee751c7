/// <summary>
/// Lists target condition kinds in blocks of a hundred: 100, 200, then 300 to 310 for the collect
/// kinds, then 400, 500 and 600. A zero default matches no member.
/// </summary>
public enum ConditionType
{
	UseTime = 100,
	Distance = 200,
	CollectPowerup = 300,
	CollectCurrency,
	CollectMagnetism,
	CollectSpringboard,
	CollectAcceleratingRibbon,
	CollectGhost,
	CollectProtectiveCap,
	CollectGiftBox,
	CollectBumbersoll,
	CollectRedPacket,
	CollectCrystal,
	BreakObstacle = 400,
	AvoidObstacle = 500,
	KickNpc = 600
}
