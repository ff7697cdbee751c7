/// <summary>
/// Lists duration kinds, with Forever at zero as the default and Once at one.
/// </summary>
public enum DurationType
{
	Forever,
	Once
}
