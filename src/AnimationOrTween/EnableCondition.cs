/*
 * Lists enable choices for a target before play, with DoNothing at zero as the default, then one
 * and two.
 */
namespace AnimationOrTween
{
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState
	}
}
