// Gameplay jobs from the start (example/): the floor-1 tutorial, steering by swipes, rescue, weapons and zombies, boost.
// Play seeds the draw of the floor's stage order (0 unless a test needs a given map); each floor's maps share one route,
// and the hero's stops are checked against the loaded grid.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Drive;

public class GameplayTests
{
	static MinionArrayManager Minions { get { return GameObject.Find("MinionArrayManager").GetComponent<MinionArrayManager>(); } }
	/// <summary>
	/// Indexed rows first, as [y, x].
	/// </summary>
	static int[,] Grid { get { return GameObject.Find("ArrayManager").GetComponent<ArrayManager>().g_ObjectTileArray; } }
	/// <summary>
	/// The trail's first member is the hero.
	/// </summary>
	static MinionController Hero { get { return Minions.arraySnakeMinions[0]; } }
	static (int, int) Cell { get { return (Hero.GetCurYPos(), Hero.GetCurXPos()); } }

	// A player on that floor (unlocked) with that hero presses Play; returns when the stage is in play.
	static void Play(int floor, int hero = _ConstData.MINION_TYPE_SECURITY, int seed = 0)
	{
		Engine.Clear();
		Application.persistentDataPath = Directory.CreateTempSubdirectory("exithero").FullName;
		Scene.Build();
		// The first launch makes a new player by typing a nickname. The save is then set and the
		// game relaunched on it.
		Do("wait 1", "tap", "type Hero", "press SubmitInputField");
		Game.SaveData.SaveData_Unlocked_Floor = floor;
		Game.SaveData.SaveData_Clear_Floor = floor - 1;
		Game.SaveData.CheckCharacterUnlock(hero);
		Game.SaveData.SaveData_Player_Character = hero;
		Game.Save();
		Engine.Clear();
		Scene.Build();
		Do("wait 1", "tap", "wait 1");
		// Seeded just before Play, which draws the floor's stage order.
		UnityEngine.Random.InitState(seed);
		Do("press SetStateIntroWaitByPlayBtn");
		// The premium offer may show first; if so, it is closed.
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_SUGGEST_PREMINUM_CHARACTER || State == _ConstData.GAME_STATE_PLAY));
		if (State == _ConstData.GAME_STATE_SUGGEST_PREMINUM_CHARACTER)
			Do("press ClosePopupUI");
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_PLAY));
	}

	// Where a run from the hero's cell in that direction ends: before the first wall, prop or closed exit (codes >= 51).
	static (int, int) RunEnd(int dy, int dx)
	{
		(int y, int x) = Cell;
		while (Grid[y + dy, x + dx] < 51)
			(y, x) = (y + dy, x + dx);
		return (y, x);
	}

	// Swipes and lets the hero run to its stop.
	static void Swipe(string direction)
	{
		// 3 s is taken as long enough for any run to end.
		Do("swipe " + direction, "wait 3");
	}

	// On floor 1 each hint waits for its own swipe (up, right, down, left), then the boost popup, then a right swipe
	// that freezes the hero and a second one that boosts it; only then the pause button shows and the clock runs.
	[Fact]
	public void FloorOneTutorial_HintsUpRightDownLeft_BoostPopup_DoubleSwipe_ThenTheTimerStarts()
	{
		Play(1);
		UIManagerGameScene ui = UI;
		Assert.True(ui.obj_Tutorial_UI.activeSelf && ui.obj_Tutor_Hand_Up_Right_01.activeSelf);
		Assert.False(ui.obj_Btn_Pause.activeSelf);

		Do("swipe right", "wait 1");
		Assert.Equal((0, 1), Cell);
		Assert.Equal(2, ui.n_Tutorial_Step);

		(int, int) end = RunEnd(1, 0);
		Swipe("up");
		Assert.Equal(end, Cell);
		Assert.Equal(5, ui.n_Tutorial_Step);
		// A swipe the tutorial does not ask for is ignored.
		Do("swipe down", "wait 1");
		Assert.Equal(end, Cell);

		end = RunEnd(0, 1);
		Swipe("right");
		Assert.Equal(end, Cell);
		Assert.True(ui.obj_Tutorial_UI.activeSelf && ui.obj_Tutor_Hand_Down_Left_01.activeSelf && !ui.obj_Tutor_Hand_Up_Right_01.activeSelf);
		Assert.Equal(8, ui.n_Tutorial_Step);

		end = RunEnd(-1, 0);
		Swipe("down");
		Assert.Equal(end, Cell);
		Assert.Equal(11, ui.n_Tutorial_Step);

		end = RunEnd(0, -1);
		Swipe("left");
		Assert.Equal(end, Cell);
		Assert.True(ui.obj_Tutorial_Boost.activeSelf);
		// The clock has not started yet.
		Assert.Equal(1f, ui.Img_TimeBar.fillAmount);

		Do("press CloseBoostPopup", "wait 0.5");
		Assert.False(ui.obj_Tutorial_Boost.activeSelf);
		Assert.True(ui.obj_Tutor_Boost_X1.activeSelf);
		// The first right swipe freezes the hero; the second boosts it.
		Do("swipe right", "wait 1");
		Assert.Equal(_ConstData.GAME_STATE_TUTORIAL, State);
		Assert.True(ui.obj_Tutor_Boost_X2.activeSelf);
		end = Cell;
		Do("wait 1");
		Assert.Equal(end, Cell);

		Do("swipe right");
		// The boost doubles the speed of 3 to 6.
		Assert.Equal(6f, Game.F_MinionMoveSpeed);
		Do("wait 0.5");
		Assert.False(ui.obj_Tutorial_UI.activeSelf);
		Assert.True(ui.obj_Btn_Pause.activeSelf);
		Assert.True(ui.Img_TimeBar.fillAmount < 1f);
	}

	// On floor 2 (no tutorial) the first move is always up; a reversal mid-run takes the hero back; each run ends at a wall.
	[Fact]
	public void Swipes_RunTheHeroCellByCellUntilAWall_ReversalsAndTurnsWork()
	{
		Play(2);
		Do("swipe right", "wait 1");
		Assert.Equal((0, 1), Cell);

		// Reversed once it reaches row 3, the hero runs back down to row 1.
		Do("swipe up");
		Assert.True(WaitFor(() => Hero.GetYPos() == 3));
		Swipe("down");
		Assert.Equal((1, 1), Cell);

		(int, int) end = RunEnd(1, 0);
		Swipe("up");
		Assert.Equal(end, Cell);
		end = RunEnd(0, 1);
		Swipe("right");
		Assert.Equal(end, Cell);
		end = RunEnd(0, -1);
		Swipe("left");
		Assert.Equal(end, Cell);
	}

	// The tutorial as a player does it; its stage ends in the exit and the floor's next stage starts.
	static void PlayTutorial()
	{
		foreach (string d in new[] { "up", "right", "down", "left" })
			Swipe(d);
		Do("press CloseBoostPopup", "wait 0.5", "swipe right", "wait 1", "swipe right");
		Assert.True(WaitFor(() => Game.N_Floor_Stage_Count == 1 && UI.obj_GamePlay_UI.activeSelf));
	}

	// On floor 1's second stage a turn mid-run into the exit row stops before the closed exit; the tutorial's route then
	// picks up every survivor into the trail, the last one opens the exit, and the hero and trail leave through it.
	[Fact]
	public void Survivors_JoinTheTrail_TheLastOneOpensTheExit()
	{
		Play(1);
		PlayTutorial();
		// grid is the map's own array, so it shows the exit opening later.
		int[,] grid = Grid;
		// The exit's row is the first from row 1 whose column 8 is blank while the exit is closed.
		int row = 1;
		while (grid[row, 8] != _ConstData.MAP_TILE_BLANK)
			row++;
		int victims = Game.N_VictimCount;
		int saved = Game.SaveData.SaveData_Save_Survivor_Count;

		Do("swipe up");
		Assert.True(WaitFor(() => Hero.GetYPos() == row, 5));
		Swipe("right");
		// The run stops at column 7, before the closed exit.
		Assert.Equal((row, 7), Cell);
		Swipe("left");
		Assert.Equal((row, 1), Cell);

		foreach (string d in new[] { "up", "right", "down", "left" })
			Swipe(d);
		// The trail less the hero holds every survivor of the stage.
		Assert.Equal(victims, Minions.GetSnakeTailCount() - 1);
		Assert.Equal(saved + victims, Game.SaveData.SaveData_Save_Survivor_Count);
		Assert.Equal(_ConstData.MAP_TILE_END, grid[row, 8]);
		Assert.True(GameObject.Find("ArrayManager").GetComponent<ArrayManager>().obj_ExitLight.activeSelf);

		Do("swipe right");
		Assert.True(WaitFor(() => Game.N_Floor_Stage_Count == 2, 8));
	}

	// On floor 2 the axe on the way up is picked up; the zombie on the top row dies under it, the axe is spent, and the
	// kill is saved. The timberman's chainsaw is lost 3 s after the pickup; touching the zombie without it kills the hero.
	// The super robot picks up his own weapon, the beam saber, on the same way up.
	[Fact]
	public void AWeaponKillsAZombieOnce_WithoutOneTheZombieKillsTheHero()
	{
		Play(2);
		Swipe("up");
		Assert.True(Minions.GetIsHadWeapon());
		Swipe("right");
		Assert.False(Minions.GetIsHadWeapon());
		Assert.Equal(1, Game.SaveData.SaveData_Kill_Zombie_Count);
		// The kill is already in the save file, the folder's only file.
		Assert.Contains("\"SaveData_Kill_Zombie_Count\": 1,", File.ReadAllText(Directory.GetFiles(Application.persistentDataPath)[0]));
		Assert.Equal(_ConstData.GAME_STATE_PLAY, State);

		Play(2, _ConstData.MINION_TYPE_TIMBERMAN);
		Swipe("up");
		Assert.True(Minions.GetIsHadWeapon());
		Do("wait 2");
		Assert.False(Minions.GetIsHadWeapon());
		Swipe("right");
		Assert.Equal(MinionState.DIE_ON, Hero.GetMinionState());
		Assert.Equal(_ConstData.GAME_STATE_OVER_START, State);
		Assert.Equal(0, Game.SaveData.SaveData_Kill_Zombie_Count);

		Play(2, _ConstData.MINION_TYPE_SUPERROBOT);
		Swipe("up");
		Assert.True(Minions.GetIsHadWeapon());
	}

	// A second swipe the same way boosts once per stage while the gauge drains. On floor 4 (an axe, then a zombie, up
	// the first column) the SWAT hero instead spends 2 of 10 shots on a bullet that kills the zombie before the hero
	// touches it (a shot kill is not counted). On floor 3's first stage (an axe up the first column, a zombie to the right
	// of its end) the Samurai's boost ignores the axe and slays the zombie it runs into without a weapon.
	[Fact]
	public void ASecondSwipeTheSameWay_BoostsOncePerStage_TheSwatShoots_TheSamuraiSlays()
	{
		Play(2);
		Assert.Equal(1f, UI.Img_CoolBoost.fillAmount);
		Do("swipe up", "swipe up");
		Assert.Equal(6f, Game.F_MinionMoveSpeed);
		Do("wait 1.5");
		Assert.InRange(UI.Img_CoolBoost.fillAmount, 0.3f, 0.7f);
		// About 3.5 s after the boost it ends and the gauge is empty; a second boost in the same
		// stage is refused.
		Do("wait 2");
		Assert.Equal(3f, Game.F_MinionMoveSpeed);
		Assert.Equal(0f, UI.Img_CoolBoost.fillAmount);
		Do("swipe right", "swipe right");
		Assert.Equal(3f, Game.F_MinionMoveSpeed);

		Play(4, _ConstData.MINION_TYPE_SWAT);
		float speed = Game.F_MinionMoveSpeed;
		Do("swipe up", "swipe up");
		// Two of ten shots are spent: 1 - 0.2 = 0.8.
		Assert.Equal(0.8f, UI.Img_CoolBoost.fillAmount, 3);
		Assert.Equal(speed, Game.F_MinionMoveSpeed);
		Do("wait 1");
		// Past row 3 and still armed: the bullet killed the zombie before the hero reached it, so
		// the axe was not used.
		Assert.True(Cell.Item1 > 3 && Minions.GetIsHadWeapon());
		Assert.Equal(0, Game.SaveData.SaveData_Kill_Zombie_Count);
		Assert.Equal(_ConstData.GAME_STATE_PLAY, State);

		Play(3, _ConstData.MINION_TYPE_SAMURAI);
		// The zombie that the boosted run meets after the turn right.
		Assert.Equal(_ConstData.MAP_TILE_ZOMBIE_01, Grid[5, 2]);
		Do("swipe up", "swipe up", "wait 0.5");
		Assert.True(Minions.GetSamuraiBoost());
		Assert.False(Minions.GetIsHadWeapon());
		Swipe("right");
		Assert.Equal(1, Game.SaveData.SaveData_Kill_Zombie_Count);
		Assert.Equal(_ConstData.GAME_STATE_PLAY, State);
	}

	// On floor 2, along the maps' route, the gas zombie's puff makes a hero entering its cloud within 0.7 s dizzy (speed 1
	// for 3 s), later it does nothing; the half zombie's grab cell in front of it kills the hero. On floor 5's first stage
	// the timberman, his chainsaw gone, runs into the gas zombie, which lunges onto him in 1.2 s.
	[Fact]
	public void GasMakesTheHeroDizzyOnlyWhileItLasts_TheHalfZombiesGrabKills()
	{
		foreach (float late in new[] { 0f, 0.8f })
		{
			Play(2);
			foreach (string d in new[] { "up", "right", "down" })
				Swipe(d);
			Animator gas = Clip("CreateBlownGas");
			// Steps until the time since the clip's event equals late, to within 0.011 s.
			while (Math.Abs(Time.time - gas.Host_EventAt - late) > 0.011f)
				Engine.Step();
			Do("swipe left", "wait 0.3");
			// At 0 s the cloud makes the hero dizzy (speed 1); 0.8 s is past its 0.7 s, so the
			// speed stays 3.
			Assert.Equal(late > 0 ? 3f : 1f, Game.F_MinionMoveSpeed);
		}
		Do("wait 1");
		Assert.Equal(3, Game.SaveData.SaveData_Kill_Zombie_Count);

		// Runs into the half zombie's grab cell.
		Swipe("up");
		Assert.Equal(MinionState.DIE_ON, Hero.GetMinionState());
		Assert.Equal(_ConstData.GAME_STATE_OVER_START, State);

		Play(5, _ConstData.MINION_TYPE_TIMBERMAN);
		Transform gasZombie = Clip("CreateBlownGas").GetComponentInParent<MonsterManager>().transform;
		// Boost, wait 7 s for the chainsaw to go, then run right into the gas zombie.
		Do("swipe up", "swipe up", "wait 7", "swipe right");
		Assert.True(WaitFor(() => State == _ConstData.GAME_STATE_OVER_START, 3));
		Do("wait 1.3");
		Assert.True(Vector3.Distance(Hero.transform.position, gasZombie.position) < 0.001f);
	}

	// Floor 4 stage 1, seeded (the blood zombie faces the first column, its acid's spot two cells ahead): from 0.5 to
	// 1.6 s after a spit the acid kills the hero running up through that spot, armed or not; at other times it runs past.
	[Fact]
	public void BloodAcidKillsOnlyWhileItLies()
	{
		foreach (float spit in new[] { 0.34f, 2.09f })   // the hero reaches the spot about 1.96 s after the swipe
		{
			Play(4, seed: 2);
			Assert.Equal(_ConstData.MAP_TILE_ZOMBIE_BLOOD_RIGHT, Grid[6, 3]);
			Animator blood = Clip("CreateBloodAcid");
			while (Math.Abs(Time.time - blood.Host_EventAt - spit) > 0.011f)
				Engine.Step();
			Swipe("up");
			Assert.Equal(spit < 1 ? _ConstData.GAME_STATE_PLAY : _ConstData.GAME_STATE_OVER_START, State);
		}
		Assert.Equal(MinionState.DIE_ON, Hero.GetMinionState());
	}

	// The alive model's clip of the zombie on the map whose animation event is that one.
	static Animator Clip(string clipEvent)
	{
		// The private array is read by reflection and empty slots are skipped. First throws when
		// no clip has that event.
		var zombies = (MonsterManager[])typeof(MonsterArrayManager).GetField("a_MonsterObjArray", BindingFlags.NonPublic | BindingFlags.Instance)
			.GetValue(GameObject.Find("MonsterArrayManager").GetComponent<MonsterArrayManager>());
		return zombies.Where(z => z != null).Select(z => z.GetComponentInChildren<Animator>()).First(a => a != null && a.Host_EventMethod == clipEvent);
	}
}
