/*
 * Controls one zombie's visible models, its create step and its collision results, and reports
 * back to the parent MonsterManager. Awake hides every model; MonsterManager later sets the type
 * and the CREATE state, and the next Update shows model 0 as the living body and tags the object
 * "ZombieBody". OnTriggerEnter then settles each touch: an armed head minion or a shotgun bullet
 * swaps in the death models and marks the parent for removal, an unarmed head minion gets bitten,
 * and half zombies only play a stepped pose. Kills by the head minion also raise the saved kill
 * count and report it to achievements and the leaderboard.
 */
using UnityEngine;
using DG.Tweening;

public class ZombieController : _ConstData {
	/////////////////////////////////////////////////////////////////////
	private MinionArrayManager				 g_MinionManagerScript;
	private MonsterManager					 g_MonsterManagerScript;
	private MonsterAniController			 g_animScript;
	private ParticleManager					 g_ParticleManagerScript;
	private AudioManager					 g_AudioManagerScript;
	private AchievementManager				 g_AchievementManagerScript;
	/////////////////////////////////////////////////////////////////////
	private int								 n_MoveDirection;

	private float							 f_MoveSpeed = 1;

	/// <summary>
	/// Index 0 is the living body model and higher indices are the models shown after death; the
	/// array must not be empty, because CREATE reads g_animScript from index 0.
	/// </summary>
	public GameObject[]						 obj_Monster;
	/// <summary>
	/// Optional head object, shown for 1.5 s after a kill and hidden again by ZombieHeadDisappear.
	/// </summary>
	public GameObject						 obj_Zombie_Head;
	//////////////////////////////////////////////////////////////////////
	private float							 angle;

	private float							 f_TargetHeight;

	private int								 g_nZombieState;
	private int                              n_ZombieType;
	//////////////////////////////////////////////////////////////////////
	void Awake() {
		if (GameObject.Find("MinionArrayManager") != null) {
			g_MinionManagerScript = GameObject.Find("MinionArrayManager").GetComponent<MinionArrayManager>();
		}
		if (GameObject.Find("ParticleManager") != null) {
			g_ParticleManagerScript = GameObject.Find("ParticleManager").GetComponent<ParticleManager>();
		}
		if (GameObject.Find("AudioManager") != null) {
			g_AudioManagerScript = GameObject.Find("AudioManager").GetComponent<AudioManager>();
		}
		if (GameObject.Find("AchievementManager") != null) {
			g_AchievementManagerScript = GameObject.Find("AchievementManager").GetComponent<AchievementManager>();
		}
		// The parent MonsterManager is cached for AttackToHeadminion; hiding every model here
		// keeps the zombie invisible until the CREATE state runs.
		g_MonsterManagerScript = this.gameObject.GetComponentInParent<MonsterManager>();
		for (int i = 0; i < obj_Monster.Length; i++) {
			obj_Monster[i].SetActive(false);
		}
	}
	///////////////////////서브 클래스로부터 데이터 정보 받는 함수/////////////////////////
	//////////////////////////////////////////////////////////////////////
	//1. 자신의 상태.
	public void SetZombieState(int state) {
		g_nZombieState = state;
	}
	//2. 자신의 종류.
	public void SetZombieType(int type) {
		this.n_ZombieType = type;
	}
	void Update () {
		ZombieProcess();
	}
	/////////////////////////////////////////////////////////////////////
	////////////////////// Class main statement body ////////////////////
	//////////////////////////////////////////////////////////////////////
	private void ZombieProcess() {
		switch(g_nZombieState) {
		case MONSTER_STATE_BLANK:
		case MONSTER_STATE_IDLE:
			break;
		// Shows only the body model, hides the head and the death models, and plays the create
		// animation. It then drops to IDLE so this runs once per CREATE.
		case MONSTER_STATE_CREATE:
				for (int i = 0; i < obj_Monster.Length; i++) {
					if (i == 0) {
						obj_Monster[i].SetActive(true);
						g_animScript = obj_Monster[i].transform.GetComponent<MonsterAniController>();
						// OnTriggerEnter acts only on this tag, so a zombie that never went
						// through CREATE ignores hits.
						this.gameObject.tag = "ZombieBody";
					} else {
						if (obj_Zombie_Head != null) {
							obj_Zombie_Head.SetActive(false);
						}
				
						obj_Monster[i].SetActive(false);
					}
				}
				g_animScript.SetAniState(MONSTER_STATE_CREATE);
				SetZombieState(MONSTER_STATE_IDLE);
			break;
		case MONSTER_STATE_ATTACK_START:
			break;
		case MONSTER_STATE_ATTACKED_START:
		case MONSTER_STATE_ATTACK_ING:
		case MONSTER_STATE_ATTACK_END:
			break;
		case MONSTER_STATE_ATTACKED_ING:
			break;
		case MONSTER_STATE_UP_DOWN_START:
			break;
		case MONSTER_STATE_UP_DOWN_ING:
			break;
		case MONSTER_STATE_STEPPED:
			break;
		}
	}

	private void OnTriggerEnter(Collider other) {

			if (n_ZombieType == MONSTER_TYPE_STAND_ZOMBIE_01 || n_ZombieType == MONSTER_TYPE_STAND_ZOMBIE_02 || n_ZombieType == MONSTER_TYPE_GAS_ZOMBIE
				|| n_ZombieType == MONSTER_TYPE_BLOOD_ZOMBIE) {
				if (this.gameObject.transform.CompareTag ("ZombieBody")) {
					if (other.transform.CompareTag ("HeadMinion")) {
					// A weapon or the samurai boost makes the touch a kill; without either the
					// zombie bites instead.
					if (this.g_MinionManagerScript.GetIsHadWeapon() || this.g_MinionManagerScript.GetSamuraiBoost()) {
						for (int i = 0; i < obj_Monster.Length; i++) {
							if (i == 0) {
								obj_Monster[i].SetActive (false);
							} else {
								if (obj_Zombie_Head != null) {
									obj_Zombie_Head.SetActive (true);
									Invoke ("ZombieHeadDisappear", 1.5f);
								}
								obj_Monster[i].SetActive (true);
								g_animScript = obj_Monster [i].transform.GetComponent<MonsterAniController> ();
							}
						}

						this.g_MinionManagerScript.HeadMinionWeaponIsVisble (false);
						this.g_MinionManagerScript.WeaponEffectStart();

						this.g_AudioManagerScript.Audio_Play_Effect (AUDIO_EFFECT_ZOMBIE_DIE);

						ParticleBloodSplatterKind();
						// ING_REMOVE is a state MonsterManager does nothing in, so the dead zombie
						// stays put until some other code changes its state.
						this.gameObject.GetComponentInParent<MonsterManager> ().SetMonsterState (MONSTER_STATE_ING_REMOVE);
						
						// With the capsule collider off no more trigger events come in, so each
						// kill is counted only once.
						this.gameObject.GetComponent<CapsuleCollider> ().enabled = false;
						// 킬 좀비 수
						GameManager.Instance.SaveData.SaveData_Kill_Zombie_Count++;
						GameManager.Instance.Save ();
						// 업적수치
						this.g_AchievementManagerScript.Achievement_Kill_Zombie(GameManager.Instance.SaveData.SaveData_Kill_Zombie_Count);
						// 리더보드 수치
						this.g_AchievementManagerScript.LeaderBoard_rank_kill_zombie(GameManager.Instance.SaveData.SaveData_Kill_Zombie_Count);
					} else {//좀비와 헤드소형이 맞닿으면 헤드소형의 체력을 감소시킨다.
						AttackToHeadminion(other);
					}
				} else if (other.transform.CompareTag ("ShotgunBullet")) {
								for (int i = 0; i < obj_Monster.Length; i++) {
									if (i == 0) {
										obj_Monster [i].SetActive (false);
									} else {
										if (obj_Zombie_Head != null) {
											obj_Zombie_Head.SetActive (true);
											Invoke ("ZombieHeadDisappear", 1.5f);
										}
										obj_Monster [i].SetActive (true);
										g_animScript = obj_Monster [i].transform.GetComponent<MonsterAniController> ();
									}
								}
                                this.g_AudioManagerScript.Audio_Play_Effect (AUDIO_EFFECT_ZOMBIE_DIE);
                                ParticleBloodSplatterKind();
                                this.gameObject.GetComponentInParent<MonsterManager> ().SetMonsterState (MONSTER_STATE_ING_REMOVE);
                                this.gameObject.GetComponent<CapsuleCollider> ().enabled = false;

								other.transform.GetComponent<ItemController> ().SelfDestoryItem ();
								Invoke ("ZombieHeadDisappear", 1.5f);
				}
			}

		} else if (n_ZombieType == MONSTER_TYPE_HALF_ZOMBIE) {
			// g_animScript is set only by CREATE or by a death swap, so this guard skips stepped
			// poses before creation.
			if (this.g_animScript != null) {
				if (other.transform.CompareTag ("HeadMinion") || other.transform.CompareTag ("TailMinion")) {
					this.g_AudioManagerScript.Audio_Play_Effect (AUDIO_EFFECT_ZOMBIE_STEPPED);
					this.g_animScript.SetAniState (MONSTER_STATE_STEPPED);
					// The stepped pose lasts 0.1 s before MotionBackToIdle returns to idle.
					Invoke ("MotionBackToIdle", 0.1f);
				}
			}
		}
	}

	void MotionBackToIdle() {
		this.g_animScript.SetAniState (MONSTER_STATE_IDLE);
	}

	/// <summary>
	/// Damages the touching minion and puts this controller, its animation and the parent
	/// MonsterManager into ATTACK_START; the parent then keeps turning toward the head minion.
	/// </summary>
	public void AttackToHeadminion(Collider other) {
		this.g_AudioManagerScript.Audio_Play_Effect (AUDIO_EFFECT_ZOMBIE_EAT);

		other.transform.GetComponent<MinionController> ().PlayerGetDamaged ();
		SetZombieState (MONSTER_STATE_ATTACK_START);
		g_animScript.SetAniState (MONSTER_STATE_ATTACK_START);
		g_MonsterManagerScript.SetMonsterState (MONSTER_STATE_ATTACK_START);
	}

	private void ParticleBloodSplatterKind() {
		// Gas zombies burst in blue blood and every other type in red, spawned one unit above the
		// zombie's position.
		if (this.n_ZombieType == MONSTER_TYPE_GAS_ZOMBIE) {
			this.g_ParticleManagerScript.SetBoomParticle (
				PARTICLE_BLUE_BLOOD_SPLATTER,
				new Vector3 (this.gameObject.transform.position.x, this.gameObject.transform.position.y + 1, this.gameObject.transform.position.z),
				1f, false, null, MOVE_DIRECTION_NULL);
		} else {
			this.g_ParticleManagerScript.SetBoomParticle (
				PARTICLE_BLOOD_SPLATTER,
				new Vector3 (this.gameObject.transform.position.x, this.gameObject.transform.position.y + 1, this.gameObject.transform.position.z),
				1f, false, null, MOVE_DIRECTION_NULL);
		}
	}
		
	void ZombieHeadDisappear() {
		if (this.obj_Zombie_Head != null) {
			this.obj_Zombie_Head.SetActive (false);
		}
	}
}

//////////////////////////////////////////////////////////////////////
