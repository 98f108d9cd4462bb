/*
 * Each pooled item runs one behaviour per frame, chosen by a state its spawner sets: spinning in
 * place, spinning while rising, or travelling as a bullet. Right after spawning, the spawner calls
 * SetArrayIndex, SetItemState, SetItemType and SetYXPos, and for bullets also SetMoveDirection.
 * Start looks up the scene managers by object name. When the head minion touches an item, the item
 * first frees its slot in the item manager through the stored index, then applies the effect for
 * its type. Touching a wall only frees the slot.
 */
using UnityEngine;
using EZ_Pooling;

public class ItemController : _ConstData{

	MinionArrayManager g_MinionManagerScript;
	AudioManager g_AudioManagerScript;
	ItemManager g_ItemManagerScript;
	UIManagerGameScene g_UIManagerScript;

	int n_ItemState;
	int n_ItemType;

	float angle;
	float f_RotationSpeed = 100.0f;

	float f_MoveSpeed = 3.0f;
	float f_Bullet_MoveSpeed = 8.0f;
	int n_YPos;
	int n_XPos;

	Transform obj_shadow;

	/// <summary>
	/// This is the slot in ItemManager's a_ItemObjArray that holds this item. SelfDestoryItem
	/// passes it back so the manager can despawn the item and clear that slot, so it must match the
	/// slot the manager assigned.
	/// </summary>
	int n_ArrayIndex;
	/// <summary>
	/// This is compared against the MOVE_DIRECTION_* constants. Any other value leaves a bullet
	/// standing still.
	/// </summary>
	int n_MoveDirection;

	public void SetArrayIndex(int index){
		n_ArrayIndex = index;
	}

	public void SetMoveDirection(int direction){
		n_MoveDirection = direction;
	}

	public void SetRotation(float xAngle, float yAngle){
		this.gameObject.transform.localEulerAngles = new Vector3(xAngle, yAngle, 0);
	}

	public void SetItemState(int state){
		n_ItemState = state;
	}

	public void SetItemType(int type){
		n_ItemType = type;
	}

	public void SetYXPos(int YPos, int XPos){
		n_YPos = YPos;
		n_XPos = XPos;
	}

	/// <summary>
	/// Each lookup is guarded by Find, so if a named object is absent its field simply stays null.
	/// </summary>
	void Start(){

		if(GameObject.Find("MinionArrayManager") != null){
			g_MinionManagerScript = GameObject.Find("MinionArrayManager").GetComponent<MinionArrayManager>();
		}
		if(GameObject.Find("AudioManager") != null){
			g_AudioManagerScript = GameObject.Find("AudioManager").GetComponent<AudioManager>();
		}
		if(GameObject.Find("ItemManager") != null){
			g_ItemManagerScript = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		}
		if(GameObject.Find("UI_Manager_Script") != null){
			g_UIManagerScript = GameObject.Find("UI_Manager_Script").GetComponent<UIManagerGameScene>();
		}

		obj_shadow = this.gameObject.transform.FindChild("Shadow");

	}

	void Update(){

		ItemProcess();
	}

	void ItemProcess(){

		// CREATE and BLANK spin in place, MOVE spins and rises, CHAINSAW does nothing and
		// MOVE_BULLET travels in a straight line. A state not listed here does nothing.
		switch(n_ItemState){

		case ITEM_STATE_CREATE:
			RotateSelfPos();
			break;

		case ITEM_STATE_BLANK:
			RotateSelfPos();
			break;

		case ITEM_STATE_MOVE:
			RotateSelfPos();
			MoveUp();
			break;

		case ITEM_STATE_CHAINSAW:
			break;

		case ITEM_STATE_MOVE_BULLET:
			ShotgunBulletMoveDirection();
			break;
		}

	}

	void RotateSelfPos(){
		// The angle grows without bound. At 100 degrees per second and a frame time of about
		// 0.0167 s, each frame adds about 1.67 degrees. Only Y is replaced; X and Z are kept.
		angle += f_RotationSpeed *  Time.deltaTime;
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, angle, transform.eulerAngles.z);
	}

	void MoveUp(){
		// Translate defaults to local space, so the item moves 3 units per second along its own up
		// axis.
		transform.Translate(Vector3.up * f_MoveSpeed * Time.deltaTime);
	}

	public void SelfDestoryItem(){

		g_ItemManagerScript.RemoveGameObjItem(n_ArrayIndex);
	}

	/// <summary>
	/// Translate moves along the item's local axes at 8 units per second, so the rotation given by
	/// SetRotation steers the bullet. For example, half a second of frames moves it 4 units.
	/// </summary>
	public void ShotgunBulletMoveDirection(){
		if(n_MoveDirection == MOVE_DIRECTION_FORWARD){
			transform.Translate(Vector3.forward * f_Bullet_MoveSpeed * Time.deltaTime);
		}else if(n_MoveDirection == MOVE_DIRECTION_RIGHT){

			transform.Translate(Vector3.right * f_Bullet_MoveSpeed * Time.deltaTime);
		}else if(n_MoveDirection == MOVE_DIRECTION_BACK){

			transform.Translate(Vector3.back * f_Bullet_MoveSpeed * Time.deltaTime);
		}else if(n_MoveDirection == MOVE_DIRECTION_LEFT){

			transform.Translate(Vector3.left * f_Bullet_MoveSpeed * Time.deltaTime);
		}

	}


	void OnTriggerEnter(Collider other){
		if(other.transform.CompareTag("HeadMinion")){
			
			switch(n_ItemType){

			// These five types share one pickup response: free the slot, show the head minion's
			// weapon and play the coin sound.
			case ITEM_NARROW_SIGHT:
			case ITEM_WEAPON_AXE:
			case ITEM_BEAMSAVOR:
			case ITEM_WEAPON_BAT:
			case ITEM_AMMOBOX:
					SelfDestoryItem();
					g_MinionManagerScript.HeadMinionWeaponIsVisble(true);
					g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_GET_COIN);

				break;
			
			case ITEM_WEAPON_CHAINSAW:
					SelfDestoryItem();
					g_MinionManagerScript.HeadMinionWeaponIsVisble(true);
					g_MinionManagerScript.InvokeChainSawDisapperAni();
					g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_CHAINSAW);
				break;
			// The bomb adds 4 to the boost gauge and leaves weapon visibility unchanged.
			case ITEM_SWAT_BOMB:

					SelfDestoryItem();
					g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_GET_COIN);
					g_UIManagerScript.IncreaseSwatBoostGage(4);
				break;
			}
		}else if(other.transform.CompareTag ("Wall")){
				SelfDestoryItem ();
		}
	}
}
