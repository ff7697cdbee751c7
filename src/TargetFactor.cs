/// <summary>
/// Lists target factor kinds numbered zero to three, with ArchieveTimes at zero as the default.
/// </summary>
public enum TargetFactor
{
	ArchieveTimes,
	DefeatBoss,
	Forever,
	Other
}
