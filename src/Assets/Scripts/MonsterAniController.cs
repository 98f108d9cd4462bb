/*
 * Wraps the Animator's integer parameter "State" and forwards animation-event requests for gas and
 * acid to the attack-area controller, doing nothing when no attack area was assigned at Awake.
 */
using UnityEngine;

public class MonsterAniController : _ConstData
{
	public GameObject obj_AttackArea;

	private ZombieAttackAreaController g_zombieAttackAreaScript;

	private Animator anim;

	void Awake()
	{
		anim = GetComponent<Animator>();
		if(obj_AttackArea != null)
		{
			g_zombieAttackAreaScript = obj_AttackArea.transform.GetComponent<ZombieAttackAreaController>();
		}
	}

	public void SetAniState(int state)
	{
		anim.SetInteger("State", state);
	}

	public void CreateBlownGas()
	{
		if(g_zombieAttackAreaScript != null)
		{
			g_zombieAttackAreaScript.CreateBlownGasParticle();
		}
	}

	public void CreateBloodAcid()
	{
		if(g_zombieAttackAreaScript != null)
		{
			g_zombieAttackAreaScript.CreateBloodAcidParticle();
		}
	}
}
