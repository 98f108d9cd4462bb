// The jobs of a floor from the start (example/): the clock, dying and the fail menu, the exit, the floor clear and its
// menu, pause, and the app going to the background. A returning player's save plays floor 2 on (the floor-1 tutorial
// is kept in memory only, so it runs on floor 1 at every launch); the route up, right, down, left, down, right clears
// each of floor 2's three stage maps; floors 4 and 5 have their own.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Services;
using UnityEngine;
using Xunit;
using static Drive;

public class GameFlowTests
{
	/// <summary>
	/// Null whenever no hero is on the map, as at the stage select.
	/// </summary>
	static GameObject Hero { get { return GameObject.FindWithTag("HeadMinion"); } }
	static readonly string[] Route = { "up", "right", "down", "left", "down", "right" };

	/// <summary>
	/// A returning player whose newest unlocked floor is not cleared and the one below is. The
	/// season hero is already owned, so no clear gives it.
	/// </summary>
	static SaveData Player(int keys, int unlocked)
	{
		return new SaveData { SaveData_NickName = "Me", SaveData_HasNickName = true, SaveData_uuid = "my-uuid", SaveData_Key_Count = keys,
			SaveData_Unlocked_Floor = unlocked, SaveData_Clear_Floor = unlocked - 1, SaveData_Season_Character_01_Get = true };
	}

	// Starts the program on that save, past the title, at the stage select.
	static string Launch(SaveData save)
	{
		Engine.Clear();
		GameServer.Reset();
		ServiceLog.Clear();
		// A new folder per launch, so no test sees another's save.
		string dir = Application.persistentDataPath = Directory.CreateTempSubdirectory("exithero").FullName;
		// SaveData keeps its values in fields, which System.Text.Json skips unless IncludeFields
		// is set.
		File.WriteAllText(Path.Combine(dir, "SaveData.json"), JsonSerializer.Serialize(save, new JsonSerializerOptions { IncludeFields = true }));
		Scene.Build();
		// Wait out the title, tap past it, then wait for the stage select.
		Do("wait 1", "tap", "wait 1");
		return dir;
	}

	static SaveData Saved(string dir)
	{
		// Reads back what the game wrote to disk, not what it holds in memory.
		return JsonSerializer.Deserialize<SaveData>(File.ReadAllText(Path.Combine(dir, "SaveData.json")), new JsonSerializerOptions { IncludeFields = true });
	}

	// Play button (or the clear menu's Next); through the elevator and READY/GO (closing the premium offer if it comes) into play.
	static void Play(string button = "SetStateIntroWaitByPlayBtn")
	{
		Do("press " + button);
		// The premium offer may show before play; it is closed each time it does.
		Assert.True(WaitFor(() =>
		{
			if (State == _ConstData.GAME_STATE_SUGGEST_PREMINUM_CHARACTER)
				Do("press ClosePopupUI");
			return State == _ConstData.GAME_STATE_PLAY && UI.obj_GamePlay_UI.activeSelf;
		}, 30));
	}

	// Each swipe, then waits until the hero stands still (at a wall, or in the next stage's start).
	static void Go(params string[] swipes)
	{
		foreach (string s in swipes)
		{
			Do("swipe " + s);
			// At most 60 checks 0.3 s apart (18 s). The hero has stopped when two checks agree;
			// while there is no hero, as between stages, it keeps waiting.
			for (int i = 0; i < 60; i++)
			{
				Vector3? p = Hero?.transform.position;
				Do("wait 0.3");
				if (p != null && p == Hero?.transform.position)
					break;
			}
		}
	}

	// Runs the route through the stage; waits for the next stage in play or the floor-clear menu.
	static void ClearStage(string[] route = null)
	{
		// Taken before the route, so the wait can tell the next stage from this one.
		int stage = Game.N_Floor_Stage_Count;
		Go(route ?? Route);
		// After the last stage no next stage comes, so the floor-clear menu's Home or present
		// button ends the wait instead.
		Assert.True(WaitFor(() => Game.N_Floor_Stage_Count > stage && State == _ConstData.GAME_STATE_PLAY && UI.obj_GamePlay_UI.activeSelf ||
			OnScreen(UI.obj_Btn_Rank_Home) || OnScreen(UI.obj_Clear_Btn_Present)));
	}

	static void ClearFloor(float idleFirst = 0, string[] route = null)
	{
		// Idling first uses up the clock, so the clear pays fewer keys.
		Do("wait " + idleFirst);
		for (int i = 0; i < 3; i++)
			ClearStage(route);
		Assert.Equal(_ConstData.GAME_STATE_STAGE_CLEAR, State);
	}

	static void Die()
	{
		Assert.True(WaitFor(() => OnScreen(UI.obj_Btn_StageFail_Replay), 100));
	}

	static string[] FailButtons()
	{
		// Keeps the active fail buttons in this order, each name less its first 18 characters, as
		// in Replay or Home. A shorter name throws.
		return new[] { UI.obj_Btn_StageFail_Replay, UI.obj_Btn_StageFail_Home, UI.obj_Btn_StageFail_Next, UI.obj_Btn_StageFail_AD }.Where(b => b.activeSelf).Select(b => b.name.Substring(18)).ToArray();
	}

	[Fact]
	public void Clock_CountsDownInPlay_WarnsAtFiveSeconds_AndKillsTheHeroAtZero()
	{
		string dir = Launch(Player(0, 2));
		Play();
		float full = UI.Img_TimeBar.fillAmount;
		Do("wait 9");
		Assert.InRange(UI.Img_TimeBar.fillAmount, full - 0.11f, full - 0.09f);   // 9 s of the floor's 90

		// The third sound effect is the countdown that plays in the last five seconds.
		GameObject countdown = GameObject.Find("AudioManager").GetComponent<AudioManager>().SFX_Audio[2];
		Assert.True(WaitFor(() => countdown.activeSelf, 80));
		// fillAmount times the floor's 90 s gives the seconds left, here 4.8 to 5.
		Assert.InRange(UI.Img_TimeBar.fillAmount * 90, 4.8f, 5f);

		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_OVER_START, 6));
		Assert.Equal(MinionState.DIE_ON, Hero.GetComponent<MinionController>().GetMinionState());
		Assert.False(countdown.activeSelf);
		Die();
		Assert.Equal(new[] { "Replay", "Home" }, FailButtons());
		// The death is counted and saved at once.
		Assert.Equal(1, Saved(dir).SaveData_GameOver_Count);
	}

	[Fact]
	public void Death_ReplayRestartsTheFloorOnFullTime_HomeGoesToStageSelect()
	{
		Launch(Player(0, 2));
		Play();
		Go("up");
		Die();
		// StageFailBtn indices follow FailButtons' order: 0 Replay, 1 Home, 2 Next.
		Do("press StageFailBtn 0");
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_PLAY && UI.obj_GamePlay_UI.activeSelf));
		Assert.False(UI.obj_Stage_Fail.activeSelf);
		Assert.Equal(0, Game.N_Floor_Stage_Count);
		Assert.True(UI.Img_TimeBar.fillAmount > 0.98f);
		// A restart puts the hero one unit right of the map's create position.
		Assert.Equal(new Vector3(1, 0, 0), Hero.transform.position - GameObject.Find("ArrayManager").GetComponent<ArrayManager>().g_MinionCreatePos.transform.position);

		Die();
		Do("press StageFailBtn 1");
		Assert.True(WaitFor(() => OnScreen(UI.obj_Btn_Play)));
		Assert.Equal(_ConstData.GAME_STATE_SELECT_STAGE_START, State);
		Assert.False(UI.obj_GamePlay_UI.activeSelf || UI.obj_Stage_Fail.activeSelf);
		Assert.Null(Hero);
	}

	// Dying on the newest floor: from the third death on, the skip (a video) is offered at random; a finished video
	// clears the floor with no record and starts the next one.
	// (A death may also bring an interstitial ad, shown with its placement name.)
	static bool RewardedVideo(string line)
	{
		return line.StartsWith("[UnityAds] Show (default placement)") || line.StartsWith("[AdColony] ShowVideoAd");
	}

	[Fact]
	public void Death_OnTheNewestFloor_OffersASkipByVideoFromTheThirdDeath_WhichUnlocksTheNextFloor()
	{
		string dir = Launch(Player(0, 2));
		Play();
		int deaths = 0;
		// deaths counts the deaths that offered no skip, over at most 8 tries.
		for (; deaths < 8; deaths++)
		{
			Die();
			if (FailButtons().Contains("Next"))
				break;
			Assert.Equal(new[] { "Replay", "Home" }, FailButtons());
			Do("press StageFailBtn 0");
			Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_PLAY && UI.obj_GamePlay_UI.activeSelf));
		}
		// 2 means the skip came on the third death.
		Assert.InRange(deaths, 2, 7);
		Assert.Equal(new[] { "Replay", "Home", "Next", "AD" }, FailButtons());

		Do("press StageFailBtn 2");
		// "inished" matches both Finished and finished.
		Assert.Contains(ServiceLog.Lines, l => RewardedVideo(l) && l.EndsWith("inished"));
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_PLAY && UI.obj_GamePlay_UI.activeSelf, 30));
		Assert.Equal(3, Game.N_Selected_Floor);
		SaveData save = Saved(dir);
		// Floor 3 is unlocked and floor 2 cleared, with no keys paid.
		Assert.Equal((3, 2, 0), (save.SaveData_Unlocked_Floor, save.SaveData_Clear_Floor, save.SaveData_Key_Count));
		// The skip leaves floor 2 with the no-record time (10000 or more), not a real one.
		Assert.Equal(10001f, save.SaveData_Stage[1].BestTime);
	}

	[Fact]
	public void Death_OnAnOlderFloor_OffersNext_WhichGoesUpWithoutAVideo()
	{
		SaveData player = Player(0, 3);
		// Index 1 is floor 2, with a best of 50 s and 3 keys.
		player.SaveData_Stage.AddRange(new[] { new StageSaveData(), new StageSaveData { BestTime = 50, KeyCount = 3 } });
		string dir = Launch(player);
		// Swiping up at the stage select selects the floor below, here 2.
		Do("swipe up", "wait 0.5");
		Assert.Equal(2, Game.N_Selected_Floor);
		Play();
		Die();
		Assert.Equal(new[] { "Replay", "Home", "Next" }, FailButtons());

		Do("press StageFailBtn 2");
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_PLAY && UI.obj_GamePlay_UI.activeSelf, 30));
		Assert.Equal(3, Game.N_Selected_Floor);
		Assert.DoesNotContain(ServiceLog.Lines, RewardedVideo);
		// Next without a video keeps the old best.
		Assert.Equal(50f, Saved(dir).SaveData_Stage[1].BestTime);
	}

	[Fact]
	public void Exit_TheHeroAndEverySurvivorStartTheNextStage_AfterTheLastTheFloorIsCleared_OfflineToo_HomeButtonGoesToStageSelect()
	{
		string dir = Launch(Player(0, 2));
		Play();
		ArrayManager map = GameObject.Find("ArrayManager").GetComponent<ArrayManager>();
		Go("up", "right", "down");
		Assert.Equal(0, Game.N_Floor_Stage_Count);
		Go("left", "down");
		Assert.Equal(0, Game.N_Floor_Stage_Count);   // at the open exit's row, not in it yet
		// A copy, so the next stage's map can be told from this one.
		int[,] first = (int[,])map.g_ObjectTileArray.Clone();
		float time = UI.Img_TimeBar.fillAmount;

		Go("right");
		Assert.True(WaitFor(() => Game.N_Floor_Stage_Count == 1 && State == _ConstData.GAME_STATE_PLAY && UI.obj_GamePlay_UI.activeSelf));
		Assert.NotEqual(first.Cast<int>(), map.g_ObjectTileArray.Cast<int>());
		Assert.Equal(2, Game.N_VictimCount);
		Assert.Equal(new[] { true, true, false }, UI.a_Stage_RedDot.Select(d => d.activeSelf));
		Assert.InRange(UI.Img_TimeBar.fillAmount, time - 0.05f, time);   // the floor's clock goes on
		Assert.Equal(new Vector3(1, 0, 0), Hero.transform.position - map.g_MinionCreatePos.transform.position);

		ClearStage();
		Assert.Equal(2, Game.N_Floor_Stage_Count);
		Do("offline");   // the clear goes on without the rank server
		ClearStage();
		Assert.Equal(_ConstData.GAME_STATE_STAGE_CLEAR, State);
		// Floor 2 is cleared, and the fast run's three keys are paid.
		Assert.Equal((2, 3), (Saved(dir).SaveData_Clear_Floor, Saved(dir).SaveData_Key_Count));
		Assert.True(Saved(dir).SaveData_Stage[1].BestTime < 90);
		Assert.DoesNotContain(ServiceLog.Lines, l => l.Contains("/v4/rank"));
		// Offline, every ranking row reads NO DATA.
		Assert.Equal(Enumerable.Repeat("NO DATA", 5), Ranking());

		Do("press StageClearBtn 2");
		Assert.True(WaitFor(() => OnScreen(UI.obj_Btn_Play)));
		Assert.Equal(_ConstData.GAME_STATE_SELECT_STAGE_START, State);
		Assert.Equal(2, Game.N_Selected_Floor);
		Assert.False(UI.obj_Floor_Clear_Rank.activeSelf);
	}

	static void Record(string uuid, string nickname, float time)
	{
		// Every argument is split on '=', so no value may hold one. table=2 is floor 2's ranking.
		GameServer.Request("POST", "https://game-api.example/v4/rank/nomember_record", new[] { "key=k", "table=2", "uuid=" + uuid, "nickname=" + nickname,
			"country=Korean", "record=" + time, "limit=5", "hash=h", "order=ASC" }.Select(a => new System.Collections.Generic.KeyValuePair<string, string>(a.Split('=')[0], a.Split('=')[1])).ToList());
	}

	static string[] Ranking()
	{
		UIManagerGameScene ui = UI;
		return new[] { ui.t_WorldTop1_ID, ui.t_WorldTop2_ID, ui.t_WorldTop3_ID, ui.t_WorldTop4_ID, ui.t_WorldTop5_ID }.Select(t => t.text).ToArray();
	}

	// Keys by the time left (under 15 % one, under 30 % two, else three), only what beats the floor's own best paid
	// out; a better time is saved and posted (with a decimal point on a device whose decimal separator is a comma),
	// and the ranking shows the world's top five with mine.
	[Fact]
	public void FloorClear_PaysKeysByTimeLeft_OnlyTheGainOverTheBest_PostsABetterTime_ThenNextFloorCostsKeys()
	{
		string dir = Launch(Player(0, 2));
		// Six others are posted: 30, 45, 50, 200, 300 and 400 s. A time near 80 s ranks 4 of 7.
		foreach (var (uuid, time) in new[] { ("a", 30f), ("b", 45f), ("c", 50f), ("d", 200f), ("e", 300f), ("f", 400f) })
			Record(uuid, "P" + uuid, time);
		Play();
		CultureInfo device = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma; the post must still give the server a time it can
		// rank.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			ClearFloor(40);   // the route takes some 41 s of the 90
		}
		finally
		{
			// Restored even if the clear fails, so later tests run in the device culture.
			CultureInfo.CurrentCulture = device;
		}
		Assert.Equal(1, Game.N_keyCount);
		SaveData save = Saved(dir);
		// One key for under 15 % left, counted in the total, the floor's record and the keys ever
		// had.
		Assert.Equal((1, 1, 1), (save.SaveData_Key_Count, save.SaveData_Stage[1].KeyCount, save.SaveData_Had_Key_Count));
		float best = save.SaveData_Stage[1].BestTime;
		Assert.InRange(best, 76.5f, 90f);   // under 15 % left
		Assert.Contains(ServiceLog.Lines, l => l.Contains("POST /v4/rank/nomember_record") && l.Contains("uuid=my-uuid") && l.Contains("rank 4 of 7"));
		Assert.Equal(new[] { "Pa", "Pb", "Pc", "Me", "Pd" }, Ranking());
		Assert.True(UI.obj_Rank_Me_Icon.activeSelf);
		Assert.Equal(UI.t_MyBestRecord_Time.text, UI.t_WorldTop4_Record.text);
		Assert.Equal("200.000 s", UI.t_WorldTop5_Record.text);   // seconds, not wrapped at a minute
		Assert.Equal("2F", UI.t_Cur_Floor.text);
		// Floor 3's price in keys.
		Assert.Equal("2", UI.t_Next_Need_Key_Count.text);

		// With one key of the two needed, Next leaves the clear menu as it was.
		Do("press StageClearBtn 0", "wait 2");   // floor 3 needs two keys
		Assert.Equal((_ConstData.GAME_STATE_STAGE_CLEAR, 1, 2), (State, Game.N_keyCount, Game.N_UnLockedFloorNum));

		// StageClearBtn 1 plays the same floor again.
		Do("press StageClearBtn 1");
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_PLAY && UI.obj_GamePlay_UI.activeSelf));
		Assert.True(UI.Img_TimeBar.fillAmount > 0.98f);
		Assert.Equal(2, Game.N_Selected_Floor);
		ServiceLog.Clear();
		// With no idling, over 30 % is left, worth three keys. The floor already held one, so two
		// are paid: 1 + 2 = 3.
		ClearFloor();
		save = Saved(dir);
		Assert.Equal((3, 3, 3), (save.SaveData_Key_Count, save.SaveData_Stage[1].KeyCount, save.SaveData_Had_Key_Count));
		Assert.True(save.SaveData_Stage[1].BestTime < best - 20);
		// There are still 7 entries, because my new time replaces my old one.
		Assert.Contains(ServiceLog.Lines, l => l.Contains("POST /v4/rank/nomember_record") && l.Contains("rank 2 of 7"));
		Assert.Equal(new[] { "Pa", "Me", "Pb", "Pc", "Pd" }, Ranking());
		Assert.Equal(UI.t_MyBestRecord_Time.text, UI.t_WorldTop2_Record.text);

		Do("press StageClearBtn 0");
		// Next spends floor 3's two keys: 3 - 2 = 1.
		Assert.Equal(1, Game.N_keyCount);
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_PLAY && UI.obj_GamePlay_UI.activeSelf, 30));
		Assert.Equal(3, Game.N_Selected_Floor);
		Assert.Equal((1, 3), (Saved(dir).SaveData_Key_Count, Saved(dir).SaveData_Unlocked_Floor));
	}

	// The season hero (the first of the server's season) is given at a floor clear once, with the present button.
	[Fact]
	public void FloorClear_TheFirstGivesTheSeasonHeroWithThePresentButton_TheNextShowsTheNormalButtons()
	{
		SaveData player = Player(0, 2);
		// Not yet owned, so the first clear gives the season hero.
		player.SaveData_Season_Character_01_Get = false;
		string dir = Launch(player);
		Play();
		ClearFloor();
		// The present button stands where Home would.
		Assert.False(OnScreen(UI.obj_Btn_Rank_Home));
		Assert.True(Saved(dir).SaveData_Season_Character_01_Get);
		Assert.Contains(_ConstData.MINION_TYPE_CHICKENMAN, Saved(dir).SaveData_Character_UnLock);

		// StageClearBtn 4 is the present; the hero can then be chosen.
		Do("press StageClearBtn 4");
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_RANK_CHARACTER && OnScreen(UI.obj_Btn_Select)));
		Do("press SetStateIntroWaitByPlayBtn");
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_STAGE_CLEAR && OnScreen(UI.obj_Btn_Rank_Again)));
		Assert.Equal(_ConstData.MINION_TYPE_CHICKENMAN, Game.SaveData.SaveData_Player_Character);

		// Wait until the buttons are in, then play again.
		Do("wait 1", "press StageClearBtn 1");
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_PLAY && UI.obj_GamePlay_UI.activeSelf));
		ClearFloor();
		Assert.True(OnScreen(UI.obj_Btn_Rank_Home));
		Assert.False(OnScreen(UI.obj_Clear_Btn_Present));
	}

	// Floors 4 and 5: each half zombie grabs a cell off the route; the top floor's clear has no Next, and above it the
	// floor select shows no more floors.
	[Fact]
	public void TopFloors_FourThenFiveClearStageByStage_AfterTheTopNoNextButton_NoMoreFloorsAbove()
	{
		// One key, with floor 4 the newest.
		string dir = Launch(Player(1, 4));
		Play();
		ClearFloor(0, new[] { "up", "right", "down", "right", "up", "right", "down" });
		// Floor 4 is cleared, and 1 + 3 keys are held.
		Assert.Equal((4, 4), (Saved(dir).SaveData_Clear_Floor, Saved(dir).SaveData_Key_Count));
		Assert.True(WaitFor(() => OnScreen(UI.obj_Btn_Rank_Next)));

		ServiceLog.Clear();
		Do("wait 1");   // once the buttons are in
		Play("StageClearBtn 0");
		ClearFloor(0, new[] { "up", "right", "down", "left", "down", "right", "up" });
		Assert.Equal((5, 5, 4), (Saved(dir).SaveData_Unlocked_Floor, Saved(dir).SaveData_Clear_Floor, Saved(dir).SaveData_Key_Count));
		// table=5 is floor 5's ranking.
		Assert.Contains(ServiceLog.Lines, l => l.Contains("POST /v4/rank/nomember_record") && l.Contains("table=5"));
		Assert.True(OnScreen(UI.obj_Btn_Rank_Home));
		Assert.False(OnScreen(UI.obj_Btn_Rank_Next));

		Do("press StageClearBtn 2");
		Assert.True(WaitFor(() => OnScreen(UI.obj_Btn_Play)));
		// Swiping down selects the floor above: 6, beyond the top.
		Do("swipe down", "wait 0.5");
		StageManager stages = GameObject.Find("StageManager").GetComponent<StageManager>();
		Assert.Equal(6, Game.N_Selected_Floor);
		Assert.True(stages.obj_Floor_State[3].activeSelf);
	}

	[Fact]
	public void FloorClear_WithoutABetterTime_PaysTheKeyGain_FetchesTheRanking_GachaButtonOpensTheGacha()
	{
		SaveData player = Player(4, 3);
		// Floor 2 holds a best of 20 s and one key.
		player.SaveData_Stage.AddRange(new[] { new StageSaveData(), new StageSaveData { BestTime = 20, KeyCount = 1 } });
		string dir = Launch(player);
		Record("a", "Pa", 10);
		// My uuid's 20 s is already on the server, along with one faster time.
		Record("my-uuid", "Me", 20);
		ServiceLog.Clear();
		Do("swipe up", "wait 0.5");
		Play();
		ClearFloor(25);   // 15-30 % left: two keys, one more than this floor's
		Assert.Equal(5, Game.N_keyCount);
		// With no better time, the best stays 20. The floor's keys rise to 2, and only the gain of
		// 1 is paid: 4 + 1 = 5.
		Assert.Equal((20f, 2, 5), (Saved(dir).SaveData_Stage[1].BestTime, Saved(dir).SaveData_Stage[1].KeyCount, Saved(dir).SaveData_Key_Count));
		Assert.DoesNotContain(ServiceLog.Lines, l => l.Contains("POST /v4/rank"));
		// With no new time, the ranking is only fetched, by my uuid.
		Assert.Contains(ServiceLog.Lines, l => l.Contains("GET /v4/rank/nomember_info") && l.Contains("uuid=my-uuid"));
		Assert.Equal(new[] { "Pa", "Me", "NO DATA", "NO DATA", "NO DATA" }, Ranking());
		Assert.Equal("20.000 s", UI.t_MyBestRecord_Time.text);
		Assert.NotEqual(UI.t_MyBestRecord_Time.text, UI.t_MyCurRecord_Time.text);
		Assert.False(UI.obj_NextKeySet.activeSelf);

		// StageClearBtn 3 opens the gacha.
		Do("press StageClearBtn 3", "wait 2");
		Assert.Equal(_ConstData.GAME_STATE_CHARACTER_GACHA_START, State);
		Assert.True(OnScreen(UI.obj_Btn_Gacha_Play));
	}

	[Fact]
	public void Pause_FreezesPlay_MusicAndSoundTogglesAreSaved_ResumeRestartAndHome()
	{
		string dir = Launch(Player(0, 2));
		Play();
		Go("up");
		// Paused mid-run, so a frozen hero shows.
		Do("swipe right", "wait 0.3", "press SetGamePause true");
		Vector3 hero = Hero.transform.position;
		float time = UI.Img_TimeBar.fillAmount;
		Do("wait 3");
		Assert.Equal(_ConstData.GAME_STATE_PAUSE, State);
		Assert.True(UI.obj_Game_Pause_UI.activeSelf);
		Assert.Equal((hero, time), (Hero.transform.position, UI.Img_TimeBar.fillAmount));

		AudioSource music = GameObject.Find("AudioManager").GetComponent<AudioManager>().BGM_Game_Play.GetComponent<AudioSource>();
		// PauseBtn 0 toggles music and 1 toggles sound effects; each is saved at once.
		Do("press PauseBtn 0", "press PauseBtn 1");
		Assert.False(music.isPlaying);
		Assert.True(UI.obj_BGM_OFF_ICON.activeSelf && UI.obj_SOUNDEFFECT_OFF_ICON.activeSelf);
		Assert.Equal((false, false), (Saved(dir).SaveData_BGM_ON, Saved(dir).SaveData_SoundEffect_ON));
		Do("press PauseBtn 0");
		Assert.True(music.isPlaying && Saved(dir).SaveData_BGM_ON);

		// PauseBtn 2 resumes.
		Do("press PauseBtn 2", "wait 1");
		Assert.Equal(_ConstData.GAME_STATE_PLAY, State);
		Assert.False(UI.obj_Game_Pause_UI.activeSelf);
		Assert.NotEqual(hero, Hero.transform.position);
		Assert.True(UI.Img_TimeBar.fillAmount < time);

		Do("press SetGamePause true", "press SetGamePause true");   // a second call resumes
		Assert.Equal(_ConstData.GAME_STATE_PLAY, State);
		// PauseBtn 4 restarts the floor.
		Do("wait 30", "press SetGamePause true", "press PauseBtn 4");
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_PLAY && UI.obj_GamePlay_UI.activeSelf));
		Do("wait 9");
		Assert.InRange(UI.Img_TimeBar.fillAmount, 0.89f, 0.91f);   // 9 s of the full 90 again
		// Only the hero is left in the trail.
		Assert.Equal(1, GameObject.Find("MinionArrayManager").GetComponent<MinionArrayManager>().GetSnakeTailCount());   // the rescued survivor is gone

		// PauseBtn 3 goes home.
		Do("press SetGamePause true", "press PauseBtn 3");
		Assert.True(WaitFor(() => OnScreen(UI.obj_Btn_Play)));
		Assert.Equal(_ConstData.GAME_STATE_SELECT_STAGE_START, State);
		Assert.False(UI.obj_Game_Pause_UI.activeSelf || UI.obj_GamePlay_UI.activeSelf);
	}

	[Fact]
	public void HomePause_InPlayShowsTheOverlayAndStopsTime_ATapResumes()
	{
		Launch(Player(0, 2));
		Do("pause", "wait 1");   // at the stage select the app just goes
		Assert.Equal((_ConstData.GAME_STATE_SELECT_STAGE_START, 1f), (State, Time.timeScale));
		Do("resume");
		Play();
		Do("swipe up", "wait 0.3", "pause");
		Vector3 hero = Hero.transform.position;
		float time = UI.Img_TimeBar.fillAmount;
		// Coming back during play shows the home-pause overlay with time stopped.
		Do("wait 3", "resume", "wait 1");
		Assert.Equal((_ConstData.GAME_STATE_HOME_PAUSE, 0f), (State, Time.timeScale));
		Assert.True(UI.obj_Home_Pause_UI.activeSelf);
		Assert.Equal((hero, time), (Hero.transform.position, UI.Img_TimeBar.fillAmount));

		// A tap resumes both play and time.
		Do("tap", "wait 1");
		Assert.Equal((_ConstData.GAME_STATE_PLAY, 1f), (State, Time.timeScale));
		Assert.False(UI.obj_Home_Pause_UI.activeSelf);
		Assert.NotEqual(hero, Hero.transform.position);
		Assert.True(UI.Img_TimeBar.fillAmount < time);
	}
}
