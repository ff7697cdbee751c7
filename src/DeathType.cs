/// <summary>
/// Lists death kinds, with Normal at zero as the default, then Slide at one and Stumble at two.
/// </summary>
public enum DeathType
{
	Normal = 0,
	Slide,
	Stumble
}
