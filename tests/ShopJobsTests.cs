// Key shop and purchases, the remove-ads and premium-character offers, cross promotion, community page, share,
// Back/Escape and quitting, and the scripts nothing references: each run from the start as a player does.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Services;
using UnityEngine;
using Xunit;
using static Drive;

/// <summary>
/// Each test starts the game from a save made by a first-start nickname entry, then checks
/// purchases, offers, links and Escape handling through the log, the alert text and the state.
/// </summary>
public class ShopJobsTests
{

	// Starts the program on that save folder and taps the title away (before: what the test sets first, e.g. the
	// server's settings). Without a folder: a first start that enters a nickname, saves that unlocked floor, and starts
	// again. Purchaser keeps its store controller in a static field, which a new process starts null: set it back so
	// each start initialises the store as an app start does.
	static string Launch(int unlocked = 1, Action before = null, string save = null)
	{
		// Without a folder, a new one is made; the assignment inside the argument keeps it in
		// save, so the nested call takes the other branch and this call restarts on the same
		// folder.
		if (save == null)
		{
			Launch(save: save = Directory.CreateTempSubdirectory("exithero").FullName);
			Do("type Hero", "press SubmitInputField");
			// For example, Launch(2) saves floor 2 as unlocked and floor 1 as cleared.
			Game.SaveData.SaveData_Unlocked_Floor = unlocked;
			Game.SaveData.SaveData_Clear_Floor = unlocked - 1;
			Game.Save();
		}
		Engine.Clear();
		// The static store controller is set to null by reflection, because otherwise it would
		// survive from the previous launch.
		typeof(Purchaser).GetField("m_StoreController", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		Application.persistentDataPath = save;
		Scene.Build();
		// before runs after the scene has woken but before the title tap, so server values it sets
		// are already in place for what the tap starts.
		Do("wait 1");
		if (before != null)
			before();
		// The log is cleared before the tap, so requests made after the title, such as the
		// promotion request, stay in the log for Asked.
		ServiceLog.Clear();
		Do("tap", "wait 1");
		return save;
	}

	/// <summary>
	/// Asked is true when any logged line contains the text anywhere in it.
	/// </summary>
	static bool Asked(string what)
	{
		return ServiceLog.Lines.Any(l => l.Contains(what));
	}

	/// <summary>
	/// Alert gives the message only while both the alert panel and its text are active; otherwise
	/// it is null, so a hidden alert fails an Equal check against a message.
	/// </summary>
	static string Alert { get { return UI.obj_Alert_UI.activeSelf && UI.obj_Alert_Text.activeSelf ? UI.t_AlertMessage.text : null; } }

	[Fact]
	public void KeyShop_ShowsTheStorePrices_EachPurchaseTheStoreLeavesUnpaidEndsInTheCancelAlert_OfflineTheNetworkAlert_BackReturns()
	{
		Launch();
		Do("press MainMoveToPurchaseKey", "wait 1");
		Assert.Equal(_ConstData.GAME_STATE_PURCHASE_KEY, State);
		Assert.True(UI.obj_Purchase_Key_UI.activeSelf && UI.obj_Btn_AllCharacter.activeSelf);
		// All four prices are read from the store, not from fixed labels.
		Assert.Equal(new[] { "$0.99", "$1.99", "$4.99", "$9.99" },
			new[] { UI.t_Price_Key_50, UI.t_Price_Key_100, UI.t_Price_Key_300, UI.t_Price_Unlock_All_Characters }.Select(t => t.text));

		// The entries follow PurchaseItem's indexes 0 to 5.
		string[] skus = { "key_50_pack", "key_100_pack", "key_300_pack", "unlock_all", "remove_ad_save", "special_character" };
		for (int i = 0; i < 6; i++)
		{
			Do("press PurchaseItem " + i, "wait 0.5");
			// Each press sends a purchase request naming its item, the store leaves it unpaid, and
			// the cancel alert returns to the key shop.
			Assert.True(Asked("POST /v3/purchase/request") && Asked("item_name=" + skus[i]) && Asked("(" + skus[i] + ") -> unpaid"));
			Assert.Equal("Cancel purchase item.", Alert);
			Do("press AlertPopupOFFByUIBtn");
			Assert.Equal(_ConstData.GAME_STATE_PURCHASE_KEY, State);
		}
		// Nothing was paid, so no receipt was validated and nothing was granted: 0 keys, no flags,
		// and only the starting hero.
		Assert.False(Asked("ReceiptValidator"));
		Assert.Equal(0, Game.SaveData.SaveData_Key_Count);
		Assert.False(Game.SaveData.SaveData_Purchased_Item_AllCharacter || Game.SaveData.SaveData_Purchased_AD_Remove);
		Assert.Single(Game.SaveData.SaveData_Character_UnLock);

		ServiceLog.Clear();
		// Offline, the purchase stops at the network alert with no service line written.
		Do("offline", "press PurchaseItem 0");
		Assert.Equal("Network connection error.", Alert);
		Assert.Empty(ServiceLog.Lines);
		Do("press AlertPopupOFFByUIBtn", "online", "press BtnClick_BackBtn", "wait 2");
		Assert.Equal(_ConstData.GAME_STATE_SELECT_STAGE_START, State);
		Assert.False(UI.obj_Purchase_Key_UI.activeSelf);
	}

	[Fact]
	public void KeyShop_APaidPurchaseIsValidatedByTheServer_ThenGrantsItsKeysOrAllCharacters()
	{
		Launch();
		Do("press MainMoveToPurchaseKey", "wait 1");
		foreach (int item in new[] { 0, 1, 2, 3 })
		{
			// The paid flag is set again before every press, so each of the four purchases is
			// paid.
			Stores.StoreStandIn.PayNextPurchase = true;
			Do("press PurchaseItem " + item, "wait 0.5");
			Assert.Equal("Item successfully purchased.", Alert);
			Do("press AlertPopupOFFByUIBtn");
		}
		// Each of the four purchases has its own receipt validation line that reports it valid.
		Assert.Equal(4, ServiceLog.Lines.Count(l => l.Contains("POST /v3/purchase/androidReceiptValidator") && l.Contains(" valid for ")));
		// Keys add up to 50 + 100 + 300 = 450, and item 3 unlocks every character.
		Assert.Equal(450, Game.N_keyCount);
		Assert.Equal("450", UI.t_PlayerKey.text);
		Assert.Equal(450, Game.SaveData.SaveData_Key_Count);
		Assert.True(Game.SaveData.SaveData_Purchased_Item_AllCharacter);
		Assert.All(Game.g_Character_Data, c => Assert.Equal(1, c.n_unLocked));
		// With every character bought, the VIP button takes the place of the all-characters
		// button.
		Assert.True(UI.obj_Btn_VIP.activeSelf && !UI.obj_Btn_AllCharacter.activeSelf);
		Assert.Equal(_ConstData.GAME_STATE_PURCHASE_KEY, State);
	}

	[Fact]
	public void RemoveAdsOffer_NamesTheSamurai_CloseOrEscapeCloses_BuyingRemovesAdsAndPlaysTheSamurai()
	{
		Launch();
		// IntroBtnClick 0 opens the remove-ads popup in place of the play button.
		Do("press IntroBtnClick 0", "wait 0.5");
		Assert.Equal(_ConstData.GAME_STATE_POPUP_ON_MAIN, State);
		Assert.True(UI.obj_Btn_RemoveCharacter_Prucahse.activeInHierarchy && !UI.obj_Btn_Play.activeInHierarchy);
		Assert.Contains("\"Sashimi Maker\" removes ads", UI.t_Gacha_Popup.text);
		Assert.True(UI.t_Price_Ad_Remove.gameObject.activeInHierarchy && UI.t_Price_Ad_Remove.text == "$2.99");
		Do("press ClosePopupUI", "wait 0.5");
		Assert.Equal(_ConstData.GAME_STATE_SELECT_STAGE_START, State);
		Assert.False(UI.obj_Gacha_Popup_UI.activeSelf);
		// Escape closes the popup just as the close button does.
		Do("press IntroBtnClick 0", "wait 0.5", "key escape", "wait 0.5");
		Assert.Equal(_ConstData.GAME_STATE_SELECT_STAGE_START, State);
		Assert.False(UI.obj_Gacha_Popup_UI.activeSelf);

		Stores.StoreStandIn.PayNextPurchase = true;
		// PurchaseItem 4 is remove_ad_save, bought from inside the popup.
		Do("press IntroBtnClick 0", "wait 0.5", "press PurchaseItem 4", "wait 0.5");
		Assert.True(Asked("product_id=remove_ad_save -> 200"));
		Assert.Equal("Item successfully purchased.", Alert);
		Assert.True(Game.SaveData.SaveData_Purchased_AD_Remove);
		// The purchase both removes ads and unlocks the samurai, and the samurai becomes the
		// current character.
		Assert.Contains(_ConstData.MINION_TYPE_SAMURAI, Game.SaveData.SaveData_Character_UnLock);
		Assert.Equal(_ConstData.MINION_TYPE_SAMURAI, Game.N_PlayerCharacter);
		Assert.False(UI.obj_Gacha_Popup_UI.activeSelf || UI.obj_Btn_Remove_AD.activeSelf);
		Do("press AlertPopupOFFByUIBtn");
		Assert.Equal(_ConstData.GAME_STATE_SELECT_STAGE_START, State);
	}

	// Starts the floor; the offer's roll is random, so the server's percentage is 100 and the seed one whose roll comes under it.
	static void PlayWithTheOfferOn()
	{
		Game.N_SeasonCharacterPercent = 100;
		UnityEngine.Random.InitState(1);
		Do("press SetStateIntroWaitByPlayBtn", "wait 1");
	}

	[Fact]
	public void PremiumOffer_BeforeAFloorNamesALockedPremiumCharacter_CloseStartsTheFloor_BuyingUnlocksAndPlaysIt_NoneOnFloorOne()
	{
		// On floor 1 no offer appears, so play or the tutorial starts directly.
		Launch(1);
		PlayWithTheOfferOn();
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_PLAY || State == _ConstData.GAME_STATE_TUTORIAL));
		Assert.False(UI.obj_Gacha_Popup_UI.activeSelf);

		// Each Launch(2) makes a new save with floor 2 unlocked, so the offered character is still
		// locked.
		Launch(2);
		PlayWithTheOfferOn();
		Assert.Equal(_ConstData.GAME_STATE_SUGGEST_PREMINUM_CHARACTER, State);
		// The offered type is read from the Purchaser, so the checks follow whichever character
		// was picked.
		int type = GameObject.Find("PurchaserManager").GetComponent<Purchaser>().GetTargetPreminumCharacter();
		_ConstData.g_Character_Struct offered = Game.g_Character_Data.Single(c => c.n_TypeNum == type);
		Assert.True(offered.n_Preminum == 1 && offered.n_unLocked == 0 && type != _ConstData.MINION_TYPE_SAMURAI);
		Assert.Equal("Purchase premium character. \n\"" + offered.s_Name + "\" ?", UI.t_Gacha_Popup.text);
		Assert.True(UI.obj_Btn_Preminum_Purchase.activeInHierarchy && !UI.obj_Btn_RemoveCharacter_Prucahse.activeSelf);
		Assert.Equal("$1.99", UI.t_Price_Preminum_Character.text);
		// Closing the offer starts the floor and leaves the character locked.
		Do("press ClosePopupUI");
		Assert.False(UI.obj_Gacha_Popup_UI.activeSelf);
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_PLAY));
		Assert.DoesNotContain(type, Game.SaveData.SaveData_Character_UnLock);

		// The same seed gives the same roll again, so the offer appears, and PurchaseItem 5 buys
		// it.
		Launch(2);
		PlayWithTheOfferOn();
		Stores.StoreStandIn.PayNextPurchase = true;
		Do("press PurchaseItem 5", "wait 0.5");
		Assert.True(Asked("product_id=special_character -> 200"));
		Assert.Equal("Item successfully purchased.", Alert);
		Assert.Contains(type, Game.SaveData.SaveData_Character_UnLock);
		Assert.False(UI.obj_Gacha_Popup_UI.activeSelf);
		Do("press AlertPopupOFFByUIBtn");
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_PLAY));
		// The bought character is both spawned as the head minion and saved as the player
		// character.
		Assert.Equal(type, GameObject.FindWithTag("HeadMinion").GetComponent<MinionController>().GetMinionType());
		Assert.Equal(type, Game.SaveData.SaveData_Player_Character);
	}

	[Fact]
	public void CrossPromotion_AfterTheTitleWhenTheServerAllowsIt_DownloadOpensTheStoreAndIsNotShownAgain_EscapeCloses()
	{
		GameServer.Reset();
		// With the view flag off, the promotion is never requested, even at 100 percent.
		string save = Launch(5, () => { Game.B_server_info_View_CrossPromotion = false; Game.N_server_info_CrossPromotion_percent = 100; });
		Do("wait 2");
		Assert.False(Asked("/v4/promotion/request"));

		Launch(5, () => Game.N_server_info_CrossPromotion_percent = 100, save);
		// The popup stops time with timeScale 0, and downloading restores it to 1.
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_POPUP_ON_CROSSPROMOTION, 3));
		Assert.True(UI.obj_CrossPromotion_UI.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Do("press DownloadCrossPromotion");
		Assert.Equal("https://play.google.com/store/apps/details?id=com.example.zombierun", Application.Host_OpenedUrls.Single());
		// The download records CP001 in the first slot of the promotion list in the save.
		Assert.Equal("CP001", Game.SaveData.SaveData_CrossPromotion_Count[0]);
		Assert.Equal(_ConstData.GAME_STATE_SELECT_STAGE_START, State);
		Assert.Equal(1f, Time.timeScale);

		// Escape closes the popup and records nothing, so the second slot stays null.
		Launch(5, () => Game.N_server_info_CrossPromotion_percent = 100, save);
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_POPUP_ON_CROSSPROMOTION, 3));
		Do("key escape");
		Assert.Equal(_ConstData.GAME_STATE_SELECT_STAGE_START, State);
		Assert.False(UI.obj_CrossPromotion_UI.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Game.SaveData.SaveData_CrossPromotion_Count[1]);

		GameServer.Reset();   // the server offers the first game again
		Launch(5, () => Game.N_server_info_CrossPromotion_percent = 100, save);
		Do("wait 2");
		// The server names CP001 again, but it is already saved, so no popup opens.
		Assert.True(Asked("promotes CP001"));
		Assert.Equal(_ConstData.GAME_STATE_SELECT_STAGE_START, State);
		Assert.False(UI.obj_CrossPromotion_UI.activeSelf);
	}

	[Fact]
	public void CommunityButtonOpensTheCommunityPage_OfflineTheNetworkAlert_ShareAsksTheShareSheet()
	{
		Launch();
		// Offline, the community button gives the alert and no web view is opened.
		Do("offline", "press IntroBtnClick 2");
		Assert.Equal("Network connection error.", Alert);
		Assert.False(Asked("UniWebView"));

		Do("press AlertPopupOFFByUIBtn", "online", "press IntroBtnClick 2");
		Assert.True(Asked("[UniWebView] Show https://community.example/exithero"));
		Do("press ShareScreenShot");
		Assert.True(Asked("[Share]"));
	}

	[Fact]
	public void Escape_MovesTheTitleOut_OnStageSelectAsksToQuit_AgainCloses_QuitSavesAndSchedulesTheReminders()
	{
		// This test starts by hand without the title tap, so the first Escape meets the title
		// itself.
		Engine.Clear();
		Application.persistentDataPath = Directory.CreateTempSubdirectory("exithero").FullName;
		Scene.Build();
		Do("wait 1", "key escape", "wait 1");
		Assert.False(UI.obj_TabToStart.activeSelf);
		Assert.True(UI.obj_iField_Nickname.activeSelf);
		Do("key escape");
		Assert.True(Application.Host_Quit);   // no nickname yet: quits at once

		// Launch() makes a save with the nickname "Hero", so this time Escape asks before
		// quitting.
		string save = Launch();
		Do("key escape");
		Assert.Equal(_ConstData.GAME_STATE_POPUP_ON_MAIN, State);
		Assert.True(UI.obj_Game_Popup_UI.activeSelf);
		Assert.Equal("Are you sure you want to quit?", UI.t_Popup.text);
		Do("key escape");
		Assert.Equal(_ConstData.GAME_STATE_SELECT_STAGE_START, State);
		Assert.False(UI.obj_Game_Popup_UI.activeSelf);

		// The save file is deleted first, so its presence after quitting shows that quitting
		// writes it.
		File.Delete(Path.Combine(save, "SaveData.json"));
		Do("key escape", "press ShotdownGame");
		Assert.True(Application.Host_Quit);
		Assert.True(File.Exists(Path.Combine(save, "SaveData.json")));
		// The text after "schedule " (9 characters) gives the delays: 24 × 3600 = 86400, 72 × 3600
		// = 259200 and 148 × 3600 = 532800 seconds.
		Assert.Equal(new[] { "24h reminder in 86400 s", "72h reminder in 259200 s", "148h reminder in 532800 s" },
			ServiceLog.Lines.Where(l => l.StartsWith("[Notification]")).Select(l => l.Substring(l.IndexOf("schedule ") + 9)));
	}

	[Fact]
	public void Escape_InPlayPausesAndResumes_InTheHomePauseResumes_NotWhileTheTutorialRuns()
	{
		Launch(1);
		Do("press SetStateIntroWaitByPlayBtn");
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_PLAY));
		Do("key escape");
		Assert.Equal(_ConstData.GAME_STATE_PLAY, State);   // floor 1 runs the tutorial

		// The offer chance is 0, so floor 2 starts without the premium popup.
		Launch(2, () => Game.N_SeasonCharacterPercent = 0);
		Do("press SetStateIntroWaitByPlayBtn");
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_PLAY));
		Do("key escape");
		Assert.Equal(_ConstData.GAME_STATE_PAUSE, State);
		Assert.True(UI.obj_Game_Pause_UI.activeSelf);
		Do("key escape");
		Assert.Equal(_ConstData.GAME_STATE_PLAY, State);
		Assert.False(UI.obj_Game_Pause_UI.activeSelf);

		// Pausing and resuming the app leads to the home pause; Escape then resumes play with
		// timeScale back at 1.
		Do("pause", "resume");
		Assert.Equal(_ConstData.GAME_STATE_HOME_PAUSE, State);
		Do("key escape");
		Assert.Equal((_ConstData.GAME_STATE_PLAY, 1f), (State, Time.timeScale));
		Assert.False(UI.obj_Home_Pause_UI.activeSelf);
	}

	[Fact]
	public void Escape_InTheMenusGoesBackAsTheirBackButtons_OnTheVideoRewardTakesTheKeys()
	{
		Launch();
		// Escape on the credits returns to settings.
		Do("press MainMoveToSetting", "wait 2", "press SettingBtn 6", "key escape");
		Assert.Equal(_ConstData.GAME_STATE_SETTING, State);
		Assert.True(UI.obj_Setting_UI.activeSelf && !UI.obj_Credits_UI.activeSelf);
		// Escape on the coupon entry closes its input field.
		Do("press SettingBtn 5", "wait 1", "key escape", "wait 1");
		Assert.Equal(_ConstData.GAME_STATE_SETTING, State);
		Assert.False(UI.obj_InputField_UI.activeSelf);

		// Each entry opens a screen from stage select (the first, "wait 0", opens nothing), and
		// Escape must bring the game back to stage select.
		foreach (string open in new[] { "wait 0", "press MainMoveToPurchaseKey", "press MainActiveCharacterGacha", "press BtnClick_CharacterSelect" })
		{
			Do(open, "wait 2", "key escape", "wait 2");   // settings are open already
			Assert.Equal(_ConstData.GAME_STATE_SELECT_STAGE_START, State);
		}
		// Escape on the video reward popup works like KeyPopupOFF: the 3 keys are paid and the
		// free-key screen returns.
		Do("press IntroBtnClick 1", "wait 2", "press PlayVideoAd", "wait 1");
		Assert.Equal(_ConstData.GAME_STATE_POPUP_ON_VIDEO_REWARD, State);
		Do("key escape");
		Assert.Equal((_ConstData.GAME_STATE_FREE_AD, 3), (State, Game.N_keyCount));
		Assert.False(UI.obj_Game_KeyPopup_UI.activeSelf);
	}

	// Scripts nothing references, attached as a scene would: their fields set before Awake.
	[Fact]
	public void PlayerFSMAttachedWithAnAnimatorStartsIdle()
	{
		// No scene is built, so the component and its Animator are the only objects in the engine.
		Engine.Clear();
		// The Animator is given to the constructor, so it already exists when AddComponent wakes
		// PlayerFSM.
		var fsm = new GameObject("Player", typeof(Animator)).AddComponent<PlayerFSM>();
		Engine.Run(0.5f);
		Assert.Same(fsm.GetComponent<Animator>(), fsm._a);
		Assert.Equal(CharacterState.Idle, fsm.state);
		Assert.Equal((int)CharacterState.Idle, fsm._a.GetInteger("state"));
	}

	[Fact]
	public void MonsterScriptsNothingSpawns_OnTheHerosWay_KillTheHero_TheSpringZombieOnlyOnceTyped()
	{
		// The spring zombie is checked first, then the moving monster, each on a fresh floor 2.
		foreach (bool spring in new[] { true, false })
		{
			Launch(2, () => Game.N_SeasonCharacterPercent = 0);
			Do("press SetStateIntroWaitByPlayBtn");
			Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_PLAY));
			// Between BeginLoad and EndLoad the objects are put together, so the trigger flag, the
			// parent and obj_Monster are set before the scripts wake.
			Engine.BeginLoad();
			GameObject monster = new GameObject("Monster", typeof(CapsuleCollider), spring ? typeof(SpringMonsterController) : typeof(MoveMonsterController));
			monster.GetComponent<Collider>().isTrigger = true;
			if (spring)
			{
				// The spring monster sits under a MonsterManager object and gets two child objects
				// named Alive and Dead, each with an animator controller.
				monster.transform.SetParent(new GameObject("SpringZombie", typeof(MonsterManager)).transform);
				monster.GetComponent<SpringMonsterController>().obj_Monster = new[] { "Alive", "Dead" }.Select(n => new GameObject(n, typeof(MonsterAniController), typeof(Animator))).ToArray();
			}
			Engine.EndLoad();
			MinionController hero = GameObject.FindWithTag("HeadMinion").GetComponent<MinionController>();
			if (spring)
			{
				monster.transform.position = hero.transform.position;
				Do("wait 0.3");
				Assert.Equal(_ConstData.GAME_STATE_PLAY, State);   // no zombie type: the trigger does nothing
				// The monster is moved away before it is typed and created, so the contact that
				// follows is a new entry into the trigger.
				monster.transform.position = new Vector3(-50, 0, 0);
				monster.GetComponent<SpringMonsterController>().SetZombieType(_ConstData.MONSTER_TYPE_STAND_ZOMBIE_01);
				monster.GetComponent<SpringMonsterController>().SetZombieState(_ConstData.MONSTER_STATE_CREATE);
				Do("wait 0.3");
			}
			// Touching the hero kills it, and game over follows within 3 seconds.
			monster.transform.position = hero.transform.position;
			Do("wait 0.3");
			Assert.Equal(MinionState.DIE_ON, hero.GetMinionState());
			Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_OVER_START, 3));
		}
		Do("wait 2", "key escape");   // Escape on the fail menu goes home
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_SELECT_STAGE_START, 5));
	}
}
