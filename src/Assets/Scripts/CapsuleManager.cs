/*
 * Runs the capsule-machine gacha and the season-character reveal, and records the character that
 * was won. Awake caches the scene managers, remembers the capsule's start position and hides the
 * capsule visuals. Start shuffles the shared character list. GachaStart plays a timed coroutine of
 * sound, animator states, DOTween motion and particles. It ends in RandomCharacter, which picks,
 * unlocks, saves and spawns a character before the UI is told the result.
 * RankCharacterStartCorutine plays a shorter reveal on the big capsule and uses SeasonCharacter to
 * turn the server's season index into a fixed type. SeasonCharacterGetFirst grants each season
 * character once. n_ResultGachaType carries the chosen type from the picking step to the UI call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class CapsuleManager : _ConstData
{
    private GameStateManager g_GameMangerScript;
    private CapsuleAniController g_CapsuleAniScript;
    private ParticleManager g_ParticleManagerScript;
    private MinionArrayManager g_MinionManagerScript;
    private UIManagerGameScene g_UIManagerScript;
    private AudioManager g_AudioManagerScript;
    private StageManager g_StageManagerScript;
    private AchievementManager g_AchievementManagerScript;
    private int[] arrayMinionTypePercent;
    /// <summary>
    /// The type picked by the last draw, which the following UI call reads. It keeps its old value
    /// when a season index matches no branch.
    /// </summary>
    int n_ResultGachaType;
    private int n_Minion_Yellow;
    private int n_Minion_Red;
    private int n_Minion_Blue;
    private int n_Minion_Green;
    private int n_Minion_Angel;
    private int n_Minion_Devil;
    private int n_Minion_Baseball;
    private int n_Minion_Samurai;
    private int n_Minion_Golfer;
    private int n_Minion_Chef;
    private int n_Minion_Chainsawer;
    private int n_Minion_Nurse;

    public int t_nGameState;
    public GameObject obj_Capsule_Machine;
    public GameObject obj_Capsule_Last_One;
    public GameObject obj_Back;
    public GameObject obj_GachaPos;
    public GameObject obj_Big_Capsule;

    public GameObject obj_Capsule_Big_One;

    private Vector3 v_obj_Capsule_Default;

    void Awake()
    {
        InitState();
    }

    private void InitState()
    {
        // The GameStateManager object must exist. Every other manager is optional and stays null
        // if its object is missing, but the gacha coroutines call into them without checks.
        g_GameMangerScript = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
        if (GameObject.Find("CapsueMachine") != null)
        {
            g_CapsuleAniScript = GameObject.Find("CapsueMachine").GetComponent<CapsuleAniController>();
        }
        if (GameObject.Find("ParticleManager") != null)
        {
            g_ParticleManagerScript = GameObject.Find("ParticleManager").GetComponent<ParticleManager>();
        }
        if (GameObject.Find("MinionArrayManager") != null)
        {
            g_MinionManagerScript = GameObject.Find("MinionArrayManager").GetComponent<MinionArrayManager>();
        }
        if (GameObject.Find("UI_Manager_Script") != null)
        {
            g_UIManagerScript = GameObject.Find("UI_Manager_Script").GetComponent<UIManagerGameScene>();
        }
        if (GameObject.Find("AudioManager") != null)
        {
            g_AudioManagerScript = GameObject.Find("AudioManager").GetComponent<AudioManager>();
        }
        if (GameObject.Find("StageManager") != null)
        {
            g_StageManagerScript = GameObject.Find("StageManager").GetComponent<StageManager>();
        }
        if (GameObject.Find("AchievementManager") != null)
        {
            g_AchievementManagerScript = GameObject.Find("AchievementManager").GetComponent<AchievementManager>();
        }
        // Captured before anything moves, so every gacha run can put the falling capsule back at
        // this local position.
        v_obj_Capsule_Default = obj_Capsule_Last_One.transform.localPosition;
        SetVisibleBackGrayPanel(false);
        SetVisbleCapsuleMachine(false);
        SetVisbleBigCapsule(false);
    }

    void Start()
    {
        // Runs in Start, after every Awake, so the GameManager list already exists when it is
        // shuffled.
        CharacterListMix();
    }

    /// <summary>
    /// Shuffles the shared GameManager.Instance.CharacterList in place. Each index i is swapped
    /// with an index drawn from the whole range 0 to Count-1 (the integer Random.Range excludes its
    /// maximum). An empty list leaves the loop without any swaps.
    /// </summary>
    private void CharacterListMix()
    {
        int nRandom;
        int nTemp;
        for (int i = 0; i < GameManager.Instance.CharacterList.Count; i++)
        {
            nRandom = UnityEngine.Random.Range(0, GameManager.Instance.CharacterList.Count);
            nTemp = GameManager.Instance.CharacterList[i];
            GameManager.Instance.CharacterList[i] = GameManager.Instance.CharacterList[nRandom];
            GameManager.Instance.CharacterList[nRandom] = nTemp;
        }
    }

    public void SetVisibleBackGrayPanel(bool state)
    {
        obj_Back.SetActive(state);
    }

    public void SetVisbleCapsuleMachine(bool state)
    {
        obj_Capsule_Machine.SetActive(state);
    }

    public void SetVisbleBigCapsule(bool state)
    {
        obj_Big_Capsule.SetActive(state);
    }

    public void SetScaleCapsuleMachine(float size, float duration)
    {
        // DOScale tweens to the same size on all three axes over the given duration.
        obj_Capsule_Machine.transform.DOScale(size, duration);
    }

    //* UI
    //* ButtonCharacterRankGacha
    //* GachaGroupManager.StartGachaCharacter -> 인자 (bool)
    public void GachaStart()
    {
        StartCoroutine(GachaCharacterStart());
    }

    /// <summary>
    /// The timeline, measured from the start, runs as follows. At 0 s the coin sound plays. At 0.5
    /// s the machine sound and the ING animator state start, and the capsule is reset. At 2.7 s the
    /// START animator state begins, the game state changes and the capsule falls. At 3.7 s the
    /// machine is hidden and the capsule shakes. At 5.4 s the capsule punches. At 5.6 s the capsule
    /// is hidden, the particles play, a character is picked and the UI is told.
    /// </summary>
    private IEnumerator GachaCharacterStart()
    {
        //* 코인 넣으면서 기계 움직임
        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_COIN_DROP);
        yield return new WaitForSeconds(0.5f);
        //* 뽑기기계 움직이는 사운드
        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_MACHINE_PLAYING);
        // The game-state constants double as the integer values for the machine's Animator "State"
        // parameter.
        CapsuleMachineAniState(GAME_STATE_CHARACTER_GACHA_ING);
        //* 캡슐 기본위치 잡아주기
        obj_Capsule_Last_One.transform.localPosition = v_obj_Capsule_Default;
        // Waits 2.2 s, so the falling step starts 2.7 s after GachaStart.
        yield return new WaitForSeconds(2.2f);
        CapsuleMachineAniState(GAME_STATE_CHARACTER_GACHA_START);
        //* 떨어지는 캡슐
        g_GameMangerScript.SetGameState(GAME_STATE_CHARACTER_GACHA_END);
        //* 뽑기기계 사라지면서 캡슐 내려옴
        obj_Capsule_Machine.transform.DOScale(0.1f, 1.0f);
        // Over 3 s the capsule grows to 1.5, turns 2160° (six full turns) about the x axis and
        // moves to the gacha position.
        obj_Capsule_Last_One.SetActive(true);
        obj_Capsule_Last_One.transform.DOScale(1.5f, 3.0f);
        obj_Capsule_Last_One.transform.DOLocalRotate(new Vector3(2160.0f, 0.0f, 0.0f), 3.0f);
        obj_Capsule_Last_One.transform.DOMove(obj_GachaPos.transform.position, 3.0f);
        yield return new WaitForSeconds(1.0f);
        obj_Capsule_Machine.SetActive(false);
        ////* 캡슐 열리기 바로 전
        obj_Capsule_Last_One.transform.DOShakeRotation(4.0f, 90.0f, 10, 0.0f);
        yield return new WaitForSeconds(1.7f);
        obj_Capsule_Last_One.transform.DOPunchScale(new Vector3(2.0f, 2.0f, 2.0f), 0.4f, 2, 1.0f);
        yield return new WaitForSeconds(0.2f);
        //* 이펙트 나오면서 캡슐이 사라짐
        obj_Capsule_Last_One.transform.DOLocalRotate(new Vector3(330.0f, 181.0f, 59.0f), 0.0f);
        obj_Capsule_Last_One.transform.DOScale(0.15f, 0.2f);
        obj_Capsule_Last_One.SetActive(false);
        g_ParticleManagerScript.SetBoomParticle(PARTICLE_RED_WAVE_EXPLOSION, obj_GachaPos.transform.position, 1.0f, false, null, MOVE_DIRECTION_NULL);
        g_ParticleManagerScript.SetBoomParticle(PARTICLE_GACHA_FIREWORK, obj_GachaPos.transform.position, 1.0f, false, null, MOVE_DIRECTION_NULL);
        //* 캡슐 열렸을때 UI 생성 바로 전
        RandomCharacter();
        //* 캡슐열면서 획득할 미니언 처리
        //* 일반 캐릭터 UI 처리
        g_UIManagerScript.GetGachaCharacterEnd(n_ResultGachaType);
        yield return null;
    }

    //* UI
    //* SeasonCharacterGroupManager.ButtonRankGacha_Confirm -> 인자 (bool)
    //* ButtonCharacterSeasonGacha
    public void RankCharacterStartCorutine()
    {
        StartCoroutine(RankCharacterStart());
    }

    /// <summary>
    /// A shorter version of the gacha reveal on the big capsule. Shaking starts at 0 s, the punch
    /// comes at 2 s, and at 2.2 s the capsule is hidden, the particles fire and the season
    /// character is reported to the UI. The game state is not changed.
    /// </summary>
    private IEnumerator RankCharacterStart()
    {
        //* 상자 터지는 사운드
        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_DRUM);
        //* 복권 터짐
        obj_Capsule_Big_One.transform.DOShakeRotation(4.0f, 90.0f, 10, 0.0f);
        yield return new WaitForSeconds(2.0f);
        obj_Capsule_Big_One.transform.DOPunchScale(new Vector3(2.0f, 2.0f, 2.0f), 0.4f, 2, 1.0f);
        yield return new WaitForSeconds(0.2f);
        obj_Capsule_Big_One.transform.DOLocalRotate(new Vector3(330.0f, 181.0f, 59.0f), 0.0f);
        obj_Capsule_Big_One.transform.DOScale(0.15f, 0.2f);
        obj_Capsule_Big_One.SetActive(false);
        g_ParticleManagerScript.SetBoomParticle(PARTICLE_RED_WAVE_EXPLOSION, obj_GachaPos.transform.position, 1.0f, false, null, MOVE_DIRECTION_NULL);
        g_ParticleManagerScript.SetBoomParticle(PARTICLE_GACHA_FIREWORK, obj_GachaPos.transform.position, 1.0f, false, null, MOVE_DIRECTION_NULL);
        SeasonCharacter();
        //* UI 처리
        g_UIManagerScript.GetSeasonCharacterEnd(n_ResultGachaType);
    }

    /// <summary>
    /// Picks a list index uniformly. An entry that appears more than once in CharacterList is
    /// proportionally more likely. The unlock flag in g_Character_Data is set before
    /// SaveData.CheckCharacterUnlock is asked.
    /// </summary>
    private void RandomCharacter()
    {
        int nRandomValue = UnityEngine.Random.Range(0, GameManager.Instance.CharacterList.Count);
        n_ResultGachaType = GameManager.Instance.CharacterList[nRandomValue];
        MinionIsUnLockd(n_ResultGachaType);
        bool isUnLocd = GameManager.Instance.SaveData.CheckCharacterUnlock(n_ResultGachaType);
        // Only when CheckCharacterUnlock returns true are the owned count increased and reported
        // to the achievements and leaderboard, the NEW label shown and the StageManager flagged.
        // Otherwise the name is shown with an empty label.
        if (isUnLocd)
        {
            //* 미니언 뽑기 저장 추가
            GameManager.Instance.SaveData.SaveData_Had_Character_Count++;
            g_AchievementManagerScript.Achievement_Character_Count(GameManager.Instance.SaveData.SaveData_Had_Character_Count);
            g_AchievementManagerScript.LeaderBoard_rank_nums_heroes(GameManager.Instance.SaveData.SaveData_Had_Character_Count);
            g_UIManagerScript.TextNew(true, g_UIManagerScript.GetMinionName(n_ResultGachaType), "NEW");
            g_UIManagerScript.SeasonCharacterTextVisible(false);
            g_StageManagerScript.IsCharacterNew(true);
        }
        else
        {
            g_UIManagerScript.TextNew(true, g_UIManagerScript.GetMinionName(n_ResultGachaType), string.Empty);
            g_UIManagerScript.SeasonCharacterTextVisible(false);
        }
        //* 미니언 스프라이트 변경
        g_MinionManagerScript.RandomMinion(gameObject.transform.position, GameManager.Instance.CharacterList[nRandomValue]);
        // Persists the unlock flag and any increase in the count made above.
        GameManager.Instance.Save();
    }

    /// <summary>
    /// Maps season index 1 to 4 onto a fixed minion type. Any other index keeps the previous
    /// n_ResultGachaType. The owned count is only reported here, not increased or saved, because
    /// SeasonCharacterGetFirst already did that.
    /// </summary>
    private void SeasonCharacter()
    {
        if(GameManager.Instance.N_server_info_season_character == 1)
        {
            //* 미니언 뽑기
            n_ResultGachaType = MINION_TYPE_CHICKENMAN;
        }
        else if (GameManager.Instance.N_server_info_season_character == 2)
        {
            //* 미니언 뽑기
            n_ResultGachaType = MINION_TYPE_GOLDSKLLY;
        }
        else if (GameManager.Instance.N_server_info_season_character == 3)
        {
            //* 미니언 뽑기
            n_ResultGachaType = MINION_TYPE_MRSUSHI;
        }
        else if (GameManager.Instance.N_server_info_season_character == 4)
        {
            //* 미니언 뽑기
            n_ResultGachaType = MINION_TYPE_NACHOS;
        }

        g_AchievementManagerScript.Achievement_Character_Count(GameManager.Instance.SaveData.SaveData_Had_Character_Count);
        g_AchievementManagerScript.LeaderBoard_rank_nums_heroes(GameManager.Instance.SaveData.SaveData_Had_Character_Count);
        g_UIManagerScript.SeasonCharacterTextVisible(false);
        g_StageManagerScript.IsCharacterNew(true);
        g_MinionManagerScript.RandomMinion(gameObject.transform.position, n_ResultGachaType);
    }

    //* GachaGroupManager에서 뽑아 주는게 아니라 서버에서 먼저 뽑아온 케릭터 뽑아줌.

    public void SeasonCharacterGetFirst()
    {
        if (GameManager.Instance.N_server_info_season_character == 1)
        {
            if (GameManager.Instance.SaveData.SaveData_Season_Character_01_Get == false)
            {
                //* 미니언 뽑기
                n_ResultGachaType = MINION_TYPE_CHICKENMAN;
                GameManager.Instance.SaveData.SaveData_Season_Character_01_Get = true;
                MinionIsUnLockd(n_ResultGachaType);
                GameManager.Instance.SaveData.SaveData_Had_Character_Count++;

                bool isUnLocd = GameManager.Instance.SaveData.CheckCharacterUnlock(n_ResultGachaType);
                GameManager.Instance.Save();
                g_UIManagerScript.SeasonCharacterBtnAppear(true);
            }
        }
        else if (GameManager.Instance.N_server_info_season_character == 2)
        {
            if (GameManager.Instance.SaveData.SaveData_Season_Character_02_Get == false)
            {
                //* 미니언 뽑기
                n_ResultGachaType = MINION_TYPE_GOLDSKLLY;
                GameManager.Instance.SaveData.SaveData_Season_Character_02_Get = true;
                MinionIsUnLockd(n_ResultGachaType);
                GameManager.Instance.SaveData.SaveData_Had_Character_Count++;

                bool isUnLocd = GameManager.Instance.SaveData.CheckCharacterUnlock(n_ResultGachaType);
                GameManager.Instance.Save();
                g_UIManagerScript.SeasonCharacterBtnAppear(true);
            }
        }
        else if (GameManager.Instance.N_server_info_season_character == 3)
        {
            if (GameManager.Instance.SaveData.SaveData_Season_Character_03_Get == false)
            {
                //* 미니언 뽑기
                n_ResultGachaType = MINION_TYPE_MRSUSHI;
                GameManager.Instance.SaveData.SaveData_Season_Character_03_Get = true;
                MinionIsUnLockd(n_ResultGachaType);
                GameManager.Instance.SaveData.SaveData_Had_Character_Count++;

                bool isUnLocd = GameManager.Instance.SaveData.CheckCharacterUnlock(n_ResultGachaType);
                GameManager.Instance.Save();
                g_UIManagerScript.SeasonCharacterBtnAppear(true);
            }
        }
        else if (GameManager.Instance.N_server_info_season_character == 4)
        {
            if (GameManager.Instance.SaveData.SaveData_Season_Character_04_Get == false)
            {
                //* 미니언 뽑기
                n_ResultGachaType = MINION_TYPE_NACHOS;
                GameManager.Instance.SaveData.SaveData_Season_Character_04_Get = true;
                MinionIsUnLockd(n_ResultGachaType);
                GameManager.Instance.SaveData.SaveData_Had_Character_Count++;

                bool isUnLocd = GameManager.Instance.SaveData.CheckCharacterUnlock(n_ResultGachaType);
                GameManager.Instance.Save();
                g_UIManagerScript.SeasonCharacterBtnAppear(true);
            }
        }
    }

    /// <summary>
    /// Scans every entry and sets n_unLocked to 1 on each one whose n_TypeNum matches, not just the
    /// first. With no match, nothing changes.
    /// </summary>
    public void MinionIsUnLockd(int type)
    {
        for (int i = 0; i < GameManager.Instance.g_Character_Data.Length; i++)
        {
            if (GameManager.Instance.g_Character_Data[i].n_TypeNum == type)
            {
                GameManager.Instance.g_Character_Data[i].n_unLocked = 1;
            }
        }
    }

    /// <summary>
    /// Requires the "CapsueMachine" object to have been found in InitState.
    /// </summary>
    public void CapsuleMachineAniState(int state)
    {
        g_CapsuleAniScript.SetAniState(state);
    }
}
