/// <summary>
/// Lists fragment roles, with Upgrade at zero as the default, then Combine at one and AllPowerful
/// at two.
/// </summary>
public enum FragmentType
{
	Upgrade,
	Combine,
	AllPowerful
}
