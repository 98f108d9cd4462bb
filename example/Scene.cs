// The start's scene: what Unity's scene file holds, built in code - the objects the scripts find by name, their components,
// the references the inspector sets, and blank placeholder prefabs with the components the scripts take from them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public static class Scene
{
	public static Transform UIRoot;
	static List<Component> made;
	static Dictionary<string, GameObject> named;

	// Entries of the array fields a scene fills; other arrays stay empty.
	static readonly Dictionary<string, int> Sizes = new Dictionary<string, int> {
		{ "a_Stage_RedDot", 3 }, { "rankNumObj", 5 }, { "obj_Floor_State", 4 }, { "array_Elevator_Light", 2 }, { "array_White_Key", 3 },
		{ "array_Black_Key", 3 }, { "SFX_Audio", 4 }, { "audio_Once_SFX", 25 }, { "obj_FloorClearKeyPos", 4 }, { "obj_Hand_Swords", 2 } };

	// UI objects that sit inside a panel ("panel:child child|..."); the others sit under the UI root.
	static readonly Dictionary<string, string> ParentOf = (
		"obj_Intro_UI:obj_MainTitleImg obj_TabToStart|obj_Tutorial_UI:obj_Tutor_Hand_Up_Right_01 obj_Tutor_Hand_Up_Right_02 obj_Tutor_Hand_Down_Left_01 obj_Tutor_Boost_X1 obj_Tutor_Boost_X2|obj_Tutorial_Boost:obj_Tutor_Circle_Boost|obj_InputField_UI:obj_iField_Nickname obj_iField_CouponNum|obj_Ready:t_Floor t_Ready|" +
		"obj_Intro_Key_Set:t_PlayerKey|obj_Intro_Btns_UI:obj_Btn_Play obj_Btn_LeaderBoard obj_Btn_Achievement obj_Btn_Gacha_Main obj_Btn_Setting|obj_GamePlay_UI:t_Time t_playerSpeed obj_TimeBar Img_TimeBar Img_CoolBoost obj_StageCounter obj_Btn_Pause obj_Btn_Rec|" +
		"obj_Game_Popup_UI:t_Popup|obj_Game_Pause_UI:obj_Btn_Setting_BGM obj_Btn_Setting_Effect|" +
		"obj_Stage_Fail:obj_Btn_StageFail_Home obj_Btn_StageFail_AD obj_Btn_StageFail_Next obj_Btn_StageFail_Replay|obj_CrossPromotion_UI:obj_Btn_Cross_Close|obj_Gacha_Popup_UI:t_Gacha_Popup obj_Btn_Preminum_Purchase obj_Btn_RemoveCharacter_Prucahse|obj_Btn_Preminum_Purchase:t_Price_Preminum_Character|obj_Btn_RemoveCharacter_Prucahse:t_Price_Ad_Remove|obj_Alert_UI:t_AlertMessage obj_Alert_Text obj_Alert_Btn obj_Alert_Prograss|" +
		"obj_Purchase_Key_UI:obj_Btn_AllCharacter obj_Btn_VIP t_Price_Key_50 t_Price_Key_100 t_Price_Key_300 t_Price_Unlock_All_Characters|obj_Credits_UI:t_Special_Thanks|" +
		"obj_Setting_UI:t_Noti_01 t_Noti_02 t_Noti_03 obj_Btn_Coupon obj_Btn_Coupon_Follow obj_Btn_Event obj_Btn_Noti_01 obj_Btn_Noti_02 obj_Btn_Noti_03|" +
		"obj_Game_KeyPopup_UI:t_RewardKey|obj_Floor_Clear_Rank:t_Next_Need_Key_Count|obj_ClearBtn:obj_Btn_Rank_Again obj_Btn_Rank_Gacha obj_Btn_Rank_Next obj_Btn_Rank_Home|obj_Rank_Panle:t_MyNickName t_Cur_Floor t_MyBestRecord_Time t_MyCurRecord_Time t_WorldTop1_ID t_WorldTop1_Record " +
		"t_WorldTop2_ID t_WorldTop2_Record t_WorldTop3_ID t_WorldTop3_Record t_WorldTop4_ID t_WorldTop4_Record t_WorldTop5_ID t_WorldTop5_Record")
		.Split('|').SelectMany(p => p.Split(':')[1].Split(' ').Select(c => new KeyValuePair<string, string>(c, p.Split(':')[0]))).ToDictionary(p => p.Key, p => p.Value);

	public static void Build()
	{
		made = new List<Component>();
		named = new Dictionary<string, GameObject>();
		Engine.BeginLoad();
		// Awake runs in this order: GameManager (save data) first, the floors and digits before the StageManager.
		Obj("GameManager", typeof(GameManager), typeof(Fading), typeof(UnityAdManager), typeof(AdColonySupportMgr), typeof(TapjoyManager), typeof(iOSGameCenterManager));
		Obj("GameStateManager", typeof(GameStateManager));
		string[] dirs = { "Forward", "Right", "Back", "Left" };
		for (int i = 0; i < 4; i++)
			Obj("Direction_" + dirs[i]).transform.eulerAngles = new Vector3(0, 90 * i, 0);
		Obj("SelectCharacterParent");
		Transform stages = Obj("StageParent").transform;
		var digits = Child("FloorNumberManager", Obj("MapPoolManager").transform, typeof(FloorNumberManager)).GetComponent<FloorNumberManager>();
		made.Add(digits);
		for (int d = 0; d < 10; d++)
			typeof(FloorNumberManager).GetField("number_" + d).SetValue(digits, Prefab(new GameObject("Number" + d, typeof(FloorNumberController))).transform);
		var floors = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			floors[i] = Child("Floor" + i, stages, typeof(FloorController));
			Wire(floors[i].GetComponent<FloorController>(), floors[i].transform, new Dictionary<string, GameObject>());
			floors[i].GetComponent<FloorController>().obj_FloorNumPos.AddComponent<FloorParentArray>();
		}
		GameObject cam = Child("Main Camera", Obj("CameraManager", typeof(CameraManagerGameScene)).transform, typeof(Camera), typeof(CameraController), typeof(Blur), typeof(BlurOptimized), typeof(MotionBlur));
		made.Add(cam.GetComponent<Camera>());
		made.Add(cam.GetComponent<CameraController>());
		named["obj_MainCamera"] = cam;
		named["obj_UI_Camera"] = new GameObject("UI Camera", typeof(Camera));
		var ui = Obj("UI_Manager_Script", typeof(UIManagerGameScene)).GetComponent<UIManagerGameScene>();
		// The UI: a screen-space canvas whose objects start at the screen centre, as laid out in the scene.
		UIRoot = new GameObject("Canvas").transform;
		UIRoot.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		var mam = Obj("MinionArrayManager", typeof(MinionArrayManager)).GetComponent<MinionArrayManager>();
		mam.UICamera = named["obj_UI_Camera"].GetComponent<Camera>();
		mam.array_Normal_Character = Minions(22);
		mam.array_Season_Character = Minions(4);
		mam.array_Special_Character = Minions(12);
		mam.array_Surviver = Minions(6);
		var am = Obj("ArrayManager", typeof(ArrayManager)).GetComponent<ArrayManager>();
		am.array_MapTile = new GameObject[93];
		foreach (int t in new[] { 1, 3, 51, 52, 53, 54, 55, 57, 58, 61, 63, 71, 72, 73, 81, 82, 83, 91, 92 })
		{
			GameObject tile = new GameObject("Tile" + t);
			if (t >= 51)
			{
				tile.tag = "Wall";
				tile.AddComponent<BoxCollider>().isTrigger = true;
			}
			am.array_MapTile[t] = Prefab(tile);
		}
		// The exit: a trigger on the door tile that counts the arrivals and plays the exit sound.
		named["obj_MapTile_ExitDoor"] = new GameObject("ExitDoor", typeof(ExitDoorController), typeof(ExitDoorSoundEffect), typeof(BoxCollider));
		named["obj_MapTile_ExitDoor"].GetComponent<BoxCollider>().isTrigger = true;
		var mar = Obj("MonsterArrayManager", typeof(MonsterArrayManager)).GetComponent<MonsterArrayManager>();
		// Zombies 0-4: stand, stand, gas, half, blood (MonsterArrayManager.CreateZombie).
		mar.array_Monster = Enumerable.Range(0, 5).Select(i => Zombie(i >= 2, i == 2 ? "CreateBlownGas" : i == 4 ? "CreateBloodAcid" : null, i == 2 ? 0 : i - 2, i == 2 ? 3 : 1)).ToArray();
		Obj("StageManager", typeof(StageManager)).GetComponent<StageManager>().array_Floor = floors;
		var items = Obj("ItemManager", typeof(ItemManager)).GetComponent<ItemManager>();
		items.arrayItems = Enumerable.Range(0, 8).Select(i => Prefab(new GameObject("Item" + i, typeof(ItemController), typeof(BoxCollider)), "Shadow")).ToArray();
		items.arrayItems[5].tag = "ShotgunBullet";
		items.arrayItems[5].AddComponent<Rigidbody>().isKinematic = true;
		var particles = Obj("ParticleManager", typeof(ParticleManager)).GetComponent<ParticleManager>();
		particles.array_Particle = Enumerable.Range(0, 22).Select(i => Prefab(new GameObject("Particle" + i, typeof(ParticleController)))).ToArray();
		Obj("AudioManager", typeof(AudioManager), typeof(AudioSource));
		Obj("CapsuleManager", typeof(CapsuleManager));
		Obj("CapsueMachine", typeof(CapsuleAniController), typeof(Animator));
		Obj("PurchaserManager", typeof(Purchaser));
		Obj("AchievementManager", typeof(AchievementManager));
		Obj("NotificationAndroid", typeof(NotificationAndroid));
		Obj("ShereScreenManager", typeof(GeneralSharing));
		Obj("GooglePlayController", typeof(GooglePlayController));
		Obj("HeyZapAdManager", typeof(HeyZapAdManager));
		Obj("GoogleAdsManager", typeof(GoogleAdsManager));
		// The carousel: a trigger at its centre and the two side checkers.
		named["obj_CharacterSelect"] = new GameObject("CharacterSelect", typeof(CharacterSelectController), typeof(BoxCollider));
		foreach (string n in new[] { "obj_LeftChecker", "obj_RightChecker" })
			named[n] = new GameObject(n, typeof(CharacterMoveChecker), typeof(BoxCollider));

		foreach (Component c in made.ToArray())
			Wire(c, c == ui ? UIRoot : c.transform, named);
		foreach (string n in new[] { "BGM_Game_Wait", "BGM_Game_Play" })
			named[n].AddComponent<AudioSource>();
		// The looped sounds (turn, survivor, countdown, dying) play while their object is on: off until the game turns one on.
		for (int i = 0; i < 4; i++)
			named["SFX_Audio" + i].SetActive(false);
		// Places apart: the map grid from the origin, the elevator and preview hero beside it, the carousel behind;
		// the gacha result's Select button waits below the screen.
		foreach (string n in new[] { "obj_PreviewPlayerPos", "obj_ElevatorPlayerPos", "obj_FloorClearPlayerPos" })
			named[n].transform.position = new Vector3(-20, 0, 0);
		foreach (string n in new[] { "g_ArrayMinionPos", "obj_CharacterSelect", "obj_LeftChecker", "obj_RightChecker" })
			named[n].transform.position = new Vector3(0, 0, -40);
		named["obj_Btn_Select"].transform.position = new Vector3(Screen.width / 2, -100, 0);
		// The preview hero's panel (seen by the UI camera) and a cleared floor's rank panel (beside the elevator) take taps.
		foreach (string[] p in new[] { new[] { "obj_SelectCharacterPanel", _ConstData.TAG_NAME_PREVIEW_MINION }, new[] { "obj_Floor_Rank_Panel", _ConstData.TAG_NAME_FLOOR_RANK } })
		{
			named[p[0]].tag = p[1];
			named[p[0]].AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
		}
		named["obj_Floor_Rank_Panel"].transform.position = new Vector3(5, 2, 2);
		Engine.EndLoad();
	}

	// Sets the public fields a scene would set and that are still empty: other scene scripts by type, objects and
	// Unity components (on objects named after the field, shared by that name), assets, empty strings, sized arrays.
	static void Wire(Component c, Transform root, Dictionary<string, GameObject> names)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(c) != null || f.IsInitOnly)
				continue;
			Type t = f.FieldType, e = t.IsArray ? t.GetElementType() : null;
			int n;
			Sizes.TryGetValue(f.Name, out n);
			object v;
			if (t == typeof(string))
				v = "";
			else if (t == typeof(GameObject))
				v = Named(f.Name, root, names);
			else if (t == typeof(GameObject[]))
				v = Enumerable.Range(0, n).Select(i => Named(f.Name + i, root, names)).ToArray();
			else if (typeof(Component).IsAssignableFrom(t))
			{
				v = made.FirstOrDefault(t.IsInstanceOfType);
				if (v == null && (t.Namespace ?? "").StartsWith("UnityEngine"))
				{
					GameObject go = Named(c.GetType().GetField("obj_" + f.Name) != null ? "obj_" + f.Name : f.Name, root, names);
					v = go.GetComponent(t) ?? go.AddComponent(t);
				}
			}
			else if (typeof(UnityEngine.Object).IsAssignableFrom(t))
				v = New(t);
			else if (e != null && t.GetArrayRank() == 1 && typeof(UnityEngine.Object).IsAssignableFrom(e) && !typeof(Component).IsAssignableFrom(e))
			{
				var a = Array.CreateInstance(e, n);
				for (int i = 0; i < n; i++)
					a.SetValue(New(e), i);
				v = a;
			}
			else
				continue;
			f.SetValue(c, v);
		}
	}

	static GameObject Named(string name, Transform root, Dictionary<string, GameObject> names)
	{
		GameObject go;
		string parent;
		if (!names.TryGetValue(name, out go))
			names[name] = go = Child(name, root == UIRoot && ParentOf.TryGetValue(name, out parent) ? Named(parent, root, names).transform : root);
		return go;
	}

	// A scene object the scripts find by name, with its components (the scene scripts are wired later).
	static GameObject Obj(string name, params Type[] components)
	{
		var go = new GameObject(name, components);
		made.AddRange(components.Select(go.GetComponent));
		return go;
	}

	static GameObject Child(string name, Transform parent, params Type[] components)
	{
		var go = new GameObject(name, components);
		go.transform.SetParent(parent, false);
		return go;
	}

	static object New(Type t)
	{
		ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		return ctor == null ? null : ctor.Invoke(null);
	}

	// Takes the object out of the scene as a prefab, first adding blank children of those names.
	static GameObject Prefab(GameObject go, params string[] children)
	{
		foreach (string n in children)
			Child(n, go.transform);
		Engine.MakePrefab(go);
		return go;
	}

	// Hero or survivor: MinionController with a kinematic body; a model child with MinionAniController and Animator.
	static GameObject[] Minions(int count)
	{
		var list = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			var go = new GameObject("Minion", typeof(MinionController), typeof(CapsuleCollider), typeof(Rigidbody));
			go.GetComponent<Rigidbody>().isKinematic = true;
			GameObject model = Child("Model", go.transform, typeof(MinionAniController), typeof(Animator), typeof(SkinnedMeshRenderer));
			var mc = go.GetComponent<MinionController>();
			var ani = model.GetComponent<MinionAniController>();
			mc.obj_Character = new[] { model };
			var names = new Dictionary<string, GameObject>();
			Wire(mc, go.transform, names);
			Wire(ani, model.transform, names);
			ani.obj_Shotgun_Ani.AddComponent<ParticleController>();
			list[i] = Prefab(go);
		}
		return list;
	}

	// Zombie: MonsterManager; a body with ZombieController and collider, alive and dead models; gas, half and blood
	// zombies also carry an attack-area trigger: cells across, that many cells ahead (the model faces local -z, as the
	// blood acid's offsets say): the gas cloud around the gas zombie, the cell the half zombie grabs, the blood acid's
	// spot. The alive model's clip sends the gas or acid event every 3 s.
	static GameObject Zombie(bool attackArea, string clipEvent = null, int ahead = 0, int across = 1)
	{
		var go = new GameObject("Zombie", typeof(MonsterManager));
		GameObject body = Child("Body", go.transform, typeof(ZombieController), typeof(CapsuleCollider));
		var zc = body.GetComponent<ZombieController>();
		zc.obj_Monster = new[] { "Alive", "Dead" }.Select(n => Child(n, body.transform, typeof(MonsterAniController), typeof(Animator))).ToArray();
		zc.obj_Zombie_Head = Child("Head", body.transform);
		if (attackArea)
		{
			GameObject area = Child("AttackArea", go.transform, typeof(ZombieAttackAreaController), typeof(BoxCollider));
			area.GetComponent<BoxCollider>().isTrigger = true;
			area.GetComponent<BoxCollider>().size = Vector3.one * across;
			area.transform.localPosition = new Vector3(0, 0, -ahead);
			area.GetComponent<ZombieAttackAreaController>().bodyTPose = body;
			zc.obj_Monster[0].GetComponent<MonsterAniController>().obj_AttackArea = area;
			Animator clip = zc.obj_Monster[0].GetComponent<Animator>();
			(clip.Host_ClipLength, clip.Host_EventTime, clip.Host_EventMethod) = (3f, 1.5f, clipEvent);
		}
		return Prefab(go);
	}
}
