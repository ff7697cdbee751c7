using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the game flow: logo splash, update check, login (loading), menu and the run itself. The
/// states are registered by name in Initialize (see State); one of them is current at a time.
/// </summary>
public class StateMachine
{
    private Dictionary<string, State> states = new Dictionary<string, State>();
    private State currentState = null;

    /// <summary>
    /// Registers every state and starts the flow with the logo splash. Boot.Start calls this after
    /// the UI, scene, settings and language are set up.
    /// </summary>
    public void Initialize()
    {
        states.Clear();
        AddState(LogoState.StateName, new LogoState());
        AddState(CheckUpdateState.StateName, new CheckUpdateState());
        AddState(LoginState.StateName, new LoginState());
        AddState(MenuState.StateName, new MenuState());
        AddState(GameState.StateName, new GameState());

        ChangeState(LogoState.StateName);
    }

    private void AddState(string name, State state)
    {
        states[name] = state;
    }

    /// <summary>
    /// Leaves the current state (Exit) and enters the named one (Enter).
    /// </summary>
    public void ChangeState(string name)
    {
        State next;
        if (!states.TryGetValue(name, out next))
        {
            Debug.LogError("Unknown state: " + name);
            return;
        }
        if (currentState != null)
        {
            currentState.Exit();
        }
        currentState = next;
        currentState.Enter();
    }

    /// <summary>
    /// Marks the named state as current without running Exit or Enter: used when the caller has
    /// already done the switch itself (the login shows the menu on its own, then records it).
    /// </summary>
    public void SetCurrentState(string name)
    {
        State next;
        if (states.TryGetValue(name, out next))
        {
            currentState = next;
        }
    }

    public void Update()
    {
        if (currentState != null)
        {
            currentState.Update();
        }
    }
}
