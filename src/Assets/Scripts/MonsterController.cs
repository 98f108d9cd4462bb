/*
 * Runs a monster's behaviour as a chain of coroutines: StandUp, then Wait, then TurnDirection,
 * then GoFoward, then back to TurnDirection, and so on. Each step writes the next action into
 * monsterAction and starts it through StartAction, which launches the coroutine whose method name
 * equals the enum name. Awake looks up the scene managers and four direction marker objects by
 * name. A sword trigger interrupts the chain with Attacked, which resumes with GoFoward, and may
 * switch the game to wave clear.
 */
using UnityEngine;
using System.Collections;

public class MonsterController : _ConstData {

	private MinionArrayManager			g_MinionManagerScript;
	private MonsterManager				g_MonsterManagerScript;
    private MonsterArrayManager			g_MonsterArrayManagerScript;
	private MonsterAniController		g_animScript;
	private ParticleManager				g_ParticleManagerScript;
    private GameStateManager            g_GameStateManagerScript;
	
	private GameObject v_Forward;
	private GameObject v_Back;
	private GameObject v_Right;
	private GameObject v_Left;
	
	private GameObject toDirObj;
	
	private int		n_MoveDirection;
	
	private float	g_fRotationSpeed = 100;
	
	private MonsterActions monsterAction;
	
	/// <summary>
	/// StartCoroutine and StopCoroutine are called with these names as strings, so each name must
	/// match a coroutine method in this class exactly.
	/// </summary>
	private enum MonsterActions{ Wait, StandUp, SitDown, GoFoward, TurnDirection, Attacked, }
	
	void Awake()
	{
		if (GameObject.Find ("MinionArrayManager") != null) {
			g_MinionManagerScript	= GameObject.Find ("MinionArrayManager").GetComponent<MinionArrayManager> ();
		}
		
		if (GameObject.Find ("ParticleManager") != null) {
			g_ParticleManagerScript	= GameObject.Find ("ParticleManager").GetComponent<ParticleManager> ();
		}

        if (GameObject.Find("MonsterArrayManager") != null)
        {
            g_MonsterArrayManagerScript = GameObject.Find("MonsterArrayManager").GetComponent<MonsterArrayManager>();
        }

        if (GameObject.Find("GameStateManager") != null)
        {
            g_GameStateManagerScript = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
        }
		
		// The MonsterManager may sit on this object or on one of its parents.
		g_MonsterManagerScript	= gameObject.GetComponentInParent<MonsterManager> ();

		// These marker objects are found by name. Only their rotations are used, as turn targets.
		v_Forward				= GameObject.Find ("Direction_Forward");
		v_Back					= GameObject.Find ("Direction_Back");
		v_Right					= GameObject.Find ("Direction_Right");
		v_Left					= GameObject.Find ("Direction_Left");
		
		g_animScript 			= GetComponent <MonsterAniController> ();
	}

	#region Action
	public void SetMonsterMotion(int motionState)
	{
		if(g_animScript != null)
		g_animScript.SetAniState(motionState);
	}

	public void StartActionRoutine()
	{
		monsterAction = MonsterActions.StandUp;
		StartCoroutine (StartAction ());
	}

	private void StopActionRoutine()
	{
		// The string overload stops coroutines of that name that were started by name on this
		// behaviour. It must run before monsterAction changes, or it would stop the wrong name.
		StopCoroutine (monsterAction.ToString ());
	}

	private IEnumerator StartAction()
	{
		yield return StartCoroutine (monsterAction.ToString ());
	}
	#endregion


	#region Motion
	IEnumerator Wait()
	{
		SetMonsterMotion (MONSTER_STATE_IDLE);
		
		yield return new WaitForSeconds (3);
		
		monsterAction = MonsterActions.TurnDirection;
		StartCoroutine (StartAction ());
			
		yield return null;
	}
	
	IEnumerator StandUp()
	{
		
		SetMonsterMotion (MONSTER_STATE_STAND_UP);
		
		yield return new WaitForSeconds (0.5f);
		
		StopActionRoutine ();
		monsterAction = MonsterActions.Wait;
		StartCoroutine (StartAction ());
		
		yield return null;
	}
	
	IEnumerator TurnDirection()
	{
	
		// The upper bound is exclusive, so MOVE_DIRECTION_BOTTOM is never drawn. A value that
		// matches no case keeps the previous target.
		int direction = Random.Range (MOVE_DIRECTION_FORWARD, MOVE_DIRECTION_BOTTOM);

		switch (direction) {
         case MOVE_DIRECTION_FORWARD:
				toDirObj = v_Forward;
				n_MoveDirection = MOVE_DIRECTION_FORWARD;
				break;
		 case MOVE_DIRECTION_RIGHT:
				toDirObj = v_Right;
				n_MoveDirection = MOVE_DIRECTION_RIGHT;
				break;
		 case MOVE_DIRECTION_BACK:
				toDirObj = v_Back;
				n_MoveDirection = MOVE_DIRECTION_BACK;
				break;
		 case MOVE_DIRECTION_LEFT:
				toDirObj = v_Left;
				n_MoveDirection = MOVE_DIRECTION_LEFT;
				break;
		}

		while (true) {
			
			// Compares yaw angles only, to choose between the right-turn and left-turn animations.
			if (transform.rotation.eulerAngles.y < toDirObj.transform.rotation.eulerAngles.y) {
				SetMonsterMotion (MONSTER_STATE_TURN_RIGHT);
			} else {
				SetMonsterMotion (MONSTER_STATE_TURN_LEFT);
			}

			// Turns at most 100 degrees per second, so a 90 degree turn takes about 0.9 seconds.
			transform.rotation = Quaternion.RotateTowards (transform.rotation,toDirObj.transform.rotation, g_fRotationSpeed * Time.deltaTime);
			
			yield return null;

			// The loop ends on an exact Euler-angle match, or as soon as another action such as
			// Attacked has replaced TurnDirection.
			if (transform.rotation.eulerAngles == toDirObj.transform.rotation.eulerAngles || monsterAction != MonsterActions.TurnDirection) {
				StopActionRoutine ();
				monsterAction = MonsterActions.GoFoward;
				StartCoroutine (StartAction ());
				break;
			}
		}
	}

	IEnumerator GoFoward()
	{
		// Draws 2 or 3, so the walk lasts 4 or 6 seconds.
		int moveTime = Random.Range (2, 4);
		
		// The actual movement is carried out by MonsterManager. This coroutine only sets the
		// direction and state, then waits.
		g_MonsterManagerScript.SetMonsterMoveDirection (n_MoveDirection);
		
		g_MonsterManagerScript.SetMonsterState(MONSTER_STATE_MOVE);
		
		yield return new WaitForSeconds(moveTime*2);
		
		SetMonsterMotion(MONSTER_STATE_MOVE);
		
		monsterAction = MonsterActions.TurnDirection;
		StartCoroutine (StartAction ());	
	}

	IEnumerator Attacked()
	{
		SetMonsterMotion(MONSTER_STATE_ATTACKED_START);
		g_MonsterManagerScript.SetMonsterState(MONSTER_STATE_ATTACKED_START);
		
		yield return new WaitForSeconds(0.5f);

		SetMonsterMotion(MONSTER_STATE_MOVE);
		
		StopActionRoutine ();
		monsterAction = MonsterActions.GoFoward;
		StartCoroutine (StartAction ());
		
		g_MonsterManagerScript.SetMonsterState(MONSTER_STATE_MOVE);
		
		yield return null;
		
	}


  #endregion


	void OnTriggerEnter(Collider other){
		if (other.transform.CompareTag("Sword_Normal")) {
			
			StopActionRoutine();
            monsterAction = MonsterActions.Attacked;
            StartCoroutine(StartAction());

            // The hit is treated as the last monster falling when at most one is counted. This
            // handler does not lower the count itself.
            if (g_MonsterArrayManagerScript.GetCurMonsterCount() <= 1)
            {
                g_GameStateManagerScript.SetGameState(GAME_STATE_WAVE_CLEAR);
            }
		}
	}
}
