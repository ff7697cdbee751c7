/// <summary>
/// Lists scene object kinds numbered zero to twelve, with Patch at zero as the default.
/// </summary>
public enum SceneObject
{
	Patch,
	Currency,
	Obstacle,
	PowerUp,
	NPC,
	Box,
	Linker,
	Boss,
	Bomb,
	Driver,
	Trigger,
	CurrencyGroup,
	CrystalGroup
}
