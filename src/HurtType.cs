/// <summary>
/// Lists hit kinds, with Normal at zero as the default and Critical at one.
/// </summary>
public enum HurtType
{
	Normal,
	Critical
}
