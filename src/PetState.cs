/// <summary>
/// Values of the pet Animator's "pet_state" parameter: 1 follows the runner in a run, 2 idles in
/// the lobby, 3 plays the run-out before a run.
/// </summary>
public enum PetState
{
	None_State = 0,
	Follow_State = 1,
	Idle_State = 2,
	RunOut_State = 3
}
