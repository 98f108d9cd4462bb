/*
 * Spawns the player's characters from pooled prefabs, reads swipes, moves the leading character
 * one grid cell at a time and makes the followers retrace its path. Every spawn helper puts its
 * character into the first free slot of a_PlayerMinionObjArray. Slot 0 is the leader that most
 * gameplay, weapon and boost methods act on, and the selection, preview, elevator and floor-clear
 * screens reuse the same slots. Each frame Update reads the game state, runs KeyProc when input is
 * accepted and, during play, ticks ManagerProcess, which steps the leader again in
 * n_CurSwipeDirection whenever its last step ends. controlNewMoveMinions records each cell the
 * leader leaves as the newest row of a_SnakeTailArray, and SnakeTailMoveFollow sends each member
 * of arraySnakeMinions to the row named by the member ahead of it. Awake must build the grid
 * arrays and map bounds before any move, and a follower only joins the chain when SetMinionToArray
 * places it in arraySnakeMinions.
 */
using System.Collections;
using DG.Tweening;
using EZ_Pooling;
using UnityEngine;

/// <summary>
/// The unqualified constants used throughout (character types, game and manager states, move
/// directions, audio and particle ids) come through the _ConstData base. The public references
/// below are never assigned in this class, so they must be filled before Awake, which already reads
/// g_MinionTargetPos, obj_Camera and the grid size from GameManager.
/// </summary>
public class MinionArrayManager : _ConstData
{
    //맵 사이즈에 맞게 조절되는 엘리먼트 스크립트
    public UIManagerGameScene g_UIManagerScript;
    public MonsterArrayManager g_MonsterArrayManagerScript;
    public ArrayManager g_ArrayManagerScript;
    public ParticleManager g_ParticleManagerScript;
    public AudioManager g_AudioManagerScript;
    public CameraManagerGameScene g_CameraManagerScript;
    public StageManager g_StageManagerScript;
    public AchievementManager g_AchievementManagerScript;

    /// <summary>
    /// Found on the object named GameManager in InitState. HeadMinionDie uses it to start the red
    /// fade when the leader dies.
    /// </summary>
    private Fading g_FadingScript;

    /// <summary>
    /// Minimum pointer travel, in screen pixels, along the larger axis before CheckSwipeDirection2D
    /// or TutorialCheckSwipe treats a drag as a swipe. A drag of 25 px up and 10 px right is
    /// ignored, because 25 is under 30 on the larger axis.
    /// </summary>
    private float minSwipeDistY = 30.0f;
    private float minSwipeDistX = 30.0f;
    /// <summary>
    /// Scales Lean Touch drag pixels into a world step per frame in OnSoloDrag. A 100-pixel drag in
    /// one frame at 60 fps moves the selection row 100 × 0.3 × 1/60 = 0.5 units.
    /// </summary>
    private float moveSensitivityX = 0.3f;

    /// <summary>
    /// Captured on button-down. endKeyPos is refreshed every held frame and again on release, so a
    /// swipe is always measured from the press point to the latest pointer position.
    /// </summary>
    private Vector2 startKeyPos;
    private Vector2 moveKeyPos;
    private Vector2 endKeyPos;
    /// <summary>
    /// Reset to 0 at the top of every KeyProc call, so each phase (press, held, release) is acted
    /// on only in the frame it is detected.
    /// </summary>
    private int g_PressCheck;
    private int g_PauseCheck;
    private float swipeDistVertical;
    private float swipeDistHorizontal;
    private float swipeDistance;
    private float swipeValue;

    /// <summary>
    /// Capacity of the chain. It sizes arraySnakeMinions and the rows of a_SnakeTailArray, and it
    /// bounds the shift loop in SetSnakeTailTargetPos, so all three must agree.
    /// </summary>
    private int n_MinionCount = 30; //한명은 무조건 들어감
    /// <summary>
    /// Copied from GameStateManager at the start of every Update and read by KeyProc, GameProcess
    /// and the touch callbacks to decide which screen's input rules apply.
    /// </summary>
    private int t_nGameState;


    //방향키 관련
    public Camera mainCamera;
    public Camera UICamera;

    private bool b_CanInput = true; //모든 입력 활성과 비활성 변수 (이동 중, 게임 오버)
    /// <summary>
    /// Set only by SetTutorialDone. Until then, swipes on floor 1 go through TutorialCheckSwipe
    /// instead of CheckSwipeDirection2D, and the repeat-swipe boost is not reachable there.
    /// </summary>
    private bool b_TutorialJustFinish; //입력 접수가 중간에 불가했을시 입력 끝나고 게임 시작할 변수

    /// <summary>
    /// Current step of the ManagerProcess move loop. This class writes it only through
    /// SetManagerState.
    /// </summary>
    public int g_nManagerState; //게임 중 뱀 매니저 스테이트

    /// <summary>
    /// hit is shared by both raycasts in OnFingerDown and OnFingerUp, so each Raycast call
    /// overwrites the result of the previous one.
    /// </summary>
    protected Ray ray;
    protected RaycastHit hit;

    //Other Script
    private GameStateManager g_GameMangerScript;

    //미니언 오브젝트
    //Game Play
    public GameObject[] array_Normal_Character; //일반 캐릭
    public GameObject[] array_Season_Character; //시즌 캐릭
    public GameObject[] array_Special_Character; //특수 캐릭
    public GameObject[] array_Surviver;
    /// <summary>
    /// Fifty slots, sized in InitMinionPool, holding every spawned character on every screen. Spawn
    /// helpers fill the first null slot and RemoveGameObjMinion nulls it again, so slot numbers are
    /// reused, and slot 0 goes to whatever is spawned while it is empty.
    /// </summary>
    private MinionController[] a_PlayerMinionObjArray; //인스턴스형 미니언 오브젝트
    /// <summary>
    /// Holds the transform most recently returned by EZ_PoolManager.Spawn until its
    /// MinionController is read.
    /// </summary>
    private Transform a_CharacterKindTransform; //캐릭터 오브젝트
    /// <summary>
    /// Written by GetCharacterArrayNum and kept between calls, so a type absent from that switch
    /// returns whatever number was stored last.
    /// </summary>
    private int n_CharacterArrayNum; //캐릭터 오브젝트 배열 번호

    //매칭 판 배열 값
    public Vector3[,] arrayMinionsVectorPos;
    /// <summary>
    /// Which controller occupies each cell, indexed [y, x]. controlNewMoveMinions reads the mover
    /// from its start cell, writes the leader into the target cell and blanks the old one, so a
    /// turn must first copy the leader into the cell it restarts from.
    /// </summary>
    public MinionController[,] arrayMinionsObject;
    public MinionController[] arrayRemoveMinions; //지워질 놈들
    private int n_ArrayRemoveMinionIndex; //지워질 배열 배열번호
    private int n_AddTopUpCurCount; //추가미니언 어떤놈 하고 있나 바루카타임 추가 흰미니언들

    /// <summary>
    /// g_MinionTargetPos anchors cell [0, 0] of the grid. g_MinionCreatePos is moved onto it in
    /// InitGameData and is the origin for spawn offsets, and g_ArrayMinionPos is where the
    /// selection row starts.
    /// </summary>
    public GameObject g_MinionTargetPos, g_MinionCreatePos, g_ArrayMinionPos; //테스트용 타겟 포지션
    /// <summary>
    /// Grid size copied from GameManager in InitMinionPool. It sizes both grid arrays, so it must
    /// be read before InitGameData allocates them.
    /// </summary>
    public int arrayMinionYHight, arrayMinionXWidth; //미니언 높이 너비

    /// <summary>
    /// Exclusive move bounds checked in controlNewMoveMinions. With the defaults from SetMapSize
    /// (start 0, last equal to the grid size), a target needs 1 ≤ index ≤ size − 1, so row 0 and
    /// column 0 are never entered.
    /// </summary>
    private int mapStartYHeight, mapStartXWidth;
    private int mapLastYHeight, mapLastXWidth;


    //타일 갯수 증가시 불러야하는 Script
    private int n_TouchYPos, n_TouchXPos;

    /// <summary>
    /// Scratch copy of the leader's moving flag, refreshed by ManagerProcess before each state
    /// decision.
    /// </summary>
    private bool b_NowIsMoving; //미니언들이 지금 이동 중인가
    private Vector3 arrayChooseMinionPos;

    private int n_CreateMinionCount; //미니언 생성 번호 증가

    /// <summary>
    /// Spawn cell of the leader, set from the arguments of FirstNewAddMinions and used both as the
    /// cell index and as the world offset from g_MinionCreatePos.
    /// </summary>
    private int n_RandXPos, n_RandYPos;

    //현재 값 넘기기
    private int g_nCurrentCubeIndexX, g_nCurrentCubeIndexY,
        g_nTargetCubeIndexX, g_nTargetCubeIndexY;

    private int g_nCurrentHeadMinionIndexX, g_nCurrentHeadMinionIndexY;

    /// <summary>
    /// b_isPlaying is set in InitGameData and on every press. b_IsDraging arms one mid-drag swipe
    /// check per press and is cleared once that check fires.
    /// </summary>
    private bool b_isPlaying, b_IsDraging; //게임 시작과 입력 드래그됨

    private bool b_isFading;
    private float f_GameOverTime;
    /// <summary>
    /// True from SpecialAblity until HeadMinionSpeedDefault. While it is set, a repeated
    /// same-direction swipe in KeyProc does not start another boost.
    /// </summary>
    bool b_Boosting;
    /// <summary>
    /// b_HadWeapon chooses the armed run motion in HeadMinionRunMotion. b_SamuraiBoost is set
    /// during a samurai boost and keeps HeadMinionWeaponIsVisble from changing the katana until the
    /// boost ends.
    /// </summary>
    bool b_HadWeapon, b_SamuraiBoost;
    /// <summary>
    /// Set by ChainsawDisapperAniStart and cleared by InvokeChainSawDisapperAni. ChainSawDisapper
    /// hides the weapon at the end of its blink only if the flag is still set.
    /// </summary>
    bool b_HadChainSaw;
    /// <summary>
    /// Frames the button has been held since the last press. The mid-drag swipe check waits until
    /// this exceeds 6.
    /// </summary>
    private int n_heldCount;
    bool b_IsSwipeDone = false;

    //방향전환 관련
    private int n_CurSwipeDirection, n_PreSwipeDirection, n_PreKeyUpDirection, n_CurHeadMinionSwipeDirection;

    /// <summary>
    /// Unboosted move speed, sampled from GameManager right after the leader's character data is
    /// applied. HeadMinionSpeedDefault and BackToSpeedDefault write it back into
    /// GameManager.Instance.F_MinionMoveSpeed.
    /// </summary>
    private float f_DefaultSpeed;

    //카메라 전환 관련
    public GameObject obj_Camera;
    private Vector3 v_CameraDefaultPos;

    //Snake Tail Move
    public int[,] a_SnakeTailArray;
    /// <summary>
    /// The chain. Index 0 is the leader (registered by HeadMinionSetDefaultState) and later entries
    /// are followers in the order they joined. SnakeTailMoveFollow reads entry i − 1 for each entry
    /// i, so the entries are expected to be contiguous.
    /// </summary>
    public MinionController[] arraySnakeMinions;
    /// <summary>
    /// False until the first forward swipe starts the leader. That swipe also steps from the
    /// leader's current cell, so a freshly placed leader moves even when the mid-step turn is
    /// skipped.
    /// </summary>
    public bool b_FirstMoveDone;
    bool b_IsSwipe = false;

    //신규 미니언
    bool b_SnakeTailTopUpStart;
    int n_SnakeTailTotalCount;

    //이동 중단 
    [HideInInspector]
    bool b_StopHeadMinion = true;

    /// <summary>
    /// Holds the result of the child lookup in HeadMinionSpeedDefault.
    /// </summary>
    Transform obj_ParticleInChild;

    /// <summary>
    /// Parent of the selection row. OnSoloDrag slides it by hand and SetSelecterChatacterPos tweens
    /// it to a slot measured from v_SelecterCharacterParentDefaultPos, which InitState captures.
    /// </summary>
    private GameObject obj_SelectCharacterParent;
    private Vector3 v_SelecterCharacterParentDefaultPos;
    public GameObject obj_Exit;
    public GameObject obj_Door_Frame;

    //클리어 콜션 값
    int n_ArrivedMinionCount;
    //튜토리얼 미니언 하나 씩 체크
    bool b_TailMinionOneByOneStart, b_TailMinionOneByOne;

    //움직일 수 없는 상태 체크
    bool b_KeyInputAccept;

    //선택 캐릭터 보이는 곳
    public GameObject obj_PreviewPlayerPos;
    public GameObject obj_ElevatorPlayerPos;
    public GameObject obj_FloorClearPlayerPos;

    //총
    private GameObject obj_ShotgunPos;

    //선택창 캐릭터 길이 1.1f
    bool b_MoveLeft, b_MoveRight;

    //레이어 체커

    public GameObject obj_LeftChecker, obj_RightChecker;
    /// <summary>
    /// Character type that OnFingerUp re-centres the selection row on after every drag.
    /// </summary>
    private int n_SelectedCharacterNum;

    //UI터치 체크
    private bool b_TouchUI;

    /// <summary>
    /// Set when a press lands on a preview character, so OnFingerUp opens character selection only
    /// when both the press and the release hit it.
    /// </summary>
    private bool b_TouchPreviewMinion;

    /// <summary>
    /// Same press-and-release pairing as b_TouchPreviewMinion, for the rank panel hit through
    /// mainCamera.
    /// </summary>
    private bool b_TouchRankPanel;

    /// <summary>
    /// The order matters: InitState finds the selection parent, InitMinionPool reads the grid size,
    /// and InitGameData needs that size to allocate the grid arrays and compute cell positions.
    /// </summary>
    private void Awake()
    {
        InitState();
        InitMinionPool();
        InitGameData();
        Application.targetFrameRate = 60;

    }

    /// <summary>
    /// GameStateManager and SelectCharacterParent are looked up only if present, but the last line
    /// reads obj_SelectCharacterParent and Update reads g_GameMangerScript every frame, so the
    /// scene must contain objects named GameStateManager, GameManager and SelectCharacterParent.
    /// </summary>
    void InitState()
    {
        if (GameObject.Find("GameStateManager") != null)
        {
            g_GameMangerScript = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
        }

        g_FadingScript = GameObject.Find("GameManager").GetComponent<Fading>();

        if (GameObject.Find("SelectCharacterParent") != null)
        {
            obj_SelectCharacterParent = GameObject.Find("SelectCharacterParent");
        }

        v_SelecterCharacterParentDefaultPos = obj_SelectCharacterParent.transform.position;
    }

    /// <summary>
    /// The 50-slot size caps how many characters (leader, followers, selection row and previews
    /// together) can exist at once. A spawn call that finds no free slot does nothing.
    /// </summary>
    void InitMinionPool()
    {
        arrayMinionYHight = GameManager.Instance.N_ArrayMinionYHight;
        arrayMinionXWidth = GameManager.Instance.N_ArrayMinionXWidth;
        a_PlayerMinionObjArray = new MinionController[50];
    }

    /// <summary>
    /// Game Init Game response for game data
    /// </summary>
    void InitGameData()
    {
        // The move loop starts in IDLE and input polling is enabled, so the first swipe can start
        // the leader as soon as play begins.
        SetManagerState(B_MANAGER_STATE_IDLE);
        SetKeyInputState(true);

        b_isPlaying = true;

        n_PreKeyUpDirection = MOVE_DIRECTION_NULL;

        n_CreateMinionCount = 1;

        // Moves the spawn anchor onto the grid anchor, so the offsets added in FirstNewAddMinions
        // and NewAddSnakeTailMinions land exactly on cell positions.
        g_MinionCreatePos.transform.position = new Vector3(g_MinionTargetPos.transform.position.x,
            g_MinionTargetPos.transform.position.y,
            g_MinionTargetPos.transform.position.z);

        // Both grid arrays are [height, width]: the first index is y (the row, along world Z) and
        // the second is x (the column, along world X).
        arrayMinionsVectorPos = new Vector3[arrayMinionYHight, arrayMinionXWidth];
        arrayMinionsObject = new MinionController[arrayMinionYHight, arrayMinionXWidth];
        arrayRemoveMinions = new MinionController[1];
        arraySnakeMinions = new MinionController[n_MinionCount];

        // Cells are one world unit apart. Cell [y, x] sits at anchor + (x, 0, y), so with the
        // anchor at (0, 0, 0) cell [2, 3] is at (3, 0, 2).
        for (int i = 0; i < arrayMinionYHight; i++)
        {
            for (int j = 0; j < arrayMinionXWidth; j++)
            {
                arrayMinionsVectorPos[i, j] = new Vector3(g_MinionTargetPos.transform.position.x + j,
                    g_MinionTargetPos.transform.position.y,
                    g_MinionTargetPos.transform.position.z + i);
            }
        }

        //카메라 디폴트 포지션 잡기
        v_CameraDefaultPos = obj_Camera.transform.position;

        // Row i of the history holds the y, x and direction of the i-th most recent push, with row
        // 0 the newest. All rows start at 0 because a new int array is zero-filled.
        a_SnakeTailArray = new int[n_MinionCount, 3]; //제일 큰 값 계산해서 넣어줄 수 있게 + 긴 값에서 길이를 게속 저장

        swipeDistance = (Screen.height * 20) / 100;

        b_MoveLeft = false;
        b_MoveRight = false;
        b_TouchUI = false;

        // Sets the whole grid as the playable map. The level value is only stored in GameManager.
        SetMapSize(1);
    }

    //맵 사이즈 계산
    public void SetMapSize(int level)
    {
        // The bounds always reset to the full grid, whatever the level. SetMapSizePos then copies
        // them into this class's fields.
        GameManager.Instance.N_CurLevel = level;
        GameManager.Instance.N_MapLastYHeight = GameManager.Instance.N_ArrayMinionYHight;
        GameManager.Instance.N_MapLastXWidth = GameManager.Instance.N_ArrayMinionXWidth;

        GameManager.Instance.N_MapStartYHeight = 0;
        GameManager.Instance.N_MapStartXWidth = 0;

        SetMapSizePos();
    }

    /// <summary>
    /// Caches GameManager's bounds in fields. Every controlNewMoveMinions call is passed these
    /// cached values, so this must run again after any change to GameManager's bounds.
    /// </summary>
    public void SetMapSizePos()
    {
        mapLastYHeight = GameManager.Instance.N_MapLastYHeight;
        mapStartYHeight = GameManager.Instance.N_MapStartYHeight;
        mapLastXWidth = GameManager.Instance.N_MapLastXWidth;
        mapStartXWidth = GameManager.Instance.N_MapStartXWidth;

    }

    #region GameMinionPlay//게임 플레이

    //캐릭터 배열
    private int GetCharacterArrayNum(int type)
    {
        // Maps a type constant to a prefab number whose hundreds pick the table and whose
        // remainder picks the index: normal types 0–21, special 100–111, season 200–203 and
        // survivors 300–305. For example the samurai maps to 111, which the spawn helpers read as
        // array_Special_Character[11].
        switch (type)
        {
            case MINION_TYPE_SECURITY:
                n_CharacterArrayNum = 0;
                break;
            case MINION_TYPE_YELLOW:
                n_CharacterArrayNum = 1;
                break;
            case MINION_TYPE_RED:
                n_CharacterArrayNum = 2;
                break;
            case MINION_TYPE_BLUE:
                n_CharacterArrayNum = 3;
                break;
            case MINION_TYPE_GREEN:
                n_CharacterArrayNum = 4;
                break;
            case MINION_TYPE_ANGEL:
                n_CharacterArrayNum = 5;
                break;
            case MINION_TYPE_DEVIL:
                n_CharacterArrayNum = 6;
                break;
            case MINION_TYPE_CHAINSAWER:
                n_CharacterArrayNum = 7;
                break;
            case MINION_TYPE_MIGHTRANGER_BLACK:
                n_CharacterArrayNum = 8;
                break;
            case MINION_TYPE_MIGHTRANGER_BLUE:
                n_CharacterArrayNum = 9;
                break;
            case MINION_TYPE_MIGHTRANGER_PINK:
                n_CharacterArrayNum = 10;
                break;
            case MINION_TYPE_MIGHTRANGER_RED:
                n_CharacterArrayNum = 11;
                break;
            case MINION_TYPE_MIGHTRANGER_YELLOW:
                n_CharacterArrayNum = 12;
                break;
            case MINION_TYPE_PUTIN:
                n_CharacterArrayNum = 13;
                break;
            case MINION_TYPE_TRUMP:
                n_CharacterArrayNum = 14;
                break;
            case MINION_TYPE_OBAMA:
                n_CharacterArrayNum = 15;
                break;
            case MINION_TYPE_SUPREME:
                n_CharacterArrayNum = 16;
                break;
            case MINION_TYPE_RUNNER:
                n_CharacterArrayNum = 17;
                break;
            case MINION_TYPE_SKELLY:
                n_CharacterArrayNum = 18;
                break;
            case MINION_TYPE_FOOTBALLPLAYER:
                n_CharacterArrayNum = 19;
                break;
            case MINION_TYPE_LIBRE:
                n_CharacterArrayNum = 20;
                break;
            case MINION_TYPE_PEANUTMAN:
                n_CharacterArrayNum = 21;
                break;
            // 히어로.
            case MINION_TYPE_NURSE: //엘레이저
                n_CharacterArrayNum = 100;
                break;
            case MINION_TYPE_BASEBALL: //후리건
                n_CharacterArrayNum = 101;
                break;
            case MINION_TYPE_ROADMAN:
                n_CharacterArrayNum = 102;
                break;
            case MINION_TYPE_CHEF:
                n_CharacterArrayNum = 103;
                break;
            case MINION_TYPE_MAN_OF_SKIN:
                n_CharacterArrayNum = 104;
                break;
            case MINION_TYPE_ASTRONAUT:
                n_CharacterArrayNum = 105;
                break;
            case MINION_TYPE_SUPERROBOT:
                n_CharacterArrayNum = 106;
                break;
            case MINION_TYPE_SWAT:
                n_CharacterArrayNum = 107;
                break;
            case MINION_TYPE_TIMBERMAN:
                n_CharacterArrayNum = 108;
                break;
            case MINION_TYPE_COLONEL:
                n_CharacterArrayNum = 109;
                break;
            case MINION_TYPE_POLICEMAN:
                n_CharacterArrayNum = 110;
                break;
            case MINION_TYPE_SAMURAI:
                n_CharacterArrayNum = 111;
                break;
            //시즌캐릭터
            case MINION_TYPE_CHICKENMAN:
                n_CharacterArrayNum = 200;
                break;
            case MINION_TYPE_GOLDSKLLY:
                n_CharacterArrayNum = 201;
                break;
            case MINION_TYPE_MRSUSHI:
                n_CharacterArrayNum = 202;
                break;
            case MINION_TYPE_NACHOS:
                n_CharacterArrayNum = 203;
                break;
            //생존 캐릭터
            case MINION_TYPE_SURVIVOR_OFFICEMAN_01:
                n_CharacterArrayNum = 300;
                break;
            case MINION_TYPE_SURVIVOR_OFFICEMAN_02:
                n_CharacterArrayNum = 301;
                break;
            case MINION_TYPE_SURVIVOR_OFFICELADY_01:
                n_CharacterArrayNum = 302;
                break;
            case MINION_TYPE_SURVIVOR_OFFICEMAN_03:
                n_CharacterArrayNum = 303;
                break;
            case MINION_TYPE_SURVIVOR_OFFICEMAN_04:
                n_CharacterArrayNum = 304;
                break;
            case MINION_TYPE_SURVIVOR_OFFICEMAN_05:
                n_CharacterArrayNum = 305;
                break;
        }
        return n_CharacterArrayNum;
    }

    /// <summary>
    /// Every listed type except the super robot gets unit scale, and the robot gets 1.3. A type not
    /// listed keeps whatever scale its pooled object already had.
    /// </summary>
    private void SetCharacterScale(MinionController minion, int type)
    {
        switch (type)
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
            case MINION_TYPE_SWAT:
            case MINION_TYPE_TIMBERMAN:
            case MINION_TYPE_COLONEL:
            case MINION_TYPE_POLICEMAN:
            case MINION_TYPE_SAMURAI:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_01:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_02:
            case MINION_TYPE_SURVIVOR_OFFICELADY_01:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_03:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_04:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_05:
                minion.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                break;

            case MINION_TYPE_SUPERROBOT:
                minion.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
                break;
        }
    }

    //게임 플레이 시 미니언 오브젝트 생성
    private void SetGameObjMinion(Vector3 createPos, int type, int yPos, int xPos, float direction)
    {
        // Spawns a gameplay character into the first free slot. Slot 0 becomes the leader: it is
        // placed in arrayMinionsObject, tagged, handed to the camera and sent from createPos to
        // its cell. Any other slot waits for the leader and keeps a reference to the leader's
        // transform, so a leader must already be in slot 0.
        n_CharacterArrayNum = GetCharacterArrayNum(type);

        for (int i = 0; i < a_PlayerMinionObjArray.Length; i++)
        {
            if (a_PlayerMinionObjArray[i] == null)
            {
                // Each branch subtracts the start of its range, so 203 becomes
                // array_Season_Character[3] and 105 becomes array_Special_Character[5].
                if (n_CharacterArrayNum < 100)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Normal_Character[n_CharacterArrayNum].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 100 && n_CharacterArrayNum < 200)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Special_Character[n_CharacterArrayNum - 100].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 200 && n_CharacterArrayNum < 300)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Season_Character[n_CharacterArrayNum - 200].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 300 && n_CharacterArrayNum < 400)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Surviver[n_CharacterArrayNum - 300].transform, createPos, Quaternion.identity);
                }

                // The pooled object is set up in place. Its current and target cells both start at
                // the spawn cell, and its array index is its slot, which
                // RemoveSelectedCharacterArray and TailMinionAllRemove use later to free the slot.
                a_PlayerMinionObjArray[i] = a_CharacterKindTransform.GetComponent<MinionController>();
                a_PlayerMinionObjArray[i].SetInitDirection(direction);
                a_PlayerMinionObjArray[i].SetArrayMinionIndex(i);
                a_PlayerMinionObjArray[i].SetMinionType(type);
                a_PlayerMinionObjArray[i].SetMinionAnimScript(); //빼줘야할 오브젝트
                a_PlayerMinionObjArray[i].SetVisibleSword(type, false, 0);
                a_PlayerMinionObjArray[i].SetCurrentXYPos(yPos, xPos);
                a_PlayerMinionObjArray[i].SetTargetXYPos(yPos, xPos); //첫 실행은 이동하는 값(XY) 저장 X = 세로 Y = 가로
                a_PlayerMinionObjArray[i].SetMinionIsMoving(true);
                a_PlayerMinionObjArray[i].CharacterLockBoxVisibleState(false, 99);
                a_PlayerMinionObjArray[i].ShadowVisibleState(true);

                // Only slot 0 is written into arrayMinionsObject. Followers are never placed in
                // the grid array and move only through SnakeTailMoveFollow.
                if (i == 0)
                {
                    a_PlayerMinionObjArray[i].SetFromPos(createPos); //0번째는 생성세팅후 정해진 장소로 이동
                    a_PlayerMinionObjArray[i].SetToPos(arrayMinionsVectorPos[yPos, xPos]);
                    a_PlayerMinionObjArray[i].SetMinionState(MinionState.CREATED_RUN);
                    arrayMinionsObject[yPos, xPos] = a_PlayerMinionObjArray[i];

                    // RemoveGameObjMinion resets the tag to Minion before despawning, so a pooled
                    // object reused later does not keep the leader tag.
                    a_PlayerMinionObjArray[i].tag = "HeadMinion";
                    g_CameraManagerScript.SetHeadminion(a_PlayerMinionObjArray[i].transform);

                    SetCharacterScale(a_PlayerMinionObjArray[i], type);
                }
                else
                {
                    a_PlayerMinionObjArray[i].SetFromPos(createPos); //0번째는 생성세팅후 정해진 장소로 이동
                    a_PlayerMinionObjArray[i].tag = "Minion";
                    a_PlayerMinionObjArray[i].SetMinionState(MinionState.WAIT_FOR_HEAD);
                    a_PlayerMinionObjArray[i].SetMinionMotion(MinionState.WAIT_FOR_HEAD);

                    a_PlayerMinionObjArray[i].SetHeadMinionTransform(a_PlayerMinionObjArray[0].transform);
                }
                // The collider is shrunk and made a trigger, so contacts raise trigger events
                // instead of pushing other physics bodies.
                a_PlayerMinionObjArray[i].GetComponent<CapsuleCollider>().radius = 0.06f;
                a_PlayerMinionObjArray[i].transform.GetComponent<CapsuleCollider>().isTrigger = true;

                // Stops at the first free slot, so one call spawns exactly one character.
                break;
            }
        }
    }

    //뽑기 미니언 오브젝트 생성
    private void SetGachaMinion(Vector3 createPos, int type, int yPos, int xPos)
    {
        // Same slot search and prefab choice as SetGameObjMinion, but the character is left idle
        // and unlocked-coloured, is not registered in the grid, and spins: DORotate adds 945
        // degrees about world Y over 5 seconds, which is two full turns plus 225 degrees.
        n_CharacterArrayNum = GetCharacterArrayNum(type);

        for (int i = 0; i < a_PlayerMinionObjArray.Length; i++)
        {
            if (a_PlayerMinionObjArray[i] == null)
            {
                if (n_CharacterArrayNum < 100)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Normal_Character[n_CharacterArrayNum].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 100 && n_CharacterArrayNum < 200)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Special_Character[n_CharacterArrayNum - 100].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 200 && n_CharacterArrayNum < 300)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Season_Character[n_CharacterArrayNum - 200].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 300 && n_CharacterArrayNum < 400)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Surviver[n_CharacterArrayNum - 300].transform, createPos, Quaternion.identity);
                }

                a_PlayerMinionObjArray[i] = a_CharacterKindTransform.GetComponent<MinionController>();
                a_PlayerMinionObjArray[i].SetInitDirection(0);
                a_PlayerMinionObjArray[i].SetArrayMinionIndex(i);
                a_PlayerMinionObjArray[i].SetMinionType(type);
                a_PlayerMinionObjArray[i].SetMinionAnimScript(); //빼줘야할 오브젝트
                a_PlayerMinionObjArray[i].SetVisibleSword(type, false, 0);
                a_PlayerMinionObjArray[i].SetCurrentXYPos(yPos, xPos);
                a_PlayerMinionObjArray[i].SetTargetXYPos(yPos, xPos); //첫 실행은 이동하는 값(XY) 저장 X = 세로 Y = 가로
                a_PlayerMinionObjArray[i].SetMinionIsMoving(true);
                a_PlayerMinionObjArray[i].SetFromPos(createPos); //0번째는 생성세팅후 정해진 장소로 이동
                a_PlayerMinionObjArray[i].ShadowVisibleState(true);

                a_PlayerMinionObjArray[i].SetMinionMotion(MinionState.IDLE);
                a_PlayerMinionObjArray[i].CharacterLockBoxVisibleState(false, 99);
                a_PlayerMinionObjArray[i].UnlockCharacterChangeColor();

                a_PlayerMinionObjArray[i].transform.GetComponent<CapsuleCollider>().isTrigger = true;
                a_PlayerMinionObjArray[i].transform.DORotate
                    (new Vector3(0, 945.0f, 0), 5.0f, RotateMode.WorldAxisAdd);
                SetCharacterScale(a_PlayerMinionObjArray[i], type);
                break;
            }
        }
    }

    /// <summary>
    /// Despawns every occupied slot, the leader included, leaving all 50 slots free for the next
    /// screen.
    /// </summary>
    public void AllRemoveGameObjMinion()
    {
        for (int i = 0; i < a_PlayerMinionObjArray.Length; i++)
        {
            if (a_PlayerMinionObjArray[i] != null)
            {
                RemoveGameObjMinion(i);
            }
        }
    }

    /// <summary>
    /// Snaps the selection row back, without tweening, to the position InitState recorded.
    /// </summary>
    public void SetSelecterChatacterDefaultPos()
    {
        obj_SelectCharacterParent.transform.position = new Vector3(v_SelecterCharacterParentDefaultPos.x,
                                       v_SelecterCharacterParentDefaultPos.y,
                                       v_SelecterCharacterParentDefaultPos.z);
    }

    /// <summary>
    /// Finds the slot whose character has the given type and slides the row left by 1.1 units per
    /// slot index, the same spacing ArrayChooseMinions uses. If several slots match the last one
    /// wins, and if none matches the row returns to its start. A match in slot 4 moves the row to
    /// default x − 4.4.
    /// </summary>
    public void SetSelecterChatacterPos(int characterNum, float duration)
    {
        int distance = 0;

        for (int i = 0; i < a_PlayerMinionObjArray.Length; i++)
        {
            if (a_PlayerMinionObjArray[i] != null)
            {
                if (a_PlayerMinionObjArray[i].GetMinionType() == characterNum)
                {
                    distance = i;
                }
            }
        }

        obj_SelectCharacterParent.transform.DOMoveX(
                                        v_SelecterCharacterParentDefaultPos.x - distance * 1.1f, duration);
    }

    public void SetSelectedCharacterNum(int characterNum)
    {
        n_SelectedCharacterNum = characterNum;
    }

    //미니언 없앨떄
    public void RemoveGameObjMinion(int index)
    {
        // Undoes what the preview spawners change before the object goes back to the pool: layer 5
        // goes back to 0, scale back to 1 and the tag back to Minion, so the next spawn of this
        // prefab does not inherit them.
        if (a_PlayerMinionObjArray[index].gameObject.layer == 5)
        {
            a_PlayerMinionObjArray[index].SetLayerRecursively(a_PlayerMinionObjArray[index].gameObject, 0);
        }
        a_PlayerMinionObjArray[index].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        a_PlayerMinionObjArray[index].tag = "Minion";
        // The weapon flag is cleared on any removal, not only the leader's.
        b_HadWeapon = false;
        EZ_PoolManager.Despawn(a_PlayerMinionObjArray[index].transform);
        // Nulling the slot makes it the target of the next first-free-slot search.
        a_PlayerMinionObjArray[index] = null;
    }
    #endregion

    #region GameMinionSelectPerview//캐릭터 선택 - 초기 테스트 용
    //캐릭터 선택 화면에서 미니언 오브젝트 생성
    private void SetGameObjMinionForSelect(Vector3 createPos, int type, int unLocked, int preminum)
    {
        // Spawns one member of the selection row, parented to obj_SelectCharacterParent so that
        // dragging the parent moves the whole row. unLocked == 1 shows it idle and unlocked, and
        // any other value shows the lock box with the preminum value and the locked colour.
        n_CharacterArrayNum = GetCharacterArrayNum(type);

        for (int i = 0; i < a_PlayerMinionObjArray.Length; i++)
        {
            if (a_PlayerMinionObjArray[i] == null)
            {
                if (n_CharacterArrayNum < 100)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Normal_Character[n_CharacterArrayNum].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 100 && n_CharacterArrayNum < 200)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Special_Character[n_CharacterArrayNum - 100].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 200 && n_CharacterArrayNum < 300)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Season_Character[n_CharacterArrayNum - 200].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 300 && n_CharacterArrayNum < 400)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Surviver[n_CharacterArrayNum - 300].transform, createPos, Quaternion.identity);
                }

                a_PlayerMinionObjArray[i] = a_CharacterKindTransform.GetComponent<MinionController>();
                a_PlayerMinionObjArray[i].SetInitDirection(180.0f);
                a_PlayerMinionObjArray[i].SetArrayMinionIndex(i);
                a_PlayerMinionObjArray[i].SetMinionType(type);
                a_PlayerMinionObjArray[i].SetMinionAnimScript(); //빼줘야할 오브젝트
                a_PlayerMinionObjArray[i].SetVisibleSword(type, false, 0);
                a_PlayerMinionObjArray[i].SetMinionIsMoving(true);
                a_PlayerMinionObjArray[i].SetFromPos(createPos); //0번째는 생성세팅후 정해진 장소로 이동
                a_PlayerMinionObjArray[i].ShadowVisibleState(true);

                a_PlayerMinionObjArray[i].SetMinionState(MinionState.IDLE);
                a_PlayerMinionObjArray[i].transform.GetComponent<CapsuleCollider>().isTrigger = true;
                a_PlayerMinionObjArray[i].GetComponent<CapsuleCollider>().radius = 0.06f;
                a_PlayerMinionObjArray[i].tag = "Minion";
                SetCharacterScale(a_PlayerMinionObjArray[i], type);

                if (unLocked == 1)
                {
                    a_PlayerMinionObjArray[i].SetMinionMotion(MinionState.IDLE);
                    a_PlayerMinionObjArray[i].CharacterLockBoxVisibleState(false, 99);
                    a_PlayerMinionObjArray[i].UnlockCharacterChangeColor();
                }
                else
                {
                    a_PlayerMinionObjArray[i].SetMinionMotion(MinionState.LOCK);
                    a_PlayerMinionObjArray[i].CharacterLockBoxVisibleState(true, preminum);
                    a_PlayerMinionObjArray[i].LockCharacterChangeColor();
                }

                a_PlayerMinionObjArray[i].SetVisibleAccessry(false);
                a_PlayerMinionObjArray[i].transform.parent = obj_SelectCharacterParent.transform;

                break;
            }
        }
    }

    //캐릭터 선택 화면에서 미니언 오브젝트 생성
    private void SetPreviewPlayerCharacter(Vector3 createPos, int type)
    {
        // Spawns the large preview of the chosen character at scale 2 under obj_PreviewPlayerPos,
        // with a fixed tilted rotation. SetLayerRecursively moves it and its children to layer 5,
        // which RemoveGameObjMinion checks for and undoes.
        n_CharacterArrayNum = GetCharacterArrayNum(type);

        for (int i = 0; i < a_PlayerMinionObjArray.Length; i++)
        {
            if (a_PlayerMinionObjArray[i] == null)
            {
                if (n_CharacterArrayNum < 100)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Normal_Character[n_CharacterArrayNum].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 100 && n_CharacterArrayNum < 200)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Special_Character[n_CharacterArrayNum - 100].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 200 && n_CharacterArrayNum < 300)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Season_Character[n_CharacterArrayNum - 200].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 300 && n_CharacterArrayNum < 400)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Surviver[n_CharacterArrayNum - 300].transform, createPos, Quaternion.identity);
                }

                a_PlayerMinionObjArray[i] = a_CharacterKindTransform.GetComponent<MinionController>();
                a_PlayerMinionObjArray[i].SetLayerRecursively(a_CharacterKindTransform.gameObject, 5);
                a_PlayerMinionObjArray[i].SetInitRotation(10.0f, 150f, -5.0f);
                a_PlayerMinionObjArray[i].SetArrayMinionIndex(i);
                a_PlayerMinionObjArray[i].SetMinionType(type);
                a_PlayerMinionObjArray[i].SetMinionAnimScript(); //빼줘야할 오브젝트
                a_PlayerMinionObjArray[i].SetVisibleSword(type, false, 0);
                a_PlayerMinionObjArray[i].SetMinionIsMoving(true);
                a_PlayerMinionObjArray[i].SetFromPos(createPos); //0번째는 생성세팅후 정해진 장소로 이동
                a_PlayerMinionObjArray[i].ShadowVisibleState(true);

                a_PlayerMinionObjArray[i].CharacterLockBoxVisibleState(false, 99);
                a_PlayerMinionObjArray[i].UnlockCharacterChangeColor();
                a_PlayerMinionObjArray[i].SetVisibleAccessry(false);
                a_PlayerMinionObjArray[i].SetMinionState(MinionState.IDLE);
                a_PlayerMinionObjArray[i].SetMinionMotion(MinionState.IDLE);
                a_PlayerMinionObjArray[i].transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
                a_PlayerMinionObjArray[i].transform.parent = obj_PreviewPlayerPos.transform;

                break;
            }
        }
    }

    //캐릭터 선택 화면에서 미니언 오브젝트 생성
    private void SetAdPreviewPlayerCharacter(Vector3 createPos, int type)
    {
        // Same as SetPreviewPlayerCharacter except that the scale is 4. RemoveAdCharacter uses it
        // for the samurai and SuggestPreminumCharacter for any given type.
        n_CharacterArrayNum = GetCharacterArrayNum(type);

        for (int i = 0; i < a_PlayerMinionObjArray.Length; i++)
        {
            if (a_PlayerMinionObjArray[i] == null)
            {
                if (n_CharacterArrayNum < 100)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Normal_Character[n_CharacterArrayNum].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 100 && n_CharacterArrayNum < 200)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Special_Character[n_CharacterArrayNum - 100].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 200 && n_CharacterArrayNum < 300)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Season_Character[n_CharacterArrayNum - 200].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 300 && n_CharacterArrayNum < 400)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Surviver[n_CharacterArrayNum - 300].transform, createPos, Quaternion.identity);
                }

                a_PlayerMinionObjArray[i] = a_CharacterKindTransform.GetComponent<MinionController>();
                a_PlayerMinionObjArray[i].SetLayerRecursively(a_CharacterKindTransform.gameObject, 5);
                a_PlayerMinionObjArray[i].SetInitRotation(10.0f, 150f, -5.0f);
                a_PlayerMinionObjArray[i].SetArrayMinionIndex(i);
                a_PlayerMinionObjArray[i].SetMinionType(type);
                a_PlayerMinionObjArray[i].SetMinionAnimScript(); //빼줘야할 오브젝트
                a_PlayerMinionObjArray[i].SetVisibleSword(type, false, 0);
                a_PlayerMinionObjArray[i].SetMinionIsMoving(true);
                a_PlayerMinionObjArray[i].SetFromPos(createPos); //0번째는 생성세팅후 정해진 장소로 이동
                a_PlayerMinionObjArray[i].ShadowVisibleState(true);

                a_PlayerMinionObjArray[i].CharacterLockBoxVisibleState(false, 99);
                a_PlayerMinionObjArray[i].UnlockCharacterChangeColor();
                a_PlayerMinionObjArray[i].SetVisibleAccessry(false);
                a_PlayerMinionObjArray[i].SetMinionState(MinionState.IDLE);
                a_PlayerMinionObjArray[i].SetMinionMotion(MinionState.IDLE);
                a_PlayerMinionObjArray[i].transform.localScale = new Vector3(4.0f, 4.0f, 4.0f);
                a_PlayerMinionObjArray[i].transform.parent = obj_PreviewPlayerPos.transform;

                break;
            }
        }
    }

    /// <summary>
    /// Spawns a still, idle copy of the character under obj_ElevatorPlayerPos.
    /// ElevatorPlayerMoveSequence animates slot 0 afterwards, so the copy is the one animated only
    /// when it lands in slot 0.
    /// </summary>
    private void SetElevatorPlayerCharacter(Vector3 createPos, int type)
    {
        n_CharacterArrayNum = GetCharacterArrayNum(type);

        for (int i = 0; i < a_PlayerMinionObjArray.Length; i++)
        {
            if (a_PlayerMinionObjArray[i] == null)
            {
                if (n_CharacterArrayNum < 100)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Normal_Character[n_CharacterArrayNum].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 100 && n_CharacterArrayNum < 200)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Special_Character[n_CharacterArrayNum - 100].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 200 && n_CharacterArrayNum < 300)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Season_Character[n_CharacterArrayNum - 200].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 300 && n_CharacterArrayNum < 400)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Surviver[n_CharacterArrayNum - 300].transform, createPos, Quaternion.identity);
                }

                a_PlayerMinionObjArray[i] = a_CharacterKindTransform.GetComponent<MinionController>();
                SetCharacterScale(a_PlayerMinionObjArray[i], type);
                a_PlayerMinionObjArray[i].SetInitDirection(180.0f);
                a_PlayerMinionObjArray[i].SetArrayMinionIndex(i);
                a_PlayerMinionObjArray[i].SetMinionType(type);
                a_PlayerMinionObjArray[i].SetMinionAnimScript(); //빼줘야할 오브젝트
                a_PlayerMinionObjArray[i].SetVisibleSword(type, false, 0);
                a_PlayerMinionObjArray[i].SetMinionIsMoving(false);
                a_PlayerMinionObjArray[i].SetFromPos(createPos); //0번째는 생성세팅후 정해진 장소로 이동
                a_PlayerMinionObjArray[i].ShadowVisibleState(true);

                a_PlayerMinionObjArray[i].CharacterLockBoxVisibleState(false, 99);
                a_PlayerMinionObjArray[i].SetMinionState(MinionState.IDLE);
                a_PlayerMinionObjArray[i].SetMinionMotion(MinionState.IDLE);
                a_PlayerMinionObjArray[i].transform.parent = obj_ElevatorPlayerPos.transform;

                break;
            }
        }
    }

    /// <summary>
    /// Spawns the floor-clear pose: shadow hidden, FLOORCLEAR state and motion, accessories off,
    /// parented under obj_FloorClearPlayerPos.
    /// </summary>
    private void SetFloorClearPlayerCharacter(Vector3 createPos, int type)
    {
        n_CharacterArrayNum = GetCharacterArrayNum(type);
        for (int i = 0; i < a_PlayerMinionObjArray.Length; i++)
        {
            if (a_PlayerMinionObjArray[i] == null)
            {
                if (n_CharacterArrayNum < 100)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Normal_Character[n_CharacterArrayNum].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 100 && n_CharacterArrayNum < 200)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Special_Character[n_CharacterArrayNum - 100].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 200 && n_CharacterArrayNum < 300)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Season_Character[n_CharacterArrayNum - 200].transform, createPos, Quaternion.identity);
                }
                else if (n_CharacterArrayNum >= 300 && n_CharacterArrayNum < 400)
                {
                    a_CharacterKindTransform = EZ_PoolManager.Spawn(array_Surviver[n_CharacterArrayNum - 300].transform, createPos, Quaternion.identity);
                }

                a_PlayerMinionObjArray[i] = a_CharacterKindTransform.GetComponent<MinionController>();
                a_PlayerMinionObjArray[i].SetInitDirection(180.0f);
                a_PlayerMinionObjArray[i].SetArrayMinionIndex(i);
                a_PlayerMinionObjArray[i].SetMinionType(type);
                a_PlayerMinionObjArray[i].SetMinionAnimScript(); //빼줘야할 오브젝트
                a_PlayerMinionObjArray[i].SetVisibleSword(type, false, 0);
                a_PlayerMinionObjArray[i].SetMinionIsMoving(false);
                a_PlayerMinionObjArray[i].SetFromPos(createPos); //0번째는 생성세팅후 정해진 장소로 이동
                a_PlayerMinionObjArray[i].ShadowVisibleState(false);

                a_PlayerMinionObjArray[i].SetMinionState(MinionState.FLOORCLEAR);
                a_PlayerMinionObjArray[i].SetMinionMotion(MinionState.FLOORCLEAR);
                a_PlayerMinionObjArray[i].SetVisibleAccessry(false);
                SetCharacterScale(a_PlayerMinionObjArray[i], type);
                a_PlayerMinionObjArray[i].transform.parent = obj_FloorClearPlayerPos.transform;

                break;
            }
        }
    }
    #endregion

    /// <summary>
    /// Despawns every slot except 0. It passes the index the controller reports, which
    /// SetArrayMinionIndex set to that same slot at spawn.
    /// </summary>
    public void RemoveSelectedCharacterArray()
    {
        for (int i = 0; i < a_PlayerMinionObjArray.Length; i++)
        {
            if (a_PlayerMinionObjArray[i] != null && i != 0) //머리에 해당하는 놈은 남김
            {
                RemoveGameObjMinion(a_PlayerMinionObjArray[i].GetArrayMinionIndex());
            }
        }
    }

    /// <summary>
    /// Character data is applied first and F_MinionMoveSpeed is sampled after it, the same order
    /// FirstNewAddMinions and SetChangeMinionType use, so f_DefaultSpeed is the speed read once the
    /// leader's data is in place.
    /// </summary>
    public void PlayerCharacterDataSet()
    {
        GameManager.Instance.SetSelectedCharacterData(a_PlayerMinionObjArray[0].n_MinionType); //주인공
        f_DefaultSpeed = GameManager.Instance.F_MinionMoveSpeed;
    }

    /// <summary>
    /// Victims go through the gameplay spawner, so a victim spawned while slot 0 is empty becomes
    /// the leader. Otherwise it waits with a reference to slot 0.
    /// </summary>
    public void CreateVictim(int type, Vector3 createPos, int posY, int posX, float direction)
    {
        SetGameObjMinion(createPos, type, posY, posX, direction);
    }

    #region GameEventProcess//게임 내 이벤트 처리

    //매칭 된 4칸 먼지 확인
    public void CheckMinionfourDirection()
    {
        // For every non-leader character it counts how many of its four neighbouring cells have
        // tile type 2. A character one cell inside a map bound needs 3 such neighbours and one
        // further in needs all 4. When the count is met, DestorySmallMonster is called on one
        // neighbouring cell.
        int nCount = 0;
        int getYPos, getXPos;

        for (int i = 0; i < a_PlayerMinionObjArray.Length; i++)
        {
            if (a_PlayerMinionObjArray[i] != null)
            {
                if (i != 0)
                {
                    getYPos = a_PlayerMinionObjArray[i].GetCurYPos();
                    getXPos = a_PlayerMinionObjArray[i].GetCurXPos();
                    nCount = 0;

                    //막힌 곳에서 있을 때는 벽일 때는 -가 검사
                    if (getXPos == mapStartXWidth + 1 || getXPos == mapLastXWidth - 1
                        || getYPos == mapStartYHeight + 1 || getYPos == mapLastYHeight - 1)
                    {
                        // Edge case: the character's column or row is one step in from a bound. On
                        // a map with x bounds 0 and 10, x = 1 and x = 9 count as edge positions.
                        for (int j = 0; j < 4; j++)
                        {
                            if (j == 0)
                            {
                                if (g_ArrayManagerScript.GetTileType(getYPos + 1, getXPos) == 2) //현재 값에서 위
                                {
                                    nCount++;
                                }
                            }
                            else if (j == 1)
                            {
                                if (g_ArrayManagerScript.GetTileType(getYPos - 1, getXPos) == 2) //현재 값에서 아래
                                {
                                    nCount++;
                                }
                            }
                            else if (j == 2)
                            {
                                if (g_ArrayManagerScript.GetTileType(getYPos, getXPos + 1) == 2) //현재 값에서 왼쪽
                                {
                                    nCount++;
                                }
                            }
                            else if (j == 3)
                            {
                                if (g_ArrayManagerScript.GetTileType(getYPos, getXPos - 1) == 2) //현재 값에서 오른쪽
                                {
                                    nCount++;
                                }
                            }
                        }

                        // The edge tests run in a fixed order (start column, then start row, then
                        // last column), so a corner cell that passes two tests takes the first
                        // one's target cell.
                        if (nCount == 3)
                        {
                            if (getXPos == mapStartXWidth + 1)
                            {
                                g_MonsterArrayManagerScript.DestorySmallMonster(getYPos, getXPos + 1);
                            }
                            else if (getYPos == mapStartYHeight + 1)
                            {
                                g_MonsterArrayManagerScript.DestorySmallMonster(getYPos + 1, getXPos);
                            }
                            else if (getXPos == mapLastXWidth - 1)
                            {
                                g_MonsterArrayManagerScript.DestorySmallMonster(getYPos - 1, getXPos);
                            }
                            else
                            {
                                g_MonsterArrayManagerScript.DestorySmallMonster(getYPos, getXPos - 1);
                            }
                        }
                    }
                    else //가운데 위치하는 놈들은 -1이 검사
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            if (j == 0)
                            {
                                if (g_ArrayManagerScript.GetTileType(getYPos + 1, getXPos) == 2) //현재 값에서 위
                                {
                                    nCount++;
                                }
                            }
                            else if (j == 1)
                            {
                                if (g_ArrayManagerScript.GetTileType(getYPos - 1, getXPos) == 2) //현재 값에서 아래
                                {
                                    nCount++;
                                }
                            }
                            else if (j == 2)
                            {
                                if (g_ArrayManagerScript.GetTileType(getYPos, getXPos + 1) == 2) //현재 값에서 왼쪽
                                {
                                    nCount++;
                                }
                            }
                            else if (j == 3)
                            {
                                if (g_ArrayManagerScript.GetTileType(getYPos, getXPos - 1) == 2) //현재 값에서 오른쪽
                                {
                                    nCount++;
                                }
                            }
                        }

                        // A character away from every bound only triggers when all four neighbours
                        // match.
                        if (nCount == 4)
                        {
                            //먼지 삭제
                            g_MonsterArrayManagerScript.DestorySmallMonster(getYPos, getXPos - 1);
                        }
                    }
                }
            }
        }
    }

    //swat 스킬 
    public void RandomMinion(Vector3 createPos, int type)
    {
        // The character is recorded at cell [0, 0] but is not placed in the grid or the chain. It
        // only spins at createPos.
        SetGachaMinion(createPos, type, 0, 0);
    }



    #endregion

    #region GameControllMinionBehaver//게임 미니언 동작 함수
    //추가된 몸체 확인
    public int GetTailMinionCount()
    {
        // Counts non-null chain entries after index 0. Gaps are skipped, so the result is a count,
        // not the highest used index.
        int nCount = 0;

        for (int i = 0; i < arraySnakeMinions.Length; i++)
        {
            if (arraySnakeMinions[i] != null && i != 0)
            {
                nCount++;
            }
        }

        return nCount;
    }

    //전체 미니언 스테이트 설정
    public void SetManagerState(int managerState)
    {
        g_nManagerState = managerState;
    }

    #endregion

    public int GetTouchYPos()
    {
        return n_TouchYPos;
    }

    public int GetTouchXPos()
    {
        return n_TouchXPos;
    }

    /// <summary>
    /// Subscribes to Lean Touch while enabled, and OnDisable removes the same handlers, so a
    /// disabled manager gets no finger callbacks and re-enabling does not add duplicate
    /// subscriptions.
    /// </summary>
    protected virtual void OnEnable()
    {
        // Register
        Lean.LeanTouch.OnFingerDown += OnFingerDown;
        Lean.LeanTouch.OnSoloDrag += OnSoloDrag;
        Lean.LeanTouch.OnFingerUp += OnFingerUp;
    }

    protected virtual void OnDisable()
    {
        // Unregister
        Lean.LeanTouch.OnFingerDown -= OnFingerDown;
        Lean.LeanTouch.OnSoloDrag -= OnSoloDrag;
        Lean.LeanTouch.OnFingerUp -= OnFingerUp;
    }

    /// <summary>
    /// Acts only on the stage-start screen. A press on a preview character (hit through UICamera)
    /// or on the rank panel (hit through mainCamera) plays feedback and arms the matching flag for
    /// OnFingerUp. Both rays are cast, so one press can arm both flags. b_TouchUI, set when the
    /// press is over GUI, blocks row dragging in OnSoloDrag until release.
    /// </summary>
    public void OnFingerDown(Lean.LeanFinger finger)
    {
        if (finger.IsOverGui)
        {
            b_TouchUI = true;
        }

        // Cleared on every press, so a release counts only if its own press hit the same target.
        b_TouchPreviewMinion = false;
        b_TouchRankPanel = false;

        switch (t_nGameState)
        {
            case GAME_STATE_SELECT_STAGE_START:
                Ray uiray = UICamera.ScreenPointToRay(finger.ScreenPosition);
                if (Physics.Raycast(uiray, out hit))
                {
                    if (hit.collider != null)
                    {
                        if (hit.transform.CompareTag(TAG_NAME_PREVIEW_MINION))
                        {
                            g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
                            g_StageManagerScript.TouchUI();
                            b_TouchPreviewMinion = true;
                        }
                    }
                }

                Ray ray = mainCamera.ScreenPointToRay(finger.ScreenPosition);
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider != null)
                    {
                        if (hit.transform.CompareTag(TAG_NAME_FLOOR_RANK))
                        {
                            g_StageManagerScript.TouchUI();
                            b_TouchRankPanel = true;
                        }
                    }
                }

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// On the selection screen a release ends the drag and tweens the row in 0.2 s to the selected
    /// character's slot. On the stage-start screen it opens character selection or ranking only
    /// when the press armed the matching flag. All touch flags are cleared at the end, in every
    /// state.
    /// </summary>
    public void OnFingerUp(Lean.LeanFinger finger)
    {
        switch (t_nGameState)
        {
            case GAME_STATE_CHEARACTER_SELECT_ING:
                b_MoveLeft = false;
                b_MoveRight = false;
                //한칸 길이
                SetSelecterChatacterPos(n_SelectedCharacterNum, 0.2f);
                break;
            case GAME_STATE_SELECT_STAGE_START:
                Ray uiray = UICamera.ScreenPointToRay(finger.ScreenPosition);
                if (Physics.Raycast(uiray, out hit))
                {
                    if (hit.collider != null)
                    {
                        if (hit.transform.CompareTag(TAG_NAME_PREVIEW_MINION))
                        {
                            if (b_TouchPreviewMinion)
                            {
                                g_StageManagerScript.IsCharacterNew(false);
                                g_UIManagerScript.BtnClick_CharacterSelect();
                            }
                        }
                    }
                }

                Ray ray = mainCamera.ScreenPointToRay(finger.ScreenPosition);
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider != null)
                    {
                        if (hit.transform.CompareTag(TAG_NAME_FLOOR_RANK))
                        {
                            if (b_TouchRankPanel)
                            {
                                g_UIManagerScript.BtnClick_Ranking();
                            }
                        }
                    }
                }
                break;
        }

        b_TouchUI = false;
        b_TouchPreviewMinion = false;
        b_TouchRankPanel = false;
    }

    /// <summary>
    /// Setting both the current and the last key-up direction means the next release in that
    /// direction counts as a repeat in KeyProc. b_StopHeadMinion makes the next vertical swipe, up
    /// or down, start the leader forward from its own cell, and it blocks horizontal swipes until
    /// then.
    /// </summary>
    public void SetCurSwipeDirection(int direction)
    {
        n_CurSwipeDirection = direction;
        n_PreKeyUpDirection = direction;
        b_StopHeadMinion = true;
    }
    #region KeyProcess//키 값

    //캐릭터 이동
    private void OnSoloDrag(Vector2 pixels)
    {
        // Drags the selection row horizontally while the selection screen is up and the press did
        // not start over GUI.
        if (t_nGameState == GAME_STATE_CHEARACTER_SELECT_ING)
        {
            if (b_TouchUI == false)
            {

                float getMoveDist = pixels.x * moveSensitivityX * Time.deltaTime;

                obj_SelectCharacterParent.transform.position =
                    obj_SelectCharacterParent.transform.position + new Vector3(getMoveDist, 0, 0);

                // The first frame of a drag fixes its side: a step of zero or more sets b_MoveLeft
                // and a negative one sets b_MoveRight. Both stay set until OnFingerUp, so
                // reversing within the same drag does not switch the checker.
                if (b_MoveLeft == false && b_MoveRight == false)
                {
                    if (getMoveDist >= 0)
                    {
                        b_MoveLeft = true;
                    }
                    else
                    {
                        b_MoveRight = true;
                    }

                    MoveCheckerActive();
                }
            }
        }
    }

    /// <summary>
    /// Shows exactly one of the two checker objects to match the side chosen in OnSoloDrag. With
    /// neither flag set, both keep their current state.
    /// </summary>
    private void MoveCheckerActive()
    {
        if (b_MoveLeft)
        {
            obj_LeftChecker.SetActive(true);
            obj_RightChecker.SetActive(false);
        }
        else if (b_MoveRight)
        {
            obj_LeftChecker.SetActive(false);
            obj_RightChecker.SetActive(true);
        }
    }

    //키 입력
    private void KeyProc()
    {
        // Reads mouse button 0 into one of three phases and ignores input while two or more
        // touches are down. During play a swipe can be checked twice per press: once mid-drag
        // after more than 6 held frames, and again on release.
        g_PressCheck = 0;

        if (Input.touchCount < 2) //터치가 2번 눌리지 않았을 때
        {
            if (Input.GetMouseButtonDown(0)) //마우스 왼쪽 버튼이 눌렸을 때
            {
                g_PressCheck = TOUCH_POINTER_PRESS_EVENT; //마우스 누르기 확인 변수
                b_isPlaying = true; //게임 플레이 확인 변수
                startKeyPos = Input.mousePosition; //클릭한 시작점 값
                b_IsDraging = true;
                n_heldCount = 0;
            }
            else if (Input.GetMouseButton(0)) //마우스 왼쪽 버튼이 눌려지고 있을 때
            {
                g_PressCheck = TOUCH_POINTER_MOVE_EVENT; //마우스 누르고 있을 때 확인 변수
                endKeyPos = Input.mousePosition;
            }
            else if (Input.GetMouseButtonUp(0)) //마우스 왼쪽 버튼이 떼어졌을 때
            {
                g_PressCheck = TOUCH_POINTER_RELEASE_EVENT; //마우스 뗀 곳 확인 변수
                endKeyPos = Input.mousePosition;
            }

        }

        //각각 상황마다 1번 실행
        if (g_PressCheck == TOUCH_POINTER_PRESS_EVENT)
        {

        }
        else if (g_PressCheck == TOUCH_POINTER_RELEASE_EVENT)
        {
            switch (t_nGameState)
            {
                case GAME_STATE_SELECT_STAGE_START:
                    break;
                case GAME_STATE_TUTORIAL:
                    // Floor 1 sends swipes through TutorialCheckSwipe until SetTutorialDone is
                    // called.
                    if (b_isPlaying && !b_TutorialJustFinish && GameManager.Instance.N_Selected_Floor == 1)
                    {
                        TutorialCheckSwipe();
                    }
                    break;
                case GAME_STATE_PLAY:
                    if (b_isPlaying)
                    {
                        if (!b_TutorialJustFinish && GameManager.Instance.N_Selected_Floor == 1)
                        {
                            TutorialCheckSwipe();
                        }
                        else
                        {
                            CheckSwipeDirection2D();

                            // Because the mid-drag check has usually turned the leader already,
                            // the release compares the new direction with the one recorded at the
                            // previous release. Swipe right once and it is only recorded. Swipe
                            // right again and, with no boost running and the UI boost cooldown at
                            // 0, SpecialAblity fires.
                            if (b_IsSwipe)
                            {
                                if (n_PreKeyUpDirection != n_CurSwipeDirection)
                                {
                                    n_PreKeyUpDirection = n_CurSwipeDirection;
                                }
                                else
                                {
                                    if (b_Boosting == false
                                    && g_UIManagerScript.GetCountBoostCoolTime() == 0)
                                    {
                                        SpecialAblity();
                                    }
                                }
                            }
                        }
                    }

                    break;
            }
        }
        else if (g_PressCheck == TOUCH_POINTER_MOVE_EVENT)
        {
            // Counts held frames. At 60 fps the mid-drag check fires on the 7th held frame, about
            // 0.12 s after the press, and b_IsDraging keeps it to once per press.
            n_heldCount++;
            switch (t_nGameState)
            {
                case GAME_STATE_TUTORIAL:
                    if (b_isPlaying && b_IsDraging && n_heldCount > 6)
                    {
                        if (!b_TutorialJustFinish && GameManager.Instance.N_Selected_Floor == 1)
                        {
                            TutorialCheckSwipe();
                        }

                        b_IsDraging = false;
                    }
                    break;
                case GAME_STATE_PLAY:
                    if (b_isPlaying && b_IsDraging && n_heldCount > 6)
                    {
                        //이동 관련 - 이동 방향 검출
                        if (!b_TutorialJustFinish && GameManager.Instance.N_Selected_Floor == 1)
                        {
                            TutorialCheckSwipe();
                        }
                        else
                        {
                            CheckSwipeDirection2D();
                        }

                        b_IsDraging = false;
                    }
                    break;
            }
        }

        #endregion
    }

    //스와이프 방향에 따라 머리 미니언 방향 전환
    private void CheckSwipeDirection2D()
    {
        // Classifies the drag by its larger axis and sign. The leader turns only when the new
        // direction is perpendicular to the current one or reverses it. A swipe in the current
        // direction changes nothing but still sets b_IsSwipe. Nothing happens while the chain has
        // no leader or the leader is IDLE.
        swipeDistVertical = Mathf.Abs(endKeyPos.y - startKeyPos.y);
        swipeDistHorizontal = Mathf.Abs(endKeyPos.x - startKeyPos.x);

        int headYPos, headXPos, turnYPos, turnXPos;
        // The leader's GetCurDistanceFromTo must exceed 0.65 before a turn re-aims it mid-step.
        // Otherwise only the direction changes now, and ManagerProcess applies it when the current
        // step ends.
        float minTurnDistance = 0.65f;

        if (arraySnakeMinions[0] != null && arraySnakeMinions[0].GetMinionState() != MinionState.IDLE)
        {
            if (swipeDistVertical > swipeDistHorizontal && swipeDistVertical > minSwipeDistY)
            {
                swipeValue = Mathf.Sign(endKeyPos.y - startKeyPos.y);

                // While b_StopHeadMinion is set, any vertical swipe, including a downward one,
                // starts the leader forward.
                if (swipeValue > 0 || b_StopHeadMinion)
                {
                    if (n_CurSwipeDirection != MOVE_DIRECTION_BACK && n_CurSwipeDirection != MOVE_DIRECTION_FORWARD)
                    {
                        n_PreSwipeDirection = n_CurSwipeDirection;
                        n_CurSwipeDirection = MOVE_DIRECTION_FORWARD;
                        AllArrayMinionSetDirection(MOVE_DIRECTION_FORWARD);

                        // Mid-step turn: the restart cell is one column back against the previous
                        // horizontal direction, and the leader is copied there because
                        // controlNewMoveMinions reads the mover from its start cell. With
                        // GetXPos() at 5 while heading right, turnXPos is 4 and the leader is
                        // aimed at [y + 1, 4].
                        if (arraySnakeMinions[0].GetCurDistanceFromTo() > minTurnDistance)
                        {
                            headYPos = arraySnakeMinions[0].GetYPos();
                            headXPos = arraySnakeMinions[0].GetXPos();

                            if (b_StopHeadMinion)
                            {
                                turnYPos = headYPos;
                                turnXPos = headXPos;
                            }
                            else if (n_PreSwipeDirection == MOVE_DIRECTION_RIGHT)
                            {
                                turnYPos = headYPos;
                                turnXPos = headXPos - 1;
                                arrayMinionsObject[turnYPos, turnXPos] = arrayMinionsObject[headYPos, headXPos];
                            }
                            else
                            {
                                turnYPos = headYPos;
                                turnXPos = headXPos + 1;
                                arrayMinionsObject[turnYPos, turnXPos] = arrayMinionsObject[headYPos, headXPos];
                            }

                            // directionX comes first: (0, 1) moves along y toward higher rows and
                            // (1, 0) along x toward higher columns.
                            controlNewMoveMinions(0, 1, turnYPos, turnXPos, mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                            SnakeTailMoveFollow();
                        }

                        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_PLAYER_TURN);

                        // The first forward swipe also steps from the leader's current cell, so a
                        // freshly placed leader starts moving even when the turn above was
                        // skipped. HeadMinionSetDefaultState resets the flag for the next run.
                        if (b_FirstMoveDone == false)
                        {
                            controlNewMoveMinions(0, 1, arraySnakeMinions[0].GetCurYPos(), arraySnakeMinions[0].GetCurXPos(), mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                            b_FirstMoveDone = true;
                        }
                    }
                    else if (n_CurSwipeDirection == MOVE_DIRECTION_BACK)
                    {
                        // Reversing from BACK restarts from one row ahead, headYPos + 1. With
                        // GetYPos() at 3 the leader restarts from row 4 and targets row 5.
                        n_PreSwipeDirection = n_CurSwipeDirection;
                        n_CurSwipeDirection = MOVE_DIRECTION_FORWARD;
                        AllArrayMinionSetDirection(MOVE_DIRECTION_FORWARD);

                        headYPos = arraySnakeMinions[0].GetYPos();
                        headXPos = arraySnakeMinions[0].GetXPos();

                        if (arraySnakeMinions[0].GetCurDistanceFromTo() > minTurnDistance)
                        {
                            turnYPos = headYPos + 1;
                            turnXPos = headXPos;
                            arrayMinionsObject[turnYPos, turnXPos] = arrayMinionsObject[headYPos, headXPos];
                            controlNewMoveMinions(0, 1, turnYPos, turnXPos, mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                            SnakeTailMoveFollow();
                        }

                        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_PLAYER_TURN);
                    }
                }
                else if (swipeValue < 0)
                {
                    // Mirrors the upward turn with a step of −1 in y. The restart column again
                    // steps back against the previous horizontal direction.
                    if (n_CurSwipeDirection != MOVE_DIRECTION_FORWARD && n_CurSwipeDirection != MOVE_DIRECTION_BACK)
                    {
                        n_PreSwipeDirection = n_CurSwipeDirection;
                        n_CurSwipeDirection = MOVE_DIRECTION_BACK;
                        AllArrayMinionSetDirection(MOVE_DIRECTION_BACK);

                        if (arraySnakeMinions[0].GetCurDistanceFromTo() > minTurnDistance)
                        {
                            headYPos = arraySnakeMinions[0].GetYPos();
                            headXPos = arraySnakeMinions[0].GetXPos();

                            turnYPos = headYPos;
                            turnXPos = (n_PreSwipeDirection == MOVE_DIRECTION_RIGHT) ? headXPos - 1 : headXPos + 1;

                            arrayMinionsObject[turnYPos, turnXPos] = arrayMinionsObject[headYPos, headXPos];
                            controlNewMoveMinions(0, -1, turnYPos, turnXPos, mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                            SnakeTailMoveFollow();
                        }

                        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_PLAYER_TURN);
                    }
                    else if (n_CurSwipeDirection == MOVE_DIRECTION_FORWARD)
                    {
                        // Reversing from FORWARD restarts from headYPos − 1 with a step of −1, so
                        // GetYPos() at 6 restarts from row 5 and targets row 4.
                        n_PreSwipeDirection = n_CurSwipeDirection;
                        n_CurSwipeDirection = MOVE_DIRECTION_BACK;
                        AllArrayMinionSetDirection(MOVE_DIRECTION_BACK);

                        headYPos = arraySnakeMinions[0].GetYPos();
                        headXPos = arraySnakeMinions[0].GetXPos();

                        if (arraySnakeMinions[0].GetCurDistanceFromTo() > minTurnDistance)
                        {
                            turnYPos = headYPos - 1;
                            turnXPos = headXPos;
                            arrayMinionsObject[turnYPos, turnXPos] = arrayMinionsObject[headYPos, headXPos];
                            controlNewMoveMinions(0, -1, turnYPos, turnXPos, mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                            SnakeTailMoveFollow();
                        }

                        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_PLAYER_TURN);
                    }
                }

                // Tells the release handler in KeyProc that this drag counted as a swipe, even if
                // it caused no turn.
                b_IsSwipe = true;
            }
            else if (swipeDistVertical < swipeDistHorizontal && swipeDistHorizontal > minSwipeDistX && b_StopHeadMinion == false)
            {
                // The restart row steps back against the previous vertical direction: after
                // FORWARD it is headYPos − 1, otherwise headYPos + 1.
                swipeValue = Mathf.Sign(endKeyPos.x - startKeyPos.x);

                if (swipeValue > 0)
                {
                    if (n_CurSwipeDirection != MOVE_DIRECTION_LEFT && n_CurSwipeDirection != MOVE_DIRECTION_RIGHT)
                    {
                        n_PreSwipeDirection = n_CurSwipeDirection;
                        n_CurSwipeDirection = MOVE_DIRECTION_RIGHT;
                        AllArrayMinionSetDirection(MOVE_DIRECTION_RIGHT);

                        if (arraySnakeMinions[0].GetCurDistanceFromTo() > minTurnDistance)
                        {
                            headYPos = arraySnakeMinions[0].GetYPos();
                            headXPos = arraySnakeMinions[0].GetXPos();

                            turnYPos = (n_PreSwipeDirection == MOVE_DIRECTION_FORWARD) ? headYPos - 1 : headYPos + 1;
                            turnXPos = headXPos;

                            arrayMinionsObject[turnYPos, turnXPos] = arrayMinionsObject[headYPos, headXPos];
                            controlNewMoveMinions(1, 0, turnYPos, turnXPos, mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                            SnakeTailMoveFollow();
                        }

                        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_PLAYER_TURN);
                    }
                    else if (n_CurSwipeDirection == MOVE_DIRECTION_LEFT)
                    {
                        // Reversing from LEFT restarts from headXPos + 1 and targets headXPos + 2.
                        n_PreSwipeDirection = n_CurSwipeDirection;
                        n_CurSwipeDirection = MOVE_DIRECTION_RIGHT;
                        AllArrayMinionSetDirection(MOVE_DIRECTION_RIGHT);

                        headYPos = arraySnakeMinions[0].GetYPos();
                        headXPos = arraySnakeMinions[0].GetXPos();

                        if (arraySnakeMinions[0].GetCurDistanceFromTo() > minTurnDistance)
                        {
                            turnYPos = headYPos;
                            turnXPos = headXPos + 1;
                            arrayMinionsObject[turnYPos, turnXPos] = arrayMinionsObject[headYPos, headXPos];
                            controlNewMoveMinions(1, 0, turnYPos, turnXPos, mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                            SnakeTailMoveFollow();
                        }

                        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_PLAYER_TURN);
                    }
                }
                else if (swipeValue < 0)
                {
                    if (n_CurSwipeDirection != MOVE_DIRECTION_RIGHT && n_CurSwipeDirection != MOVE_DIRECTION_LEFT)
                    {
                        n_PreSwipeDirection = n_CurSwipeDirection;
                        n_CurSwipeDirection = MOVE_DIRECTION_LEFT;
                        AllArrayMinionSetDirection(MOVE_DIRECTION_LEFT);

                        if (arraySnakeMinions[0].GetCurDistanceFromTo() > minTurnDistance)
                        {
                            headYPos = arraySnakeMinions[0].GetYPos();
                            headXPos = arraySnakeMinions[0].GetXPos();

                            turnYPos = (n_PreSwipeDirection == MOVE_DIRECTION_FORWARD) ? headYPos - 1 : headYPos + 1;
                            turnXPos = headXPos;

                            arrayMinionsObject[turnYPos, turnXPos] = arrayMinionsObject[headYPos, headXPos];
                            controlNewMoveMinions(-1, 0, turnYPos, turnXPos, mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                            SnakeTailMoveFollow();
                        }

                        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_PLAYER_TURN);
                    }
                    else if (n_CurSwipeDirection == MOVE_DIRECTION_RIGHT)
                    {
                        // Reversing from RIGHT restarts from headXPos − 1 and targets headXPos −
                        // 2.
                        n_PreSwipeDirection = n_CurSwipeDirection;
                        n_CurSwipeDirection = MOVE_DIRECTION_LEFT;
                        AllArrayMinionSetDirection(MOVE_DIRECTION_LEFT);

                        headYPos = arraySnakeMinions[0].GetYPos();
                        headXPos = arraySnakeMinions[0].GetXPos();

                        if (arraySnakeMinions[0].GetCurDistanceFromTo() > minTurnDistance)
                        {
                            turnYPos = headYPos;
                            turnXPos = headXPos - 1;
                            arrayMinionsObject[turnYPos, turnXPos] = arrayMinionsObject[headYPos, headXPos];
                            controlNewMoveMinions(-1, 0, turnYPos, turnXPos, mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                            SnakeTailMoveFollow();
                        }

                        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_PLAYER_TURN);
                    }
                }

                b_IsSwipe = true;
            }
            else
            {
                // A drag under 30 px on its larger axis, a horizontal drag while the leader is
                // stopped, or an exact tie between the axes is not a swipe.
                b_IsSwipe = false;
            }

            // Reapplies the leader's run, armed-run or boost motion after every check, whether or
            // not a swipe registered.
            HeadMinionRunMotion();
        }
    }

    //튜토리얼 단계에 맞는 스와이프만 처리
    private void TutorialCheckSwipe()
    {
        // Uses the same turn rules as CheckSwipeDirection2D, but each direction is accepted only
        // at certain tutorial steps and then advances the step: up before step 3 goes to 3, down
        // at 8 to 9, right at 5, 16 or 19 to 6, 17 or 20, and left at 11 to 12. Swipes at other
        // steps are ignored, and b_IsSwipe is never set here.
        int tutorialStep = g_UIManagerScript.GetTutorialStep();

        swipeDistVertical = Mathf.Abs(endKeyPos.y - startKeyPos.y);
        swipeDistHorizontal = Mathf.Abs(endKeyPos.x - startKeyPos.x);

        int headYPos, headXPos, turnYPos, turnXPos;
        float minTurnDistance = 0.65f;

        if (arraySnakeMinions[0] != null && arraySnakeMinions[0].GetMinionState() != MinionState.IDLE)
        {
            if (swipeDistVertical > swipeDistHorizontal && swipeDistVertical > minSwipeDistY)
            {
                swipeValue = Mathf.Sign(endKeyPos.y - startKeyPos.y);

                if (swipeValue > 0 || b_StopHeadMinion)
                {
                    // This branch also takes a downward swipe while b_StopHeadMinion is set, but
                    // acts only before step 3.
                    if (tutorialStep < 3)
                    {
                        if (n_CurSwipeDirection != MOVE_DIRECTION_BACK && n_CurSwipeDirection != MOVE_DIRECTION_FORWARD)
                        {
                            n_PreSwipeDirection = n_CurSwipeDirection;
                            n_CurSwipeDirection = MOVE_DIRECTION_FORWARD;
                            AllArrayMinionSetDirection(MOVE_DIRECTION_FORWARD);

                            if (arraySnakeMinions[0].GetCurDistanceFromTo() > minTurnDistance)
                            {
                                headYPos = arraySnakeMinions[0].GetYPos();
                                headXPos = arraySnakeMinions[0].GetXPos();

                                if (b_StopHeadMinion)
                                {
                                    turnYPos = headYPos;
                                    turnXPos = headXPos;
                                }
                                else if (n_PreSwipeDirection == MOVE_DIRECTION_RIGHT)
                                {
                                    turnYPos = headYPos;
                                    turnXPos = headXPos - 1;
                                    arrayMinionsObject[turnYPos, turnXPos] = arrayMinionsObject[headYPos, headXPos];
                                }
                                else
                                {
                                    turnYPos = headYPos;
                                    turnXPos = headXPos + 1;
                                    arrayMinionsObject[turnYPos, turnXPos] = arrayMinionsObject[headYPos, headXPos];
                                }

                                controlNewMoveMinions(0, 1, turnYPos, turnXPos, mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                                SnakeTailMoveFollow();
                            }

                            g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_PLAYER_TURN);

                            // Unlike the normal handler, the first move sets the run motion here,
                            // because this method does not reapply the motion at its end.
                            if (b_FirstMoveDone == false)
                            {
                                HeadMinionRunMotion();
                                controlNewMoveMinions(0, 1, arraySnakeMinions[0].GetCurYPos(), arraySnakeMinions[0].GetCurXPos(), mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                                b_FirstMoveDone = true;
                            }
                        }
                        else if (n_CurSwipeDirection == MOVE_DIRECTION_BACK)
                        {
                            n_PreSwipeDirection = n_CurSwipeDirection;
                            n_CurSwipeDirection = MOVE_DIRECTION_FORWARD;
                            AllArrayMinionSetDirection(MOVE_DIRECTION_FORWARD);

                            headYPos = arraySnakeMinions[0].GetYPos();
                            headXPos = arraySnakeMinions[0].GetXPos();

                            if (arraySnakeMinions[0].GetCurDistanceFromTo() > minTurnDistance)
                            {
                                turnYPos = headYPos + 1;
                                turnXPos = headXPos;
                                arrayMinionsObject[turnYPos, turnXPos] = arrayMinionsObject[headYPos, headXPos];
                                controlNewMoveMinions(0, 1, turnYPos, turnXPos, mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                                SnakeTailMoveFollow();
                            }

                            g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_PLAYER_TURN);
                        }

                        // Any accepted up swipe before step 3 advances to step 3, even one that
                        // caused no turn because the leader already faced forward.
                        g_UIManagerScript.SetTutorialStep(3, 1f);
                    }
                }
                else if (tutorialStep == 8)
                {
                    if (n_CurSwipeDirection != MOVE_DIRECTION_FORWARD && n_CurSwipeDirection != MOVE_DIRECTION_BACK)
                    {
                        n_PreSwipeDirection = n_CurSwipeDirection;
                        n_CurSwipeDirection = MOVE_DIRECTION_BACK;
                        AllArrayMinionSetDirection(MOVE_DIRECTION_BACK);

                        if (arraySnakeMinions[0].GetCurDistanceFromTo() > minTurnDistance)
                        {
                            headYPos = arraySnakeMinions[0].GetYPos();
                            headXPos = arraySnakeMinions[0].GetXPos();

                            turnYPos = headYPos;
                            turnXPos = (n_PreSwipeDirection == MOVE_DIRECTION_RIGHT) ? headXPos - 1 : headXPos + 1;

                            arrayMinionsObject[turnYPos, turnXPos] = arrayMinionsObject[headYPos, headXPos];
                            controlNewMoveMinions(0, -1, turnYPos, turnXPos, mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                            SnakeTailMoveFollow();
                        }

                        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_PLAYER_TURN);
                    }
                    else if (n_CurSwipeDirection == MOVE_DIRECTION_FORWARD)
                    {
                        n_PreSwipeDirection = n_CurSwipeDirection;
                        n_CurSwipeDirection = MOVE_DIRECTION_BACK;
                        AllArrayMinionSetDirection(MOVE_DIRECTION_BACK);

                        headYPos = arraySnakeMinions[0].GetYPos();
                        headXPos = arraySnakeMinions[0].GetXPos();

                        if (arraySnakeMinions[0].GetCurDistanceFromTo() > minTurnDistance)
                        {
                            turnYPos = headYPos - 1;
                            turnXPos = headXPos;
                            arrayMinionsObject[turnYPos, turnXPos] = arrayMinionsObject[headYPos, headXPos];
                            controlNewMoveMinions(0, -1, turnYPos, turnXPos, mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                            SnakeTailMoveFollow();
                        }

                        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_PLAYER_TURN);
                    }

                    g_UIManagerScript.SetTutorialStep(9, 1f);
                }
            }
            else if (swipeDistVertical < swipeDistHorizontal && swipeDistHorizontal > minSwipeDistX && b_StopHeadMinion == false)
            {
                swipeValue = Mathf.Sign(endKeyPos.x - startKeyPos.x);

                if (swipeValue > 0)
                {
                    if (tutorialStep == 5 || tutorialStep == 16 || tutorialStep == 19)
                    {
                        if (n_CurSwipeDirection != MOVE_DIRECTION_LEFT && n_CurSwipeDirection != MOVE_DIRECTION_RIGHT)
                        {
                            n_PreSwipeDirection = n_CurSwipeDirection;
                            n_CurSwipeDirection = MOVE_DIRECTION_RIGHT;
                            AllArrayMinionSetDirection(MOVE_DIRECTION_RIGHT);

                            if (arraySnakeMinions[0].GetCurDistanceFromTo() > minTurnDistance)
                            {
                                headYPos = arraySnakeMinions[0].GetYPos();
                                headXPos = arraySnakeMinions[0].GetXPos();

                                turnYPos = (n_PreSwipeDirection == MOVE_DIRECTION_FORWARD) ? headYPos - 1 : headYPos + 1;
                                turnXPos = headXPos;

                                arrayMinionsObject[turnYPos, turnXPos] = arrayMinionsObject[headYPos, headXPos];
                                controlNewMoveMinions(1, 0, turnYPos, turnXPos, mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                                SnakeTailMoveFollow();
                            }

                            g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_PLAYER_TURN);
                        }
                        else if (n_CurSwipeDirection == MOVE_DIRECTION_LEFT)
                        {
                            n_PreSwipeDirection = n_CurSwipeDirection;
                            n_CurSwipeDirection = MOVE_DIRECTION_RIGHT;
                            AllArrayMinionSetDirection(MOVE_DIRECTION_RIGHT);

                            headYPos = arraySnakeMinions[0].GetYPos();
                            headXPos = arraySnakeMinions[0].GetXPos();

                            if (arraySnakeMinions[0].GetCurDistanceFromTo() > minTurnDistance)
                            {
                                turnYPos = headYPos;
                                turnXPos = headXPos + 1;
                                arrayMinionsObject[turnYPos, turnXPos] = arrayMinionsObject[headYPos, headXPos];
                                controlNewMoveMinions(1, 0, turnYPos, turnXPos, mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                                SnakeTailMoveFollow();
                            }

                            g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_PLAYER_TURN);
                        }

                        if (tutorialStep == 5)
                        {
                            g_UIManagerScript.SetTutorialStep(6, 1f);
                        }
                        else if (tutorialStep == 16)
                        {
                            g_UIManagerScript.BoostTutorialStep(17);
                        }
                        else if (tutorialStep == 19)
                        {
                            // Step 19 also fires the special ability directly, without the
                            // repeat-swipe rule or the cooldown check that KeyProc applies.
                            g_UIManagerScript.SetTutorialStep(20, 0.1f);
                            SpecialAblity();
                        }
                    }
                }
                else if (tutorialStep == 11)
                {
                    if (n_CurSwipeDirection != MOVE_DIRECTION_RIGHT && n_CurSwipeDirection != MOVE_DIRECTION_LEFT)
                    {
                        n_PreSwipeDirection = n_CurSwipeDirection;
                        n_CurSwipeDirection = MOVE_DIRECTION_LEFT;
                        AllArrayMinionSetDirection(MOVE_DIRECTION_LEFT);

                        if (arraySnakeMinions[0].GetCurDistanceFromTo() > minTurnDistance)
                        {
                            headYPos = arraySnakeMinions[0].GetYPos();
                            headXPos = arraySnakeMinions[0].GetXPos();

                            turnYPos = (n_PreSwipeDirection == MOVE_DIRECTION_FORWARD) ? headYPos - 1 : headYPos + 1;
                            turnXPos = headXPos;

                            arrayMinionsObject[turnYPos, turnXPos] = arrayMinionsObject[headYPos, headXPos];
                            controlNewMoveMinions(-1, 0, turnYPos, turnXPos, mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                            SnakeTailMoveFollow();
                        }

                        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_PLAYER_TURN);
                    }
                    else if (n_CurSwipeDirection == MOVE_DIRECTION_RIGHT)
                    {
                        n_PreSwipeDirection = n_CurSwipeDirection;
                        n_CurSwipeDirection = MOVE_DIRECTION_LEFT;
                        AllArrayMinionSetDirection(MOVE_DIRECTION_LEFT);

                        headYPos = arraySnakeMinions[0].GetYPos();
                        headXPos = arraySnakeMinions[0].GetXPos();

                        if (arraySnakeMinions[0].GetCurDistanceFromTo() > minTurnDistance)
                        {
                            turnYPos = headYPos;
                            turnXPos = headXPos - 1;
                            arrayMinionsObject[turnYPos, turnXPos] = arrayMinionsObject[headYPos, headXPos];
                            controlNewMoveMinions(-1, 0, turnYPos, turnXPos, mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                            SnakeTailMoveFollow();
                        }

                        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_PLAYER_TURN);
                    }

                    g_UIManagerScript.SetTutorialStep(12, 1f);
                }
            }
        }
    }

    /// <summary>
    /// The game state is refreshed before input, so KeyProc and GameProcess act on this frame's
    /// state. Input runs before GameProcess, so a direction set by a swipe is seen by
    /// ManagerProcess in the same frame.
    /// </summary>
    private void Update()
    {
        t_nGameState = g_GameMangerScript.GetGameState();

        //게임 조작 체크
        
        if (b_KeyInputAccept)
        {
            // b_KeyInputAccept (set through SetKeyInputState) gates only input polling.
            // GameProcess keeps advancing moves while input is off.
            KeyProc();
        }

        GameProcess(); //게임 상태 처리

    }

    void FixedUpdate()
    {
    }

    void LateUpdate()
    {
    }

    /// <summary>
    /// Only the play state runs the move loop. In every other state the leader is not stepped from
    /// here.
    /// </summary>
    void GameProcess()
    {
        switch (t_nGameState)
        {
            case GAME_STATE_CHEARACTER_SELECT_ING:
                break;
            case GAME_STATE_PLAY:
                ManagerProcess();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Three-step loop for automatic movement. IDLE waits until the leader reports moving and
    /// WAIT_MOVE waits until it stops. WAIT_MOVE_END then returns to IDLE if the leader reports its
    /// swipe done, or otherwise steps one more cell in n_CurSwipeDirection, re-targets the
    /// followers and waits again. When the next cell is blocked nothing moves, and the attempt
    /// repeats every other frame.
    /// </summary>
    private void ManagerProcess()
    {
        switch (g_nManagerState)
        {
            case B_MANAGER_STATE_IDLE: //움직이지 않는 상태 - 회피성 비헤이비어 또는 동적 장애물 처리를 할 때는 뺴도 될 조건
                b_IsSwipeDone = false;
                // Reads slot 0, so a leader must be in that slot whenever the play state runs.
                b_NowIsMoving = a_PlayerMinionObjArray[0].GetIsMinionMoving();

                if (b_NowIsMoving)
                {
                    SetManagerState(B_MANAGER_STATE_WAIT_MOVE);
                }

                break;
            case B_MANAGER_STATE_WAIT_MOVE:
                b_NowIsMoving = a_PlayerMinionObjArray[0].GetIsMinionMoving();

                if (b_NowIsMoving == false)
                {
                    SetManagerState(B_MANAGER_STATE_WAIT_MOVE_END);
                }
                break;
            case B_MANAGER_STATE_WAIT_MOVE_END:
                //움직이는 중지 된 시간
                b_IsSwipeDone = a_PlayerMinionObjArray[0].GetIsSwipeDone();

                if (b_IsSwipeDone)
                {
                    SetManagerState(B_MANAGER_STATE_IDLE);
                }
                else
                {
                    // MOVE_DIRECTION_NULL matches no case. No step is taken, but the followers are
                    // still re-targeted and the loop returns to WAIT_MOVE.
                    switch (n_CurSwipeDirection)
                    {
                        case MOVE_DIRECTION_FORWARD:
                            controlNewMoveMinions(0, 1, arraySnakeMinions[0].GetCurYPos(), arraySnakeMinions[0].GetCurXPos(), mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                            break;
                        case MOVE_DIRECTION_BACK:
                            controlNewMoveMinions(0, -1, arraySnakeMinions[0].GetCurYPos(), arraySnakeMinions[0].GetCurXPos(), mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                            break;
                        case MOVE_DIRECTION_RIGHT:
                            controlNewMoveMinions(1, 0, arraySnakeMinions[0].GetCurYPos(), arraySnakeMinions[0].GetCurXPos(), mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                            break;
                        case MOVE_DIRECTION_LEFT:
                            controlNewMoveMinions(-1, 0, arraySnakeMinions[0].GetCurYPos(), arraySnakeMinions[0].GetCurXPos(), mapLastYHeight, mapLastXWidth, mapStartYHeight, mapStartXWidth);
                            break;
                    }
                    n_PreSwipeDirection = n_CurSwipeDirection;
                    SnakeTailMoveFollow();
                    SetManagerState(B_MANAGER_STATE_WAIT_MOVE);
                }

                break;
            case B_MANAGER_STATE_ADD_BLANK:
                break;
            // ADD_END only drops back to ADD_BLANK, which does nothing, so the loop resumes only
            // when something calls SetManagerState again.
            case MANAGER_STATE_ADD_END:
                SetManagerState(B_MANAGER_STATE_ADD_BLANK);
                break;
            default:
                break;
        }
    }

    #region MinionKeyMove//미니언 이동
    /// <summary>
    /// Sets the facing of slot 0 only. Followers take their direction from the history rows in
    /// SnakeTailMoveFollow.
    /// </summary>
    private void AllArrayMinionSetDirection(int _direction)
    {
        a_PlayerMinionObjArray[0].SetCurDirection(_direction);
    }

    //먼지 이동
    private void controlNewMoveMinions(int directionX, int directionY, int startY, int startX, int lastHeight, int lastWidth, int startHeight, int startWidth)
    {
        // Moves whatever occupies arrayMinionsObject[startY, startX] one cell by (directionX,
        // directionY) when the target's tile type is below 51 and the target lies strictly inside
        // the bounds, then pushes the vacated cell and the current direction as the newest history
        // row. b_StopHeadMinion is cleared on every call, whether or not anything moves.
        b_StopHeadMinion = false;
        int startXPos, startYPos;

        startXPos = startX;
        startYPos = startY;

        // The start and target indices are stored in fields so that SnakeTailMoveInvoke can push
        // the same start cell again later from an Invoke.
        g_nCurrentCubeIndexX = startXPos;
        g_nCurrentCubeIndexY = startYPos;
        g_nTargetCubeIndexX = startXPos + directionX;
        g_nTargetCubeIndexY = startYPos + directionY;

        // GetTileType takes (y, x), the same order as the grid arrays.
        if (g_ArrayManagerScript.GetTileType(g_nTargetCubeIndexY, g_nTargetCubeIndexX) < 51)
        {
            //생성된 범위 끝 이상으로는 넘어가지 않고 멈춤
            if (g_nTargetCubeIndexX < lastWidth && g_nTargetCubeIndexY < lastHeight
               && g_nTargetCubeIndexX > startWidth && g_nTargetCubeIndexY > startHeight)
            {
                // Example: leader at [3, 4] moving (1, 0) on a 10 × 10 map targets [3, 5]. Since 0
                // < 5 < 10 and 0 < 3 < 10 it moves: [3, 5] now holds the leader, [3, 4] is blanked
                // and history row 0 becomes (3, 4, direction).
                arrayMinionsObject[g_nCurrentCubeIndexY, g_nCurrentCubeIndexX].SetCurrentXYPos(g_nCurrentCubeIndexY, g_nCurrentCubeIndexX);
                arrayMinionsObject[g_nCurrentCubeIndexY, g_nCurrentCubeIndexX].SetTargetXYPos(g_nTargetCubeIndexY, g_nTargetCubeIndexX);
                arrayMinionsObject[g_nCurrentCubeIndexY, g_nCurrentCubeIndexX].SetMinionIsMoving(true);
                arrayMinionsObject[g_nCurrentCubeIndexY, g_nCurrentCubeIndexX].SetMinionIsSwipeDone(false);
                arrayMinionsObject[g_nCurrentCubeIndexY, g_nCurrentCubeIndexX].SetReadyGetSnakeTail(false);
                arrayMinionsObject[g_nCurrentCubeIndexY, g_nCurrentCubeIndexX].SetFirstContectMonster(false);
                // The step begins at the leader's current world position rather than at a cell
                // centre, so a mid-step turn starts from wherever the leader is.
                arrayMinionsObject[g_nCurrentCubeIndexY, g_nCurrentCubeIndexX].SetFromPos(a_PlayerMinionObjArray[0].transform.position);
                arrayMinionsObject[g_nCurrentCubeIndexY, g_nCurrentCubeIndexX].SetToPos(arrayMinionsVectorPos[g_nTargetCubeIndexY, g_nTargetCubeIndexX]);
                arrayMinionsObject[g_nCurrentCubeIndexY, g_nCurrentCubeIndexX].SetMinionState(MinionState.RUN);
                // Writes slot 0 into the target cell, so the grid always points at the leader
                // whichever cell it was read from.
                arrayMinionsObject[g_nTargetCubeIndexY, g_nTargetCubeIndexX] = a_PlayerMinionObjArray[0]; //배열 덮어씌우기로 이동 값 설정
                SetMinionArrayBlank(g_nCurrentCubeIndexY, g_nCurrentCubeIndexX);
                SetSnakeTailTargetPos(g_nCurrentCubeIndexY, g_nCurrentCubeIndexX, n_CurSwipeDirection);
            }

            // A move that passes the tile check, in bounds or not, re-arms the immediate follower
            // release and cancels any pending delayed push.
            b_TailMinionOneByOneStart = true;
            CancelInvoke("SnakeTailMoveInvoke");
        }
        else
        {
            //마지막엔 꼬리들 다따라오게 해주기
            if (b_TailMinionOneByOneStart)
            {
                SnakeTailMoveInvoke();
                b_TailMinionOneByOneStart = false;
            }

            if (b_TailMinionOneByOne)
            {
                Invoke("SnakeTailMoveInvoke", 0.2f);
                b_TailMinionOneByOne = false;
            }
        }
    }

    /// <summary>
    /// Pushes the last start cell with the current direction and arms the next delayed push. It is
    /// called directly and through Invoke and CancelInvoke by its name string, so renaming it
    /// breaks those calls silently.
    /// </summary>
    private void SnakeTailMoveInvoke()
    {
        SetSnakeTailTargetPos(g_nCurrentCubeIndexY, g_nCurrentCubeIndexX, n_CurSwipeDirection);
        b_TailMinionOneByOne = true;
    }

    //없어질 놈들 조건 보자
    private bool CanCombineMinions()
    {
        int nCount = 0;

        for (int i = 0; i < arrayRemoveMinions.Length; i++)
        {
            if (arrayRemoveMinions[i] != null)
            {
                nCount++;
            }
        }

        if (nCount > 1)
        {
            return true;
        }
        else
        {
            arrayRemoveMinions[0] = null;
            return false;
        }
    }

    //합쳐질 미니언 확인
    private bool MinionMoveForCombine()
    {
        for (int i = 0; i < arrayRemoveMinions.Length; i++)
        {
            if (i != 0)
            {
                if (arrayRemoveMinions[i] != null)
                {
                    b_NowIsMoving = arrayRemoveMinions[i].GetIsMinionMoving();

                    if (b_NowIsMoving)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    //흰색미니언 상대에 따라 랜덤생성 - 흰색 먼지 조건 몇몇개 이상의 미니언과 함께 매칭 된 여부에 달려있음
    private void CreateTopUpMinions(int YPos, int XPos, int addTopUpCount)
    {
        int type = arrayRemoveMinions[0].GetMinionType();

        switch (type)
        {
            case MINION_TYPE_YELLOW:
                break;
            case MINION_TYPE_GREEN:
                break;
            case MINION_TYPE_RED:
                break;
            case MINION_TYPE_BLUE:
                break;
        }
    }

    //테스트 코드 - 3일 스테이지 보스는 남은 먼지 랜덤
    private int RandomPerMinion()
    {
        int nRandValue;
        nRandValue = Random.Range(MINION_TYPE_YELLOW, MINION_TYPE_RED); //(최소값, 최대값 - 1)값으로 3개 생성

        return nRandValue;
    }
    #endregion


    /// <summary>
    /// Rotates the exit 90 degrees about its local Z when active, and back to 0 otherwise.
    /// </summary>
    public void SetExitPos(bool active)
    {
        if (active)
        {
            obj_Exit.transform.localEulerAngles = new Vector3(0, 0, 90);
        }
        else
        {
            obj_Exit.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Starts a stage: it resets the arrival count and spawns the chosen character at cell [posY,
    /// posX], offset by the same amounts from g_MinionCreatePos, which InitGameData placed on the
    /// grid anchor, so the character appears on its cell. It then resets boost time and samples the
    /// default speed. The character becomes the leader only if slot 0 is free.
    /// </summary>
    public void FirstNewAddMinions(int posY, int posX)
    {
        n_ArrivedMinionCount = 0;

        n_RandXPos = posX;
        n_RandYPos = posY;

        g_UIManagerScript.ChoosenMinionType(GameManager.Instance.N_PlayerCharacter);
        SetGameObjMinion(new Vector3(g_MinionCreatePos.transform.position.x + n_RandXPos,
           g_MinionCreatePos.transform.position.y,
           g_MinionCreatePos.transform.position.z + n_RandYPos), GameManager.Instance.N_PlayerCharacter, n_RandYPos, n_RandXPos, 0f);

        g_UIManagerScript.ResetBoostTime();
        GameManager.Instance.SetSelectedCharacterData(a_PlayerMinionObjArray[0].n_MinionType); //주인공
        f_DefaultSpeed = GameManager.Instance.F_MinionMoveSpeed;
    }

    /// <summary>
    /// Does nothing when there is no leader in slot 0.
    /// </summary>
    public void SetPlayerSight(bool state)
    {
        if (a_PlayerMinionObjArray[0] != null)
        {
            a_PlayerMinionObjArray[0].SetActiveBlackHole(state, GameManager.Instance.N_PlayerSightRange);
        }
    }

    public void PreviewPlayerCharacter()
    {
        g_UIManagerScript.ChoosenMinionType(GameManager.Instance.N_PlayerCharacter);
        SetPreviewPlayerCharacter(obj_PreviewPlayerPos.transform.position, GameManager.Instance.N_PlayerCharacter);
    }

    public void RemoveAdCharacter()
    {
        SetAdPreviewPlayerCharacter(obj_PreviewPlayerPos.transform.position, MINION_TYPE_SAMURAI);
    }

    public void SuggestPreminumCharacter(int characterNum)
    {
        SetAdPreviewPlayerCharacter(obj_PreviewPlayerPos.transform.position, characterNum);
    }

    public void ElevatorPlayerCharacter()
    {
        g_UIManagerScript.ChoosenMinionType(GameManager.Instance.N_PlayerCharacter);
        SetElevatorPlayerCharacter(obj_ElevatorPlayerPos.transform.position, GameManager.Instance.N_PlayerCharacter);
    }

    /// <summary>
    /// Starts the animation only if slot 0 is occupied, because the coroutine drives slot 0
    /// throughout.
    /// </summary>
    public void ElevatorPlayerCharacterMoveSequence()
    {
        if (a_PlayerMinionObjArray[0] != null)
        {
            StartCoroutine(ElevatorPlayerMoveSequence());
        }
    }

    /// <summary>
    /// Timeline in scaled time: run motion and a 2 s slide to local x −2. After 1 s, a 2 s rise to
    /// local y 2.5 and a 0.5 s rotation. After 2 more seconds y snaps to 0 instantly, and 0.1 s
    /// later the time scale is restored.
    /// </summary>
    IEnumerator ElevatorPlayerMoveSequence()
    {
        a_PlayerMinionObjArray[0].SetMinionMotion(MinionState.RUN);

        a_PlayerMinionObjArray[0].transform.DOLocalMoveX
            (-2.0f, 2.0f);

        yield return new WaitForSeconds(1f);

        a_PlayerMinionObjArray[0].transform.DOLocalMoveY
           (2.5f, 2.0f);

        a_PlayerMinionObjArray[0].transform.DOLocalRotate
            (new Vector3(270.0f, 270.0f, 270.0f), 0.5f, RotateMode.Fast);

        // Time.timeScale is global, so this slows the whole game. WaitForSeconds counts scaled
        // time, so the two waits that follow also run at this scale.
        Time.timeScale = SCALE05;

        yield return new WaitForSeconds(2f);

        a_PlayerMinionObjArray[0].transform.DOLocalMoveY
           (0.0f, 0.0f);

        yield return new WaitForSeconds(0.1f);

        Time.timeScale = SCALE10;

        yield return null;
    }

    public void FloorClearPlayerCharacter()
    {
        g_UIManagerScript.ChoosenMinionType(GameManager.Instance.N_PlayerCharacter);
        SetFloorClearPlayerCharacter(obj_FloorClearPlayerPos.transform.position, GameManager.Instance.N_PlayerCharacter);
    }

    /// <summary>
    /// Persists the new choice first, then changes slot 0's type in place. The object is not
    /// respawned: only its type and sword state change before the speed data is reapplied.
    /// </summary>
    public void SetChangeMinionType(int minionType)
    {
        GameManager.Instance.N_PlayerCharacter = minionType;
        GameManager.Instance.SaveData.SaveData_Player_Character = GameManager.Instance.N_PlayerCharacter;
        GameManager.Instance.Save();
        a_PlayerMinionObjArray[0].SetMinionType(minionType);
        a_PlayerMinionObjArray[0].SetVisibleSword(minionType, false, 0);
        GameManager.Instance.SetSelectedCharacterData(a_PlayerMinionObjArray[0].n_MinionType); //주인공
        f_DefaultSpeed = GameManager.Instance.F_MinionMoveSpeed;
    }

    /// <summary>
    /// Lays out every character from GameManager's data in a row 1.1 units apart starting at
    /// g_ArrayMinionPos, so entry i sits 1.1·i to the right (entry 3 at +3.3). It then centres the
    /// row on the saved choice with zero duration.
    /// </summary>
    public void ArrayChooseMinions()
    {
        for (int i = 0; i < GameManager.Instance.N_Character_All_Num; i++)
        {
            arrayChooseMinionPos = new Vector3(g_ArrayMinionPos.transform.position.x + i * 1.1f,
                g_ArrayMinionPos.transform.position.y,
                g_ArrayMinionPos.transform.position.z);

            SetGameObjMinionForSelect(arrayChooseMinionPos
                , GameManager.Instance.g_Character_Data[i].n_TypeNum
                , GameManager.Instance.g_Character_Data[i].n_unLocked
                , GameManager.Instance.g_Character_Data[i].n_Preminum);
        }

        SetSelectedCharacterNum(GameManager.Instance.N_PlayerCharacter);
        SetSelecterChatacterPos(GameManager.Instance.N_PlayerCharacter, 0f);
    }

    /// <summary>
    /// Shows or hides the leader's weapon and records it in b_HadWeapon. Most types follow isVisble
    /// directly. The timberman can only be armed here, and hiding is left to other methods. The
    /// samurai uses item 2 when armed and is left unchanged while b_SamuraiBoost is set. The run
    /// motion is reapplied in every case.
    /// </summary>
    public void HeadMinionWeaponIsVisble(bool isVisble)
    {
        switch (a_PlayerMinionObjArray[0].GetMinionType())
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
            case MINION_TYPE_SWAT:
            case MINION_TYPE_COLONEL:
            case MINION_TYPE_POLICEMAN:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_01:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_02:
            case MINION_TYPE_SURVIVOR_OFFICELADY_01:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_03:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_04:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_05:
                a_PlayerMinionObjArray[0].SetVisibleSword(a_PlayerMinionObjArray[0].GetMinionType(), isVisble, 0);
                b_HadWeapon = isVisble;
                break;
            case MINION_TYPE_TIMBERMAN:
                if (isVisble)
                {
                    a_PlayerMinionObjArray[0].SetVisibleSword(a_PlayerMinionObjArray[0].GetMinionType(), isVisble, 0);
                    b_HadWeapon = isVisble;
                }
                break;
            case MINION_TYPE_SAMURAI:
                if (isVisble && b_SamuraiBoost == false)
                {
                    SamuraiDisappearKatana(isVisble, 2);
                    b_HadWeapon = isVisble;
                }
                else if (isVisble == false && b_SamuraiBoost == false)
                {
                    SamuraiDisappearKatana(isVisble, 0);
                    b_HadWeapon = isVisble;
                }
                break;
        }

        HeadMinionRunMotion();
    }

    /// <summary>
    /// Passes an item index through to SetVisibleSword. Callers here use 2 when the weapon is
    /// picked up, 1 during the samurai boost and 0 when hiding.
    /// </summary>
    public void SamuraiDisappearKatana(bool isVisble, int itemArray)
    {
        a_PlayerMinionObjArray[0].SetVisibleSword(a_PlayerMinionObjArray[0].GetMinionType(), isVisble, itemArray);
    }


    /// <summary>
    /// Restarts a 3 s countdown. The pending start and any running blink are cancelled first, so
    /// repeated calls extend the weapon's time instead of stacking blinks. StopCoroutine by name
    /// works only because ChainsawDisapperAniStart starts the coroutine by the same string.
    /// </summary>
    public void InvokeChainSawDisapperAni()
    {
        b_HadChainSaw = false;
        CancelInvoke("ChainsawDisapperAniStart");
        StopCoroutine("ChainSawDisapper");
        Invoke("ChainsawDisapperAniStart", 3.0f);
    }
    private void ChainsawDisapperAniStart()
    {
        b_HadChainSaw = true;
        StartCoroutine("ChainSawDisapper");
    }

    /// <summary>
    /// Blinks the weapon off and on three times, 0.1 s apart, then hides it, clears b_HadWeapon and
    /// switches to the plain run motion if b_HadChainSaw is still set.
    /// </summary>
    private IEnumerator ChainSawDisapper()
    {
        a_PlayerMinionObjArray[0].SetVisibleSword(a_PlayerMinionObjArray[0].GetMinionType(), false, 0);

        yield return new WaitForSeconds(0.1f);
        a_PlayerMinionObjArray[0].SetVisibleSword(a_PlayerMinionObjArray[0].GetMinionType(), true, 0);
        yield return new WaitForSeconds(0.1f);
        a_PlayerMinionObjArray[0].SetVisibleSword(a_PlayerMinionObjArray[0].GetMinionType(), false, 0);
        yield return new WaitForSeconds(0.1f);
        a_PlayerMinionObjArray[0].SetVisibleSword(a_PlayerMinionObjArray[0].GetMinionType(), true, 0);
        yield return new WaitForSeconds(0.1f);
        a_PlayerMinionObjArray[0].SetVisibleSword(a_PlayerMinionObjArray[0].GetMinionType(), false, 0);
        yield return new WaitForSeconds(0.1f);
        a_PlayerMinionObjArray[0].SetVisibleSword(a_PlayerMinionObjArray[0].GetMinionType(), true, 0);
        yield return new WaitForSeconds(0.1f);

        if (b_HadChainSaw == true)
        {
            a_PlayerMinionObjArray[0].SetVisibleSword(a_PlayerMinionObjArray[0].GetMinionType(), false, 0);
            b_HadWeapon = false;
            HeadMinionRunMotion();
        }
    }

    /// <summary>
    /// Plays the leader's attack: a slash for most types, a flame particle one unit above the
    /// leader for the timberman, and the shotgun animation for the SWAT type.
    /// </summary>
    public void WeaponEffectStart()
    {
        switch (a_PlayerMinionObjArray[0].GetMinionType())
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
            case MINION_TYPE_COLONEL:
            case MINION_TYPE_POLICEMAN:
            case MINION_TYPE_SAMURAI:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_01:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_02:
            case MINION_TYPE_SURVIVOR_OFFICELADY_01:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_03:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_04:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_05:
                g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_SLASH);
                a_PlayerMinionObjArray[0].SlashAniStart();
                break;
            case MINION_TYPE_TIMBERMAN:
                g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_CHAINSAW);
                g_ParticleManagerScript.SetBoomParticle(PARTICLE_CHAINSAW_FLAMES, new Vector3(a_PlayerMinionObjArray[0].transform.position.x,
                    a_PlayerMinionObjArray[0].transform.position.y + 1, a_PlayerMinionObjArray[0].transform.position.z),
                    1, false, null, MOVE_DIRECTION_NULL);
                break;
            case MINION_TYPE_SWAT:
                g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_SHOOT_GUN);
                a_PlayerMinionObjArray[0].ShotgunAniStart();
                break;
        }
    }

    public bool GetIsHadWeapon()
    {
        return b_HadWeapon;
    }

    public bool GetSamuraiBoost()
    {
        return b_SamuraiBoost;
    }

    public void SetMinionArrayBlank(int yPos, int xPos)
    {
        arrayMinionsObject[yPos, xPos] = null;
    }

    /// <summary>
    /// Appends to the first free chain slot. Index 0 gets the leader tag, and any later index
    /// becomes a follower whose snake-tail index equals its chain index and whose collider is a
    /// trigger. When all n_MinionCount slots are full, the character is not added.
    /// </summary>
    public void SetMinionToArray(MinionController minion, int yPos, int xPos)
    {
        for (int i = 0; i < arraySnakeMinions.Length; i++)
        {
            if (arraySnakeMinions[i] == null)
            {
                arraySnakeMinions[i] = minion;

                if (i == 0)
                {
                    arraySnakeMinions[i].tag = "HeadMinion";
                }
                else
                {
                    arraySnakeMinions[i].tag = "TailMinion";
                    arraySnakeMinions[i].SetSnakeTailIndex(i);
                    arraySnakeMinions[i].transform.GetComponent<CapsuleCollider>().isTrigger = true;
                }

                arraySnakeMinions[i].GetComponent<CapsuleCollider>().enabled = true;
                break;
            }
        }
    }

    /// <summary>
    /// Puts every chain member, leader included, into the REMOVE state and empties the chain. The
    /// pooled objects are not despawned here.
    /// </summary>
    public void AllRemoveSnakeTailMinion()
    {
        for (int i = 0; i < arraySnakeMinions.Length; i++)
        {
            if (arraySnakeMinions[i] != null)
            {
                RemoveSnakeTailMinion(i);
            }
        }
    }

    public void RemoveSnakeTailMinion(int tailIndex)
    {
        arraySnakeMinions[tailIndex].SetMinionState(MinionState.REMOVE);
        arraySnakeMinions[tailIndex] = null;
    }

    /// <summary>
    /// Spawns a new follower on the history cell matching its future chain position. With a leader
    /// and 2 followers in the chain, nCount ends at 2, so it spawns on history row 2, the
    /// third-newest push. It joins the chain only when SetMinionToArray is called for it.
    /// </summary>
    public void NewAddSnakeTailMinions(int type)
    {
        int nCount = -1;

        for (int i = 0; i < arraySnakeMinions.Length; i++)
        {
            if (arraySnakeMinions[i] != null)
            {
                nCount++;
            }
        }
        n_SnakeTailTotalCount = nCount + 1;

        SetGameObjMinion(new Vector3(g_MinionCreatePos.transform.position.x + a_SnakeTailArray[nCount, 1],
    g_MinionCreatePos.transform.position.y,
    g_MinionCreatePos.transform.position.z + a_SnakeTailArray[nCount, 0]),
                         type,
                         a_SnakeTailArray[nCount, 0],
                         a_SnakeTailArray[nCount, 1], 0f);
    }

    /// <summary>
    /// Grows every chain member to the leader's current scale plus 0.1 on each axis over 0.1 s, so
    /// followers end up matching the leader even if their scales differed.
    /// </summary>
    public void Skill_Big_Minion()
    {
        Vector3 scale = arraySnakeMinions[0].transform.localScale;
        scale = new Vector3(scale.x + 0.1f, scale.y + 0.1f, scale.z + 0.1f);
        for (int i = 0; i < arraySnakeMinions.Length; i++)
        {
            if (arraySnakeMinions[i] != null)
            {
                arraySnakeMinions[i].transform.DOScale(scale, 0.1f);
            }
        }
    }

    /// <summary>
    /// Counts the leader too, unlike GetTailMinionCount.
    /// </summary>
    public int GetSnakeTailCount()
    {
        int returnValue = 0;

        for (int i = 0; i < arraySnakeMinions.Length; i++)
        {
            if (arraySnakeMinions[i] != null)
            {
                returnValue++;
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Pushes a row onto the front of the history: rows 0–28 move to 1–29, the oldest row is
    /// dropped, and row 0 becomes (targetYPos, targetXPos, direction). Copying from the back moves
    /// each row before it is overwritten.
    /// </summary>
    public void SetSnakeTailTargetPos(int targetYPos, int targetXPos, int direction)
    {
        for (int i = n_MinionCount; i > 1; i--)
        {
            for (int j = 0; j < 3; j++)
            {
                a_SnakeTailArray[i - 1, j] = a_SnakeTailArray[i - 2, j];
            }
        }

        a_SnakeTailArray[0, 0] = targetYPos;
        a_SnakeTailArray[0, 1] = targetXPos;
        a_SnakeTailArray[0, 2] = direction;
    }

    //꼬리 따라오게
    private void SnakeTailMoveFollow()
    {
        // Re-targets every follower to the history row whose index is the snake-tail index of the
        // member ahead of it and gives it that row's direction. Follower 2, behind follower 1
        // (tail index 1), goes to row 1, the second-newest push. Each follower starts from its
        // current world position.
        for (int i = 0; i < arraySnakeMinions.Length; i++)
        {
            if (arraySnakeMinions[i] != null && i != 0)
            {
                int getYPos = arraySnakeMinions[i].GetCurYPos();
                int getXPos = arraySnakeMinions[i].GetCurXPos();

                int getTargetYPos = a_SnakeTailArray[arraySnakeMinions[i - 1].GetSnakeTailIndex(), 0];
                int getTargetXPos = a_SnakeTailArray[arraySnakeMinions[i - 1].GetSnakeTailIndex(), 1];

                int getCurDirection = a_SnakeTailArray[arraySnakeMinions[i - 1].GetSnakeTailIndex(), 2];

                arraySnakeMinions[i].SetTargetXYPos(getTargetYPos, getTargetXPos);
                arraySnakeMinions[i].SetMinionIsMoving(true);
                arraySnakeMinions[i].SetMinionIsSwipeDone(false);
                arraySnakeMinions[i].SetFirstContectMonster(false);
                arraySnakeMinions[i].SetFromPos(arraySnakeMinions[i].transform.position);
                arraySnakeMinions[i].SetToPos(arrayMinionsVectorPos[getTargetYPos, getTargetXPos]);
                arraySnakeMinions[i].SetMinionState(MinionState.RUN);
                arraySnakeMinions[i].SetCurDirection(getCurDirection);
            }
        }
    }

    /// <summary>
    /// Adds 0.5 to each axis of the leader's scale. An inactive call does nothing, so this method
    /// never shrinks it back.
    /// </summary>
    public void Skill_Type_01(bool active)
    {
        if (active)
        {
            arraySnakeMinions[0].transform.localScale
                = arraySnakeMinions[0].transform.localScale + new Vector3(0.5f, 0.5f, 0.5f);
        }
    }

    /// <summary>
    /// Ends the run: it restores normal speed, stops the countdown, plays the death sound and
    /// starts the red fade and motion blur. The leader gets dieType as both state and motion, and
    /// every other character gets the GAME_FAIL motion. The game-over count is incremented and
    /// saved before it is reported to achievements and the leaderboard.
    /// </summary>
    public void HeadMinionDie(MinionState dieType)
    {
        HeadMinionSpeedDefault();
        g_AudioManagerScript.ForceOffTimeCountDown();
        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_PLAYER_DYING);
        g_AudioManagerScript.ToGameOver(0.1f);
        g_FadingScript.SetRedFadeState(true);
        g_CameraManagerScript.SetMotionblurEffect(true);

        for (int i = 0; i < a_PlayerMinionObjArray.Length; i++)
        {
            if (a_PlayerMinionObjArray[i] != null)
            {
                if (i == 0)
                {
                    a_PlayerMinionObjArray[i].SetMinionState(dieType);
                    a_PlayerMinionObjArray[i].SetMinionMotion(dieType);
                }
                else
                {
                    a_PlayerMinionObjArray[i].SetMinionMotion(MinionState.GAME_FAIL);
                }
            }
        }

        // Leaving the play state stops GameProcess from running ManagerProcess, so the leader is
        // no longer stepped.
        g_GameMangerScript.SetGameState(GAME_STATE_OVER_START);
        g_UIManagerScript.StageFailStart();
        GameManager.Instance.SaveData.SaveData_GameOver_Count++;
        GameManager.Instance.Save();
        g_AchievementManagerScript.Achievement_Gameover_Count(GameManager.Instance.SaveData.SaveData_GameOver_Count);
        g_AchievementManagerScript.LeaderBoard_rank_times_gameover(GameManager.Instance.SaveData.SaveData_GameOver_Count);
    }

    /// <summary>
    /// Stops the leader in place and registers it at chain index 0. Together with b_StopHeadMinion
    /// (set by SetCurSwipeDirection) and b_FirstMoveDone = false, the next vertical swipe restarts
    /// it. If chain index 0 is already taken, SetMinionToArray puts the leader in the next free
    /// slot instead.
    /// </summary>
    public void HeadMinionSetDefaultState()
    {
        if (a_PlayerMinionObjArray[0] != null)
        {
            SetCurSwipeDirection(MOVE_DIRECTION_NULL);
            SetManagerState(B_MANAGER_STATE_IDLE);
            a_PlayerMinionObjArray[0].SetMinionIsMoving(false);
            a_PlayerMinionObjArray[0].SetMinionMotion(MinionState.IDLE);
            SetMinionToArray(a_PlayerMinionObjArray[0], 0, 0);
            b_FirstMoveDone = false;
        }
    }

    /// <summary>
    /// Despawns followers from the highest index down to 1, taking GetTailMinionCount as that
    /// highest index, which holds only when the chain has no gaps.
    /// </summary>
    public void TailMinionAllRemove()
    {

        int temp = GetTailMinionCount();
        //미니언 모두 삭제
        for (int i = temp; i > 0; i--)
        {
            RemoveGameObjMinion(arraySnakeMinions[i].GetArrayMinionIndex());
            arraySnakeMinions[i] = null;
        }
    }

    /// <summary>
    /// Counts arrivals and acts only on call number N_VictimCount + 1. With 4 stages per floor,
    /// stage counts 0–2 start the next stage, and stage count 3 (4 − 1) starts the floor-clear
    /// screen instead.
    /// </summary>
    public void ArrivedMinionClearArea()
    {
        n_ArrivedMinionCount++;

        if (n_ArrivedMinionCount == GameManager.Instance.N_VictimCount + 1 && GameManager.Instance.N_Floor_Stage_Count < GameManager.Instance.N_Floor_Stage_Play_Count - 1)
        {
            g_AudioManagerScript.ForceOffTimeCountDown();
            g_UIManagerScript.NextStageStart();
            HeadMinionSpeedDefault();
        }
        else if (n_ArrivedMinionCount == GameManager.Instance.N_VictimCount + 1 && GameManager.Instance.N_Floor_Stage_Count == GameManager.Instance.N_Floor_Stage_Play_Count - 1)
        {
            g_AudioManagerScript.ForceOffTimeCountDown();
            g_UIManagerScript.FloorClearStart();
            HeadMinionSpeedDefault();
        }
    }

    /// <summary>
    /// Drops move speed to 1 for 3 s. A second hit cancels the pending restore, so the 3 s restart
    /// from the latest hit. The restore writes f_DefaultSpeed even if a boost was active.
    /// </summary>
    public void HeadMinionGetGasDizzy()
    {
        CancelInvoke("BackToSpeedDefault");
        g_ParticleManagerScript.SetBoomParticle(PARTICLE_CARTOON_SMALL_GAS, a_PlayerMinionObjArray[0].transform.position,
                3, true, a_PlayerMinionObjArray[0].gameObject, MOVE_DIRECTION_NULL);
        GameManager.Instance.F_MinionMoveSpeed = 1f;
        Invoke("BackToSpeedDefault", 3f);
    }

    void BackToSpeedDefault()
    {
        GameManager.Instance.F_MinionMoveSpeed = f_DefaultSpeed;
    }

    /// <summary>
    /// Switches on the saved player character (N_PlayerCharacter), not on slot 0's type. SWAT fires
    /// its weapon only when SWATBoostGage returns true. Every other listed type starts a speed
    /// boost with animation at 3× speed, which lasts until HeadMinionSpeedDefault runs.
    /// </summary>
    void SpecialAblity()
    {
        switch (GameManager.Instance.N_PlayerCharacter)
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
            case MINION_TYPE_SAMURAI:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_01:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_02:
            case MINION_TYPE_SURVIVOR_OFFICELADY_01:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_03:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_04:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_05:
                g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BOOST);
                HeadMinionSpeedUp();
                BoostWithSpecialSkill();
                b_Boosting = true;
                HeadMinionMotionSpeed(3);
                break;

            case MINION_TYPE_SWAT:
                if (g_UIManagerScript.SWATBoostGage())
                {
                    WeaponEffectStart();
                }
                break;
        }
    }

    /// <summary>
    /// Adds F_MinionBoostSpeed to the current speed instead of setting base plus boost. With speed
    /// 3 and boost 2 one call gives 5 and a second gives 7, which KeyProc avoids by checking
    /// b_Boosting.
    /// </summary>
    public void HeadMinionSpeedUp()
    {
        BoostParticle();
        GameManager.Instance.F_MinionMoveSpeed = GameManager.Instance.F_MinionMoveSpeed + GameManager.Instance.F_MinionBoostSpeed;

        HeadMinionSetBoostMotion();

        g_UIManagerScript.LeftBoostTimeStart();
    }

    /// <summary>
    /// Only the samurai does anything extra: it sets b_SamuraiBoost and shows the katana with item
    /// 1.
    /// </summary>
    private void BoostWithSpecialSkill()
    {
        switch (a_PlayerMinionObjArray[0].GetMinionType())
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
            case MINION_TYPE_SWAT:
            case MINION_TYPE_TIMBERMAN:
            case MINION_TYPE_COLONEL:
            case MINION_TYPE_POLICEMAN:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_01:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_02:
            case MINION_TYPE_SURVIVOR_OFFICELADY_01:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_03:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_04:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_05:
                break;

            case MINION_TYPE_SAMURAI:
                b_SamuraiBoost = true;
                SamuraiDisappearKatana(true, 1);
                break;
        }
    }

    /// <summary>
    /// Undoes the samurai's boost: it clears both flags, hides the katana and reapplies the run
    /// motion. Other types need nothing here.
    /// </summary>
    private void BoostDoneWithSpecialSkill()
    {
        switch (a_PlayerMinionObjArray[0].GetMinionType())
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
            case MINION_TYPE_SWAT:
            case MINION_TYPE_TIMBERMAN:
            case MINION_TYPE_COLONEL:
            case MINION_TYPE_POLICEMAN:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_01:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_02:
            case MINION_TYPE_SURVIVOR_OFFICELADY_01:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_03:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_04:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_05:
                break;

            case MINION_TYPE_SAMURAI:
                b_SamuraiBoost = false;
                b_HadWeapon = false;
                SamuraiDisappearKatana(false, 0);
                HeadMinionRunMotion();
                break;
        }
    }


    /// <summary>
    /// Attaches a particle to the leader for F_MinionBoostTime, chosen by type: dust for most
    /// types, dedicated effects for several others, and the sakura effect 0.2 units higher for the
    /// samurai.
    /// </summary>
    private void BoostParticle()
    {
        switch (a_PlayerMinionObjArray[0].GetMinionType())
        {
            case MINION_TYPE_SECURITY:
            case MINION_TYPE_YELLOW:
            case MINION_TYPE_RED:
            case MINION_TYPE_BLUE:
            case MINION_TYPE_GREEN:
            case MINION_TYPE_ANGEL:
            case MINION_TYPE_DEVIL:
            case MINION_TYPE_CHAINSAWER:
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
            case MINION_TYPE_SWAT:
            case MINION_TYPE_TIMBERMAN:
            case MINION_TYPE_COLONEL:
            case MINION_TYPE_POLICEMAN:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_01:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_02:
            case MINION_TYPE_SURVIVOR_OFFICELADY_01:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_03:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_04:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_05:
                g_ParticleManagerScript.SetBoomParticle(PARTICLE_DUST_LOOP,
                a_PlayerMinionObjArray[0].transform.position, GameManager.Instance.F_MinionBoostTime, true, a_PlayerMinionObjArray[0].gameObject, MOVE_DIRECTION_NULL);
                break;
            case MINION_TYPE_MAN_OF_SKIN:
                g_ParticleManagerScript.SetBoomParticle(PARTICLE_MANOFSKIN_BOOST, a_PlayerMinionObjArray[0].transform.position, GameManager.Instance.F_MinionBoostTime,
                    true, a_PlayerMinionObjArray[0].gameObject, MOVE_DIRECTION_NULL);
                break;
            case MINION_TYPE_SUPERROBOT:
                g_ParticleManagerScript.SetBoomParticle(PARTICLE_ROBOT_BOOST, a_PlayerMinionObjArray[0].transform.position, GameManager.Instance.F_MinionBoostTime,
                    true, a_PlayerMinionObjArray[0].gameObject, MOVE_DIRECTION_NULL);
                break;
            case MINION_TYPE_SAMURAI:
                Vector3 temp = new Vector3(a_PlayerMinionObjArray[0].transform.position.x,
                    a_PlayerMinionObjArray[0].transform.position.y + 0.2f,
                    a_PlayerMinionObjArray[0].transform.position.z);
                g_ParticleManagerScript.SetBoomParticle(PARTICLE_SAKURA, temp,
                  GameManager.Instance.F_MinionBoostTime, true, a_PlayerMinionObjArray[0].gameObject, MOVE_DIRECTION_NULL);
                break;
            case MINION_TYPE_MIGHTRANGER_BLACK:
            case MINION_TYPE_MIGHTRANGER_BLUE:
            case MINION_TYPE_MIGHTRANGER_PINK:
            case MINION_TYPE_MIGHTRANGER_RED:
            case MINION_TYPE_MIGHTRANGER_YELLOW:
                g_ParticleManagerScript.SetBoomParticle(PARTICLE_FLAME_ROUND,
                a_PlayerMinionObjArray[0].transform.position, GameManager.Instance.F_MinionBoostTime, true, a_PlayerMinionObjArray[0].gameObject, MOVE_DIRECTION_NULL);
                break;
            case MINION_TYPE_ASTRONAUT:
                g_ParticleManagerScript.SetBoomParticle(PARTICLE_BLUE_FLAME_ROUND,
                a_PlayerMinionObjArray[0].transform.position, GameManager.Instance.F_MinionBoostTime, true, a_PlayerMinionObjArray[0].gameObject, MOVE_DIRECTION_NULL);
                break;
        }
    }

    /// <summary>
    /// Ends any boost: it restores f_DefaultSpeed, clears both boost flags, resets animation speed
    /// to 1 and removes the first direct child named BoomParticle(Clone) if the leader has one,
    /// then undoes the samurai's boost state.
    /// </summary>
    public void HeadMinionSpeedDefault()
    {
        HeadMinionRunMotion();
        GameManager.Instance.F_MinionMoveSpeed = f_DefaultSpeed;
        b_Boosting = false;
        b_SamuraiBoost = false;
        HeadMinionMotionSpeed(1f);

        obj_ParticleInChild = a_PlayerMinionObjArray[0].transform.FindChild("BoomParticle(Clone)");
        if (obj_ParticleInChild != null)
        {
            obj_ParticleInChild.GetComponent<ParticleController>().RemoveParticle();
        }

        

        BoostDoneWithSpecialSkill();
    }

    /// <summary>
    /// Chooses the leader's motion by priority: armed run if b_HadWeapon is set, otherwise the
    /// boost motion while boosting, otherwise a plain run. The samurai ignores the weapon flag
    /// during its boost and also treats b_SamuraiBoost as boosting.
    /// </summary>
    private void HeadMinionRunMotion()
    {
        switch (a_PlayerMinionObjArray[0].GetMinionType())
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
            case MINION_TYPE_SWAT:
            case MINION_TYPE_TIMBERMAN:
            case MINION_TYPE_COLONEL:
            case MINION_TYPE_POLICEMAN:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_01:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_02:
            case MINION_TYPE_SURVIVOR_OFFICELADY_01:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_03:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_04:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_05:
                if (b_HadWeapon)
                {
                    a_PlayerMinionObjArray[0].SetMinionMotion(MinionState.RUN_WITH_WEAPON);
                }
                else if (b_Boosting)
                {
                    HeadMinionSetBoostMotion();
                }
                else
                {
                    a_PlayerMinionObjArray[0].SetMinionMotion(MinionState.RUN);
                }
                break;
            case MINION_TYPE_SAMURAI:
                if (b_HadWeapon && b_SamuraiBoost == false)
                {
                    a_PlayerMinionObjArray[0].SetMinionMotion(MinionState.RUN_WITH_WEAPON);
                }
                else if (b_Boosting || b_SamuraiBoost)
                {
                    HeadMinionSetBoostMotion();
                }
                else
                {
                    a_PlayerMinionObjArray[0].SetMinionMotion(MinionState.RUN);
                }
                break;
        }
    }

    public void HeadMinionMotionSpeed(float speed)
    {
        a_PlayerMinionObjArray[0].SetMinionMotionSpeed(speed);
    }

    /// <summary>
    /// Only the man-of-skin, astronaut and samurai types have a distinct BOOST motion. Every other
    /// listed type keeps the RUN motion while boosting.
    /// </summary>
    private void HeadMinionSetBoostMotion()
    {
        switch (a_PlayerMinionObjArray[0].GetMinionType())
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
            case MINION_TYPE_SUPERROBOT:
            case MINION_TYPE_SWAT:
            case MINION_TYPE_TIMBERMAN:
            case MINION_TYPE_COLONEL:
            case MINION_TYPE_POLICEMAN:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_01:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_02:
            case MINION_TYPE_SURVIVOR_OFFICELADY_01:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_03:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_04:
            case MINION_TYPE_SURVIVOR_OFFICEMAN_05:
                a_PlayerMinionObjArray[0].SetMinionMotion(MinionState.RUN);
                break;
            case MINION_TYPE_MAN_OF_SKIN:
            case MINION_TYPE_ASTRONAUT:
            case MINION_TYPE_SAMURAI:
                a_PlayerMinionObjArray[0].SetMinionMotion(MinionState.BOOST);
                break;
        }
    }

    /// <summary>
    /// Cancels any pending Invoke of HeadMinionSpeedDefault by name, then runs it now, so the boost
    /// ends once instead of ending again later.
    /// </summary>
    public void StopAllSkllActive()
    {
        CancelInvoke("HeadMinionSpeedDefault");
        HeadMinionSpeedDefault();
    }

    public void SetTutorialDone()
    {
        b_TutorialJustFinish = true;
    }

    public void SetKeyInputState(bool state)
    {
        b_KeyInputAccept = state;
    }

    /// <summary>
    /// Makes the upper bound inclusive: the integer overload of Random.Range excludes its maximum,
    /// so RandomRange(1, 3) returns 1, 2 or 3.
    /// </summary>
    public int RandomRange(int startNum, int endNum)
    {
        return Random.Range(startNum, endNum + 1); //(최소값, 최대값)값으로 3개 생성 최소값이 a인경우 1인 경우 포함한다는 의미 최대값이 -1이 될경우 10미포함이라 9까지만
    }
}
