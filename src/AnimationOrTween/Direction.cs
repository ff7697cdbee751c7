/*
 * Lists tween play directions as Reverse at -1, Toggle at zero and Forward at one, so an unset
 * value reads as Toggle.
 */
namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle,
		Forward
	}
}
