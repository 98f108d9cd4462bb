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
            case 10101:
            case 10102:
            case 10103:
            case 10104:
            case 10105:
            case 10110:
            case 10111:
                break;
            case 10106:
				gameObject.transform.GetComponent<CapsuleCollider>().enabled = false;
                break;
            case 10117:
                break;
		}
	}
	
	void OnTriggerEnter(Collider other){
		if (other.transform.CompareTag("Sword_Normal")) {
			
		}else if (other.transform.CompareTag("HeadMinion")) {
			other.transform.GetComponent<MinionController>().PlayerGetDamaged();
		}
	}
}
