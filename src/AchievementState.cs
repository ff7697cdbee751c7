/// <summary>
/// Lists achievement states, with NoAccess at zero as the default, then AccessButNoGet at one and
/// Get at two.
/// </summary>
public enum AchievementState
{
	NoAccess,
	AccessButNoGet,
	Get
}
