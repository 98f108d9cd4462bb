/*
 * Keeps a table of up to 100 pooled monster instances and tracks wave counts while the game is in
 * play. Each frame Update reads the game state from GameStateManager, and only in GAME_STATE_PLAY
 * does it check the on-map count and run the monster state switch. CreateZombie maps a monster
 * type to a prefab, spawns it from EZ_PoolManager into the first free slot, and passes the slot
 * index to the spawned MonsterManager. RemoveGameObjMonster later uses that index to despawn the
 * monster and free the slot. The other removal helpers only set MONSTER_STATE_REMOVE and leave the
 * slot filled.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using EZ_Sound;
using EZ_Pooling;

public class MonsterArrayManager : _ConstData {
	
	public GameStateManager		g_GameMangerScript; 
	public MinionArrayManager	g_MinionManagerScript;
	public UIManagerGameScene	g_UIManagerScript;
	public ArrayManager			g_ArrayManagerScript;
	public ItemManager			g_ItemManagerScript;
	public ParticleManager		g_ParticleManagerScript;

	public	int		t_nGameState;
	public	int		t_nMonsterState;
	
	
	
	/// <summary>
	/// Read once in InitThisData to pick the stage's regular and boss monster types.
	/// </summary>
	private	int		n_Map;
	private	int		n_MonsterType;
	private int		n_BossType;
	
	/// <summary>
	/// Grows by one each wave, and that amount is added to the on-map count. After three waves, 1 +
	/// 2 + 3 = 6 monsters have been counted in total. RestartMonsterData does not reset it.
	/// </summary>
	private int		n_CurCreateCount;
	private int		n_CurOnMapMonCount;
	
	private int		n_BoomParticleNum;

	private int		n_MiddleMonType;

	public	int		n_CurWaveCount;
	
	private Vector3	v_BoomParticlePos;
	
	public	GameObject g_ArrayMonsterPos;
	
	/// <summary>
	/// A null entry marks a free slot. A monster's position in this table is the index it receives
	/// through SetArrayMonsterDefaultData.
	/// </summary>
	private MonsterManager[] a_MonsterObjArray;
	
	MemoryPool monsterPool = new MemoryPool ();
	
	/// <summary>
	/// Set to true once the on-map count reaches zero or below. CreateNextMonsterWave sets it back
	/// to false.
	/// </summary>
	private bool	b_IsWaitMinion = false;
	
	/// <summary>
	/// Prefabs indexed 0 to 4 by CreateZombie, so the inspector order must match the type mapping
	/// there.
	/// </summary>
	public	GameObject[] array_Monster;
	
	Transform a_MonsterKindTransform;
	
	/// <summary>
	/// A type that matches no case in CreateZombie keeps the index from the previous call.
	/// </summary>
	private int n_MonsterArrayNum=0;
	
	private void Awake()
	{
		InitThisData ();
	}
	
	private void InitThisData()
	{
		// Fixed capacity. When all 100 slots are filled, CreateZombie spawns nothing.
		a_MonsterObjArray = new MonsterManager[100];
		
		// A map value that matches no case leaves both monster types unchanged.
		switch (n_Map)
		{
		case NORMAL_MAP_000_STAGE_01:
			n_MonsterType 	= FOREST_MONSTER_TYPE_SPRING_FROG;
			n_BossType		= BOSS_MONSTER_TYPE_WALK_FROG;
			break;
		case NORMAL_MAP_000_STAGE_02:
			n_MonsterType 	= FOREST_MONSTER_TYPE_SPRING_OWL;
			n_BossType		= BOSS_MONSTER_TYPE_WALK_OWL;
			break;
		case NORMAL_MAP_000_STAGE_03:
			n_MonsterType 	= FOREST_MONSTER_TYPE_SPRING_DEER;
			n_BossType		= BOSS_MONSTER_TYPE_WALK_DEER;
			break;
		case NORMAL_MAP_000_STAGE_04:
			n_MonsterType 	= FOREST_MONSTER_TYPE_SPRING_WOLF;
			n_BossType		= BOSS_MONSTER_TYPE_WALK_WOLF;
			break;
		case NORMAL_MAP_000_STAGE_05:
			n_MonsterType 	= FOREST_MONSTER_TYPE_SPRING_BEAR;
			n_BossType		= BOSS_MONSTER_TYPE_WALK_BEAR;
			break;
		case NORMAL_MAP_000_STAGE_06:
			n_MonsterType	= MONSTER_TYPE_FIX_OCTO;
			n_BossType		= BOSS_MONSTER_TYPE_OCTO;
			break;	
		}		
		RestartMonsterData ();
	}
	
	public void RestartMonsterData()
	{
		n_CurWaveCount		= 0;
		n_CurOnMapMonCount	= 0;
	}

	public void CheckCurMonsterCountOnMap() {
		// The check uses <= 0 so that a count pushed below zero by extra DiscountCurMonster calls
		// still counts as cleared.
		if (n_CurOnMapMonCount <= 0) {
			if (b_IsWaitMinion == false) {
				b_IsWaitMinion = true;
			}
		}
    }
	
	public void CreateNextMonsterWave()
	{
		// Example: with n_CurCreateCount at 2, the next wave raises it to 3 and adds 3 to the
		// on-map count.
		n_CurWaveCount		++;
		n_CurCreateCount	++;
		n_CurOnMapMonCount	+= n_CurCreateCount;
		
		// Every new wave switches the type to the first standing zombie, replacing the stage type
		// chosen in InitThisData.
		n_MonsterType = MONSTER_TYPE_STAND_ZOMBIE_01;
		
		g_ItemManagerScript.AllRemoveItem ();
               
		b_IsWaitMinion = false;
	}
	
	public void SetGameObjCardSoliderMonster(int type, int count)
	{
		int	x		= 0;
		int	y		= 0;
		int type2	= 0;
		
		Vector3 createPos;
		
		int cnt = 0;
		int nBlank		= 0;
		
		// Counts blank tiles inside the map, skipping the outer ring. Tiles are queried as (row j,
		// column i).
		for(int i=GameManager.Instance.N_MapStartXWidth+1;i<GameManager.Instance.N_MapLastXWidth-1;i++){
			for(int j=GameManager.Instance.N_MapStartYHeight+1;j<GameManager.Instance.N_MapLastYHeight-1;j++){
				if(g_ArrayManagerScript.IsTileBlankState(j,i))
				{
					nBlank++;
				}
			}
		}
		// Clamps the request to the number of blank tiles. For example, asking for 5 with 3 blank
		// tiles places 3.
		if(nBlank<=count)
		{
			count = nBlank;
		}
		if(count<=0)
		{
			return;
		}
		
		// Walks the free slots and tries random interior tiles. When a tile fails
		// checkTileArrayPos, i-- retries the same slot with a new tile.
		for(int i=0;i<a_MonsterObjArray.Length;i++)
		{
			if(a_MonsterObjArray[i]==null)
			{
				// Integer Random.Range excludes its upper bound, so these ranges match the bounds
				// used in the counting loop.
				x = Random.Range(GameManager.Instance.N_MapStartXWidth+1,GameManager.Instance.N_MapLastXWidth-1);
				y = Random.Range(GameManager.Instance.N_MapStartYHeight+1,GameManager.Instance.N_MapLastYHeight-1);
				
				if(g_ArrayManagerScript.checkTileArrayPos(y,x,31))
				{
					
					// The upper bound is exclusive, so MIDDLE_MONSTER_TYPE_HEART itself is never
					// drawn.
					type2 = Random.Range(MIDDLE_MONSTER_TYPE_CLOVER,MIDDLE_MONSTER_TYPE_HEART);
					
					// The tile column is added on the X axis and the tile row on the Z axis,
					// measured from the minion creation point.
					createPos = new Vector3(g_MinionManagerScript.g_MinionCreatePos.transform.position.x+x,g_MinionManagerScript.g_MinionCreatePos.transform.position.y, g_MinionManagerScript.g_MinionCreatePos.transform.position.z+y);
					
					cnt++;  
				}else{
					i--;
					continue;
				}
			}
			// Slots that are already occupied are passed over without raising cnt.
			if(cnt>=count)
			{
				break;
			}
		}
	}
	
	public void SetMonsterState(int state){
		t_nMonsterState	= state;
	}

	public void SetMonsterType(int type){
		n_MonsterType	= type;
	}
	
	private void Update()
	{
		
		t_nGameState 	= g_GameMangerScript.GetGameState	();

		GameProcess ();

	}

	void GameProcess(){
		 switch (t_nGameState) {
		    case GAME_STATE_PLAY:
				CheckCurMonsterCountOnMap();
		        MonsterProcess ();
		        break;
		 }

	}
	
	void MonsterProcess(){
		// Only UP_DOWN_START does any work here. Moving to UP_DOWN_ING before firing the particle
		// makes it fire once per start rather than every frame.
		switch (t_nMonsterState) {
            case MONSTER_STATE_BLANK:
            case MONSTER_STATE_IDLE:
				break;
			case MONSTER_STATE_CREATE:
				// A CREATE state lasts a single frame before the monster falls back to IDLE.
				SetMonsterState(MONSTER_STATE_IDLE);
				break;
			case MONSTER_STATE_UP_DOWN_START:
				SetMonsterState(MONSTER_STATE_UP_DOWN_ING);
				g_ParticleManagerScript.SetBoomParticle(n_BoomParticleNum, v_BoomParticlePos, 1f, false, null, MOVE_DIRECTION_NULL);
				break;
			case MONSTER_STATE_UP_DOWN_ING:
				break;
			case MONSTER_STATE_REMOVE:
				break;
			case MONSTER_STATE_ING_REMOVE:
                break;
            case MONSTER_STATE_ATTACKED_START:
            case MONSTER_STATE_ATTACKED_ING:
                break;
		}
	}

	public void DiscountCurMonster()
	{
		// There is no lower bound here, so the count can go negative.
		n_CurOnMapMonCount -= 1;
	}
	
	public int GetCurMonsterCount()
	{
		return n_CurOnMapMonCount;
	}
	
	/// <summary>
	/// Creates the item on the coroutine's first step, then yields for one frame.
	/// </summary>
	private IEnumerator CreateItemCoroutine(int itemType, Vector3 createPos, int YPos, int XPos)
	{
		g_ItemManagerScript.SetCreateItem(itemType, createPos, YPos, XPos);
		yield return null;
	}
	
	public void CreateZombie(int type, Vector3 createPos, int arrayYPos, int arrayXPos, int direction ){
		// Maps each zombie type to an index into array_Monster.
		switch (type) {
            case MONSTER_TYPE_STAND_ZOMBIE_01:
                n_MonsterArrayNum=0;
                break;
            case MONSTER_TYPE_STAND_ZOMBIE_02:
                n_MonsterArrayNum=1;
                break;
            case MONSTER_TYPE_GAS_ZOMBIE:
                n_MonsterArrayNum=2;
                break;
            case MONSTER_TYPE_HALF_ZOMBIE:
                n_MonsterArrayNum=3;
                break;
            case MONSTER_TYPE_BLOOD_ZOMBIE:
                n_MonsterArrayNum=4;
                break;
		}
		
		// Uses only the first free slot and then stops. If no slot is free, nothing is spawned.
		for (int i=0; i< a_MonsterObjArray.Length; i++) {
			if(a_MonsterObjArray[i]==null)
			{	
				a_MonsterKindTransform = EZ_PoolManager.Spawn (array_Monster[n_MonsterArrayNum].transform,createPos,Quaternion.identity);
				a_MonsterObjArray[i]=a_MonsterKindTransform.GetComponent<MonsterManager>();
				a_MonsterObjArray[i].transform.DOMove(createPos,2f);
				// Stores the slot index i on the monster so that RemoveGameObjMonsterByIndex can
				// find this slot again.
				a_MonsterObjArray[i].SetArrayMonsterDefaultData(i, type, arrayYPos, arrayXPos,0);
				a_MonsterObjArray[i].SetInitDirection(direction);
				a_MonsterObjArray[i].SetMonsterScript(type);
				a_MonsterObjArray[i].SetMonsterState(MONSTER_STATE_CREATE);
				// Re-enables the child CapsuleCollider, since the controllers below switch
				// colliders off when a monster is hit or removed.
				a_MonsterObjArray[i].transform.GetComponentInChildren<CapsuleCollider>().enabled = true;
				
				break;
			}
		}
	}
	
	public void RemoveGameObjMonster(int monsterIndex)
	{		
		// The slot must be occupied, otherwise the .transform access fails.
		EZ_PoolManager.Despawn(a_MonsterObjArray[monsterIndex].transform);
		a_MonsterObjArray[monsterIndex]=null;
	}
	
	public void RemoveGameObjMonsterByIndex(GameObject obj)
	{	
		// Reads the slot index from the MonsterManager on obj or one of its parents. It only marks
		// the monster for removal and does not despawn it.
		int monsterIndex = obj.GetComponentInParent<MonsterManager>().GetArrayMonsterIndex();
		a_MonsterObjArray[monsterIndex].GetComponent<MonsterManager>().SetMonsterState(MONSTER_STATE_REMOVE);
	}
	
	public void AllDestorySmallMonster(){
		for(int i =0; i< a_MonsterObjArray.Length; i++){
			if(a_MonsterObjArray[i]!=null){
				a_MonsterObjArray[i].GetComponent<MonsterManager>().SetMonsterState(MONSTER_STATE_REMOVE);
			}
		}
		g_ItemManagerScript.AllRemoveItem ();
	}
	
	public void DestorySmallMonster(int YPos, int XPos){
		for(int i =0; i< a_MonsterObjArray.Length; i++){
			// Marks every monster standing on the given grid tile, not just the first one found.
			if(a_MonsterObjArray[i]!=null&&a_MonsterObjArray[i].GetComponent<MonsterManager>().GetYPos()==YPos&&a_MonsterObjArray[i].GetComponent<MonsterManager>().GetXPos()==XPos){
				a_MonsterObjArray[i].GetComponent<MonsterManager>().SetMonsterState(MONSTER_STATE_REMOVE);
			}
		}
	}
}
