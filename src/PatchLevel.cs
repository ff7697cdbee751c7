/// <summary>
/// Lists difficulty levels from Simple at one to Hard at three, so the value zero has no name.
/// </summary>
public enum PatchLevel
{
	Simple = 1,
	Medium,
	Hard
}
