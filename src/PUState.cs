/// <summary>
/// Life of a power-up on the track: Listen while it waits for the player, Hide while the caught
/// pick-up flies to the player, None once it has nothing more to do.
/// </summary>
public enum PUState
{
	None,
	Listen,
	Hide
}
