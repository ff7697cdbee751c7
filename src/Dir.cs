/// <summary>
/// Lists three directions, with Stop at one sitting between Left at zero and Right at two.
/// </summary>
public enum Dir
{
	Left,
	Stop,
	Right
}
