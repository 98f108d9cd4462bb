/*
 * Switches between child models in obj_Monster: model 0 is shown on creation, and all the others
 * replace it when a sword hits. Update runs a small state switch, in which CREATE shows model 0,
 * caches its animator, plays the create animation, and moves to IDLE. Trigger handling depends on
 * the type set by SetZombieType. Standing zombies die to a sword, or damage the head minion and
 * start attacking. A half zombie plays a stepped animation and returns to idle 0.1 seconds later.
 */
using UnityEngine;
using EZ_Sound;

public class SpringMonsterController : _ConstData {
    private MinionArrayManager g_MinionManagerScript;
    private MonsterManager g_MonsterManagerScript;

    private MonsterAniController g_animScript;
    private UIManagerGameScene g_UIManagerScript;
    private MonsterArrayManager g_MonsterArrayManagerScript;
    private GameStateManager g_GameStateManagerScript;

    private AudioManager g_AudioManagerScript;

    private int n_MoveDirection;

    public GameObject[] obj_Monster;
    private float angle;

    private float f_TargetHeight;

    private int g_nZombieState;
    private int n_ZombieType;

    void Awake()
    {
        if (GameObject.Find("MinionArrayManager") != null)
        {
            g_MinionManagerScript = GameObject.Find("MinionArrayManager").GetComponent<MinionArrayManager>();
        }

        if (GameObject.Find("UI_Manager_Script") != null)
        {
            g_UIManagerScript = GameObject.Find("UI_Manager_Script").GetComponent<UIManagerGameScene>();
        }

        if (GameObject.Find("MonsterArrayManager") != null)
        {
            g_MonsterArrayManagerScript = GameObject.Find("MonsterArrayManager").GetComponent<MonsterArrayManager>();
        }

        if (GameObject.Find("GameStateManager") != null)
        {
            g_GameStateManagerScript = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
        }
        if (GameObject.Find("AudioManager") != null)
        {
            g_AudioManagerScript = GameObject.Find("AudioManager").GetComponent<AudioManager>();
        }

        g_MonsterManagerScript = gameObject.GetComponentInParent<MonsterManager>();

        // Every model stays hidden until the CREATE state runs. All entries must be assigned.
        for (int i = 0; i < obj_Monster.Length; i++)
        {
            obj_Monster[i].SetActive(false);
        }
    }

    public void SetZombieState(int state)
    {
        g_nZombieState = state;
    }

    public void SetZombieType(int type)
    {
        n_ZombieType = type;
    }

    void Update()
    {
        SrpingMonsterprocess();
    }

    void SrpingMonsterprocess()
    {
        switch (g_nZombieState)
        {
            case MONSTER_STATE_BLANK:
            case MONSTER_STATE_IDLE:
                break;
            case MONSTER_STATE_CREATE:
                for (int i = 0; i < obj_Monster.Length; i++)
                {
                    if (i == 0)
                    {
                        obj_Monster[i].SetActive(true);
                        g_animScript = obj_Monster[i].transform.GetComponent<MonsterAniController>();
                    }
                    else
                    {
                        obj_Monster[i].SetActive(false);
                    }
                }
                // State is also set to IDLE right away, so this block runs for one frame only. The
                // Invoke sets IDLE again 0.1 seconds later.
                Invoke("SetSpringMonToIdle", 0.1f);
                // Uses the animator taken from model 0 just above, so model 0 needs a
                // MonsterAniController.
                g_animScript.SetAniState(MONSTER_STATE_CREATE);
                SetZombieState(MONSTER_STATE_IDLE);
                break;
            // While the state stays ATTACK_START, both calls repeat every frame until something
            // outside changes the state.
            case MONSTER_STATE_ATTACK_START:
                g_animScript.SetAniState(MONSTER_STATE_ATTACK_START);
                g_MonsterManagerScript.SetMonsterState(MONSTER_STATE_ATTACK_START);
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

    void SetSpringMonToIdle()
    {
        SetZombieState(MONSTER_STATE_IDLE);
    }

    void OnTriggerEnter(Collider other)
    {

        // n_ZombieType starts at 0 until SetZombieType is called, so trigger behaviour depends on
        // that call happening first.
        if (n_ZombieType == MONSTER_TYPE_STAND_ZOMBIE_01 || n_ZombieType == MONSTER_TYPE_STAND_ZOMBIE_02)
        {
           
            if (other.transform.CompareTag("Sword_Normal"))
            {
                // After this loop, g_animScript refers to the animator of the last model in the
                // array.
                for (int i = 0; i < obj_Monster.Length; i++)
                {
                    if (i == 0)
                    {
                        obj_Monster[i].SetActive(false);
                    }
                    else
                    {
                        obj_Monster[i].SetActive(true);
                        g_animScript = obj_Monster[i].transform.GetComponent<MonsterAniController>();
                    }
                }
                g_MinionManagerScript.HeadMinionWeaponIsVisble(false);
                g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_ZOMBIE_DIE);

                // The death state is set on the parent's MonsterManager. Disabling the collider
                // afterwards stops the same hit from triggering again.
                gameObject.GetComponentInParent<MonsterManager>().SetMonsterState(MONSTER_STATE_ING_REMOVE);

                gameObject.GetComponent<CapsuleCollider>().enabled = false;
            }
            else if (other.transform.CompareTag("HeadMinion"))
            {
                other.transform.GetComponent<MinionController>().PlayerGetDamaged();
                // The head minion is damaged first, and then this zombie's state switches to
                // attack.
                SetZombieState(MONSTER_STATE_ATTACK_START);
            }
        }
        else if(n_ZombieType == MONSTER_TYPE_HALF_ZOMBIE)
        {
            // g_animScript stays null until CREATE has run, so a touch before that plays nothing.
            if (g_animScript != null) {
                g_animScript.SetAniState(MONSTER_STATE_STEPPED);
                Invoke("MotionBackToIdle", 0.1f);
            }
        }
    }

    void MotionBackToIdle()
    {
        g_animScript.SetAniState(MONSTER_STATE_IDLE);
    }
}
