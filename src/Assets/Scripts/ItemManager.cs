/*
 * Keeps up to 20 live items in a fixed slot array, spawning them from pooled prefabs and
 * despawning them by slot index. SetWeaponItem maps the current player character to a weapon item
 * type and passes it to SetCreateItem. SetCreateItem takes the first free slot, spawns that type's
 * prefab and configures its ItemController with index, state, type and grid position. Items free
 * their own slot by calling RemoveGameObjItem with the index they were given. Floor-clear keys
 * follow their own path: CreateKeyForFloorClear staggers up to three spawns, and each key's
 * coroutine tweens it to a display position, then despawns it and credits the UI and the stage.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using EZ_Pooling;

public class ItemManager : _ConstData{

	public ParticleManager g_ParticleManagerScript;
	public AudioManager g_AudioManagerScript;
	public UIManagerGameScene g_UIManagerScript;
	public StageManager g_StageManagerScript;

	Transform a_ItemTransform;

	/// <summary>
	/// A null entry marks a free slot. When all 20 slots are full, SetCreateItem spawns nothing.
	/// </summary>
	ItemController[] a_ItemObjArray;
	/// <summary>
	/// SetCreateItem uses these prefab indexes: 0 narrow sight, 1 key, 2 axe and ITEM_BEAMSAVOR, 3
	/// bat, 4 chainsaw, 5 shotgun bullet, 6 ammo box, 7 swat bomb.
	/// </summary>
	public GameObject[] arrayItems;
	/// <summary>
	/// These targets are indexed by keyCount, so the array needs an entry for the highest keyCount
	/// a key receives.
	/// </summary>
	public GameObject[] obj_FloorClearKeyPos;

	/// <summary>
	/// This is the display position for the next key spawned. It goes up by one per key, and
	/// CreateKeyForFloorClear resets it to 1.
	/// </summary>
	int keyCount = 0;

	void Awake(){

		// The array must exist before anything calls SetCreateItem or RemoveGameObjItem.
		a_ItemObjArray = new ItemController[20];
	}


	//Create Item.
	public void SetWeaponItem(Vector3 createPos, int YPos, int XPos){

		// Baseball, timberman, swat and super robot get their own items, and every other listed
		// character gets an axe. A character not listed gets no item.
		switch(GameManager.Instance.N_PlayerCharacter){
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
		case MINION_TYPE_ROADMAN:
		case MINION_TYPE_CHEF:
		case MINION_TYPE_MAN_OF_SKIN:
		case MINION_TYPE_ASTRONAUT:
		case MINION_TYPE_COLONEL:
		case MINION_TYPE_POLICEMAN:
		case MINION_TYPE_SAMURAI:
		case MINION_TYPE_SURVIVOR_OFFICEMAN_01:
		case MINION_TYPE_SURVIVOR_OFFICEMAN_02:
		case MINION_TYPE_SURVIVOR_OFFICELADY_01:
		case MINION_TYPE_SURVIVOR_OFFICEMAN_03:
		case MINION_TYPE_SURVIVOR_OFFICEMAN_04:
		case MINION_TYPE_SURVIVOR_OFFICEMAN_05:
			SetCreateItem(ITEM_WEAPON_AXE, createPos, YPos, XPos);
			break;
		case MINION_TYPE_BASEBALL:
			SetCreateItem(ITEM_WEAPON_BAT, createPos, YPos, XPos);
			break;

		case MINION_TYPE_TIMBERMAN:
			SetCreateItem(ITEM_WEAPON_CHAINSAW, createPos, YPos, XPos);
			break;

		case MINION_TYPE_SWAT:
			SetCreateItem(ITEM_AMMOBOX, createPos, YPos, XPos);
			break;
		case MINION_TYPE_SUPERROBOT:
			SetCreateItem(ITEM_BEAMSAVOR, createPos, YPos, XPos);
			break;
		}
	}

	/// <summary>
	/// Every case scans from slot 0 for the first null. For example, if slots 0 and 1 are filled,
	/// the item goes into slot 2 and is told its index is 2. An item type not listed here creates
	/// nothing.
	/// </summary>
	public void SetCreateItem(int itemType, Vector3 createPos, int YPos, int XPos){
		switch(itemType){
		case ITEM_NARROW_SIGHT:
			for(int i = 0 ; i < a_ItemObjArray.Length ; i++){
				
				if(a_ItemObjArray[i] == null){
					
					// a_ItemTransform is scratch space that each spawn overwrites.
					a_ItemTransform = EZ_PoolManager.Spawn(arrayItems[0].transform, createPos, Quaternion.identity);
					a_ItemObjArray[i] = a_ItemTransform.GetComponent<ItemController>();
					a_ItemObjArray[i].SetArrayIndex(i);
					a_ItemObjArray[i].SetItemState(ITEM_STATE_CREATE);
					a_ItemObjArray[i].SetItemType(itemType);
					a_ItemObjArray[i].SetYXPos(YPos, XPos);
					break;
				}
			}
			break;
		case ITEM_KEY:
			for(int i = 0 ; i < a_ItemObjArray.Length ; i++){

				if(a_ItemObjArray[i] == null){

					a_ItemTransform = EZ_PoolManager.Spawn(arrayItems[1].transform, createPos, Quaternion.identity);
					a_ItemObjArray[i] = a_ItemTransform.GetComponent<ItemController>();
					a_ItemObjArray[i].SetArrayIndex(i);
					// BLANK keeps the key spinning without rising while the tween moves it.
					a_ItemObjArray[i].SetItemState(ITEM_STATE_BLANK); // For Floor Clear Key
					a_ItemObjArray[i].SetItemType(itemType);
					a_ItemObjArray[i].SetYXPos(YPos, XPos);

					// The coroutine receives keyCount before it is incremented. After
					// CreateKeyForFloorClear sets it to 1, the first three keys go to positions 1,
					// 2 and 3.
					StartCoroutine(KeyMoveSequence(i,keyCount));
					keyCount = keyCount + 1;
					break;
				}
			}
			break;
		case ITEM_WEAPON_AXE:
		case ITEM_BEAMSAVOR:
			for(int i = 0 ; i < a_ItemObjArray.Length ; i++){

				if(a_ItemObjArray[i] == null){

					a_ItemTransform = EZ_PoolManager.Spawn(arrayItems[2].transform, createPos, Quaternion.identity);
					a_ItemObjArray[i] = a_ItemTransform.GetComponent<ItemController>();
					a_ItemObjArray[i].SetArrayIndex(i);
					a_ItemObjArray[i].SetItemState(ITEM_STATE_CREATE);
					a_ItemObjArray[i].SetItemType(itemType);
					a_ItemObjArray[i].SetYXPos(YPos, XPos);
					break;
				}
			}
			break;
		case ITEM_WEAPON_BAT:
			for(int i = 0 ; i < a_ItemObjArray.Length ; i++){

				if(a_ItemObjArray[i] == null){

					a_ItemTransform = EZ_PoolManager.Spawn(arrayItems[3].transform, createPos, Quaternion.identity);
					a_ItemObjArray[i] = a_ItemTransform.GetComponent<ItemController>();
					a_ItemObjArray[i].SetArrayIndex(i);
					a_ItemObjArray[i].SetItemState(ITEM_STATE_CREATE);
					a_ItemObjArray[i].SetItemType(itemType);
					a_ItemObjArray[i].SetYXPos(YPos, XPos);
					break;
				}
			}
			break;
		case ITEM_WEAPON_CHAINSAW:
			for(int i = 0 ; i < a_ItemObjArray.Length ; i++){

				if(a_ItemObjArray[i] == null){

					a_ItemTransform = EZ_PoolManager.Spawn(arrayItems[4].transform, createPos, Quaternion.identity);
					a_ItemObjArray[i] = a_ItemTransform.GetComponent<ItemController>();
					a_ItemObjArray[i].SetArrayIndex(i);
					a_ItemObjArray[i].SetItemState(ITEM_STATE_CREATE);
					a_ItemObjArray[i].SetItemType(itemType);
					a_ItemObjArray[i].SetYXPos(YPos, XPos);
					break;
				}
			}
			break;
		case ITEM_SHOTGUN_BULLET:
			for(int i = 0 ; i < a_ItemObjArray.Length ; i++){

				if(a_ItemObjArray[i] == null){

					a_ItemTransform = EZ_PoolManager.Spawn(arrayItems[5].transform, createPos, Quaternion.identity);
					a_ItemObjArray[i] = a_ItemTransform.GetComponent<ItemController>();
					a_ItemObjArray[i].SetArrayIndex(i);
					a_ItemObjArray[i].SetItemState(ITEM_STATE_MOVE_BULLET);
					a_ItemObjArray[i].SetItemType(itemType);
					a_ItemObjArray[i].SetYXPos(YPos, XPos);
					// For bullets, the YPos argument also serves as the move direction, which
					// ItemController compares against MOVE_DIRECTION_* constants.
					a_ItemObjArray[i].SetMoveDirection (YPos);
					break;
				}
			}
			break;
		case ITEM_AMMOBOX:
			for(int i = 0 ; i < a_ItemObjArray.Length ; i++){

				if(a_ItemObjArray[i] == null){

					a_ItemTransform = EZ_PoolManager.Spawn(arrayItems[6].transform, createPos, Quaternion.identity);
					a_ItemObjArray[i] = a_ItemTransform.GetComponent<ItemController>();
					a_ItemObjArray[i].SetArrayIndex(i);
					a_ItemObjArray[i].SetItemState(ITEM_STATE_CREATE);
					a_ItemObjArray[i].SetItemType(itemType);
					a_ItemObjArray[i].SetYXPos(YPos, XPos);
					break;
				}
			}
			break;
		case ITEM_SWAT_BOMB:
			for(int i = 0 ; i < a_ItemObjArray.Length ; i++){

				if(a_ItemObjArray[i] == null){

					a_ItemTransform = EZ_PoolManager.Spawn(arrayItems[7].transform, createPos, Quaternion.identity);
					a_ItemObjArray[i] = a_ItemTransform.GetComponent<ItemController>();
					a_ItemObjArray[i].SetArrayIndex(i);
					a_ItemObjArray[i].SetItemState(ITEM_STATE_CREATE);
					a_ItemObjArray[i].SetItemType(itemType);
					a_ItemObjArray[i].SetYXPos(YPos, XPos);
					break;
				}
			}
			break;
		}
	}

	/// <summary>
	/// The parameter keyCount hides the field and fixes the position at the moment the key was
	/// created.
	/// </summary>
	IEnumerator KeyMoveSequence(int index, int keyCount){

		// The one-second wait matches the one-second tween, so the particle and sound play when
		// the key arrives.
		a_ItemObjArray[index].transform.DOLocalMove(obj_FloorClearKeyPos[keyCount].transform.position, 1.0f);
		yield return new WaitForSeconds(1.0f);
		g_ParticleManagerScript.SetBoomParticle(PARTICLE_HIT_RAINBOW_01, obj_FloorClearKeyPos [keyCount].transform.position, 1.0f, false, null, MOVE_DIRECTION_NULL);
		g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_GET_COIN);
		// The slot is cleared before the key is credited to the UI and the stage.
		RemoveGameObjItem(index);
		g_UIManagerScript.PlusPlayerKey(1);
		g_StageManagerScript.KeyIncreaseAni(1);

	}

	/// <summary>
	/// Every occupied slot is despawned, leaving all 20 slots null.
	/// </summary>
	public void AllRemoveItem(){

		for(int i = 0 ; i < a_ItemObjArray.Length ; i++){

			if(a_ItemObjArray[i] != null){

				RemoveGameObjItem(i);
			}
		}
	}

	public void RemoveGameObjItem(int index){
		// The slot must be occupied. It is despawned first and then nulled so a later
		// SetCreateItem can reuse it.
		EZ_PoolManager.Despawn (a_ItemObjArray[index].transform);
		a_ItemObjArray [index] = null;
	}

	public void CreateKeyForFloorClear(int CreateCount){
		keyCount = 1;  // 0 -> 1 Change -> Key row one less 
		StartCoroutine(CreateRewardKey (CreateCount));
	}

	/// <summary>
	/// A CreateCount of 0 spawns nothing, and anything above 3 still spawns only three keys, 0.2 s
	/// apart. All of them start at position 0 and tween outward.
	/// </summary>
	IEnumerator CreateRewardKey(int CreateCount){
		if (CreateCount >= 1) {
			SetCreateItem (ITEM_KEY , obj_FloorClearKeyPos[0].transform.position , 0 , 0);
		}
		yield return new WaitForSeconds(0.2f);
		if (CreateCount >= 2) {
			SetCreateItem (ITEM_KEY , obj_FloorClearKeyPos[0].transform.position , 0 , 0);
		}
		yield return new WaitForSeconds(0.2f);
		if (CreateCount >= 3) {
			SetCreateItem (ITEM_KEY , obj_FloorClearKeyPos[0].transform.position , 0 , 0);
		}
	}

}
