/// <summary>
/// Lists collision categories numbered from Driver at zero to Pit at four, so Driver is the
/// default.
/// </summary>
public enum CollisionType
{
	Driver,
	NPC,
	Floor,
	Obstacle,
	Pit
}
