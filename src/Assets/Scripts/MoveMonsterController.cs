/*
 * Holds a state number set from outside. Each frame, while that state is MONSTER_STATE_REMOVE, it
 * disables this object's CapsuleCollider. On touching the head minion it deals damage to it.
 */
using UnityEngine;
using EZ_Sound;

public class MoveMonsterController : _ConstData {

	private MinionArrayManager			g_MinionManagerScript;
	private MonsterManager				g_MonsterManagerScript;

	private MonsterAniController		g_animScript;
	
	private ParticleManager				g_ParticleManagerScript;
	
	private	int	g_nMoveMonsterState;

	void Awake()
	{
		
		if (GameObject.Find ("MinionArrayManager") != null) {
			g_MinionManagerScript	= GameObject.Find ("MinionArrayManager").GetComponent<MinionArrayManager> ();
		}
		
		if (GameObject.Find ("ParticleManager") != null) {
			g_ParticleManagerScript	= GameObject.Find ("ParticleManager").GetComponent<ParticleManager> ();
		}
	}
	
	public void SetMoveMonsterState(int state){
		g_nMoveMonsterState	= state;
	}
	
	void Update()
	{

		MoveMonsterprocess ();

	}
	
	void MoveMonsterprocess(){
		switch (g_nMoveMonsterState) {
            case MONSTER_STATE_BLANK:
            case MONSTER_STATE_IDLE:
            case MONSTER_STATE_CREATE:
            case MONSTER_STATE_UP_DOWN_START:
            case MONSTER_STATE_UP_DOWN_ING:
            case MONSTER_STATE_ATTACKED_START:
            case MONSTER_STATE_ATTACKED_ING:
                break;
            case MONSTER_STATE_REMOVE:
				// Runs every frame while the state stays REMOVE, which keeps the collider switched
				// off.
				gameObject.transform.GetComponent<CapsuleCollider>().enabled = false;
                break;
            case MONSTER_STATE_ING_REMOVE:
                break;
		}
	}
	
	void OnTriggerEnter(Collider other){
		if (other.transform.CompareTag("Sword_Normal")) {
			
		}else if (other.transform.CompareTag("HeadMinion")) {
			// The other collider must carry a MinionController, otherwise this call fails.
			other.transform.GetComponent<MinionController>().PlayerGetDamaged();
		}
	}
}
