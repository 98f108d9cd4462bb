/*
 * Acts as the attack trigger area of a zombie, reacting to the head minion in a way that depends
 * on the zombie type. A half zombie passes the contact to the ZombieController on bodyTPose. Gas
 * and blood zombies only do harm while b_ActiveParticle is true. CreateBlownGasParticle opens that
 * window at once for 0.7 seconds. CreateBloodAcidParticle spawns acid 2.1 units to one side of the
 * zombie, chosen by direction, and opens the window from 0.5 to 1.6 seconds after the call.
 */
using UnityEngine;
using System.Collections;

public class ZombieAttackAreaController : _ConstData {
    public GameObject bodyTPose;

	private ZombieController			g_ZombieControllerScript;

    private ParticleManager				g_ParticleManagerScript;

	private MinionArrayManager 			g_MinionManagerScript;

	private int 		n_ZombieType;
	
	private int			n_ZombieDirection;
	
	/// <summary>
	/// The harm window for gas and blood zombies. Touches outside it have no effect.
	/// </summary>
	private bool		b_ActiveParticle = false;

	void Awake()
	{

		if (GameObject.Find("MinionArrayManager") != null)
		{
			g_MinionManagerScript	= GameObject.Find ("MinionArrayManager").GetComponent<MinionArrayManager> ();
		}
		
        if (GameObject.Find("ParticleManager") != null)
        {
            g_ParticleManagerScript = GameObject.Find("ParticleManager").GetComponent<ParticleManager>();
        }
	}
	public void SetZombieType(int type)
	{
		n_ZombieType = type;
	}
	
	public void SetZombieDirection(int direction)
	{
		n_ZombieDirection = direction;
	}

	void OnTriggerEnter(Collider other)
	{

    	if(n_ZombieType == MONSTER_TYPE_HALF_ZOMBIE)
		{
			if (other.transform.CompareTag("HeadMinion")) {
				if(bodyTPose!=null)
				{
					// bodyTPose must carry a ZombieController, which receives the colliding head
					// minion.
					bodyTPose.transform.GetComponent<ZombieController>().AttackToHeadminion(other);
				}
			}
		}
		else if(n_ZombieType == MONSTER_TYPE_GAS_ZOMBIE)
		{
			if (other.transform.CompareTag("HeadMinion")) {
				if(b_ActiveParticle)
				{
					g_MinionManagerScript.HeadMinionGetGasDizzy();
				}
			}
		}
		else if(n_ZombieType == MONSTER_TYPE_BLOOD_ZOMBIE)
		{
			if (other.transform.CompareTag("HeadMinion")) {
				if(b_ActiveParticle)
				{
					other.transform.GetComponent<MinionController>().PlayerGetDamaged();
				}
			}	
		}
	}
	
	public void CreateBlownGasParticle()
	{
		b_ActiveParticle = true;
		// The gas appears 0.7 units above this object at scale 1.
		g_ParticleManagerScript.SetBoomParticle(PARTICLE_CARTOON_GAS, new Vector3 (gameObject.transform.position.x,gameObject.transform.position.y+0.7f,gameObject.transform.position.z),1,false,null,MOVE_DIRECTION_NULL);
		// The window closes 0.7 seconds after the gas is spawned.
		Invoke("UnactiveGas",0.7f);
	}
	
	void UnactiveGas()
	{
		b_ActiveParticle = false;
	}

	public void CreateBloodAcidParticle()
	{

		// Places the acid 2.1 units along one world axis, 0.5 units up, at scale 1.7. Forward uses
		// -z, right -x, back +z, and left +x. An unmatched direction spawns no acid, but the harm
		// window still opens.
		switch (n_ZombieDirection) {
			case MOVE_DIRECTION_FORWARD:
				g_ParticleManagerScript.SetBoomParticle(PARTICLE_BLOOD_ACID, new Vector3 (gameObject.transform.position.x,gameObject.transform.position.y+0.5f,gameObject.transform.position.z-2.1f),1.7f,false,null,MOVE_DIRECTION_FORWARD);
				break;
			case MOVE_DIRECTION_RIGHT:
				g_ParticleManagerScript.SetBoomParticle(PARTICLE_BLOOD_ACID, new Vector3 (gameObject.transform.position.x-2.1f,gameObject.transform.position.y+0.5f,gameObject.transform.position.z),1.7f,false,null,MOVE_DIRECTION_RIGHT);
				break;
			case MOVE_DIRECTION_BACK:
				g_ParticleManagerScript.SetBoomParticle(PARTICLE_BLOOD_ACID, new Vector3 (gameObject.transform.position.x,gameObject.transform.position.y+0.5f,gameObject.transform.position.z+2.1f),1.7f,false,null,MOVE_DIRECTION_BACK);
				break;
			case MOVE_DIRECTION_LEFT:
				g_ParticleManagerScript.SetBoomParticle(PARTICLE_BLOOD_ACID, new Vector3 (gameObject.transform.position.x+2.1f,gameObject.transform.position.y+0.5f,gameObject.transform.position.z),1.7f,false,null,MOVE_DIRECTION_LEFT);
				break;
		}

		StartCoroutine (BloodAcidAction ());
	}
	
	/// <summary>
	/// Example: for a call at time 0, a touch only does damage between 0.5 and 1.6 seconds.
	/// </summary>
	IEnumerator BloodAcidAction()
	{
		yield return new WaitForSeconds (0.5f);

		b_ActiveParticle = true;
		
		yield return new WaitForSeconds (1.1f);

		b_ActiveParticle = false;
	}
}
