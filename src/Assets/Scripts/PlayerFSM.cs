/*
 * Gives FSMBase five state coroutines. Each waits one frame at a time until SetState flags a new
 * state, then returns so FSMMain starts the coroutine of the new state.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;

public class PlayerFSM : FSMBase
{
    

    protected override void Awake()
    {
        base.Awake();
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
    }

    protected override IEnumerator Idle()
    {
        // The flag is tested after the yield, so each state lasts at least one frame, even when
        // SetState was called in that same frame.
        do
        {
            yield return null;
        } while (!_isNewState);
    }

    protected IEnumerator MoveRight()
    {
        do
        {
            yield return null;
        } while (!_isNewState);
    }

    protected IEnumerator Fever()
    {
        do
        {
            yield return null;
        } while (!_isNewState);
    }
    protected IEnumerator MoveLeft()
    {
        do
        {
            yield return null;
        } while (!_isNewState);
    }

    protected IEnumerator MoveFront()
    {
        do
        {
            yield return null;
        } while (!_isNewState);
    }
}
