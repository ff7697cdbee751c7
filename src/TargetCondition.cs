/// <summary>
/// Pairs a condition kind with a count, and a default type of zero matches no ConditionType member.
/// </summary>
public struct TargetCondition
{
	public ConditionType type;

	public int count;
}
