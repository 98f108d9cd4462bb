/*
 * Drives a minion's visuals: it passes integer states and playback speed to the Animator, flashes
 * a short slash effect, spawns a shotgun effect plus a bullet item through the ItemManager, and
 * toggles hand weapons, sub accessories and accessory shaders. Awake must run first, because it
 * caches the Animator and the ItemManager reference that the other methods use. Weapon and
 * sub-accessory visibility are linked: for most minion types, showing the swords hides the sub
 * accessories. Locking the accessory colour also hides them, and unlocking shows them again. The
 * shared renderer field is only scratch space, reused inside the two shader loops.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Derives from _ConstData, which supplies the MOVE_DIRECTION_, MINION_TYPE_ and ITEM_ constants
/// used unqualified below.
/// </summary>
public class MinionAniController : _ConstData
{
    //------------------------------------------------------------------------------
    // 클래스 참조
    //------------------------------------------------------------------------------
    private ItemManager g_ItemManagerScript = null;

    //------------------------------------------------------------------------------
    // 미니언 상태변수
    //------------------------------------------------------------------------------
    public int t_nMinionState;

    //------------------------------------------------------------------------------
    // 전역 컴포넌트 참조
    //------------------------------------------------------------------------------
    private Animator    anim = null;

    //------------------------------------------------------------------------------
    // 애니메이션 전용 인스펙터
    //------------------------------------------------------------------------------
    public GameObject[]    obj_Hand_Swords       = null;
    /// <summary>
    /// Shown when the hand weapons are hidden and hidden when they are shown, and also hidden while
    /// accessory colours are locked; null slots are skipped.
    /// </summary>
    public GameObject[]    obj_Sub_Accessory     = null;
    /// <summary>
    /// Accessories whose shader is swapped between normal_shader and color_shader; each needs a
    /// SkinnedMeshRenderer on itself or a child, or else a MeshRenderer on itself.
    /// </summary>
    public GameObject[]    obj_Accessory         = null;
    /// <summary>
    /// Optional; when left unset, every slash call does nothing.
    /// </summary>
    public GameObject      obj_Slash_Ani         = null;
    /// <summary>
    /// Optional prefab; when unset, ShotgunAniStart spawns neither the effect nor the bullet.
    /// </summary>
    public GameObject      obj_Shotgun_Ani       = null;
    public GameObject      obj_Shotgun_Bullet    = null;

    // 렌더러 참조
    private Renderer rend   = null;

    //------------------------------------------------------------------------------
    // 이펙트 메테리얼 전역변수
    //------------------------------------------------------------------------------
    public Shader normal_shader     = null;
    /// <summary>
    /// Applied by LockChangeColorAccessory, while normal_shader is what UnlockChangeColorAccessory
    /// puts back.
    /// </summary>
    public Shader color_shader      = null;

    //------------------------------------------------------------------------------
    // 클래스 초기화
    //------------------------------------------------------------------------------
    void Awake()
    {
        // 참조 설정
        if(GameObject.Find("ItemManager") != null)
        {
            // Stays null when no object named ItemManager exists at Awake time; ShotgunAniStart
            // calls through this reference to spawn bullets.
            g_ItemManagerScript = GameObject.Find("ItemManager").GetComponent<ItemManager>();
        }

        // Cached once here; SetAniState and SetAniMotionSpeed use it on every call.
        anim = GetComponent<Animator>();

        // 방패치기 효과가 존재하면 세팅
        SlashAniIsActive(false);
    }

    //------------------------------------------------------------------------------
    // 미니언 기본 애니메이션 세팅
    //------------------------------------------------------------------------------
    public void SetAniState(int state)
    {
        // The value goes to the Animator parameter named State, and whatever transitions test that
        // parameter decide the resulting clip.
        anim.SetInteger("State", state);
    }

    //------------------------------------------------------------------------------
    // 미니언 애니메이션 스피드
    //------------------------------------------------------------------------------
    public void SetAniMotionSpeed(float speed)
    {
        // Scales playback of every clip on this Animator: 1 is normal, 0.5 is half speed, 0
        // freezes the pose.
        anim.speed = speed;
    }

    //------------------------------------------------------------------------------
    // 방패치기 애니메이션
    //------------------------------------------------------------------------------
    public void SlashAniStart()
    {
        // Each call starts its own coroutine, so calls closer than 0.1 s apart overlap: after a
        // second call at 0.05 s, the first coroutine still hides the effect at 0.1 s.
        StartCoroutine(SlashAni());
    }

    /// <summary>
    /// Shared by Awake, which hides the effect at start, and by the coroutine, which flashes it.
    /// </summary>
    private void SlashAniIsActive(bool state)
    {
        // 애니메이션 삽입시에만
        if(obj_Slash_Ani != null)
        {
            // The null check lets minions without a slash effect use this script.
            obj_Slash_Ani.SetActive(state);
        }
    }

    //------------------------------------------------------------------------------
    // 방패치기 이펙트 삽입
    //------------------------------------------------------------------------------
    IEnumerator SlashAni ()
    {
        SlashAniIsActive(true);
        // WaitForSeconds counts scaled game time, so the flash lasts longer in slow motion and
        // never ends while the time scale is 0.
        yield return new WaitForSeconds (0.1f);
        SlashAniIsActive(false);
    }

    //------------------------------------------------------------------------------
    // 샷건 이펙트 삽입
    //------------------------------------------------------------------------------
    public void ShotgunAniStart(int direction)
    {
        if(obj_Shotgun_Ani != null)
        {
            // Spawned at the world position of the first hand weapon, so obj_Hand_Swords must have
            // an element at index 0 that is set.
            GameObject t_Effect = (GameObject)Instantiate(obj_Shotgun_Ani, new Vector3(obj_Hand_Swords[0].transform.position.x, obj_Hand_Swords[0].transform.position.y, obj_Hand_Swords[0].transform.position.z), Quaternion.identity);
            // Calls RemoveParticleSelf with 1 second on the new effect, so the prefab must carry a
            // ParticleController.
            t_Effect.transform.GetComponent<ParticleController>().RemoveParticleSelf(1f);

            // Each direction yaws the effect in 90-degree steps (forward 0, right 90, back 180,
            // left 270) and spawns a bullet item moving the same way. Any other value leaves the
            // effect unrotated and spawns no bullet.
            switch (direction)
            {
                case MOVE_DIRECTION_FORWARD:       // 전
                    t_Effect.transform.localEulerAngles = new Vector3(0, 0, 0);
                    // The bullet takes the hand's x and z but has its height forced to 0, whatever
                    // height the hand is at.
                    g_ItemManagerScript.SetCreateItem(ITEM_SHOTGUN_BULLET, new Vector3(obj_Hand_Swords[0].transform.position.x, 0f, obj_Hand_Swords[0].transform.position.z), MOVE_DIRECTION_FORWARD, 0);
                   break;
                case MOVE_DIRECTION_RIGHT:         // 우
                    t_Effect.transform.localEulerAngles = new Vector3(0, 90f, 0);
                    g_ItemManagerScript.SetCreateItem(ITEM_SHOTGUN_BULLET, new Vector3(obj_Hand_Swords[0].transform.position.x, 0f, obj_Hand_Swords[0].transform.position.z), MOVE_DIRECTION_RIGHT, 0);
                    break;
                case MOVE_DIRECTION_BACK:        // 후
                    t_Effect.transform.localEulerAngles = new Vector3(0, 180f, 0);
                    g_ItemManagerScript.SetCreateItem(ITEM_SHOTGUN_BULLET, new Vector3(obj_Hand_Swords[0].transform.position.x, 0f, obj_Hand_Swords[0].transform.position.z), MOVE_DIRECTION_BACK, 0);
                    break;
                case MOVE_DIRECTION_LEFT:      // 좌
                    t_Effect.transform.localEulerAngles = new Vector3(0, 270f, 0);
                    g_ItemManagerScript.SetCreateItem(ITEM_SHOTGUN_BULLET, new Vector3(obj_Hand_Swords[0].transform.position.x, 0f, obj_Hand_Swords[0].transform.position.z), MOVE_DIRECTION_LEFT, 0);
                    break;
            }
        }
    }

    //------------------------------------------------------------------------------
    // 검 액티브 관리매서드
    //------------------------------------------------------------------------------
    public void SetSwrodActive(int minionType, bool state, int itemArray)
    {
        // SWAT, and any minion type not listed, leaves every object unchanged.
        switch (minionType)
        {
            case MINION_TYPE_SECURITY:
            case MINION_TYPE_YELLOW:
            case MINION_TYPE_RED:
            case MINION_TYPE_BLUE:
            case MINION_TYPE_GREEN:
            case MINION_TYPE_ANGEL:
            case MINION_TYPE_DEVIL:
            case MINION_TYPE_CHAINSAWER:
            case MINION_TYPE_MIGHTRANGER_BLACK:
            case MINION_TYPE_MIGHTRANGER_BLUE:
            case MINION_TYPE_MIGHTRANGER_PINK:
            case MINION_TYPE_MIGHTRANGER_RED:
            case MINION_TYPE_MIGHTRANGER_YELLOW:
            case MINION_TYPE_PUTIN:
            case MINION_TYPE_TRUMP:
            case MINION_TYPE_OBAMA:
            case MINION_TYPE_SUPREME:
            case MINION_TYPE_RUNNER:
            case MINION_TYPE_SKELLY:
            case MINION_TYPE_FOOTBALLPLAYER:
            case MINION_TYPE_LIBRE:
            case MINION_TYPE_PEANUTMAN:
            case MINION_TYPE_CHICKENMAN:
            case MINION_TYPE_GOLDSKLLY:
            case MINION_TYPE_MRSUSHI:
            case MINION_TYPE_NACHOS:
            case MINION_TYPE_NURSE:
            case MINION_TYPE_BASEBALL:
            case MINION_TYPE_ROADMAN:
            case MINION_TYPE_CHEF:
            case MINION_TYPE_MAN_OF_SKIN:
            case MINION_TYPE_ASTRONAUT:
            case MINION_TYPE_SUPERROBOT:
            case MINION_TYPE_TIMBERMAN:
            case MINION_TYPE_COLONEL:
            case MINION_TYPE_POLICEMAN:
                // The same state is applied to every non-null weapon slot.
                for(int i = 0; i < obj_Hand_Swords.Length; i++)
                {
                    if(obj_Hand_Swords[i] != null)
                    {
                        obj_Hand_Swords [i].SetActive(state);
                    }
                }

                // Sub accessories take the opposite state: true shows the weapons and hides the
                // sub accessories, and false does the reverse.
                SetSubAccessoryState(!state);
                break;

            case MINION_TYPE_SWAT:
                break;

            // Samurai ignores state and uses itemArray to pick a slot: 1 shows only index 0, 2
            // shows only index 1, and 0 hides all. Any other value changes nothing, and sub
            // accessories are never touched.
            case MINION_TYPE_SAMURAI:
                if(itemArray == 1)
                {
                    for(int i = 0; i < obj_Hand_Swords.Length; i++)
                    {
                        if(obj_Hand_Swords [i] != null && i == 0)
                        {
                            obj_Hand_Swords [i].SetActive(true);
                        }
                        else if(obj_Hand_Swords [i] != null)
                        {
                            obj_Hand_Swords [i].SetActive(false);
                        }
                    }
                }

                else if(itemArray == 2)
                {
                    for(int i = 0; i < obj_Hand_Swords.Length; i++)
                    {
                        if(obj_Hand_Swords [i] != null && i == 1)
                        {
                            obj_Hand_Swords [i].SetActive(true);
                        }
                        else if(obj_Hand_Swords [i] != null)
                        {
                            obj_Hand_Swords [i].SetActive(false);
                        }
                    }
                }

                else if(itemArray == 0)
                {
                    for(int i = 0; i < obj_Hand_Swords.Length; i++)
                    {
                        if(obj_Hand_Swords [i] != null)
                        {
                            obj_Hand_Swords [i].SetActive(false);
                        }
                    }
                }
                break;
        }
    }

    //------------------------------------------------------------------------------
    // 서브 악세사리 활성화
    //------------------------------------------------------------------------------
    public void SetSubAccessoryState(bool state)
    {
        // Null slots are skipped, and an empty array does nothing.
        for(int i = 0; i < obj_Sub_Accessory.Length; i++)
        {
            if(obj_Sub_Accessory[i] != null)
            {
                obj_Sub_Accessory[i].SetActive(state);
            }
        }
    }
     
    //------------------------------------------------------------------------------
    // 악세사리 일괄 메테리얼 컬러 잠금
    //------------------------------------------------------------------------------
    public void LockChangeColorAccessory()
    {
        for(int i = 0; i < obj_Accessory.Length; i++)
        {
            if(obj_Accessory[i] != null)
            {
                // GetComponentInChildren also checks the accessory object itself, so a skinned
                // mesh on the object or on a child takes priority.
                rend = obj_Accessory[i].transform.GetComponentInChildren<SkinnedMeshRenderer>();
                if(rend != null)
                {
                    // Reading material gives this renderer its own material instance, so the
                    // shader swap does not affect other objects that share the asset.
                    rend.material.shader = color_shader;
                }

                else
                {
                    // The fallback searches only the accessory object itself, not its children.
                    rend = obj_Accessory[i].transform.GetComponent<MeshRenderer>();
                    rend.material.shader = color_shader;
                }
            }
        }

        // Locking the colour also hides the sub accessories, and UnlockChangeColorAccessory shows
        // them again.
        SetSubAccessoryState(false);
    }

    //------------------------------------------------------------------------------
    // 악세사리 메테리얼 컬러 해제
    //------------------------------------------------------------------------------
    public void UnlockChangeColorAccessory()
    {
        for(int i = 0; i < obj_Accessory.Length; i++)
        {
            if(obj_Accessory[i] != null)
            {
                // Uses the same lookup order as the lock path, so each accessory gets back the
                // renderer whose shader was swapped.
                rend = obj_Accessory[i].transform.GetComponentInChildren<SkinnedMeshRenderer>();
                if(rend != null)
                {
                    rend.material.shader = normal_shader;
                }

                else
                {
                    rend = obj_Accessory[i].transform.GetComponent<MeshRenderer>();
                    rend.material.shader = normal_shader;
                }
            }
        }
        // Shows the sub accessories unconditionally, even if SetSwrodActive had hidden them
        // because the swords were out.
        SetSubAccessoryState(true);
    }
}
