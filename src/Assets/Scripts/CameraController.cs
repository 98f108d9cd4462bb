/*
 * Aims and zooms the main camera as the game state changes, and controls its blur effects. Awake
 * caches the scene managers and blur components and works out the orthographic sizes for the
 * current screen. Start then points the camera at the stage-wait view point. After that, Update
 * reads the game state every frame and snaps or tweens the camera's rotation with DOTween. Other
 * scripts change where the camera aims or how far it zooms through the public methods. The aim
 * target they store is only applied by the per-frame state switch.
 */
using UnityEngine;
using DG.Tweening;
using UnityStandardAssets.ImageEffects;

public class CameraController : _ConstData
{
    //* Legacy
    private Vector2 firstStartKeyPos;
    private Vector2 secondStartKeyPos;
    private Vector2 firstMoveKeyPos;
    private Vector2 secondMoveKeyPos;
    private Vector2 firstEndKeyPos;
    private Vector2 secondEndKeyPos;

    private int g_PressCheck = 0;

    /// <summary>
    /// A copy of the manager's game state, refreshed at the start of every Update before
    /// GameProcess reads it.
    /// </summary>
    public int t_nGameState;
    private GameStateManager g_GameMangerScript;
    private StageManager g_StageManagerScript;
    private UIManagerGameScene g_UIManagerScript;

    public Camera mainCamera;

    /// <summary>
    /// Read every frame in the INTRO_WAIT and STAGE_CLEAR states, so it must be assigned before
    /// either state is reached. Start assigns it through LookAtStageWaitViewPoint.
    /// </summary>
    private GameObject CurrentCameraAimTartget;

    public GameObject obj_StageWaitViewPoint;
    public GameObject obj_StageSelectViewPoint;
    public GameObject obj_SkyBoxLookAtPos;
    public GameObject obj_MapCenterPos;
    public GameObject obj_CharacterPos;
    public GameObject obj_GachaPos;

    /// <summary>
    /// The head minion is looked up lazily by its "HeadMinion" tag and cached. The search runs
    /// again only while this is still null.
    /// </summary>
    private GameObject obj_TargetPlayer;

    private bool b_CameraOrthoSizing = false;

    private float f_CameraMoveSpeed = 1.0f;

    private BlurOptimized g_iOSBlurScipt;
    private Blur g_AndroidBlurScipt;
    private MotionBlur g_MotionBlurScript;

    protected Ray ray;
    protected RaycastHit hit;

    /// <summary>
    /// InitState runs before InitThisData, and both run in Awake. This means the cached scripts and
    /// the computed sizes are ready before Start calls LookAtStageWaitViewPoint.
    /// </summary>
    void Awake()
    {
        InitState();
        InitThisData();
    }

    void Start()
    {
        LookAtStageWaitViewPoint();
    }

    private void InitState()
    {
        // A GameObject named "GameStateManager" must exist, because it is looked up without a null
        // check. The StageManager and UI manager lookups are optional and leave their fields null
        // when the object is absent.
        g_GameMangerScript = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
        if (GameObject.Find("StageManager") != null)
        {
            g_StageManagerScript = GameObject.Find("StageManager").GetComponent<StageManager>();
        }
        if (GameObject.Find("UI_Manager_Script") != null)
        {
            g_UIManagerScript = GameObject.Find("UI_Manager_Script").GetComponent<UIManagerGameScene>();
        }
        //* BlurOprimized Script Setting
        g_iOSBlurScipt = gameObject.GetComponent<BlurOptimized>();
        g_AndroidBlurScipt = gameObject.GetComponent<Blur>();
        // Both blur components must be on this GameObject. At startup BlurOptimized is switched
        // off and Blur is switched on, and SetBlurEffect later toggles only Blur.
        g_iOSBlurScipt.enabled = false;
        g_AndroidBlurScipt.enabled = true;
        g_MotionBlurScript = gameObject.GetComponent<MotionBlur>();

    }

    private float f_Size_55;
    private float f_Size_45;
    private float f_Size_35;
    private float f_Size_30;
    private float f_Size_25;
    private float f_Size_15;

    /// <summary>
    /// Each size is height / (width / 16) / 9 times the named value. On a 16:9 screen it equals the
    /// named value: for 1920x1080, 1080 / 120 / 9 = 1, so f_Size_55 = 5.5. On a 2048x1536 (4:3)
    /// screen, 1536 / 128 / 9 ≈ 1.333, so f_Size_55 ≈ 7.33 and the view widens to fit a taller
    /// screen.
    /// </summary>
    private void InitThisData()
    {
        //* Set Camera Size
        f_Size_55 = (Screen.height / (Screen.width / 16.0f) / 9.0f * 5.5f);
        f_Size_45 = (Screen.height / (Screen.width / 16.0f) / 9.0f * 4.5f);
        f_Size_35 = (Screen.height / (Screen.width / 16.0f) / 9.0f * 3.5f);
        f_Size_30 = (Screen.height / (Screen.width / 16.0f) / 9.0f * 3.0f);
        f_Size_25 = (Screen.height / (Screen.width / 16.0f) / 9.0f * 2.5f);
        f_Size_15 = (Screen.height / (Screen.width / 16.0f) / 9.0f * 1.5f);
    }

    void Update()
    {
        // The state is polled every frame, so GameProcess reacts to any state change on the next
        // Update.
        t_nGameState = g_GameMangerScript.GetGameState();
        GameProcess();
    }

    private void FixedUpdate()
    {
    }

    private void LateUpdate()
    {
    }

    /// <summary>
    /// Runs every frame. Cases with a zero-duration DOLookAt re-snap the rotation each frame. Cases
    /// with a nonzero duration start a fresh tween each frame for as long as the state holds.
    /// </summary>
    private void GameProcess()
    {
        switch (t_nGameState)
        {
            //* 스테이지 화면에서 캐릭터 보여줄때
            case GAME_STATE_INTRO_WAIT:
                // A zero duration snaps the camera straight to the current aim target.
                mainCamera.transform.DOLookAt(CurrentCameraAimTartget.transform.position, 0.0f);
                break;
            //* 튜토리얼 스탠바이 상태
            case GAME_STATE_TUTORIAL_STANDBY:
            //* 튜토리얼 공 예상경로 보는 부분
            case GAME_STATE_TUTORIAL_WAIT_SHOOTING:
                if (obj_TargetPlayer == null)
                {
                    // While the tutorial waits, the cached head minion is filled in if it is still
                    // missing.
                    obj_TargetPlayer = GameObject.FindWithTag("HeadMinion");
                }
                break;
            //* 튜토리얼 간트 텍스처 보는 부분
            case GAME_STATE_TUTORIAL_GUNT_TEXTURE:
                break;
            //* 튜토리얼 일반 텍스처 보는 부분
            case GAME_STATE_TUTORIAL_TEXTURE:
                // The state is switched to INTRO_WAIT right after this call, so the reset to the
                // 4.5 size happens on a single frame.
                LookAtDefaultPos();
                g_GameMangerScript.SetGameState(GAME_STATE_INTRO_WAIT);
                break;
            //* 튜토리얼 종료
            case GAME_STATE_TUTORIAL_END:
                break;
            //* 스테이지 이동 지점 보는중
            case GAME_STATE_STAGE_REPLAYING:
            // Both states hold the camera pointed at the character position while they last.
            case GAME_STATE_STAGE_RESPAWN_MINION:
                //* 스테이지 맴버들 미리보기 보기
                mainCamera.transform.DOLookAt(obj_CharacterPos.transform.position, 0.0f);
                break;
            case GAME_STATE_STAGE_WAIT:
            case GAME_STATE_STAGE_START_MINION:
            case GAME_STATE_STAGE_START_NONPLAY:
                break;
            //* 스테이지 종료후 카운팅
            case GAME_STATE_STAGE_END_COUNTING:
                //* START_COUNTING으로 옮기면 안됌. 
                break;
            //* NEXT 로 올때만 거치는 그곳 보는 부분, Idle로 변경이 되면서
            case GAME_STATE_STAGE_IDLE_BUTTONS:
                // A 0.5 s look tween toward the skybox point is restarted every frame while the
                // state lasts.
                mainCamera.transform.DOLookAt(obj_SkyBoxLookAtPos.transform.position, 0.5f);
                break;
            case GAME_STATE_STAGE_CLICK_DELAY:
                break;
            case GAME_STATE_STAGE_AD_BUTTON:
                break;
            case GAME_STATE_STAGE_RESET_DELAY:
                // Moves straight on to PLAY, so this state lasts only one camera Update.
                g_GameMangerScript.SetGameState(GAME_STATE_PLAY);
                break;
            //* 스테이지 종료및 대기상태
            case GAME_STATE_STAGE_END_WAIT:
                break;
            //* 스테이지 클리어 패배시 보상, 뽑기기계 화면
            case GAME_STATE_STAGE_CLEAR:
                // A 1 s look tween toward whatever target ChangetCameraAimTarget last stored,
                // restarted each frame during STAGE_CLEAR.
                mainCamera.transform.DOLookAt(CurrentCameraAimTartget.transform.position, 1.0f);
                break;
            case GAME_STATE_STAGE_FAILURE:
                break;
            //* 캡슐기계로
            case GAME_STATE_CHARACTER_GACHA_READY:      //* 대기
            case GAME_STATE_CHARACTER_GACHA_START:      //* 시작대기
            case GAME_STATE_CHARACTER_GACHA_ING:        //* 시작
            case GAME_STATE_CHARACTER_GACHA_END:        //* 끝
            case GAME_STATE_CHARACTER_GACHA_RESULT_BTN: //* UI결과뜸
            case GAME_STATE_CHARACTER_GACHA_DURINGBTN:
            case GAME_STATE_CHARACTER_GACHA_USER_RETURN:
                // Every gacha state from READY through USER_RETURN snaps the camera onto the gacha
                // position each frame.
                mainCamera.transform.DOLookAt(obj_GachaPos.transform.position, 0.0f);
                break;
            case GAME_STATE_CHARACTER_GACHA_RESULT_CONFIRM:
                break;
            //* 엔젤 랜덤
            case GAME_STATE_ANGEL_GACHA_READY:
                break;
            //* 상점버튼 대기
            case GAME_STATE_STORE_BTN_READY:
                break;
            //* 상점 컨펌창 확인
            case GAME_STATE_STORE_BTN_CONFIRM:
                break;
            //* 상점 구입 확인
            case GAME_STATE_STORE_BTN_RESULT:
                break;
            //* 미션 업데이트
            case GAME_STATE_MISSION_UPDATE:
                break;
            //* 그냥 대기 재시작 하면서 넣어놈
            case GAME_STATE_PLAY:
                break;
        }
    }

    /// <summary>
    /// Only stores the new target. The camera turns toward it only in the states where GameProcess
    /// reads it.
    /// </summary>
    public void ChangetCameraAimTarget(GameObject newTarget)
    {
        CurrentCameraAimTartget = newTarget;
    }

    /// <summary>
    /// Holds the last size that was picked. It keeps its previous value when ChangeCameraOrthoSize
    /// gets a value that no branch matches.
    /// </summary>
    float targetOtrhoSize;

    /// <summary>
    /// Maps a design size onto the screen-adjusted size from InitThisData. Any value of 5.0 or more
    /// maps to f_Size_55, and only the exact values 4.5, 3.5, 3.0, 2.5 and 1.5 match the other
    /// branches. For example, 4.0 matches no branch, so the tween reuses the previous target, which
    /// is 0 if nothing has been set yet.
    /// </summary>
    public void ChangeCameraOrthoSize(float OtrhoSize, float duration)
    {
        if (OtrhoSize >= 5.0f)
        {
            targetOtrhoSize = f_Size_55;
        }
        else if (OtrhoSize == 4.5f)
        {
            targetOtrhoSize = f_Size_45;
        }
        else if (OtrhoSize == 3.5f)
        {
            targetOtrhoSize = f_Size_35;
        }
        else if (OtrhoSize == 3.0f)
        {
            targetOtrhoSize = f_Size_30;
        }
        else if (OtrhoSize == 2.5f)
        {
            targetOtrhoSize = f_Size_25;
        }
        else if (OtrhoSize == 1.5f)
        {
            targetOtrhoSize = f_Size_15;
        }
        // DOOrthoSize tweens the orthographic size over the given duration. A duration of 0
        // applies it at once.
        mainCamera.DOOrthoSize(targetOtrhoSize, duration);
    }

    /// <summary>
    /// Points the camera at the stage-wait view and zooms out to the 5.5 size over 1 s. The 5.5
    /// argument falls into the &gt;= 5.0 branch.
    /// </summary>
    public void LookAtStageWaitViewPoint()
    {
        if (obj_TargetPlayer == null)
        {
            obj_TargetPlayer = GameObject.FindWithTag("HeadMinion");
        }
        ChangetCameraAimTarget(obj_StageWaitViewPoint);
        ChangeCameraOrthoSize(5.5f, 1.0f);
        // The StageManager receives the same screen-adjusted size the camera is tweening to. It is
        // only told when it was found in InitState.
        if (g_StageManagerScript != null)
            g_StageManagerScript.SetPreviewCharacterPanel(f_Size_55);
    }

    public void LookAtStageSelecterViewPoint()
    {
        ChangetCameraAimTarget(obj_StageSelectViewPoint);
    }

    public void LookAtDefaultPos()
    {
        if (obj_TargetPlayer == null)
        {
            obj_TargetPlayer = GameObject.FindWithTag("HeadMinion");
        }
        // Snaps the zoom to the 4.5 size with no tween. The aim target is left unchanged.
        mainCamera.DOOrthoSize(f_Size_45, 0.0f);
    }

    public void LookAtHeadMinion(Transform headMinion)
    {
        // Starts a 2 s DOTween rotation toward the given transform's position at the moment of the
        // call, so it does not follow later movement.
        mainCamera.transform.DOLookAt(headMinion.position, 2.0f);
    }

    public void SetBlurEffect(bool state, float blurSize, int blurIterations)
    {
        // Only the Blur component is switched. The size and iteration arguments are not applied
        // here.
        g_AndroidBlurScipt.enabled = state;
    }

    public void SetMotionBlurEffect(bool state)
    {
        // Switches the MotionBlur component found on this GameObject in InitState.
        g_MotionBlurScript.enabled = state;
    }
}
