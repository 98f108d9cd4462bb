using UnityEngine;
using System.Collections;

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
    public GameObject[]    obj_Sub_Accessory     = null;
    public GameObject[]    obj_Accessory         = null;
    public GameObject      obj_Slash_Ani         = null;
    public GameObject      obj_Shotgun_Ani       = null;
    public GameObject      obj_Shotgun_Bullet    = null;

    // 렌더러 참조
    private Renderer rend   = null;

    //------------------------------------------------------------------------------
    // 이펙트 메테리얼 전역변수
    //------------------------------------------------------------------------------
    public Shader normal_shader     = null;
    public Shader color_shader      = null;

    //------------------------------------------------------------------------------
    // 클래스 초기화
    //------------------------------------------------------------------------------
    void Awake()
    {
        // 참조 설정
        if(GameObject.Find("ItemManager") != null)
        {
            g_ItemManagerScript = GameObject.Find("ItemManager").GetComponent<ItemManager>();
        }

        anim = GetComponent<Animator>();

        // 방패치기 효과가 존재하면 세팅
        SlashAniIsActive(false);
    }

    //------------------------------------------------------------------------------
    // 미니언 기본 애니메이션 세팅
    //------------------------------------------------------------------------------
    public void SetAniState(int state)
    {
        anim.SetInteger("State", state);
    }

    //------------------------------------------------------------------------------
    // 미니언 애니메이션 스피드
    //------------------------------------------------------------------------------
    public void SetAniMotionSpeed(float speed)
    {
        anim.speed = speed;
    }

    //------------------------------------------------------------------------------
    // 방패치기 애니메이션
    //------------------------------------------------------------------------------
    public void SlashAniStart()
    {
        StartCoroutine(SlashAni());
    }

    private void SlashAniIsActive(bool state)
    {
        // 애니메이션 삽입시에만
        if(obj_Slash_Ani != null)
        {
            obj_Slash_Ani.SetActive(state);
        }
    }

    //------------------------------------------------------------------------------
    // 방패치기 이펙트 삽입
    //------------------------------------------------------------------------------
    IEnumerator SlashAni ()
    {
        SlashAniIsActive(true);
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
            GameObject t_Effect = (GameObject)Instantiate(obj_Shotgun_Ani, new Vector3(obj_Hand_Swords[0].transform.position.x, obj_Hand_Swords[0].transform.position.y, obj_Hand_Swords[0].transform.position.z), Quaternion.identity);
            t_Effect.transform.GetComponent<ParticleController>().RemoveParticleSelf(1f);

            switch (direction)
            {
                case 11151:       // 전
                    t_Effect.transform.localEulerAngles = new Vector3(0, 0, 0);
                    g_ItemManagerScript.SetCreateItem(ITEM_SHOTGUN_BULLET, new Vector3(obj_Hand_Swords[0].transform.position.x, 0f, obj_Hand_Swords[0].transform.position.z), MOVE_DIRECTION_FORWARD, 0);
                   break;
                case 11152:         // 우
                    t_Effect.transform.localEulerAngles = new Vector3(0, 90f, 0);
                    g_ItemManagerScript.SetCreateItem(ITEM_SHOTGUN_BULLET, new Vector3(obj_Hand_Swords[0].transform.position.x, 0f, obj_Hand_Swords[0].transform.position.z), MOVE_DIRECTION_RIGHT, 0);
                    break;
                case 11153:        // 후
                    t_Effect.transform.localEulerAngles = new Vector3(0, 180f, 0);
                    g_ItemManagerScript.SetCreateItem(ITEM_SHOTGUN_BULLET, new Vector3(obj_Hand_Swords[0].transform.position.x, 0f, obj_Hand_Swords[0].transform.position.z), MOVE_DIRECTION_BACK, 0);
                    break;
                case 11154:      // 좌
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
        switch (minionType)
        {
            case 50101:
            case 50102:
            case 50103:
            case 50104:
            case 50105:
            case 50106:
            case 50107:
            case 50108:
            case 50109:
            case 50110:
            case 50111:
            case 50112:
            case 50113:
            case 50114:
            case 50115:
            case 50116:
            case 50117:
            case 50118:
            case 50119:
            case 50120:
            case 50121:
            case 50122:
            case 50123:
            case 50124:
            case 50125:
            case 50126:
            case 50127:
            case 50128:
            case 50129:
            case 50130:
            case 50131:
            case 50132:
            case 50133:
            case 50135:
            case 50136:
            case 50137:
                for(int i = 0; i < obj_Hand_Swords.Length; i++)
                {
                    if(obj_Hand_Swords[i] != null)
                    {
                        obj_Hand_Swords [i].SetActive(state);
                    }
                }

                SetSubAccessoryState(!state);
                break;

            case 50134:
                break;

            case 50138:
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
                rend = obj_Accessory[i].transform.GetComponentInChildren<SkinnedMeshRenderer>();
                if(rend != null)
                {
                    rend.material.shader = color_shader;
                }

                else
                {
                    rend = obj_Accessory[i].transform.GetComponent<MeshRenderer>();
                    rend.material.shader = color_shader;
                }
            }
        }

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
        SetSubAccessoryState(true);
    }
}
