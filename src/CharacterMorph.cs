/// <summary>
/// Lists character forms, with Normal at zero as the default and Strengthen at one.
/// </summary>
public enum CharacterMorph
{
	Normal = 0,
	Strengthen
}
