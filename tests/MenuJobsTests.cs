// Menu and service jobs run from the start: gacha, character carousel, ranking, settings, coupon, free keys.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Services;
using TapjoyUnity;
using UnityEngine;
using Xunit;
using static Drive;

/// <summary>
/// Each test drives the game through Drive's Do commands and WaitFor polling, checks the state and
/// UI, then often relaunches on the same save folder to check what the game wrote to disk.
/// </summary>
public class MenuJobsTests
{

	// Starts the program on that save folder (a fresh one if none) and taps the title away.
	static string Launch(string save = null)
	{
		// The engine is cleared and the save path set before Scene.Build, so a relaunch builds a
		// new scene on the chosen folder rather than reusing the previous run's objects.
		Engine.Clear();
		Application.persistentDataPath = save ?? Directory.CreateTempSubdirectory("exithero").FullName;
		Scene.Build();
		Do("wait 1", "tap", "wait 1");
		// The log is cleared after the title tap, so later checks such as
		// Assert.Empty(ServiceLog.Lines) see only the calls that the test's own steps cause.
		ServiceLog.Clear();
		return Application.persistentDataPath;
	}

	// A returning player "Hero" whose save the setup changed (written by the game's own Save), at the stage select.
	static string LaunchWith(Action<SaveData> setup)
	{
		// The first start is on a fresh folder; typing and submitting the nickname turns it into a
		// returning player's save before setup edits it.
		string save = Launch();
		Do("type Hero", "press SubmitInputField");
		setup(Game.SaveData);
		// The edited SaveData is written here, and Launch(save) restarts on the same folder, so
		// the changes are read back as a real restart would read them.
		Game.Save();
		return Launch(save);
	}

	/// <summary>
	/// Checks for the alert state with the network message, then dismisses it, so the caller can
	/// assert which state the alert falls back to.
	/// </summary>
	static void AssertNetworkAlert()
	{
		Assert.Equal(_ConstData.GAME_STATE_ALERT, State);
		Assert.Equal("Network connection error.", UI.t_AlertMessage.text);
		Do("press AlertPopupOFFByUIBtn");
	}

	[Fact]
	public void Gacha_SpendsSevenKeysForARandomHero_CountsAndSavesOnlyNewOnes_WithFewerKeysSpendsNothing()
	{
		// Seven keys pay for exactly one draw: after GachaPlayBtn the count is 7 - 7 = 0.
		string save = LaunchWith(s => s.SaveData_Key_Count = 7);
		Do("press MainActiveCharacterGacha", "wait 1");
		Assert.Equal(_ConstData.GAME_STATE_CHARACTER_GACHA_START, State);
		Do("press GachaPlayBtn");
		Assert.Equal(0, Game.N_keyCount);
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_CHARACTER_GACHA_END && OnScreen(UI.obj_Btn_TryAgain)));
		// The drawn hero is the last entry of the unlock list, and it must differ from the
		// starting hero MINION_TYPE_SECURITY.
		int hero = Game.SaveData.SaveData_Character_UnLock.Last();
		Assert.NotEqual(_ConstData.MINION_TYPE_SECURITY, hero);
		Assert.Equal(Game.g_Character_Data.First(c => c.n_TypeNum == hero).s_Name, UI.t_Character_Name.text);
		Assert.Equal("NEW", UI.t_New_Character.text);

		// With 0 keys left, pressing play still leaves the state at GACHA_START after four
		// seconds, so no second draw happened.
		Do("press MainActiveCharacterGacha", "wait 1", "press GachaPlayBtn", "wait 4");
		Assert.Equal(_ConstData.GAME_STATE_CHARACTER_GACHA_START, State);

		// After the relaunch, the unlock list is exactly the starting hero plus the drawn one, and
		// both counters are 1.
		Launch(save);
		Assert.Equal(0, Game.SaveData.SaveData_Key_Count);
		Assert.Equal(new[] { _ConstData.MINION_TYPE_SECURITY, hero }, Game.SaveData.SaveData_Character_UnLock);
		Assert.Equal(1, Game.SaveData.SaveData_Had_Character_Count);
		Assert.Equal(1, Game.SaveData.SaveData_Play_Gacha_Count);

		// Every hero of the gacha pool already owned: the draw is no new one.
		LaunchWith(s => { s.SaveData_Key_Count = 7; s.SaveData_Character_UnLock = Game.CharacterList.Distinct().ToList(); });
		// Here the save already holds every distinct hero of CharacterList, so the draw can only
		// produce a hero that is already owned.
		Do("press MainActiveCharacterGacha", "wait 1", "press GachaPlayBtn");
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_CHARACTER_GACHA_END && OnScreen(UI.obj_Btn_TryAgain)));
		// There is no NEW label, the new-hero counter stays 0, and the unlock list keeps its
		// distinct count, so a duplicate is never appended.
		Assert.Equal("", UI.t_New_Character.text);
		Assert.Equal(0, Game.SaveData.SaveData_Had_Character_Count);
		Assert.Equal(Game.CharacterList.Distinct().Count(), Game.SaveData.SaveData_Character_UnLock.Count);
	}

	[Fact]
	public void CharacterCarousel_DragNamesTheHeroAtTheCentre_AnUnlockedOneIsPickedAndPlays_ALockedOneOffersTheGacha()
	{
		// One extra hero is unlocked, so the carousel shows both an unlocked hero and locked
		// heroes.
		LaunchWith(s => s.SaveData_Character_UnLock.Add(_ConstData.MINION_TYPE_MIGHTRANGER_BLACK));
		Do("tap 180 90", "wait 2");   // the hero preview
		Assert.Equal(_ConstData.GAME_STATE_CHEARACTER_SELECT_ING, State);
		Assert.Equal("Security", UI.t_Character_Name.text);
		Assert.True(OnScreen(UI.obj_Btn_Select));

		// One drag of -200 moves the carousel by one hero; this one is locked, so Select is hidden
		// and the gacha sub button is shown.
		Do("drag -200", "wait 0.5");
		Assert.Equal("Yellow", UI.t_Character_Name.text);
		Assert.False(OnScreen(UI.obj_Btn_Select));
		Assert.True(OnScreen(UI.obj_Btn_Gacha_Sub));
		Do("press MainActiveCharacterGacha", "wait 1");
		Assert.Equal(_ConstData.GAME_STATE_CHARACTER_GACHA_START, State);

		// The test goes back, reopens the character select, and drags eight times to reach the
		// unlocked extra hero.
		Do("press BtnClick_BackBtn", "wait 2", "press BtnClick_CharacterSelect", "wait 2");
		for (int i = 0; i < 8; i++)
			Do("drag -200");
		Do("wait 0.5");
		Assert.Equal("Mightranger Black", UI.t_Character_Name.text);
		Assert.True(OnScreen(UI.obj_Btn_Select));
		// Pressing play on an unlocked hero saves it as the player character and returns to stage
		// select; the second press starts the floor.
		Do("press SetStateIntroWaitByPlayBtn", "wait 2");
		Assert.Equal(_ConstData.GAME_STATE_SELECT_STAGE_START, State);
		Assert.Equal(_ConstData.MINION_TYPE_MIGHTRANGER_BLACK, Game.SaveData.SaveData_Player_Character);

		Do("press SetStateIntroWaitByPlayBtn");
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_PLAY));
		// The head minion spawned for play has the chosen type, so the choice reaches the game
		// itself and not only the save.
		Assert.Equal(_ConstData.MINION_TYPE_MIGHTRANGER_BLACK, GameObject.FindWithTag("HeadMinion").GetComponent<MinionController>().GetMinionType());
	}

	// Another client posts a floor-1 record to the rank server stand-in.
	static void Record(string uuid, string nickname, string time)
	{
		// These are the form fields of a record post: the table is the floor, the record is the
		// time in seconds as text, and limit and order ask for the five lowest times first.
		var form = new Dictionary<string, string> { { "key", "" }, { "table", "1" }, { "uuid", uuid }, { "nickname", nickname }, { "country", "English" },
			{ "record", time }, { "limit", "5" }, { "hash", "-" }, { "order", "ASC" } };
		GameServer.Request("POST", "https://game-api.example/v4/rank/nomember_record", form.ToList());
	}

	[Fact]
	public void Ranking_ShowsTheFloorsTopFiveFromTheRankServerWithMyBest_OfflineTheNetworkAlert()
	{
		// The server is reset before launch, so the top five below can come only from the six
		// records this test posts.
		GameServer.Reset();
		// Floor 1 is cleared with a 42.5 s best on stage data 0; this gives the rank panel a floor
		// to show and the 42.500 s best time.
		LaunchWith(s => { s.SaveData_Clear_Floor = 1; s.GetStageSaveData(0).BestTime = 42.5f; });
		// In ascending order the times give Ann 31, Bob 35, Hero 42.5, Cid 50, Dee 61; Eve's 77 is
		// sixth and falls outside the limit of 5.
		foreach (string[] r in new[] { new[] { "Eve", "77" }, new[] { "Ann", "31" }, new[] { "Dee", "61" }, new[] { "Bob", "35" }, new[] { "Cid", "50" } })
			Record("other-" + r[0], r[0], r[1]);
		Record(Game.SaveData.SaveData_uuid, "Hero", "42.5");

		Do("tap 960 490");   // the cleared floor's rank panel
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_RANKING));
		Do("wait 1");
		Assert.True(UI.obj_Floor_Clear_Rank.activeSelf);
		Assert.Equal(new[] { "Ann", "Bob", "Hero", "Cid", "Dee" }, new[] { UI.t_WorldTop1_ID, UI.t_WorldTop2_ID, UI.t_WorldTop3_ID, UI.t_WorldTop4_ID, UI.t_WorldTop5_ID }.Select(t => t.text));
		// Times are shown with three decimals and " s", so 31 appears as "31.000 s".
		Assert.Equal("31.000 s", UI.t_WorldTop1_Record.text);
		Assert.True(UI.obj_Rank_Me_Icon.activeSelf);
		Assert.Equal("1F", UI.t_Cur_Floor.text);
		Assert.Equal("Hero", UI.t_MyNickName.text);
		Assert.Equal("42.500 s", UI.t_MyBestRecord_Time.text);

		Do("press BtnClick_BackBtn", "wait 2");
		Assert.Equal(_ConstData.GAME_STATE_SELECT_STAGE_START, State);
		Assert.False(UI.obj_Floor_Clear_Rank.activeSelf);

		// Offline, the ranking button writes no service line at all, so the network alert appears
		// before any request is made.
		ServiceLog.Clear();
		Do("offline", "press BtnClick_Ranking", "wait 1");
		Assert.Empty(ServiceLog.Lines);
		AssertNetworkAlert();
		Assert.Equal(_ConstData.GAME_STATE_SELECT_STAGE_START, State);
	}

	[Fact]
	public void Settings_MusicAndSoundToggleAndSave_MoreGamesCreditsNoticeAndEventPagesOpen_BackReturns()
	{
		// A returning player whose setup changes nothing.
		string save = LaunchWith(s => { });
		Do("press MainMoveToSetting", "wait 2");
		Assert.Equal(_ConstData.GAME_STATE_SETTING, State);
		// The waiting BGM's AudioSource is the one whose isPlaying state shows the music toggle.
		AudioSource music = GameObject.Find("AudioManager").GetComponent<AudioManager>().BGM_Game_Wait.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		// The SettingBtn indexes used here are 0 music, 1 sound effects, 4 more games, 5 coupon, 6
		// credits, 7 notice and 10 event.
		Do("press SettingBtn 0");
		Assert.False(music.isPlaying);
		Assert.True(UI.obj_BGM_SETTING_OFF_ICON.activeSelf);
		// The relaunch shows that music off was saved and that it applies at startup, because the
		// waiting music stays silent.
		Launch(save);
		Assert.False(Game.SaveData.SaveData_BGM_ON);
		Assert.False(GameObject.Find("AudioManager").GetComponent<AudioManager>().BGM_Game_Wait.GetComponent<AudioSource>().isPlaying);

		Do("press MainMoveToSetting", "wait 2", "press SettingBtn 1");
		Assert.True(UI.obj_SOUNDEFFECT_SETTING_OFF_ICON.activeSelf);

		Do("press SettingBtn 4");
		// Host_OpenedUrls collects every URL the game asked the host to open.
		Assert.Equal(new[] { "https://play.google.com/store/apps/dev?id=0000000000000000000" }, Application.Host_OpenedUrls);
		Do("press SettingBtn 6");
		Assert.Equal(_ConstData.GAME_STATE_POPUP_ON_CREDITS, State);
		Assert.Equal("Hero  :)", UI.t_Special_Thanks.text);
		Do("press BtnClick_BackBtn");
		Assert.Equal(_ConstData.GAME_STATE_SETTING, State);
		Assert.True(UI.obj_Setting_UI.activeSelf);

		// The boards' newest notice and event, as the content board stand-in holds them; the back key closes each page.
		Assert.Equal("World ranking opened", UI.t_Noti_01.text);
		Do("press SettingBtn 7", "key escape", "press SettingBtn 10", "key escape");
		// From each web view Show line the test keeps the text after "code=" up to the first
		// space, which is the board code and its seq.
		Assert.Equal(new[] { "YOUR_NOTICE_BOARD_CODE&seq=5", "YOUR_EVENT_BOARD_CODE&seq=1" },
			ServiceLog.Lines.Where(l => l.StartsWith("[UniWebView] Show https://api.example/v2/content/view?code=")).Select(l => l.Split("code=")[1].Split(' ')[0]));
		// Offline, the notice page gives the network alert; the test goes back online before Back
		// so that leaving settings works normally.
		Do("offline", "press SettingBtn 7");
		AssertNetworkAlert();
		Do("online", "press BtnClick_BackBtn", "wait 2");
		Assert.Equal(_ConstData.GAME_STATE_SELECT_STAGE_START, State);
		Assert.False(UI.obj_Setting_UI.activeSelf);

		// The sound-effect toggle set earlier in this run is saved too.
		Launch(save);
		Assert.False(Game.SaveData.SaveData_SoundEffect_ON);
	}

	[Fact]
	public void Coupon_ShortCodeRefused_AcceptedCodePaysItsKeysThroughTheKeyPopup_RefusedCodeShowsTheWrongCouponAlert()
	{
		// The save starts with 2 keys, so a 10-key reward gives 12.
		string save = LaunchWith(s => s.SaveData_Key_Count = 2);
		Do("press MainMoveToSetting", "wait 2", "press SettingBtn 5");
		Assert.Equal(_ConstData.GAME_STATE_COUPON, State);
		Assert.True(UI.obj_iField_CouponNum.activeInHierarchy);

		// "EXITHER" is refused with no service line written, so it is rejected locally, and
		// dismissing the alert returns to coupon entry.
		Do("type EXITHER", "press SubmitInputField");
		Assert.Equal(_ConstData.GAME_STATE_ALERT, State);
		Assert.Equal("Invalid coupon code. \nPlease try again.", UI.t_AlertMessage.text);
		Assert.Empty(ServiceLog.Lines);
		Do("press AlertPopupOFFByUIBtn");
		Assert.Equal(_ConstData.GAME_STATE_COUPON, State);

		// The accepted code pays 10 keys through the key popup; closing the popup returns to
		// settings with 2 + 10 = 12 keys.
		Do("type exithero", "press SubmitInputField", "wait 0.5");
		Assert.Equal(_ConstData.GAME_STATE_POPUP_ON_COUPON_REWARD, State);
		Assert.True(UI.obj_Game_KeyPopup_UI.activeSelf);
		Assert.Equal("10", UI.t_RewardKey.text);
		Do("press KeyPopupOFF");
		Assert.Equal(_ConstData.GAME_STATE_SETTING, State);
		Assert.Equal(12, Game.N_keyCount);

		// The same code again: the coupon server refuses it (once per player).
		Do("press SettingBtn 5", "type EXITHERO", "press SubmitInputField", "wait 0.5");
		Assert.Equal(_ConstData.GAME_STATE_ALERT, State);
		Assert.Equal("Invalid coupon code. \nPlease try again.", UI.t_AlertMessage.text);
		Do("press AlertPopupOFFByUIBtn", "press BtnClick_BackBtn");
		Assert.Equal(_ConstData.GAME_STATE_SETTING, State);

		// The relaunch shows that 12 keys were saved and that the refused second try added none.
		Launch(save);
		Assert.Equal(12, Game.SaveData.SaveData_Key_Count);
	}

	[Fact]
	public void FreeKeys_VideoPaysThree_OfferwallPaysTheTapjoyBalance_FollowUsOpensThePage_OfflineEachShowsTheNetworkAlert()
	{
		// The save starts with 0 keys, which is why one video gives a count of exactly 3.
		string save = LaunchWith(s => { });
		// IntroBtnClick 1 opens the free-key screen.
		Do("press IntroBtnClick 1", "wait 2");
		Assert.Equal(_ConstData.GAME_STATE_FREE_AD, State);

		Do("press PlayVideoAd", "wait 0.5");
		Assert.Equal(_ConstData.GAME_STATE_POPUP_ON_VIDEO_REWARD, State);
		Assert.Equal("3", UI.t_RewardKey.text);
		Do("press KeyPopupOFF");
		Assert.Equal(_ConstData.GAME_STATE_FREE_AD, State);
		Assert.Equal(3, Game.SaveData.SaveData_Key_Count);

		Do("press StartOffwallAd", "wait 0.5");   // no offer completed yet
		// The state and key count are compared together as one tuple.
		Assert.Equal((_ConstData.GAME_STATE_FREE_AD, 3), (State, Game.N_keyCount));
		// "offer 5" puts 5 in the offerwall balance; the offerwall pays it as a 5-key reward and
		// then the balance reads 0, leaving 3 + 5 = 8 keys.
		Do("offer 5", "press StartOffwallAd", "wait 0.5");
		Assert.Equal(_ConstData.GAME_STATE_POPUP_ON_VIDEO_REWARD, State);
		Assert.Equal("5", UI.t_RewardKey.text);
		Do("press KeyPopupOFF");
		Assert.Equal(0, Tapjoy.Host_Balance);

		Do("press FollowUsBtn");
		Assert.Equal(new[] { "https://www.facebook.com/ExampleDeveloper" }, Application.Host_OpenedUrls);

		// The balance is set to 5 again, so the offline offerwall press would have something to
		// pay if it reached the service.
		Do("offer 5");
		foreach (string button in new[] { "PlayVideoAd", "StartOffwallAd", "FollowUsBtn" })
		{
			Do("offline", "press " + button, "wait 0.5");
			AssertNetworkAlert();
			Assert.Equal(_ConstData.GAME_STATE_FREE_AD, State);
		}
		// One URL is still recorded, so the offline follow-us press opened nothing.
		Assert.Single(Application.Host_OpenedUrls);

		Do("online", "press BtnClick_BackBtn", "wait 2");
		Assert.Equal(_ConstData.GAME_STATE_SELECT_STAGE_START, State);
		Launch(save);
		// The saved count is 3 + 5 = 8, so the second balance of 5 was never paid.
		Assert.Equal(8, Game.SaveData.SaveData_Key_Count);
	}
}
