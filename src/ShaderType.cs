/// <summary>
/// Lists shader choices, with Normal at zero as the default and Curved at one.
/// </summary>
public enum ShaderType
{
	Normal,
	Curved
}
