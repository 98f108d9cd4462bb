//* The states of FSMBase; FSMBase runs the coroutine of the same name (PlayerFSM) and passes the value to the Animator int "state"
public enum CharacterState
{
    /// <summary>
    /// The order fixes the ints 0 to 4 that are handed to the Animator.
    /// </summary>
    Idle,
    MoveRight,
    MoveLeft,
    MoveFront,
    Fever
}
