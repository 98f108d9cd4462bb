/*
 * Drives one grid-based character each frame: Update calls GameProcess, which runs MinionProcess
 * only while the game state is READY or PLAY and the type is below TYPE_NOT_MOVE_OBJ.
 * MinionProcess dispatches on _state, and the moving states step the transform toward v_toPos
 * through MoveMinionFromTo, which registers the target cell with MinionArrayManager once the
 * character is within 0.2 units. A waiting character keeps facing the head; when the head's
 * trigger touches it, it joins the tail, plays effects and updates save data and achievements.
 * Other members manage stacked children in arrayAddMinions, lock boxes, shader swaps and
 * black-hole objects. All manager references are found by object name in Awake.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening; 

public class MinionController : _ConstData
{
	/// <summary>
	/// Read every frame by MinionProcess and on trigger contact by OnTriggerEnter; it changes only
	/// through SetMinionState.
	/// </summary>
	public MinionState _state;

	protected Ray ray;
	protected RaycastHit hit;

	private MinionArrayManager _minionArrayManager;
	private GameObject objectMinionArrayManager;
	private GameStateManager g_GameStateMangerScript;
	private MonsterArrayManager g_MonsterArrayManagerScript;
	private ArrayManager g_ArrayManagerScript;
	private ParticleManager g_ParticleManagerScript;
	private AudioManager g_AudioManagerScript;
	private AchievementManager g_AchievementManagerScript;
	private UIManagerGameScene g_UIManagerScript;

	private GameObject v_Forward;
	private GameObject v_Back;
	private GameObject v_Right;
	private GameObject v_Left;

	/// <summary>
	/// Slot in MinionArrayManager, handed to RemoveGameObjMinion when a yellow child is released.
	/// </summary>
	private int n_MinionIndex;
	/// <summary>
	/// Types at or above TYPE_NOT_MOVE_OBJ never reach MinionProcess, so they neither move nor
	/// animate from this script.
	/// </summary>
	public int n_MinionType;
	public float f_MinionAttackPower;
	private int n_MovingCount;
	/// <summary>
	/// Current cell versus target cell: RUN copies the target into the current pair on arrival;
	/// setters take Y before X.
	/// </summary>
	private int n_CurXPos;
	private int n_CurYPos;
	private int n_TargetXPos;
	private int n_TargetYPos;
	private bool b_isMoving;
	private float lerpTime;
	private Vector3 v_fromPos;
	private Vector3 v_toPos;
	public float rotationSpeed = 4.04f;
	/// <summary>
	/// Fixed 40 slots; null marks a free slot and occupied slots are parented to this transform.
	/// </summary>
	public GameObject[] arrayAddMinions;

	public GameObject obj_BlackHole_01;
	public GameObject obj_BlackHole_02;
	public GameObject obj_BlackHole_03;
	public GameObject obj_BlackHole_04;
	public GameObject obj_BlackHole_05;
	private bool b_BlackHoleIsActive;

	private MinionAniController g_animScript;
	private int n_CurDirection;
	private int n_PreDirection;
	private float f_distanceBetweenFromTo;
	private float f_distanceBetweenFromToHalf;
	private GameObject toDirObj;

	private bool b_FirstContectMonster;
	/// <summary>
	/// Incremented on every SetCurDirection; SetPreDirection copies it so a caller can compare the
	/// two counts to detect new input.
	/// </summary>
	private int n_CurInputCount;
	private int n_PreInputCount;

	/// <summary>
	/// Degrees per second for every RotateTowards call here.
	/// </summary>
	private float g_fRotationSpeed = 500f;
	private float f_MonsterBodySize;

	/// <summary>
	/// Row of MinionArrayManager.a_SnakeTailArray that this tail segment follows.
	/// </summary>
	private int n_TailIndex;
	private bool b_GetSnakeTail;

	//-----Chanracter Change Color Lock------
	public GameObject[] obj_Character;
	public Shader normal_shader;
	public Shader color_shader;
	private Renderer rend;
	private Renderer rend_head;
	public GameObject obj_LockBox;
	public GameObject obj_LockPreminumBox;
	public GameObject obj_LockSeasonBox;
	public GameObject obj_Shadow;

	private int n_BoomParticleNum;
	private Vector3 v_BoomParticlePos;

	//-----ManualDirectionChange Begin----
	private int n_TopDownlastIndex;
	private int n_HadArryIndex;
	private int n_EndArryIndex;
	private int n_UntilIndex;

	private Vector3 fromPos;
	private Vector3 toPos;
	private Transform obj_HeadMinonTransform;

	private bool b_IsSwipeDone = true;
	private float f_MinionMoveSpeed = 2f;
	//----ManualDirectionChange End----

	void Awake()
	{
		// InitState must run first so the managers exist before InitThisData looks up the array
		// manager.
		this.InitState();
		this.InitThisData();


	}

	// Use this for initialization
	void Start ()
	{
	}

	/// <summary>
	/// Each manager is looked up by name; if the object is absent the field stays null. The four
	/// direction objects are assigned unconditionally and serve only as target rotations for
	/// RotateDirection.
	/// </summary>
	private void InitState()
	{
		if (GameObject.Find("GameStateManager")!=null)
		{	
			g_GameStateMangerScript = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
		}

		if (GameObject.Find("UI_Manager_Script")!=null)
		{	
			g_UIManagerScript = GameObject.Find("UI_Manager_Script").GetComponent<UIManagerGameScene>();
		}

		if (GameObject.Find("ArrayManager")!=null)
		{	
			g_ArrayManagerScript = GameObject.Find("ArrayManager").GetComponent<ArrayManager>();
		}

		if (GameObject.Find("ParticleManager")!=null)
		{	
			g_ParticleManagerScript = GameObject.Find("ParticleManager").GetComponent<ParticleManager>();
		}

		if (GameObject.Find("MonsterArrayManager")!=null)
		{	
			g_MonsterArrayManagerScript = GameObject.Find("MonsterArrayManager").GetComponent<MonsterArrayManager>();
		}

		if (GameObject.Find("AudioManager")!=null)
		{	
			g_AudioManagerScript = GameObject.Find("AudioManager").GetComponent<AudioManager>();
		}

		if (GameObject.Find("AchievementManager")!=null)
		{	
			g_AchievementManagerScript = GameObject.Find("AchievementManager").GetComponent<AchievementManager>();
		}

		v_Forward = GameObject.Find("Direction_Forward");
		v_Back = GameObject.Find("Direction_Back");
		v_Right = GameObject.Find("Direction_Right");
		v_Left = GameObject.Find("Direction_Left");
	}

	private void InitThisData()
	{
		var obj = GameObject.Find ("MinionArrayManager");
							
		if (obj != null) {
			_minionArrayManager = obj.GetComponent<MinionArrayManager> ();
		}

		// Replaces any array assigned in the inspector with 40 empty slots.
		arrayAddMinions = new GameObject[40];
		n_CurDirection = MOVE_DIRECTION_FORWARD;
	}

	/// <summary>
	/// Releases every child from the last slot down: makes it kinematic without gravity, passes it
	/// to EnableGameObject, detaches it and clears the slot. It runs every frame while in REMOVE,
	/// but after the first pass the slots are empty, so later passes do nothing.
	/// </summary>
	private void InitStateData()
	{
		for(int length = arrayAddMinions.Length-1; length > -1; length--)
		{
			if(arrayAddMinions[length] != null)
			{
				arrayAddMinions[length].GetComponent<Rigidbody>().useGravity = false;
				arrayAddMinions[length].GetComponent<Rigidbody>().isKinematic = true;

				this.EnableGameObject(arrayAddMinions[length].GetComponent<MinionController>().GetMinionType(), arrayAddMinions[length].GetComponent<MinionController>().GetArrayMinionIndex());

				arrayAddMinions[length].transform.parent = null;
				arrayAddMinions[length] = null;
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		this.GameProcess();
	}

	protected virtual void OnEnable()  
	{
		// UpdateSecond does nothing but reschedule itself every 3 seconds, so this starts a
		// repeating timer 1 second after enabling.
		Invoke("UpdateSecond", 1);
	}

	public void SetArrayMinionIndex(int index)
	{
		n_MinionIndex = index;
	}

	public int GetArrayMinionIndex()
	{
		return n_MinionIndex;
	}

	public void SetMinionType(int type)
	{
		n_MinionType = type;
	}

	public void SetMinionAnimScript()
	{
		g_animScript = this.gameObject.GetComponentInChildren<MinionAniController> ();
	}

	public void SetVisibleSword(int minionType, bool isVisible, int itemArray)
	{
		g_animScript.SetSwrodActive (minionType, isVisible, itemArray);
	}

	public void SetVisibleAccessry(bool state)
	{
		g_animScript.SetSubAccessoryState (state);
	}

	public void SlashAniStart()
	{
		g_animScript.SlashAniStart ();
	}

	public void ShotgunAniStart()
	{
		g_animScript.ShotgunAniStart (n_CurDirection);
	}

	/// <summary>
	/// Y comes before X here and in SetTargetXYPos.
	/// </summary>
	public void SetCurrentXYPos(int curYPos, int curXPos)
	{
		n_CurYPos = curYPos;
		n_CurXPos = curXPos;
	}

	public int GetCurXPos()
	{
		return n_CurXPos;
	}

	public int GetCurYPos()
	{
		return n_CurYPos;
	}

	public void SetTargetXYPos(int targetYPos, int targetXPos)
	{
		n_TargetYPos = targetYPos;
		n_TargetXPos = targetXPos;
	}

	/// <summary>
	/// Returns the target cell, not the current one; GetCurXPos gives the current cell.
	/// </summary>
	public int GetXPos()
	{
		return n_TargetXPos;
	}

	public int GetYPos()
	{
		return n_TargetYPos;
	}

	public void SetInitDirection(float angle)
	{
		this.gameObject.transform.localEulerAngles = new Vector3(0, angle, 0);
		n_CurDirection = MOVE_DIRECTION_FORWARD;
	}

	public void SetInitRotation(float Xangle, float Yangle, float Zangle)
	{
		this.gameObject.transform.localEulerAngles = new Vector3(Xangle, Yangle, Zangle);
	}

	public void SetCurDirection(int direction)
	{
		n_CurDirection = direction;
		n_CurInputCount++;
	}

	public void SetPreDirection()
	{
		n_PreDirection = n_CurDirection;
		n_PreInputCount = n_CurInputCount;
	}

	public int GetCurDirection()
	{
		return n_CurDirection;
	}

	public int GetPreDirection()
	{
		return n_PreDirection;
	}

	public int GetCurInputCount()
	{
		return n_CurInputCount;
	}

	public int GetPreInputCount()
	{
		return n_PreInputCount;
	}

	public void SetMinionIsMoving(bool moveState)
	{
		b_isMoving = moveState;
	}

	public bool GetIsMinionMoving()
	{
		return b_isMoving;
	}

	public void SetMinionIsSwipeDone(bool swipeState)
	{
		b_IsSwipeDone = swipeState;
	}

	public bool GetIsSwipeDone()
	{
		return b_IsSwipeDone;
	}

	public int GetMinionType()
	{
		return n_MinionType;
	}

	public void SetMinionState(MinionState state)
	{
		_state = state;
	}

	public MinionState GetMinionState()
	{
		return  _state;
	}

	public void SetFromPos(Vector3 pos)
	{
		v_fromPos = pos;
	}

	public void SetToPos(Vector3 pos)
	{
		v_toPos = pos;
	}

	public void SetFirstContectMonster(bool state)
	{
		b_FirstContectMonster = state;
	}

	public bool GetFirstContectMonster()
	{
		return b_FirstContectMonster;
	}

	public void SetReadyGetSnakeTail(bool state)
	{
		b_GetSnakeTail = state;
	}

	public void SetSnakeTailIndex(int index)
	{
		n_TailIndex = index;
	}

	public int GetSnakeTailIndex()
	{
		return n_TailIndex;
	}

	private void GameProcess()
	{
		// Every other game state leaves the character untouched for that frame.
		switch(g_GameStateMangerScript.GetGameState())
		{
			case (int)GameState.READY:
			case (int)GameState.PLAY:
				{
				if(n_MinionType < TYPE_NOT_MOVE_OBJ)
				{
					MinionProcess();
				}
			}
				break;
		}
	}
		
	private void UpdateSecond()
	{
		Invoke("UpdateSecond", 3);
	}

	public void SetHeadMinionTransform(Transform headMinion)
	{
		obj_HeadMinonTransform = headMinion;
	}

	private void MinionProcess()
	{
		switch(_state)
		{
		case MinionState.IDLE:
			break;

	case MinionState.LOCK:
		SetMinionMotion(MinionState.LOCK);
		break;

		case MinionState.WAIT_FOR_HEAD:

			if(obj_HeadMinonTransform != null)
			{
				// A zero duration snaps the rotation, so the character faces the head every frame
				// rather than tweening.
				transform.DOLookAt(obj_HeadMinonTransform.position, 0);
			}

			break;

		case MinionState.CREATED_RUN:
			
			// Movement runs only while b_isMoving is set; MoveMinionFromTo clears it on arrival.
			if(b_isMoving)
			{
				SetMinionMotion(MinionState.RUN);
				MoveMinionFromTo(v_fromPos, v_toPos);
			}
			break;

		case MinionState.TAIL_CREATED:
			break;

		case MinionState.TAIL_CREATED_RUN:
			if(b_isMoving)
			{
				// The target is recomputed every frame: column 0 of the tail row is Y and column 1
				// is X, converted to a world position through arrayMinionsVectorPos.
				n_TargetYPos = _minionArrayManager.a_SnakeTailArray[n_TailIndex, 0];
				n_TargetXPos = _minionArrayManager.a_SnakeTailArray[n_TailIndex, 1];
				v_toPos = _minionArrayManager.arrayMinionsVectorPos[n_TargetYPos, n_TargetXPos];
				this.gameObject.transform.LookAt(v_toPos);
				MoveMinionFromTo(this.gameObject.transform.position, v_toPos);
			}
			break;
		case MinionState.RUN:
			// Unlike the creation states, RUN rotates and moves every frame whether or not
			// b_isMoving is set.
			this.RotateDirection();
			MoveMinionFromTo(v_fromPos, v_toPos);
			break;
		case MinionState.REMOVE:
			InitStateData();
			break;

		case MinionState.DIE_ON:
			break;
	 case MinionState.FLOORCLEAR:
			SetMinionMotion(MinionState.FLOORCLEAR);
		 break;
		}
	}

	/// <summary>
	/// The fromPos argument is ignored; the distance is measured before the step, so arrival is
	/// detected one frame after the step that brings it within 0.2. MoveTowards never overshoots:
	/// at a distance of 0.25 and a step of 0.1, the next frame sees 0.15 and stops.
	/// </summary>
	private void MoveMinionFromTo(Vector3 fromPos, Vector3 toPos)
	{
		f_distanceBetweenFromTo = Vector3.Distance(this.gameObject.transform.position, toPos);

		this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position, toPos, Time.deltaTime * GameManager.Instance.F_MinionMoveSpeed);

		if(f_distanceBetweenFromTo <= 0.2f)
		{
			SetMinionIsMoving(false);
			switch(_state)
			{
		case MinionState.CREATED_RUN:
			// The creation states snap exactly onto toPos before registering the cell; RUN only
			// records the cell and leaves the position where the step ended.
			this.gameObject.transform.position = toPos;
			_minionArrayManager.SetMinionToArray(this, n_TargetYPos, n_TargetXPos);
					// Only the animation changes to RUN; _state stays CREATED_RUN.
					SetMinionMotion(MinionState.RUN);
			break;

		case MinionState.RUN:
			SetCurrentXYPos(n_TargetYPos, n_TargetXPos);
			break;
			
			case MinionState.TAIL_CREATED:
			break;
				
			case MinionState.TAIL_CREATED_RUN:
			this.gameObject.transform.position = toPos;
					_minionArrayManager.SetMinionToArray(this, n_TargetYPos, n_TargetXPos);
				break;
			}
		}
	}

	/// <summary>
	/// Teleports straight to toPos and registers the target cell in the same call, without the
	/// gradual step.
	/// </summary>
	private void MoveMinionForceFromTo(Vector3 fromPos, Vector3 toPos)
	{
		this.gameObject.transform.position = new Vector3(toPos.x, toPos.y, toPos.z);

		SetMinionIsMoving(false);
		_minionArrayManager.SetMinionToArray(this, n_TargetYPos, n_TargetXPos);
	}

	public void SetCurDistanceFromTo(float distance)
	{
		f_distanceBetweenFromTo = distance;
	}

	public float GetCurDistanceFromTo()
	{
		return f_distanceBetweenFromTo;
	}

	/// <summary>
	/// A direction matching none of the four cases keeps the previous toDirObj. The turn is capped
	/// at 500 times deltaTime degrees, about 8.3 degrees per frame at 60 fps.
	/// </summary>
	private void RotateDirection()
	{
		switch(n_CurDirection)
		{
		case MOVE_DIRECTION_FORWARD:
			toDirObj = v_Forward;
			break;
		case MOVE_DIRECTION_RIGHT:
			toDirObj = v_Right;
			break;
		case MOVE_DIRECTION_BACK:
			toDirObj = v_Back;
			break;
		case MOVE_DIRECTION_LEFT:
			toDirObj = v_Left;
			break;
		}
		transform.rotation = Quaternion.RotateTowards(transform.rotation, toDirObj.transform.rotation, g_fRotationSpeed * Time.deltaTime);
	}


	private void SnakeTailRotateDirection(int direction)
	{
		switch(direction)
		{
		case MOVE_DIRECTION_FORWARD:
			toDirObj = v_Forward;
			break;
		case MOVE_DIRECTION_RIGHT:
			toDirObj = v_Right;
			break;
		case MOVE_DIRECTION_BACK:
			toDirObj = v_Back;
			break;
		case MOVE_DIRECTION_LEFT:
			toDirObj = v_Left;
			break;
		}
		transform.rotation = Quaternion.RotateTowards(transform.rotation, toDirObj.transform.rotation, g_fRotationSpeed * Time.deltaTime);
	}

	public void SetMinionMotion(MinionState motionState)
	{
		g_animScript.SetAniState ((int)motionState);
	}

	public void SetMinionMotionSpeed(float speed)
	{
		g_animScript.SetAniMotionSpeed (speed);
	}

	private void RotateToDir(Vector3 dir)
	{
		// Skipping the zero vector avoids asking LookRotation for an undefined facing.
		if(dir != Vector3.zero)
		{
			this.gameObject.transform.rotation = Quaternion.RotateTowards(this.gameObject.transform.rotation, Quaternion.LookRotation(dir), g_fRotationSpeed * Time.deltaTime);
		}
	}

	/// <summary>
	/// Only yellow children are removed from the array manager; the other listed types fall through
	/// with no effect.
	/// </summary>
	private void EnableGameObject(int type, int index)
	{
		switch(type)
		{
		case MINION_TYPE_YELLOW:
			_minionArrayManager.RemoveGameObjMinion(index);
			break;
		case MINION_TYPE_GREEN:
			break;
		case MINION_TYPE_RED:
			break;
		case MINION_TYPE_BLUE:
			break;
		}
	}

	/// <summary>
	/// Fills the first free slot; when all 40 are occupied the object is neither stored nor
	/// parented.
	/// </summary>
	public void AddUpArrayMinion(GameObject MinionObj)
	{
		for(int length = 0; length < arrayAddMinions.Length; length++)
		{
			if(arrayAddMinions[length] == null)
			{
				arrayAddMinions[length] = MinionObj;
				arrayAddMinions[length].transform.parent = this.transform;
				break;
			}
		}
	}

	/// <summary>
	/// Releases children exactly as InitStateData does; it returns true only when no slot was
	/// occupied at the time of the call.
	/// </summary>
	public bool RemoveAllDone()
	{
		bool allDone = true;

		for(int length = arrayAddMinions.Length-1; length > -1; length--)
		{
			if(arrayAddMinions[length] != null)
			{
				allDone = false;

				arrayAddMinions[length].GetComponent<Rigidbody>().useGravity = false;
				arrayAddMinions[length].GetComponent<Rigidbody>().isKinematic = true;

				this.EnableGameObject(arrayAddMinions[length].GetComponent<MinionController>().GetMinionType(), arrayAddMinions[length].GetComponent<MinionController>().GetArrayMinionIndex());

				arrayAddMinions[length].transform.parent = null;
				arrayAddMinions[length] = null;
			}
		}

		return allDone;
	}

	/// <summary>
	/// Hands the object to the caller and frees the slot without unparenting it; the index must lie
	/// between 0 and 39.
	/// </summary>
	public GameObject GetTopMinion(int index)
	{
		GameObject obj = arrayAddMinions [index];
		arrayAddMinions [index] = null;

		return obj;
	}

	public void SetScaleUp()
	{
		int numOfUpMinion = 0;
		float size = 1.0f;

		for(int length = 0; length < arrayAddMinions.Length; length++)
		{
			if(arrayAddMinions[length] != null)
			{
				arrayAddMinions[length].GetComponent<MinionController>().SetMinionState(MinionState.REMOVE);
				numOfUpMinion++;
			}
		}

		// Scale grows 0.1 per child, so three children give 1.3 on every axis; the children are
		// marked REMOVE but stay in the array until their own frame releases them.
		size = size + (numOfUpMinion*0.1f);
		this.gameObject.transform.localScale = new Vector3(size, size, size);
	}

	public int GetCountUpMinions()
	{
		int numOfUpMinion = 0;
		for(int length = 0; length < arrayAddMinions.Length; length++)
		{
			if(arrayAddMinions[length] != null)
			{
				numOfUpMinion++;
			}
		}

		return numOfUpMinion;
	}

	/// <summary>
	/// With a start of 2 and an add of 3, the fields become 2, 3 and 5.
	/// </summary>
	public void SetScanArrayIndex(int startIndex, int addIndex)
	{
		n_HadArryIndex = startIndex;
		n_UntilIndex = n_HadArryIndex + 1;
		n_EndArryIndex = startIndex + addIndex;
	}

	public void SetMinionMoveSpeed(float speed)
	{
		f_MinionMoveSpeed = speed;
	}

	public float GetHeadMinionMoveSpeed()
	{
		return f_MinionMoveSpeed;
	}

	private void OnTriggerEnter(Collider other)
	{
		switch(_state)
		{
		case MinionState.IDLE:
			break;
		case MinionState.RUN:
			break;
		case MinionState.WAIT_FOR_HEAD:
			// Both tags are required, so a waiting character is collected only by the head.
			if((other.gameObject.CompareTag("HeadMinion")) && (this.gameObject.CompareTag("Minion")))
			{
				// The puff is placed 0.2 above the character's position.
				g_ParticleManagerScript.SetBoomParticle(PARTICLE_SMOKE_PUFF, new Vector3(this.gameObject.transform.position.x, (this.gameObject.transform.position.y+0.2f),this.gameObject.transform.position.z), 1, false, null, MOVE_DIRECTION_NULL);
				this.MinionSaveSound();
				SetMinionMotion(MinionState.TAIL_CREATED);
				SetMinionState(MinionState.TAIL_CREATED_RUN);
				// The TAIL_CREATED animation plays for 0.85 seconds before MotionRun switches the
				// animation to RUN; the state is already TAIL_CREATED_RUN, but it moves only once
				// b_isMoving is set.
				Invoke("MotionRun", 0.85f);
				// Takes the last index reported by GetSnakeTailCount at this moment as this
				// segment's tail row.
				SetSnakeTailIndex((_minionArrayManager.GetSnakeTailCount()-1));
				g_UIManagerScript.DiscountVictim();

				//Save
				GameManager.Instance.SaveData.SaveData_Save_Survivor_Count++;
				// The count is incremented and saved before the achievement check reads it.
				GameManager.Instance.Save ();
				g_AchievementManagerScript.Achievement_Survivor_Count (GameManager.Instance.SaveData.SaveData_Save_Survivor_Count);
			}
			break;
		case MinionState.GAME_FAIL:
			break;
		}
	}

	private void MinionSaveSound()
	{
		g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_TAKE_VICTIM);

		// The shared pickup sound always plays; the male or female voice is added only for the
		// listed survivor types.
		if(n_MinionType == MINION_TYPE_SURVIVOR_OFFICEMAN_01 || n_MinionType == MINION_TYPE_SURVIVOR_OFFICEMAN_02 || n_MinionType == MINION_TYPE_SURVIVOR_OFFICEMAN_03 ||  n_MinionType == MINION_TYPE_SURVIVOR_OFFICEMAN_04 || n_MinionType == MINION_TYPE_SURVIVOR_OFFICEMAN_05)
		{
			g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_VICTIM_MALE_SAVE);
		}
		else if(n_MinionType == MINION_TYPE_SURVIVOR_OFFICELADY_01)
		{
			g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_VICTIM_FEMALE_SAVE);
		}
	}

	private void MotionRun()
	{
		SetMinionMotion(MinionState.RUN);
	}

	public void PlayerGetDamaged()
	{
		_minionArrayManager.HeadMinionDie (MinionState.DIE_ON);
	}

	/// <summary>
	/// Alternates the shaders six times at 0.1-second steps, about 1.1 seconds in all. rend must
	/// already be set, which happens in the lock and unlock colour methods. The capsule collider is
	/// re-enabled only if the game is still in the PLAY state.
	/// </summary>
	IEnumerator GetDamaged(int index)
	{
		rend.material.shader = color_shader;
		yield return new WaitForSeconds (0.1f);
		rend.material.shader = normal_shader;
		yield return new WaitForSeconds (0.1f);
		rend.material.shader = color_shader;
		yield return new WaitForSeconds (0.1f);
		rend.material.shader = normal_shader;
		yield return new WaitForSeconds (0.1f);
		rend.material.shader = color_shader;
		yield return new WaitForSeconds (0.1f);
		rend.material.shader = normal_shader;
		yield return new WaitForSeconds (0.1f);
		rend.material.shader = color_shader;
		yield return new WaitForSeconds (0.1f);
		rend.material.shader = normal_shader;
		yield return new WaitForSeconds (0.1f);
		rend.material.shader = color_shader;
		yield return new WaitForSeconds (0.1f);
		rend.material.shader = normal_shader;
		yield return new WaitForSeconds (0.1f);
		rend.material.shader = color_shader;
		yield return new WaitForSeconds (0.1f);
		rend.material.shader = normal_shader;

		if(g_GameStateMangerScript.GetGameState() == GAME_STATE_PLAY)
		{ 
			this.gameObject.transform.GetComponent<CapsuleCollider>().enabled = true;
		}

		yield return null;
	}

	/// <summary>
	/// Accepts 0, 1 or 99; any other value changes nothing, and 0 leaves the season box as it is.
	/// </summary>
	public void CharacterLockBoxVisibleState(bool state, int preminum)
	{
		if (preminum == 0)
		{
			obj_LockBox.SetActive (state);
			if (obj_LockPreminumBox != null)
			{
				obj_LockPreminumBox.SetActive (!state);
			}
		}
		else if (preminum == 1)
		{
			obj_LockBox.SetActive (!state);
			if (obj_LockPreminumBox != null)
			{
				obj_LockPreminumBox.SetActive (state);
			}
			if (obj_LockSeasonBox != null)
			{
				obj_LockSeasonBox.SetActive (false);
			}
		}
		else if (preminum == 99)
		{
			if (obj_LockBox != null)
			{
				obj_LockBox.SetActive (false);
			}
			if (obj_LockPreminumBox != null)
			{
				obj_LockPreminumBox.SetActive (false);
			}
			if (obj_LockSeasonBox != null)
			{
				obj_LockSeasonBox.SetActive (false);
			}
		}
	}

	public void ShadowVisibleState(bool state)
	{
		obj_Shadow.SetActive (state);
	}

	/// <summary>
	/// Depth-first; it sets the parent's layer before visiting its children.
	/// </summary>
	public void SetLayerRecursively(GameObject obj, int newLayer)
	{
		if (null == obj) {
			return;
		}

		obj.layer = newLayer;

		foreach (Transform child in obj.transform) {
			if (null == child) {
				continue;
			}
				SetLayerRecursively(child.gameObject, newLayer);
		}
	}

	/// <summary>
	/// Returns the game to PLAY before putting this character back into RUN.
	/// </summary>
	private void SkillUseDoneToRun()
	{
		g_GameStateMangerScript.SetGameState(GAME_STATE_PLAY);
		this.SetMinionState(MinionState.RUN);
	}

	/// <summary>
	/// Applies to every entry, so afterwards rend refers to the last renderer found.
	/// </summary>
	public void LockCharacterChangeColor()
	{
		for (int i = 0; i < obj_Character.Length; i++) 
		{
			rend = obj_Character[i].transform.GetComponentInChildren<SkinnedMeshRenderer>();
			if (rend != null)
			{
				rend.material.shader = color_shader;
			}
			obj_Character [i].transform.GetComponentInChildren<MinionAniController> ().LockChangeColorAccessory ();
		}
	}

	/// <summary>
	/// Only the first active entry is restored; the loop stops there.
	/// </summary>
	public void UnlockCharacterChangeColor()
	{
		for (int i = 0; i < obj_Character.Length; i++) 
		{
			if (obj_Character[i].activeSelf)
			{
				rend = obj_Character[i].transform.GetComponentInChildren<SkinnedMeshRenderer>();
				if (rend != null)
				{
					rend.material.shader = normal_shader;
				}
				obj_Character [i].transform.GetComponentInChildren<MinionAniController> ().UnlockChangeColorAccessory ();
				break;
			}
		}
	}

	/// <summary>
	/// Scales 1 to 5 each map to one object; any other value is ignored.
	/// </summary>
	public void SetActiveBlackHole(bool blackState, int scale)
	{
		if(scale == 1)
		{
			obj_BlackHole_01.SetActive(blackState);
		}
		else if(scale == 2)
		{
			obj_BlackHole_02.SetActive(blackState);
		}
		else if(scale == 3)
		{
			obj_BlackHole_03.SetActive(blackState);
		}
		else if(scale == 4)
		{
			obj_BlackHole_04.SetActive(blackState);
		}
		else if(scale == 5)
		{
			obj_BlackHole_05.SetActive(blackState);
		}
	}
}
