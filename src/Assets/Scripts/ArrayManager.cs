/*
 * Builds each stage's grid map. It reads one floor's settings from a JSON resource into
 * GameManager and shuffles the three stage numbers. It loads the chosen stage's tile codes into
 * g_ObjectTileArray, then spawns pooled tile prefabs and asks the minion, monster and item
 * managers to place victims, zombies and weapons on matching cells. After loading,
 * g_ObjectTileArray serves as the shared occupancy grid that the public methods query, claim and
 * free, and the exit door cell is switched between blank and end as the door closes and opens.
 * Awake must allocate the grids before any map load, and AllClearMapTile returns spawned tiles to
 * the pool.
 */
using UnityEngine;
using DG.Tweening;
using EZ_Pooling;

/// <summary>
/// Derives from _ConstData, through which the unqualified MAP_TILE_, MINION_TYPE_, MONSTER_TYPE_,
/// MOVE_DIRECTION_ and GAME_STATE_ constants used below are reached.
/// </summary>
public class ArrayManager : _ConstData
{
   
    //-----------------------------------------------------

    // 게임진행, 캐릭터매니져, 몬스터매니져 스크립트

    public GameStateManager g_GameMangerScript;
    
    /// <summary>
    /// Scene references set outside this script. Map loading hands victims to the minion manager,
    /// zombies to the monster manager and weapons to the item manager, and the floor time limit
    /// goes to the UI manager.
    /// </summary>
    public MinionArrayManager g_MinionManagerScript;
    public MonsterArrayManager g_MonsterArrayManagerScript;
    public UIManagerGameScene g_UIManagerScript;
    public ItemManager g_ItemManagerScript;

    // 현재 게임진행 상태를 로드하기 위한 변수
    int t_nGameState;
    ////시작위치 오브젝트
    public GameObject g_MinionCreatePos;
    //-----------------------------------------------------
    // 맵을 구성하기 위한 배열
    // __int 맵배열
    public int[,] g_ObjectTileArray;
    //// 오브젝트 타일은 Json 형식이저
    //// 한칸 씩식 읽어들여 int 형으로 입력해줌으로써
    //// 게임에서 구현해야할 맵 배열로 구현함.
    // 타일
    // Transform으로 배열에 할당한이유는 
    // 해당 스테이지 마다 타일을 스폰, 디스폰 해야에 타일을
    // 저장함.
    private Transform[,] array_TilArray;
    //-----------------------------------------------------
    // 총 몇개의 타일이 필요한가.
    private int n_MapTileCount;
    // 문 열기전에 보여주는 Door1
    public GameObject obj_MapTile_ExitDoor;
    // 회전하게되는 Door2
    public GameObject obj_ExitDoor;

    public GameObject obj_Exit;
    // Exit 게임오브젝트에 포함된 라이트
    public GameObject obj_ExitLight;
    // 이동 가능한 Safe Player Move TIle
    // 몬스터 타일
    // 장애물 타일
    // 사용자가 설정한 MapTile 배열
    public GameObject[] array_MapTile;
    // 전체 Json을 가지고오기위한 String
    private string jsonString;
    // 엑셀파일에 층별 json 을 생성할 string
    private string floorDataString;
    // 층 명을 String으로 가지고오기위서
    private string FloorNameString;
    // 스테이지의 Json을 가지고오기위한 String
    private string stageString;
    // floor.stage 의 Json을 파싱하기위한 Json 노드
    private SimpleJSON.JSONNode mapData;
    // 임시 층 숫자 값
    private int floor;
    /// <summary>
    /// Grid row and column of the exit door, stored by SetExitDoorClose so ExitDoorOpen and
    /// ForceExitDoorClose rewrite the same cell. Both stay 0 until a door is placed.
    /// </summary>
    private int n_ExitDoorPosY;
    private int n_ExitDoorPosX;
    /// <summary>
    /// Stage numbers 1 to 3 in shuffled order for the current floor; SetMapLevelAndData turns entry
    /// stageNum into a stage file name.
    /// </summary>
    private int[] array_FloorStage;
    private int b_CurStageIndex;



    private int n_FloorStagePlayCount = 3;
    //-----------------------------------------------------
    // Use this for initialization
    
    void Awake()
    {
        // Runs in Awake so the grids exist before Start loads floor data and before any map load
        // or tile query.
        InitData();

    }

    /// <summary>
    /// Allocates both grids as [height, width] from GameManager's sizes, so throughout this class
    /// the first index is the row (y) and the second the column (x).
    /// </summary>
    void InitData()
    {
        array_FloorStage = new int[3];
        g_ObjectTileArray = new int[GameManager.Instance.N_ArrayMinionYHight, GameManager.Instance.N_ArrayMinionXWidth];
        array_TilArray = new Transform[GameManager.Instance.N_ArrayMinionYHight, GameManager.Instance.N_ArrayMinionXWidth];
        // Writing 0 marks every cell empty, the value that IsTileBlankState and checkTileArrayPos
        // test for; null tile slots tell AllClearMapTile there is nothing to despawn.
        for (int i = 0; i < GameManager.Instance.N_ArrayMinionYHight; i++)
        {
            for (int j = 0; j < GameManager.Instance.N_ArrayMinionXWidth; j++)
            {
                g_ObjectTileArray[i, j] = 0;
                array_TilArray[i, j] = null;
            }
        }

        // The exit light starts off; OpenDoor is the only method here that turns it on.
        obj_ExitLight.SetActive(false);

    }

    /// <summary>
    /// Clears existing minions, shows the player preview, then loads the settings of the highest
    /// unlocked floor; no stage map is drawn here.
    /// </summary>
    void Start()
    {
        g_MinionManagerScript.AllRemoveGameObjMinion();
        g_MinionManagerScript.PreviewPlayerCharacter();
        SetFloorData(GameManager.Instance.N_UnLockedFloorNum);

    }

    //To Change GameState SelectStage Ing To SelectStage End
    void Update()
    {
        // Polled every frame: as soon as the state is GAME_STATE_SELECT_STAGE_ING it is moved to
        // GAME_STATE_SELECT_STAGE_END on that same frame, and other states are left alone.
        t_nGameState = g_GameMangerScript.GetGameState();
        switch (t_nGameState)
        {
            case GAME_STATE_SELECT_STAGE_ING:
                //-----------------------------------------
                g_GameMangerScript.SetGameState(GAME_STATE_SELECT_STAGE_END);
                //-----------------------------------------
                break;
            default: break;
        }

    }

    /// <summary>
    /// SetFloorData must run first because it resets N_Floor_Stage_Count to 0, which is the stage
    /// index used further down.
    /// </summary>
    public void SetFloorStageData(int floor)
    {
        SetFloorData(floor);
        
        // Fill with 1, 2, 3 before shuffling so each stage number appears exactly once.
        for (int i = 0; i < array_FloorStage.Length; i++) {
            array_FloorStage[i] = i+1;
        }

        for (int i = 0; i < array_FloorStage.Length; i++) {

            // Swaps each slot with a random slot 0 to 2, because the int Random.Range excludes 3.
            // Example with picks 2, 0, 0: {1,2,3} becomes {3,2,1}, then {2,3,1}, then {1,3,2}.
            int randomNum = Random.Range(0, 3);
            int tempNum = array_FloorStage[i];
            array_FloorStage[i] = array_FloorStage[randomNum];
            array_FloorStage[randomNum] = tempNum;

        }


        // Draws the first stage of the shuffled order. The floor comes from N_Selected_Floor, not
        // from the floor argument, and the stage index is N_Floor_Stage_Count, which SetFloorData
        // has just set to 0.
        SetMapLevelAndData(GameManager.Instance.N_Selected_Floor, GameManager.Instance.N_Floor_Stage_Count);

        // Passes the time limit read by SetFloorData to the UI; it is 0 when FloorDB is missing.
        g_UIManagerScript.SetStageTime(GameManager.Instance.F_FloorLimitTime);
    }


    /// <summary>
    /// Loads FloorDB from Resources and copies one floor's entry into GameManager. The floor
    /// argument is 1-based, so floor 1 reads entry 0.
    /// </summary>
    void SetFloorData(int floor)
    {
        floorDataString = "StageJson/FloorDB";
        // The as cast yields null when the resource is absent or is not a TextAsset, and that
        // selects the zeroing branch below.
        TextAsset Json_TextAsset = Resources.Load(floorDataString) as TextAsset;

        // Risk Handling, 해당 경로에 파일이 존재하지 않는다면 실행 X
        if (Json_TextAsset != null)
        {
            //json 데이타를 스트링으로 저장합니다.	
            jsonString = Json_TextAsset.text;

            //json 형식의 파일을 json 형식 파싱
            mapData = SimpleJSON.JSONNode.Parse(jsonString);

            //For Data기획
            GameManager.Instance.F_FloorLimitTime = mapData[floor - 1]["limitTime"].AsFloat;
            GameManager.Instance.N_Floor_Stage_Play_Count = mapData[floor - 1]["stageCount"].AsInt;
            GameManager.Instance.N_PlayerSightRange = mapData[floor - 1]["sightLength"].AsInt;
            // The key count comes from entry N_UnLockedFloorNum, not floor - 1. With 1-based
            // floors this is the entry after the highest unlocked floor: unlocked floor 2 reads
            // entry 2, the third floor.
            GameManager.Instance.N_Next_Floor_Need_Key_Count = mapData[GameManager.Instance.N_UnLockedFloorNum]["needKeyCount"].AsInt;
            // Resets stage progress so the next map load uses the first entry of array_FloorStage.
            GameManager.Instance.N_Floor_Stage_Count = 0;

        }
        else
        {
            // Without FloorDB every floor value falls back to 0, including the time limit handed
            // to the UI.
            GameManager.Instance.N_Floor_Stage_Play_Count = 0;
            GameManager.Instance.N_Floor_Stage_Count = 0;
            GameManager.Instance.F_FloorLimitTime = 0;
            GameManager.Instance.N_Next_Floor_Need_Key_Count = 0;
            GameManager.Instance.N_PlayerSightRange =0;
        }

    }
    //-----------------------------------------------------

    //--플레이어가 보내준 파싱2차 배열을 통해 유니티 게임 맵 타일 배열
    //  Scene 을 모두 끄고 해당 특즈웡에 맞는 스테이지를 그려준다. 
    public void SetMapLevelAndData(int floor, int stageNum)
    {

        //Reset VictimCount
        GameManager.Instance.N_VictimCount = 0;

        // Builds the resource path by padding the floor to four digits and the stage number from
        // array_FloorStage to two. Floor 3 with stage 2 gives StageJson/stage_000302, and floor 12
        // with stage 1 gives stage_001201. stageNum must be 0 to 2 because array_FloorStage has
        // three entries.
        if (floor < 10)
        {
            if (array_FloorStage[stageNum] < 10)
                stageString = "StageJson/stage_000" + floor + "0" + array_FloorStage[stageNum];
            else
                stageString = "StageJson/stage_000" + floor + array_FloorStage[stageNum];
        }
        else if (floor >= 10 && floor < 100)
        {
            if (array_FloorStage[stageNum] < 10)
                stageString = "StageJson/stage_00" + floor + "0" + array_FloorStage[stageNum];
            else
                stageString = "StageJson/stage_00" + floor + array_FloorStage[stageNum];
        }
        else if (floor >= 100 && floor < 1000)
        {
            if (array_FloorStage[stageNum] < 10)
                stageString = "StageJson/stage_0" + floor + "0" + array_FloorStage[stageNum];
            else
                stageString = "StageJson/stage_0" + floor + array_FloorStage[stageNum];
        }
        else
        {
            // Floors of 1000 or more are used without padding.
            if (array_FloorStage[stageNum] < 10)
                stageString = "StageJson/stage_" + floor + "0" + array_FloorStage[stageNum];
            else
                stageString = "StageJson/stage_" + floor + array_FloorStage[stageNum];
        }

        // A missing stage resource leaves g_ObjectTileArray unchanged, and the spawning pass below
        // still runs over whatever it already holds.
        TextAsset Json_TextAsset = Resources.Load(stageString) as TextAsset;

        // Risk Handling, 해당 경로에 파일이 존재하지 않는다면 실행 X
        if (Json_TextAsset != null)
        {
            //json 데이타를 스트링으로 저장합니다.	
            jsonString = Json_TextAsset.text;

            //json 형식의 파일을 json 형식 파싱
            mapData = SimpleJSON.JSONNode.Parse(jsonString);

            // Position in the flat data array of layer 0, advanced once per cell.
            int n_pushCount = 0; // 데이터를 하나씩 읽어들이기위한 변수
            // Rows are filled from the top index down while columns run left to right, so the
            // first JSON row becomes the highest grid row. With height 10 and width 8, data index
            // 8 lands in g_ObjectTileArray[8, 0].
            for (int i = GameManager.Instance.N_ArrayMinionYHight - 1; i > -1; i--)
            {
                for (int j = 0; j < GameManager.Instance.N_ArrayMinionXWidth; j++)
                {
                    // j와 i 의 for문은 주어진 json data를 읽기위한 2d 배열값이며
                    // 여기서 g_ObjectTileArray[i, j] 는 유니티에서 사용 할 배열값으로
                    // 주어진 배열의 값을 하나씩 가지고와서 
                    // 유니티에서 사용 할 배열에 할당해주는 형태임.
                    // n_pushCount 위 주석 참고
                    g_ObjectTileArray[i, j] = mapData["layers"][0]["data"][n_pushCount].AsInt;
                    n_pushCount++;
                }
            }

        }

        // 배열 데이터를 통해 
        // 배열 값이 1인(여기서는 Tile을 첫번재에 줌) 배열의 값을 실제 Tile 이라 하며 
        // 그 해당 위치에 오브젝트에 할당해준다.
        // 이로써 모든 맵 타일 배열에 대한 정보를 입력함.
        // 풀드(미리만듬)한 마네저,를 통해 타일 오브젝트 프리팹을 
        // 그려줌
        for (int i = 0; i < GameManager.Instance.N_ArrayMinionYHight; i++)
        {
            // Spawning pass. Cells equal to MAP_TILE_BLANK get nothing; other cells may get a
            // pooled tile from the first branch and an object from the second switch.
            for (int j = 0; j < GameManager.Instance.N_ArrayMinionXWidth; j++)
            {

                // 타일이 아닌 영역은
                // 배경 Tile 을 그려줌
                if (g_ObjectTileArray[i, j] != MAP_TILE_BLANK)
                {
                    // Codes 1, 2 and 51 or above use the code itself as the index into
                    // array_MapTile, so the array needs at least 93 entries. A code in this range
                    // without a case below, such as 2 or 56, spawns no tile.
                    if (g_ObjectTileArray[i, j] >= 51 || g_ObjectTileArray[i, j] == 1 || g_ObjectTileArray[i, j] == 2)
                    {
                        switch (g_ObjectTileArray[i, j])
                        {

                            //-------------------------------
                            case 51:
                                // Tiles sit one world unit apart: column j adds to x, row i adds
                                // to z, and y stays at the start height. From a start at (0,0,0),
                                // cell [4,2] lands at (2,0,4). The Transform is kept so
                                // AllClearMapTile can despawn it.
                                array_TilArray[i, j] = EZ_PoolManager.Spawn(array_MapTile[51].transform, new Vector3(g_MinionCreatePos.transform.position.x + j, g_MinionCreatePos.transform.position.y, g_MinionCreatePos.transform.position.z + i), Quaternion.identity);
                                break;
                            case 52:
                                array_TilArray[i, j] = EZ_PoolManager.Spawn(array_MapTile[52].transform, new Vector3(g_MinionCreatePos.transform.position.x + j, g_MinionCreatePos.transform.position.y, g_MinionCreatePos.transform.position.z + i), Quaternion.identity);
                                break;
                            case 53:
                                array_TilArray[i, j] = EZ_PoolManager.Spawn(array_MapTile[53].transform, new Vector3(g_MinionCreatePos.transform.position.x + j, g_MinionCreatePos.transform.position.y, g_MinionCreatePos.transform.position.z + i), Quaternion.identity);
                                break;
                            //-------------------------------
                            case 61:
                                array_TilArray[i, j] = EZ_PoolManager.Spawn(array_MapTile[61].transform, new Vector3(g_MinionCreatePos.transform.position.x + j, g_MinionCreatePos.transform.position.y, g_MinionCreatePos.transform.position.z + i), Quaternion.identity);
                                break;
                            case 63:
                                array_TilArray[i, j] = EZ_PoolManager.Spawn(array_MapTile[63].transform, new Vector3(g_MinionCreatePos.transform.position.x + j, g_MinionCreatePos.transform.position.y, g_MinionCreatePos.transform.position.z + i), Quaternion.identity);
                                break;
                            //-------------------------------
                            case 71:
                                array_TilArray[i, j] = EZ_PoolManager.Spawn(array_MapTile[71].transform, new Vector3(g_MinionCreatePos.transform.position.x + j, g_MinionCreatePos.transform.position.y, g_MinionCreatePos.transform.position.z + i), Quaternion.identity);
                                break;
                            case 73:
                                array_TilArray[i, j] = EZ_PoolManager.Spawn(array_MapTile[73].transform, new Vector3(g_MinionCreatePos.transform.position.x + j, g_MinionCreatePos.transform.position.y, g_MinionCreatePos.transform.position.z + i), Quaternion.identity);
                                break;
                            //-------------------------------
                            case 81:
                                array_TilArray[i, j] = EZ_PoolManager.Spawn(array_MapTile[81].transform, new Vector3(g_MinionCreatePos.transform.position.x + j, g_MinionCreatePos.transform.position.y, g_MinionCreatePos.transform.position.z + i), Quaternion.identity);
                                break;
                            case 82:
                                array_TilArray[i, j] = EZ_PoolManager.Spawn(array_MapTile[82].transform, new Vector3(g_MinionCreatePos.transform.position.x + j, g_MinionCreatePos.transform.position.y, g_MinionCreatePos.transform.position.z + i), Quaternion.identity);
                                break;
                            case 83:
                                array_TilArray[i, j] = EZ_PoolManager.Spawn(array_MapTile[83].transform, new Vector3(g_MinionCreatePos.transform.position.x + j, g_MinionCreatePos.transform.position.y, g_MinionCreatePos.transform.position.z + i), Quaternion.identity);
                                break;
                            //-------------------------------
                            case 91:
                                array_TilArray[i, j] = EZ_PoolManager.Spawn(array_MapTile[91].transform, new Vector3(g_MinionCreatePos.transform.position.x + j, g_MinionCreatePos.transform.position.y, g_MinionCreatePos.transform.position.z + i), Quaternion.identity);
                                break;
                            case 92:
                                array_TilArray[i, j] = EZ_PoolManager.Spawn(array_MapTile[92].transform, new Vector3(g_MinionCreatePos.transform.position.x + j, g_MinionCreatePos.transform.position.y, g_MinionCreatePos.transform.position.z + i), Quaternion.identity);
                                break;
                            //-------------------------------
                            case 1:
                                array_TilArray[i, j] = EZ_PoolManager.Spawn(array_MapTile[1].transform, new Vector3(g_MinionCreatePos.transform.position.x + j, g_MinionCreatePos.transform.position.y, g_MinionCreatePos.transform.position.z + i), Quaternion.identity);
                                break;
                            case 54:
                                array_TilArray[i, j] = EZ_PoolManager.Spawn(array_MapTile[54].transform, new Vector3(g_MinionCreatePos.transform.position.x + j, g_MinionCreatePos.transform.position.y, g_MinionCreatePos.transform.position.z + i), Quaternion.identity);
                                break;
                            case 72:
                                array_TilArray[i, j] = EZ_PoolManager.Spawn(array_MapTile[72].transform, new Vector3(g_MinionCreatePos.transform.position.x + j, g_MinionCreatePos.transform.position.y, g_MinionCreatePos.transform.position.z + i), Quaternion.identity);
                                break;
                            case 55:
                                array_TilArray[i, j] = EZ_PoolManager.Spawn(array_MapTile[55].transform, new Vector3(g_MinionCreatePos.transform.position.x + j, g_MinionCreatePos.transform.position.y, g_MinionCreatePos.transform.position.z + i), Quaternion.identity);
                                break;
                            case 57:
                                array_TilArray[i, j] = EZ_PoolManager.Spawn(array_MapTile[57].transform, new Vector3(g_MinionCreatePos.transform.position.x + j, g_MinionCreatePos.transform.position.y, g_MinionCreatePos.transform.position.z + i), Quaternion.identity);
                                break;
                            case 58:
                                array_TilArray[i, j] = EZ_PoolManager.Spawn(array_MapTile[58].transform, new Vector3(g_MinionCreatePos.transform.position.x + j, g_MinionCreatePos.transform.position.y, g_MinionCreatePos.transform.position.z + i), Quaternion.identity);
                                break;
                            //-------------------------------
                            default: break;
                        }
                    }
                    else
                    {
                        // Fallback prefab at index 3 for any non-blank code that is not 1, 2 or 51
                        // or above.
                        array_TilArray[i, j] = EZ_PoolManager.Spawn(array_MapTile[3].transform, new Vector3(g_MinionCreatePos.transform.position.x + j, g_MinionCreatePos.transform.position.y, g_MinionCreatePos.transform.position.z + i), Quaternion.identity);

                    }
                    /// 타일 위에 존재하는 물체를 생성함
                    /// 예를 들어, 괴물과 인간

                    switch (g_ObjectTileArray[i, j])
                    {
                        // 아이템을 먹기위한 출구문임.
                        case MAP_TILE_END:
                            // This also blanks the cell and closes the door; the door object is
                            // moved here rather than spawned from the pool.
                            SetExitDoorClose(i, j);
                            break;
                        case MAP_TILE_VICTIM_LADY_01:
                            // Each victim placed raises N_VictimCount, which this method reset to
                            // 0 before loading.
                            GameManager.Instance.N_VictimCount++;
                            // Objects are positioned from the minion manager's own
                            // g_MinionCreatePos, while tiles use this component's, so objects line
                            // up with their tiles only when both references share a position.
                            Vector3 mycustompos = new Vector3(g_MinionManagerScript.g_MinionCreatePos.transform.position.x + j, g_MinionManagerScript.g_MinionCreatePos.transform.position.y, g_MinionManagerScript.g_MinionCreatePos.transform.position.z + i);
                            g_MinionManagerScript.CreateVictim(MINION_TYPE_SURVIVOR_OFFICELADY_01, mycustompos, i, j, 180f);
                            break;
                        // Random OfficeMan
                        case MAP_TILE_VICTIM_MAN_01:
                            Vector3 mycustompos2 = new Vector3(g_MinionManagerScript.g_MinionCreatePos.transform.position.x + j, g_MinionManagerScript.g_MinionCreatePos.transform.position.y, g_MinionManagerScript.g_MinionCreatePos.transform.position.z + i);
                            GameManager.Instance.N_VictimCount++;
                            // Results 0 to 3 choose office-man variants 05, 02, 03 and 04; any
                            // other result chooses 01.
                            int randomInt = g_MinionManagerScript.RandomRange(0, 8);
                            if (randomInt == 0)
                            {
                                g_MinionManagerScript.CreateVictim(MINION_TYPE_SURVIVOR_OFFICEMAN_05, mycustompos2, i, j, 180f);
                            }
                            else if (randomInt == 1)
                            {
                                g_MinionManagerScript.CreateVictim(MINION_TYPE_SURVIVOR_OFFICEMAN_02, mycustompos2, i, j, 180f);
                            }
                            else if (randomInt == 2)
                            {
                                g_MinionManagerScript.CreateVictim(MINION_TYPE_SURVIVOR_OFFICEMAN_03, mycustompos2, i, j, 180f);
                            }
                            else if (randomInt == 3)
                            {
                                g_MinionManagerScript.CreateVictim(MINION_TYPE_SURVIVOR_OFFICEMAN_04, mycustompos2, i, j, 180f);
                            }
                            else
                            {
                                g_MinionManagerScript.CreateVictim(MINION_TYPE_SURVIVOR_OFFICEMAN_01, mycustompos2, i, j, 180f);
                            }
                            break;
                        // 좀비


                        case MAP_TILE_ZOMBIE_01:
                            Vector3 mycustompos3 = new Vector3(g_MinionManagerScript.g_MinionCreatePos.transform.position.x + j, g_MinionManagerScript.g_MinionCreatePos.transform.position.y, g_MinionManagerScript.g_MinionCreatePos.transform.position.z + i);
                            // 확률로 몬스터 생성
                            int randomBodyBlockZombieInt = Random.Range(0, 4);
                            if (randomBodyBlockZombieInt < 2)
                            {
                                g_MonsterArrayManagerScript.CreateZombie(MONSTER_TYPE_STAND_ZOMBIE_01, mycustompos3, i, j, MOVE_DIRECTION_BACK);
                            }
                            else
                            {
                                g_MonsterArrayManagerScript.CreateZombie(MONSTER_TYPE_STAND_ZOMBIE_02, mycustompos3, i, j, MOVE_DIRECTION_BACK);
                            }
                            break;
                        // The four half-zombie codes share one case, and the code itself sets the
                        // facing: UP maps to MOVE_DIRECTION_FORWARD and DOWN to
                        // MOVE_DIRECTION_BACK.
                        case MAP_TILE_ZOMBIE_HALF_LEFT:
                        case MAP_TILE_ZOMBIE_HALF_UP:
                        case MAP_TILE_ZOMBIE_HALF_RIGHT:
                        case MAP_TILE_ZOMBIE_HALF_DOWN:
                            Vector3 mycustompos4 = new Vector3(g_MinionManagerScript.g_MinionCreatePos.transform.position.x + j, g_MinionManagerScript.g_MinionCreatePos.transform.position.y, g_MinionManagerScript.g_MinionCreatePos.transform.position.z + i);
                            if (g_ObjectTileArray[i, j] == MAP_TILE_ZOMBIE_HALF_LEFT) g_MonsterArrayManagerScript.CreateZombie(MONSTER_TYPE_HALF_ZOMBIE, mycustompos4, i, j, MOVE_DIRECTION_LEFT);
                            else if (g_ObjectTileArray[i, j] == MAP_TILE_ZOMBIE_HALF_UP) g_MonsterArrayManagerScript.CreateZombie(MONSTER_TYPE_HALF_ZOMBIE, mycustompos4, i, j, MOVE_DIRECTION_FORWARD);
                            else if (g_ObjectTileArray[i, j] == MAP_TILE_ZOMBIE_HALF_RIGHT) g_MonsterArrayManagerScript.CreateZombie(MONSTER_TYPE_HALF_ZOMBIE, mycustompos4, i, j, MOVE_DIRECTION_RIGHT);
                            else if (g_ObjectTileArray[i, j] == MAP_TILE_ZOMBIE_HALF_DOWN) g_MonsterArrayManagerScript.CreateZombie(MONSTER_TYPE_HALF_ZOMBIE, mycustompos4, i, j, MOVE_DIRECTION_BACK);
                            break;
                        //------------------------------------------------------------------
                        case MAP_TILE_ZOMBIE_GAS_LEFT:
                        case MAP_TILE_ZOMBIE_GAS_UP:
                        case MAP_TILE_ZOMBIE_GAS_RIGHT:
                        case MAP_TILE_ZOMBIE_GAS_DOWN:
                            // Same direction mapping as the half zombies, creating
                            // MONSTER_TYPE_GAS_ZOMBIE.
                            Vector3 mycustompos5 = new Vector3(g_MinionManagerScript.g_MinionCreatePos.transform.position.x + j, g_MinionManagerScript.g_MinionCreatePos.transform.position.y, g_MinionManagerScript.g_MinionCreatePos.transform.position.z + i);
                            if (g_ObjectTileArray[i, j] == MAP_TILE_ZOMBIE_GAS_LEFT) g_MonsterArrayManagerScript.CreateZombie(MONSTER_TYPE_GAS_ZOMBIE, mycustompos5, i, j, MOVE_DIRECTION_LEFT);
                            else if (g_ObjectTileArray[i, j] == MAP_TILE_ZOMBIE_GAS_UP) g_MonsterArrayManagerScript.CreateZombie(MONSTER_TYPE_GAS_ZOMBIE, mycustompos5, i, j, MOVE_DIRECTION_FORWARD);
                            else if (g_ObjectTileArray[i, j] == MAP_TILE_ZOMBIE_GAS_RIGHT) g_MonsterArrayManagerScript.CreateZombie(MONSTER_TYPE_GAS_ZOMBIE, mycustompos5, i, j, MOVE_DIRECTION_RIGHT);
                            else if (g_ObjectTileArray[i, j] == MAP_TILE_ZOMBIE_GAS_DOWN) g_MonsterArrayManagerScript.CreateZombie(MONSTER_TYPE_GAS_ZOMBIE, mycustompos5, i, j, MOVE_DIRECTION_BACK);

                            break;
                        case MAP_TILE_ZOMBIE_BLOOD_LEFT:
                        case MAP_TILE_ZOMBIE_BLOOD_UP:
                        case MAP_TILE_ZOMBIE_BLOOD_RIGHT:
                        case MAP_TILE_ZOMBIE_BLOOD_DOWN:
                            // Same direction mapping again, creating MONSTER_TYPE_BLOOD_ZOMBIE.
                            Vector3 mycustompos6 = new Vector3(g_MinionManagerScript.g_MinionCreatePos.transform.position.x + j, g_MinionManagerScript.g_MinionCreatePos.transform.position.y, g_MinionManagerScript.g_MinionCreatePos.transform.position.z + i);
                            if (g_ObjectTileArray[i, j] == MAP_TILE_ZOMBIE_BLOOD_LEFT) g_MonsterArrayManagerScript.CreateZombie(MONSTER_TYPE_BLOOD_ZOMBIE, mycustompos6, i, j, MOVE_DIRECTION_LEFT);
                            else if (g_ObjectTileArray[i, j] == MAP_TILE_ZOMBIE_BLOOD_UP) g_MonsterArrayManagerScript.CreateZombie(MONSTER_TYPE_BLOOD_ZOMBIE, mycustompos6, i, j, MOVE_DIRECTION_FORWARD);
                            else if (g_ObjectTileArray[i, j] == MAP_TILE_ZOMBIE_BLOOD_RIGHT) g_MonsterArrayManagerScript.CreateZombie(MONSTER_TYPE_BLOOD_ZOMBIE, mycustompos6, i, j, MOVE_DIRECTION_RIGHT);
                            else if (g_ObjectTileArray[i, j] == MAP_TILE_ZOMBIE_BLOOD_DOWN) g_MonsterArrayManagerScript.CreateZombie(MONSTER_TYPE_BLOOD_ZOMBIE, mycustompos6, i, j, MOVE_DIRECTION_BACK);

                            break;
                        //////////////////////////////////////////////////////무기///////////////////////////////////////////////////
                        // 주인공이 주울 무기류//
                        case MAP_TILE_ITEM_WEAPON:
                            //기준 마넨져에 할당된 최초 미니언 포탈 위치와
                            //j, i for문에 의해서 타일 마다 위치를 더해줌
                            Vector3 mycustompos7 = new Vector3(g_MinionManagerScript.g_MinionCreatePos.transform.position.x + j, g_MinionManagerScript.g_MinionCreatePos.transform.position.y, g_MinionManagerScript.g_MinionCreatePos.transform.position.z + i);
                            // The item manager receives both the world position and the grid cell
                            // of the weapon.
                            g_ItemManagerScript.SetWeaponItem(mycustompos7, i, j);
                            break;
                        // No object is created for clock or coin cells in this pass.
                        case MAP_TILE_ITEM_CLOCK:
                            break;
                        case MAP_TILE_ITEM_COIN:
                            break;
                        //////////////////////////////////////////////////무기///////////////////////////////////////////////////
                        default: break;
                    }
                }

            } //j double for
        } // i double for
    }

    /// <summary>
    /// Returns every spawned tile to the EZ pool and nulls its slot. Only array_TilArray is
    /// touched, so tile codes remain until AllRemoveTileArrayPos clears them, and victims, zombies
    /// and items are not despawned here.
    /// </summary>
    public void AllClearMapTile()
    {
        for (int i = 0; i < GameManager.Instance.N_ArrayMinionYHight; i++)
        {
            for (int j = 0; j < GameManager.Instance.N_ArrayMinionXWidth; j++)
            {
                if (array_TilArray[i, j] != null)
                {
                    EZ_PoolManager.Despawn(array_TilArray[i, j].transform);
                    array_TilArray[i, j] = null;
                }
            }
        }
    }

    /// <summary>
    /// Records the door cell and moves the door tile object there with the same per-cell offset as
    /// the tiles. It then stores MAP_TILE_BLANK in the cell, which reads as empty until
    /// ExitDoorOpen restores MAP_TILE_END.
    /// </summary>
    public void SetExitDoorClose(int posY, int posX)
    {
        n_ExitDoorPosY = posY;
        n_ExitDoorPosX = posX;

        obj_MapTile_ExitDoor.transform.position = new Vector3(g_MinionCreatePos.transform.position.x + posX, g_MinionCreatePos.transform.position.y, g_MinionCreatePos.transform.position.z + posY);
        g_ObjectTileArray[posY, posX] = MAP_TILE_BLANK;
        CloseExitDoor();
    }

    /// <summary>
    /// Uses the cell recorded by SetExitDoorClose; before any door is placed that cell is [0, 0].
    /// </summary>
    public void ExitDoorOpen()
    {
        g_ObjectTileArray[n_ExitDoorPosY, n_ExitDoorPosX] = MAP_TILE_END;
        OpenDoor(); 
    }

    /// <summary>
    /// Blanks the recorded door cell again and plays the close animation, undoing ExitDoorOpen.
    /// </summary>
    public void ForceExitDoorClose()
    {
        g_ObjectTileArray[n_ExitDoorPosY, n_ExitDoorPosX] = MAP_TILE_BLANK;
        CloseExitDoor();
    }


    // 요청받은 타일 상태를 체크하여 응답함
    public bool IsTileBlankState(int yPos, int xPos)
    {
        // Compares with 0 rather than MAP_TILE_BLANK and does no bounds check, so an index outside
        // the grid throws IndexOutOfRangeException.
        if (g_ObjectTileArray[yPos, xPos] == 0)
            return true;
        else 
            return false;
    }
    // 타일 상태를 변경 > Victim , Mosnter, Safety Tile 등
    public bool checkTileArrayPos(int yPos, int xPos, int type)
    {
        // Claims a cell only when it holds 0, writing the type and returning true. An occupied
        // cell is left as it is and false is returned, so a second claim on the same cell fails.
        if (g_ObjectTileArray[yPos, xPos] == 0)
        {
            g_ObjectTileArray[yPos, xPos] = type;
            return true;
        }
        else
            return false;


    }
    public int GetTileType(int yPos, int xPos)
    {
        return g_ObjectTileArray[yPos, xPos];
    }
    // 타일 위치에 요청받은 좌표의 타일에 있는 Type 을 제거함
    public void RemoveTileArrayPos(int yPos, int xPos)
    {
        // Frees the cell by writing 0, which lets checkTileArrayPos claim it again.
        g_ObjectTileArray[yPos, xPos] = 0;
    }
    /// <summary>
    /// Zeroes every code but leaves spawned tiles in place; pair it with AllClearMapTile to reset
    /// both grids.
    /// </summary>
    public void AllRemoveTileArrayPos()
    {
        for (int i = 0; i < GameManager.Instance.N_ArrayMinionYHight; i++)
        {
            for (int j = 0; j < GameManager.Instance.N_ArrayMinionXWidth; j++)
            {
                g_ObjectTileArray[i, j] = 0;
            }
        }

    }

    /// <summary>
    /// Turns on the exit light and, with DOTween, turns the door's local rotation to 90 degrees
    /// about z over one second.
    /// </summary>
    void OpenDoor()
    {
        obj_ExitLight.SetActive(true);
        obj_ExitDoor.transform.DOLocalRotate(new Vector3(0, 0, 90), 1, RotateMode.Fast);
    }

    /// <summary>
    /// Reverse of OpenDoor: the light goes off and the door turns back to zero over one second.
    /// g_ObjectTileArray is not changed.
    /// </summary>
    public void CloseExitDoor()
    {
        obj_ExitLight.SetActive(false);
        obj_ExitDoor.transform.DOLocalRotate(new Vector3(0, 0, 0), 1, RotateMode.Fast);
    }



}
