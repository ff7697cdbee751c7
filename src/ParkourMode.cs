/// <summary>
/// Lists run modes, with None at zero as the default, then Mission at one, Endless at two and Other
/// at three.
/// </summary>
public enum ParkourMode
{
	None = 0,
	Mission,
	Endless,
	Other
}
