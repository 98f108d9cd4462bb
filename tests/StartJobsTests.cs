// The jobs that run from the start (example/): each test builds the same scene and types the same commands as a player.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;
using static Drive;

public class StartJobsTests
{
	static StageManager Stages { get { return GameObject.Find("StageManager").GetComponent<StageManager>(); } }

	// Starts the program on that save folder (a fresh one if none) and lets the title come in.
	static string Launch(string save = null)
	{
		// Clearing the engine first means a relaunch keeps nothing from the last run except the
		// files in the save folder.
		Engine.Clear();
		// With no folder given, a new temp subdirectory is made, so a first launch starts with an
		// empty folder; the nickname test depends on this when it checks that no file has been
		// written yet.
		Application.persistentDataPath = save ?? Directory.CreateTempSubdirectory("exithero").FullName;
		Scene.Build();
		Do("wait 1");
		return Application.persistentDataPath;
	}

	// A launch on save data with these progress values, at the stage select.
	static void LaunchWith(int keys, int unlocked, int cleared)
	{
		// The first launch names the player so that a save exists, then overwrites three progress
		// values and saves them; the relaunch on the same folder then loads them, and the tap
		// moves past the title to the stage select.
		string save = Launch();
		Do("tap", "type Hero", "press SubmitInputField");
		Game.SaveData.SaveData_Key_Count = keys;
		Game.SaveData.SaveData_Unlocked_Floor = unlocked;
		Game.SaveData.SaveData_Clear_Floor = cleared;
		Game.Save();
		Launch(save);
		Do("tap", "wait 1");
	}

	static string FloorInfo()
	{
		// Gives the name at the index of the first active object in obj_Floor_State, in that
		// order, or "none" while the info panel is hidden.
		return Stages.obj_Floor_Info.activeSelf ? new[] { "locked", "current", "cleared", "no more" }[Array.FindIndex(Stages.obj_Floor_State, s => s.activeSelf)] : "none";
	}

	[Fact]
	public void Launch_ShowsTheTitle_ATapMovesItOut()
	{
		Launch();
		Assert.Equal(_ConstData.GAME_STATE_SELECT_STAGE_START, State);
		Assert.True(OnScreen(UI.obj_MainTitleImg));
		Assert.True(UI.obj_TabToStart.activeInHierarchy);

		Do("tap", "wait 1");

		Assert.False(OnScreen(UI.obj_MainTitleImg));
		Assert.False(UI.obj_TabToStart.activeInHierarchy);
	}

	[Fact]
	public void FirstLaunch_AsksANickname_SavesIt_AndTheNextLaunchGoesToStageSelect()
	{
		string save = Launch();
		Do("tap");
		Assert.True(UI.obj_iField_Nickname.activeInHierarchy);

		// An empty submit keeps the field open, sets no nickname and writes no file.
		Do("press SubmitInputField");
		Assert.True(UI.obj_iField_Nickname.activeInHierarchy);
		Assert.False(Game.SaveData.SaveData_HasNickName);
		Assert.Empty(Directory.GetFiles(save));

		// The step is raised so that 2200 waits cover 2200 s quickly, and it is restored before
		// typing so that later waits run at the usual step.
		float step = Engine.FixedStep;
		Engine.FixedStep = 1f;   // typed after 2,147 s: the unique ID's microseconds of play outgrow an int
		Do("wait 2200");
		Engine.FixedStep = step;
		Do("type Hero", "press SubmitInputField", "wait 1");
		Assert.False(UI.obj_iField_Nickname.activeInHierarchy);
		Assert.Equal("Hero", Game.SaveData.SaveData_NickName);
		Assert.NotEmpty(Directory.GetFiles(save));
		Assert.Equal("current", FloorInfo());
		Assert.True(new[] { UI.obj_Btn_Play, UI.obj_Btn_LeaderBoard, UI.obj_Btn_Achievement, UI.obj_Btn_Gacha_Main, UI.obj_Btn_Setting }.All(OnScreen));
		// The panel's world position is turned into screen pixels, and its x must lie between 0
		// and Screen.width.
		float x = Stages.MainCamera.WorldToScreenPoint(Stages.obj_SelectCharacterPanel.transform.position).x;
		Assert.True(Stages.obj_SelectCharacterPanel.activeInHierarchy && x >= 0 && x <= Screen.width);

		Launch(save);
		Do("tap", "wait 1");
		Assert.False(UI.obj_iField_Nickname.activeInHierarchy);
		Assert.Equal("Hero", Game.SaveData.SaveData_NickName);
		Assert.Equal("current", FloorInfo());
		Assert.True(OnScreen(UI.obj_Btn_Play));
	}

	[Fact]
	public void StageSelect_SwipesPickAFloorBetweenOneAndTheFloorAfterTheLastCleared()
	{
		// Zero keys, with floor 1 unlocked and cleared, so the swipes can only reach floors 1 and
		// 2.
		LaunchWith(0, 1, 1);
		Assert.Equal(1, Game.N_Selected_Floor);
		Assert.Equal("cleared", FloorInfo());

		Do("swipe down", "wait 0.5");
		Assert.Equal(2, Game.N_Selected_Floor);
		Assert.Equal("locked", FloorInfo());
		Assert.Equal("" + Game.N_Next_Floor_Need_Key_Count, Stages.t_Need_Key_Count.text);

		Do("swipe down", "wait 0.5");
		// A second swipe down stays on 2, the floor after the last cleared.
		Assert.Equal(2, Game.N_Selected_Floor);

		Do("swipe up", "wait 0.5", "swipe up", "wait 0.5");
		Assert.Equal(1, Game.N_Selected_Floor);
		Assert.Equal("cleared", FloorInfo());
	}

	[Fact]
	public void PlayButton_RunsTheElevatorReadyGo_ThenPlaysTheMapOfThatFloor()
	{
		Launch();
		Do("tap", "type Hero", "press SubmitInputField", "wait 1", "press SetStateIntroWaitByPlayBtn");

		Assert.True(WaitFor(() => Stages.obj_Elevator_Inside.activeSelf));
		Assert.True(WaitFor(() => UI.obj_Ready.activeSelf && UI.t_Ready.text == "READY"));
		Assert.Equal("1F", UI.t_Floor.text);
		Assert.True(WaitFor(() => UI.t_Ready.text == "GO"));
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_PLAY));
		AssertMapOfFloor(1);
	}

	[Fact]
	public void PlayButton_OnALockedFloor_SpendsItsKeys_OrDoesNotStartWithTooFew()
	{
		LaunchWith(0, 1, 1);
		// The key cost is read while the save holds zero keys, so the first press has too few
		// keys.
		int need = Game.N_Next_Floor_Need_Key_Count;
		Do("swipe down", "wait 0.5", "press SetStateIntroWaitByPlayBtn", "wait 3");
		Assert.Equal(_ConstData.GAME_STATE_SELECT_STAGE_START, State);
		Assert.Equal(1, Game.N_UnLockedFloorNum);
		Assert.False(Stages.obj_Elevator_Inside.activeSelf);

		// With need + 2 keys, the unlock spends exactly need keys and leaves 2.
		LaunchWith(need + 2, 1, 1);
		Do("swipe down", "wait 0.5", "press SetStateIntroWaitByPlayBtn");
		Assert.Equal(2, Game.SaveData.SaveData_Unlocked_Floor);
		Assert.Equal(2, Game.SaveData.SaveData_Key_Count);
		// A suggestion popup may come before play; it is closed if it shows.
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_SUGGEST_PREMINUM_CHARACTER || State == _ConstData.GAME_STATE_PLAY));
		if (State == _ConstData.GAME_STATE_SUGGEST_PREMINUM_CHARACTER)
			Do("press ClosePopupUI");
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_PLAY));
		AssertMapOfFloor(2);
	}

	// The grid holds one of the floor's stage maps (bottom row first; the closed exit is 62).
	static void AssertMapOfFloor(int floor)
	{
		int[,] grid = GameObject.Find("ArrayManager").GetComponent<ArrayManager>().g_ObjectTileArray;
		int h = grid.GetLength(0), w = grid.GetLength(1);
		// The check passes if any of stages 1 to 3 matches; for example, floor 2 stage 3 reads
		// stage_000203.json.
		Assert.Contains(Enumerable.Range(1, 3), stage =>
		{
			string path = Path.Combine(Engine.ResourcesFolder, "StageJson", "stage_" + floor.ToString("0000") + stage.ToString("00") + ".json");
			int[] data = JsonDocument.Parse(File.ReadAllText(path)).RootElement.GetProperty("layers")[0].GetProperty("data").EnumerateArray().Select(e => e.GetInt32()).ToArray();
			// The grid's row 0 is the top, so entry k goes to row h-1-k/w and column k%w; with
			// w=10 and h=8, k=12 lands on row 6, column 2. The closed exit is expected as a blank
			// tile.
			return Enumerable.Range(0, h * w).All(k => grid[h - 1 - k / w, k % w] == (data[k] == _ConstData.MAP_TILE_END ? _ConstData.MAP_TILE_BLANK : data[k]));
		});
		Assert.NotNull(GameObject.FindWithTag("HeadMinion"));
	}
}
