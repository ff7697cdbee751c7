/// <summary>
/// Lists update rates, with HalfSecond at zero as the default, then DeciSecond at one and
/// EveryFrame at two.
/// </summary>
public enum ScheduleUpdateType
{
	HalfSecond,
	DeciSecond,
	EveryFrame
}
