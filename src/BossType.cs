/// <summary>
/// Lists boss kinds as Doctor at 10701, GuaGua at 10702 and None at 10703, so a zero default
/// matches no member.
/// </summary>
public enum BossType
{
	Doctor = 10701,
	GuaGua,
	None
}
