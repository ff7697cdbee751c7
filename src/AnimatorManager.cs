/*
 * Drives an Animator through one integer parameter. Start finds the Animator and hashes the
 * parameter name once. SetCtrlAnimState, run as a coroutine, sets a state, waits, then may set a
 * follow-up state.
 */
using UnityEngine;
using System.Collections;

public class AnimatorManager : MonoBehaviour
{
    public enum ControlAnimationState
    {
        Idle = 0,
        Run = 1,
        Attack = 2,
        Hurt = 3,
        Death = 4,
        Victory = 5,
        TurnLeft = 6,
        TurnRight = 7,
        Saved = 8,
        TurnBack = 9,
        None,
    }

    public Animator m_Animator;

    private int m_CtrlAnimStateId;

    // Use this for initialization
    private void Start()
    {
        if (m_Animator == null)
        {
            m_Animator = GetComponent<Animator>();
            if (m_Animator == null)
                m_Animator = GetComponentInChildren<Animator>();
        }

        // Hashing once lets each SetInteger skip the string; SetCtrlAnimState expects Start to
        // have run first.
        m_CtrlAnimStateId = Animator.StringToHash ("ctrlAnimState");
    }

    private void AnimationState(int value)
    {
        if (m_Animator)
        {
            m_Animator.SetInteger(m_CtrlAnimStateId, value);
        }
    }

    public IEnumerator SetCtrlAnimState(ControlAnimationState state, ControlAnimationState nextState, float waitTime)
    {
        AnimationState((int)state);

        yield return new WaitForSeconds(waitTime);

        // None keeps the first state; nothing is written after the wait.
        if (nextState != ControlAnimationState.None)
            AnimationState((int)nextState);
    }
}
