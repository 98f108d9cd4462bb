/*
 * Runs one monster's per-frame state machine, gated by the global game state read from
 * GameStateManager, and drives the zombie child's state, facing and removal. A spawner must first
 * call SetArrayMonsterDefaultData, SetInitDirection and SetMonsterScript, then set
 * MONSTER_STATE_CREATE. Each frame Update copies the game state, and GameProcess then runs
 * MonsterProcess. That moves the monster CREATE → BLANK → IDLE, tells the child ZombieController
 * to play its create step, and caches the head minion. Later, external calls to SetMonsterState
 * (attack, remove, attacked) pick which branch runs on the next frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class MonsterManager : _ConstData {
    /////////////////////////////////////////////////////////////////////

	public	int							 			 t_nGameState;

	private	GameStateManager						 g_GameMangerScript;
	private	MonsterArrayManager						 g_MonsterArrayManagerScript;
    private MonsterController                           g_MonsterControllerScript;
    private ZombieController                            g_ZombieControllerScript;
    private ZombieAttackAreaController                  g_ZombieAttackControllerScript;
    private ParticleManager                             g_ParticleManagerScript;

	private	int										 n_MoveDirection;
    private int                                          n_ZombieDirection;
    private float                                        f_RotationAngle;

	/// <summary>
	/// Current monster state read by MonsterProcess each frame; both external scripts and this
	/// class's own transitions write it.
	/// </summary>
	public	int										 g_nMonsterState;

	private UIManagerGameScene						  g_UIManagerScript;

	/////////////////////////////////////////////////////////////////////
	private int										  n_TargetYPos;
	private int										  n_TargetXPos;
	private int 									  n_MonsterIndex;
    private int                                       n_MonsterType;
	/// <summary>
	/// Speed in world units per second used by MonsterMoving.
	/// </summary>
	private float 									  f_MonsterMoveSpeed = 1.0f;
    private float									  f_WaitForSecond;
	/// <summary>
	/// Found by the "HeadMinion" tag when the BLANK state runs and again in the gas attack
	/// coroutine; the IDLE and ATTACK_START branches read its transform, so BLANK must have run
	/// first.
	/// </summary>
	private	GameObject								  obj_HeadMinon;
	private GameObject								  obj_3dText;
	private Transform								  obj_shadow;
	//========================================================
	float fireRate = 3; //발사 속도
	float nextFire = 3; // 다음번 발사 시간을 구할 변수
	//========================================================
	private	float									 f_IncreaseMonHp						=	4.0f;

	/////////////////////////////////////////////////////////////////////
	void Awake() {
       	InitState();
		InitThisData();
	}

    /////////////////////////////////////////////////////////////////////
	private void InitState() {
		// Each lookup is guarded, so a missing scene object leaves its field null instead of
		// throwing here.
		if (GameObject.Find("GameStateManager") != null) {
			this.g_GameMangerScript = GameObject.Find("GameStateManager").GetComponent<GameStateManager> ();
		}
		if (GameObject.Find("MonsterArrayManager") != null) {
			this.g_MonsterArrayManagerScript = GameObject.Find("MonsterArrayManager").GetComponent<MonsterArrayManager> ();
		}
		if (GameObject.Find("UI_Manager_Script") != null) {
			this.g_UIManagerScript = GameObject.Find("UI_Manager_Script").GetComponent<UIManagerGameScene> ();
		}
		if (GameObject.Find("ParticleManager") != null) {
			this.g_ParticleManagerScript = GameObject.Find("ParticleManager").GetComponent<ParticleManager> ();
		}
		
		if (GameObject.Find("3DText") != null) {
			this.obj_3dText = GameObject.Find("3DText");
        }
        
        
    }

    /////////////////////////////////////////////////////////////////////
    private void InitThisData() {

    }

	///////////////////////서브 클래스로부터 데이터 정보 받는 함수/////////////////////////
    //////////////////////////////////////////////////////////////////////
    //1. 자신의 상태.
	public void SetMonsterState(int state) {
		this.g_nMonsterState = state;
	}

    //2. 자신의 목표 좌표들.
    //3. 자신의 인덱스.
	public void SetArrayMonsterDefaultData(int index, int type, int arrayYPos, int arrayXPos, int waveCount) {
        this.n_MonsterIndex = index;
        this.n_MonsterType = type;
        this.n_TargetYPos = arrayYPos;
        this.n_TargetXPos = arrayXPos;
    }

	public int GetArrayMonsterIndex() {
		return this.n_MonsterIndex;
	}

	///////////////////////////////////////////////////////////////////
	public void SetMonsterMoveDirection(int direction) {
		this.n_MoveDirection = direction;
	}

    /// <summary>
    /// Caches the child ZombieController and passes it the type; gas, blood and half zombies also
    /// get their child attack area set up. Blood and half zombies pass n_ZombieDirection, so
    /// SetInitDirection must be called before this, otherwise the default direction 0 is passed.
    /// </summary>
    public void SetMonsterScript(int monsterType) {
        this.g_ZombieControllerScript = this.gameObject.transform.GetComponentInChildren<ZombieController>();
        this.g_ZombieControllerScript.SetZombieType(monsterType);

        switch(monsterType) {
            case MONSTER_TYPE_STAND_ZOMBIE_01:
                break;
            case MONSTER_TYPE_STAND_ZOMBIE_02:
                break;
            case MONSTER_TYPE_GAS_ZOMBIE:
                this.g_ZombieAttackControllerScript = this.gameObject.transform.GetComponentInChildren<ZombieAttackAreaController>();
                this.g_ZombieAttackControllerScript.SetZombieType(monsterType);
                break;
            case MONSTER_TYPE_BLOOD_ZOMBIE:
                this.g_ZombieAttackControllerScript = this.gameObject.transform.GetComponentInChildren<ZombieAttackAreaController>();
                this.g_ZombieAttackControllerScript.SetZombieType(monsterType);
                this.g_ZombieAttackControllerScript.SetZombieDirection(n_ZombieDirection);
                break;
            case MONSTER_TYPE_HALF_ZOMBIE:
                this.g_ZombieAttackControllerScript = this.gameObject.transform.GetComponentInChildren<ZombieAttackAreaController>();
                this.g_ZombieAttackControllerScript.SetZombieType(monsterType);
                this.g_ZombieAttackControllerScript.SetZombieDirection(n_ZombieDirection);
                break;
        }
    }

	public int GetXPos() {
		return this.n_TargetXPos;
	}

	public int GetYPos() {
		return this.n_TargetYPos;
	}
	   //////////////////////////////////////////////////////////////////////
    //////////////////////// unity engine function ///////////////////////
    //////////////////////////////////////////////////////////////////////
    private void Update() {
        if (g_GameMangerScript != null) {
		    this.t_nGameState = g_GameMangerScript.GetGameState ();
	    }
        GameProcess();
    }

    private void FixedUpdate() {

	}

	private void LateUpdate() {

    }
    /////////////////////////////////////////////////////////////////////
    ///////////////////////// Class main statement body /////////////////
    //////////////////////////////////////////////////////////////////////
     private void GameProcess() {
        switch(t_nGameState) {
		case GAME_STATE_SELECT_STAGE_START:
		case GAME_STATE_SELECT_STAGE_ING:
		case GAME_STATE_SELECT_STAGE_END:
		case GAME_STATE_BLANK:
		case GAME_STATE_INTRO_START:
		case GAME_STATE_INTRO_ING:
		case GAME_STATE_CHEARACTER_SELECT_START:
		case GAME_STATE_CHEARACTER_SELECT_ING:
		case GAME_STATE_MAP_SELECT_START:
		case GAME_STATE_MAP_SELECT_ING:
                this.MonsterProcess();
			break;
		case GAME_STATE_PLAY:
                MonsterProcess();
            break;
		case GAME_STATE_OVER_START:
                this.MonsterProcess();
            break;
        }
    }

    private void SetMonsterScriptState() {
        this.g_ZombieControllerScript.SetZombieState(MONSTER_STATE_CREATE);
    }

    /// <summary>
    /// Each state runs once per frame. CREATE starts the zombie's create step and falls to BLANK,
    /// and BLANK settles into IDLE on the next frame, a two-frame hand-off after spawn.
    /// </summary>
    private void MonsterProcess() {
        switch(g_nMonsterState) {
		case MONSTER_STATE_BLANK:
			// Basic, stand and gas zombies put their child controller into IDLE; slime bosses and
			// the other types leave the child state as it is.
			this.SetMonsterState (MONSTER_STATE_IDLE);
            switch(n_MonsterType) {
            case MONSTER_TYPE_BASIC_ZOMBIE_01:
            case MONSTER_TYPE_BASIC_ZOMBIE_02:
            case MONSTER_TYPE_BASIC_ZOMBIE_03:
            case MONSTER_TYPE_BASIC_ZOMBIE_04:
            case MONSTER_TYPE_BASIC_ZOMBIE_05:
            case MONSTER_TYPE_STAND_ZOMBIE_01:
            case MONSTER_TYPE_STAND_ZOMBIE_02:
            case MONSTER_TYPE_GAS_ZOMBIE:
                this.g_ZombieControllerScript.SetZombieState(MONSTER_STATE_IDLE);
                break;
            case MONSTER_TYPE_MID_BOSS_SLIME:
                    break;
            case MONSTER_TYPE_FINAL_BOSS_SLIME:
                    break;
            }
            this.obj_HeadMinon = GameObject.FindGameObjectWithTag("HeadMinion");
			break;
		case MONSTER_STATE_IDLE:
            switch(n_MonsterType) {
            case MONSTER_TYPE_STAND_ZOMBIE_01:
            case MONSTER_TYPE_STAND_ZOMBIE_02:
                // A duration of 0 makes the stand zombie snap to face the head minion every frame
                // while idle.
                this.gameObject.transform.DOLookAt(this.obj_HeadMinon.transform.position, 0.0f);
                break;
            case MONSTER_TYPE_GAS_ZOMBIE:
                break;
            case MONSTER_TYPE_BLOOD_ZOMBIE:
                break;
            }           
			break;
		case MONSTER_STATE_CREATE:
            this.SetMonsterScriptState();
			this.SetMonsterState (MONSTER_STATE_BLANK);
			break;
		case MONSTER_STATE_MOVE:
			break;
		case MONSTER_STATE_ATTACK_START:
            switch(n_MonsterType) {
            case MONSTER_TYPE_STAND_ZOMBIE_01:
            case MONSTER_TYPE_STAND_ZOMBIE_02:
            case MONSTER_TYPE_BLOOD_ZOMBIE:
            case MONSTER_TYPE_HALF_ZOMBIE:
                // The state is not advanced here, so a new one-second look tween toward the head
                // minion starts on every frame this state lasts.
                this.gameObject.transform.DOLookAt(this.obj_HeadMinon.transform.position, 1.0f);
                break;
            case MONSTER_TYPE_GAS_ZOMBIE:
                StartCoroutine(GasZombieAttackPlayer());
                // Moving to ATTACK_ING right away makes sure the gas coroutine starts only once
                // per attack.
                this.SetMonsterState(MONSTER_STATE_ATTACK_ING);
                break;
            case MONSTER_TYPE_MID_BOSS_SLIME:
                    break;
            case MONSTER_TYPE_FINAL_BOSS_SLIME:
                    break;
            }
			break;
		case MONSTER_STATE_ATTACK_ING:
			break;
		case MONSTER_STATE_ATTACK_END:
			break;   
		case MONSTER_STATE_REMOVE:
			// Asks the array manager to drop this monster by its stored index, then parks in IDLE
			// so the removal is not repeated on the next frame.
			this.g_MonsterArrayManagerScript.RemoveGameObjMonster (this.n_MonsterIndex);
			this.SetMonsterState (MONSTER_STATE_IDLE);
			break;
		case MONSTER_STATE_ING_REMOVE:
			break;
		case MONSTER_STATE_ATTACKED_START:
        case MONSTER_STATE_ATTACKED_ING:
			// Being hit sends the monster back to BLANK, which on the next frame redoes the BLANK
			// work: IDLE, child reset and head minion lookup.
			SetMonsterState (MONSTER_STATE_BLANK);
            break;
        }
    }

    /// <summary>
    /// Tweens the local position toward the head minion's position over 1.2 s. After 1 s it also
    /// starts a 1 s rotation to the head minion's angles turned 180° on Y, so the two tweens
    /// overlap for the last 0.2 s of the move.
    /// </summary>
    private IEnumerator GasZombieAttackPlayer() {
        this.obj_HeadMinon = GameObject.FindGameObjectWithTag("HeadMinion");
        this.gameObject.transform.DOLocalMove(this.obj_HeadMinon.transform.position, 1.2f);
        yield return new WaitForSeconds(1.0f);
        this.gameObject.transform.DOLocalRotate(new Vector3(this.obj_HeadMinon.transform.eulerAngles.x, this.obj_HeadMinon.transform.eulerAngles.y + 180, this.obj_HeadMinon.transform.eulerAngles.z), 1.0f);
    }

	void SetBlankToAttack() {
		this.SetMonsterState (MONSTER_STATE_ATTACK_START);
	}

	void SetAttackedToBlank() {
		this.SetMonsterState (MONSTER_STATE_BLANK);
	}

	void SetDefaultDeltaTime() {
		// Sets Unity's global time scale, so it affects every time-scaled system in the game, not
		// just this monster.
		Time.timeScale = 1.0f;
	}
    
    /// <summary>
    /// Maps the direction to a yaw, for example RIGHT → 90° and LEFT → 270°, and turns to it over
    /// 1.5 s; an unmatched value keeps the previous angle, which starts at 0.
    /// </summary>
    public void SetInitDirection(int direction) {
        this.n_ZombieDirection = direction;

        switch(direction) {
            case MOVE_DIRECTION_FORWARD:
                this.f_RotationAngle = 0.0f;
                break;
            case MOVE_DIRECTION_RIGHT:
                this.f_RotationAngle = 90.0f;
                break;
            case MOVE_DIRECTION_BACK:
                this.f_RotationAngle = 180.0f;
                break;
            case MOVE_DIRECTION_LEFT:
                this.f_RotationAngle = 270.0f;
                break;
        }
        this.gameObject.transform.DORotate(new Vector3(0f, f_RotationAngle, 0.0f), 1.5f);
    }

	public void SetMonsterStateMove() {
		this.SetMonsterState (MONSTER_STATE_MOVE);
	}
    
    /// <summary>
    /// Translate defaults to local space, so the step follows the monster's own facing. At speed 1
    /// and 60 fps each call moves about 0.0167 units, and BACK and LEFT negate the vector. Movement
    /// only happens when a caller runs this every frame, because the MOVE state itself does
    /// nothing.
    /// </summary>
    public void MonsterMoving() { 
        switch(n_MoveDirection) {
        case MOVE_DIRECTION_FORWARD:
            gameObject.transform.Translate (Vector3.forward *(f_MonsterMoveSpeed) * Time.deltaTime);
            break;
        case MOVE_DIRECTION_RIGHT:
            gameObject.transform.Translate (Vector3.right *(f_MonsterMoveSpeed) * Time.deltaTime);
            break;
        case MOVE_DIRECTION_BACK:
            gameObject.transform.Translate (Vector3.forward *(f_MonsterMoveSpeed) * Time.deltaTime * -1);
            break;
        case MOVE_DIRECTION_LEFT:
             gameObject.transform.Translate (Vector3.right *(f_MonsterMoveSpeed) * Time.deltaTime * -1);
            break;
        }
	}
}

//////////////////////////////////////////////////////////////////////
