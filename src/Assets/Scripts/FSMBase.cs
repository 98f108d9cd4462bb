/*
 * Runs a coroutine state machine. OnEnable sets Idle, then FSMMain repeatedly starts the coroutine
 * named after the current state, which ends once SetState flags a change.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;

public class FSMBase : MonoBehaviour
{
    public CharacterState state;

    public Animator _a;

    public bool _isNewState;

    protected virtual void Awake()
    {
        _a = GetComponent<Animator>();
    }

    /// <summary>
    /// Awake runs before OnEnable, so _a is already filled when SetState writes the Animator
    /// parameter.
    /// </summary>
    protected virtual void OnEnable()
    {
        SetState(CharacterState.Idle);
        StartCoroutine(FSMMain());
    }

    protected IEnumerator FSMMain()
    {
        while (true)
        {
            _isNewState = false;
            // StartCoroutine with a string looks up the method by name on this component.
            yield return StartCoroutine(state.ToString());
        }
    }

    protected void SetState(CharacterState newState)
    {
        state = newState;
        _a.SetInteger("state", (int)newState);
        _isNewState = true;
    }

    protected virtual IEnumerator Idle()
    {
        yield return null;
    }
}
