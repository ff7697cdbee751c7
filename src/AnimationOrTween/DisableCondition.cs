/*
 * Lists disable rules with DisableAfterReverse at -1, DoNotDisable at zero as the default, and
 * DisableAfterForward at one.
 */
namespace AnimationOrTween
{
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable,
		DisableAfterForward
	}
}
