// The game data under src/Assets/Resources/StageJson as ArrayManager reads it: FloorDB (one record per floor) and the
// stage maps (layers[0].data, top row first, so grid row 0 is the bottom row with the start at column 1).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageMapTests
{
	static ArrayManager Map { get { return GameObject.Find("ArrayManager").GetComponent<ArrayManager>(); } }

	// The scene with the hero spawned at (0, 1), as every flow does before a map is loaded.
	static void BuildSceneOnFloor(int floor, int unlocked)
	{
		Engine.Clear();
		// A fresh save folder per test, so no save file from an earlier test is read.
		Application.persistentDataPath = Directory.CreateTempSubdirectory("exithero").FullName;
		Scene.Build();
		GameManager.Instance.N_Selected_Floor = floor;
		GameManager.Instance.N_UnLockedFloorNum = unlocked;
		GameObject.Find("MinionArrayManager").GetComponent<MinionArrayManager>().FirstNewAddMinions(0, 1);
	}

	[Fact]
	public void FloorDBGivesTheFloorsTimeSightAndStagesAndTheNextFloorsKeyCost()
	{
		BuildSceneOnFloor(2, 2);

		Map.SetFloorStageData(2);

		GameManager gm = GameManager.Instance;
		Assert.Equal(6, gm.N_NoMoreFloorNum);
		Assert.Equal(90f, gm.F_FloorLimitTime);
		Assert.Equal(3, gm.N_Floor_Stage_Play_Count);
		Assert.Equal(4, gm.N_PlayerSightRange);
		Assert.Equal(2, gm.N_Next_Floor_Need_Key_Count);
		// The floor's stage counter starts at 0 after its data is loaded.
		Assert.Equal(0, gm.N_Floor_Stage_Count);
	}

	[Fact]
	public void FloorOneStagesAreReadBottomRowFirstWithStartWallsSurvivorsAndClosedExit()
	{
		BuildSceneOnFloor(1, 1);
		ArrayManager map = Map;
		map.SetFloorStageData(1);
		Assert.Equal(60f, GameManager.Instance.F_FloorLimitTime);
		Assert.Equal(1, GameManager.Instance.N_Next_Floor_Need_Key_Count);

		// Each stage by the row of its exit: the tutorial's last run goes right along that row into the exit at column 8.
		var survivors = new Dictionary<int, (int y, int x, int type)[]> {
			{ 3, new[] { (6, 1, _ConstData.MAP_TILE_VICTIM_LADY_01) } },
			{ 2, new[] { (8, 4, _ConstData.MAP_TILE_VICTIM_MAN_01) } },
			{ 4, new[] { (2, 1, _ConstData.MAP_TILE_VICTIM_LADY_01), (5, 4, _ConstData.MAP_TILE_VICTIM_MAN_01) } } };
		var exitRows = new List<int>();
		for (int stage = 0; stage < 3; stage++)
		{
			// Cleared before each load, so each stage is read onto an empty map.
			map.AllClearMapTile();
			map.SetMapLevelAndData(1, stage);
			int[,] grid = map.g_ObjectTileArray;
			// The door's offset from the minion spawn point gives its grid cell: x is the column,
			// z the row. For example, an offset of (8, 0, 3) means row 3.
			Vector3 door = map.obj_MapTile_ExitDoor.transform.position - map.g_MinionCreatePos.transform.position;
			int row = (int)System.Math.Round(door.z);
			exitRows.Add(row);

			Assert.Equal(8, (int)System.Math.Round(door.x));
			// The exit cell itself holds blank, since the door is a separate object.
			Assert.Equal(_ConstData.MAP_TILE_BLANK, grid[row, 8]);
			Assert.Equal(_ConstData.MAP_TILE_WALL_RIGHT_NORMAL_01, grid[row, 9]);
			Assert.All(Enumerable.Range(1, 7), x => Assert.True(grid[row, x] < 51));
			Assert.Equal(_ConstData.MAP_TILE_START, grid[0, 1]);
			Assert.Equal(_ConstData.MAP_TILE_WALL_LEFT_BOTTOM_CORNER, grid[0, 0]);
			Assert.Equal(_ConstData.MAP_TILE_WALL_BOTTOM_NORMAL, grid[0, 2]);
			Assert.Equal(_ConstData.MAP_TILE_WALL_LEFT_FRONT_CORNER, grid[9, 0]);
			Assert.Equal(_ConstData.MAP_TILE_WALL_RIGHT_FRONT_CORNER, grid[9, 9]);
			Assert.All(survivors[row], s => Assert.Equal(s.type, grid[s.y, s.x]));
			// The count matches this stage's survivors alone, so it is reset on every load rather
			// than summed.
			Assert.Equal(survivors[row].Length, GameManager.Instance.N_VictimCount);
		}
		// Each stage has its own exit row, so every survivors entry is checked exactly once,
		// whatever the stage order.
		Assert.Equal(new[] { 2, 3, 4 }, exitRows.OrderBy(r => r));
	}
}
