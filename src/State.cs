/// <summary>
/// Base of the game's flow states, run by StateMachine (Boot.Instance.stateMachine).
/// StateMachine.Initialize registers one instance of each state under the state's name; a state
/// class exposes that name as a static StateName (its class name), which callers pass to
/// StateMachine.ChangeState. ChangeState calls Exit on the state being left and Enter on the new
/// one; while a state is current, StateMachine.Update (run from Boot.Update every frame) calls its
/// Update. A state needs only the steps it uses; the others keep these defaults.
/// </summary>
public abstract class State
{
    public virtual void Enter()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Exit()
    {
    }
}
