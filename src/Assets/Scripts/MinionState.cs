//* The motions and states of a hero or survivor; MinionController.SetMinionMotion passes the value to the Animator int "State"
public enum MinionState
{
	/// <summary>
	/// Members are numbered from 0 in order, so inserting one shifts the Animator State value of
	/// every member after it.
	/// </summary>
	IDLE,
	LOCK,
	WAIT_FOR_HEAD,
	CREATED_RUN,
	TAIL_CREATED,
	TAIL_CREATED_RUN,
	RUN,
	RUN_WITH_WEAPON,
	BOOST,
	REMOVE,
	DIE_ON,
	GAME_FAIL,
	FLOORCLEAR
}
