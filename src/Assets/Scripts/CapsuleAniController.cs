/*
 * Writes an integer into the "State" parameter of the Animator on this GameObject.
 */
using UnityEngine;

public class CapsuleAniController : _ConstData
{
    private Animator anim;

    // Use this for initialization
    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public void SetAniState(int state)
    {
        anim.SetInteger("State", state);
    }
}
