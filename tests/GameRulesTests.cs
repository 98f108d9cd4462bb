/*
 * Tests of GameManager's saved progress, run in the "Engine" xUnit collection so they never run in
 * parallel with others in that collection. Each test first calls FreshWorld to get an empty save
 * folder and then StartGameManager, changes SaveData, and calls Save. RestartGame then clears the
 * engine but keeps the same folder, so the new manager can only know what was written to disk. Key
 * spending goes through a UIManagerGameScene that is built by hand, which keeps GameManager's
 * count in step with an on-screen Text.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Rules held by GameManager and its save data: what is saved comes back, a character is new only once,
// keys are never spent below zero.
[Collection("Engine")]
public class GameRulesTests
{
	static string FreshWorld()
	{
		Engine.Clear();
		// A new GUID-named folder under the system temp path means no test can read a save left by
		// another test or an earlier run.
		string folder = Path.Combine(Path.GetTempPath(), "ExitHeroTests", Guid.NewGuid().ToString("N"));
		// This must be set before StartGameManager so the new manager reads and writes its save in
		// this folder.
		Application.persistentDataPath = folder;
		return folder;
	}

	// A new launch: the object "GameManager" is created and its Awake loads the save file.
	static GameManager StartGameManager()
	{
		return new GameObject("GameManager").AddComponent<GameManager>();
	}

	static GameManager RestartGame(string folder)
	{
		Engine.Clear();
		// The path is set again after Engine.Clear so the relaunched manager looks in the folder
		// the previous one saved to.
		Application.persistentDataPath = folder;
		return StartGameManager();
	}

	[Fact]
	public void SavedProgressComesBackOnTheNextLaunch()
	{
		string folder = FreshWorld();
		GameManager gm = StartGameManager();

		gm.SaveData.SaveData_Key_Count = 12;
		gm.SaveData.SaveData_Unlocked_Floor = 3;
		gm.SaveData.SaveData_Clear_Floor = 2;
		gm.SaveData.SaveData_NickName = "Tester";
		gm.SaveData.SaveData_HasNickName = true;
		gm.SaveData.SaveData_BGM_ON = false;
		gm.SaveData.SaveData_Player_Character = _ConstData.MINION_TYPE_SAMURAI;
		gm.SaveData.SaveData_Purchased_AD_Remove = true;
		gm.SaveData.CheckCharacterUnlock(_ConstData.MINION_TYPE_SAMURAI);
		gm.SaveData.GetStageSaveData(1).BestTime = 42.5f;
		gm.SaveData.GetStageSaveData(1).KeyCount = 2;
		gm.Save();

		GameManager loaded = RestartGame(folder);

		// After a relaunch, the new component must be the one that GameManager.Instance returns.
		Assert.Same(loaded, GameManager.Instance);
		Assert.Equal(12, loaded.N_keyCount);
		Assert.Equal(3, loaded.N_UnLockedFloorNum);
		Assert.Equal(2, loaded.N_ClearedFloorNum);
		Assert.Equal("Tester", loaded.SaveData.SaveData_NickName);
		Assert.True(loaded.SaveData.SaveData_HasNickName);
		Assert.False(loaded.B_BGM_On);
		// Sound effects were never switched off, so after the load they still read as on.
		Assert.True(loaded.B_SoundEffect_On);
		Assert.Equal(_ConstData.MINION_TYPE_SAMURAI, loaded.N_PlayerCharacter);
		Assert.True(loaded.SaveData.SaveData_Purchased_AD_Remove);
		Assert.Equal(1, Array.Find(loaded.g_Character_Data, c => c.n_TypeNum == _ConstData.MINION_TYPE_SAMURAI).n_unLocked);
		Assert.Equal(42.5f, loaded.SaveData.GetStageSaveData(1).BestTime);
		Assert.Equal(2, loaded.SaveData.GetStageSaveData(1).KeyCount);
		// a floor never played has no record and no keys
		Assert.True(loaded.SaveData.GetStageSaveData(0).BestTime >= 10000f);
		Assert.Equal(0, loaded.SaveData.GetStageSaveData(0).KeyCount);
	}

	[Fact]
	public void ACharacterIsNewOnlyOnceEvenAfterRelaunch()
	{
		string folder = FreshWorld();
		GameManager gm = StartGameManager();

		Assert.False(gm.SaveData.CheckCharacterUnlock(_ConstData.MINION_TYPE_SECURITY)); // the first hero is owned from the start
		// The first check of a locked hero returns true (new), and the next check of the same hero
		// returns false.
		Assert.True(gm.SaveData.CheckCharacterUnlock(_ConstData.MINION_TYPE_NURSE));
		Assert.False(gm.SaveData.CheckCharacterUnlock(_ConstData.MINION_TYPE_NURSE));
		gm.Save();

		GameManager loaded = RestartGame(folder);

		Assert.False(loaded.SaveData.CheckCharacterUnlock(_ConstData.MINION_TYPE_NURSE));
		Assert.Equal(1, Array.Find(loaded.g_Character_Data, c => c.n_TypeNum == _ConstData.MINION_TYPE_NURSE).n_unLocked);
		// The chef was never checked, so it is still locked after the relaunch.
		Assert.Equal(0, Array.Find(loaded.g_Character_Data, c => c.n_TypeNum == _ConstData.MINION_TYPE_CHEF).n_unLocked);
	}

	[Fact]
	public void AfterUnlockingAllNoCharacterIsNewOrLocked()
	{
		FreshWorld();
		GameManager gm = StartGameManager();

		gm.SaveData.CharacterAllUnlock();
		// The loop reads g_Character_Data, so CharacterUnlockCheck runs after the save-data unlock
		// and before the loop.
		gm.CharacterUnlockCheck();

		foreach (_ConstData.g_Character_Struct character in gm.g_Character_Data)
		{
			Assert.Equal(1, character.n_unLocked);
			Assert.False(gm.SaveData.CheckCharacterUnlock(character.n_TypeNum));
		}
	}

	[Fact]
	public void KeysAreNeverSpentBelowZero()
	{
		string folder = FreshWorld();
		GameManager gm = StartGameManager();

		// UIManagerGameScene spends the keys; its object stays inactive so its scene lookups (Awake) do not run.
		GameObject uiObject = new GameObject("UI_Manager_Script");
		uiObject.SetActive(false);
		UIManagerGameScene ui = uiObject.AddComponent<UIManagerGameScene>();
		ui.t_PlayerKey = new GameObject("t_PlayerKey").AddComponent<Text>();

		gm.N_keyCount = 5;
		// With 5 keys held, a request for 7 is refused by both spending paths and the count stays
		// at 5.
		Assert.False(ui.MinusPlayerKey(7));                 // floor unlock needing more keys than held
		Assert.False(ui.GachaMinusPlayerKey(7));            // gacha draw
		Assert.Equal(5, gm.N_keyCount);

		// Spending exactly the number of keys held is allowed and leaves 0, and after that even 1
		// key is refused.
		Assert.True(ui.MinusPlayerKey(5));
		Assert.Equal(0, gm.N_keyCount);
		Assert.False(ui.MinusPlayerKey(1));
		Assert.False(ui.GachaMinusPlayerKey(1));
		Assert.Equal(0, gm.N_keyCount);
		Assert.Equal("0", ui.t_PlayerKey.text);

		Assert.Equal(0, RestartGame(folder).N_keyCount);
	}

	[Fact]
	public void ClearingGameDataStartsOver()
	{
		string folder = FreshWorld();
		GameManager gm = StartGameManager();
		gm.SaveData.SaveData_Key_Count = 30;
		gm.SaveData.SaveData_Unlocked_Floor = 4;
		gm.SaveData.CheckCharacterUnlock(_ConstData.MINION_TYPE_CHEF);
		gm.Save();

		// GameDataClear resets both the live values and the stored file, as the checks before and
		// after the relaunch show.
		gm.GameDataClear();

		Assert.Equal(0, gm.N_keyCount);
		Assert.Equal(1, gm.N_UnLockedFloorNum);
		GameManager loaded = RestartGame(folder);
		Assert.Equal(0, loaded.N_keyCount);
		Assert.Equal(1, loaded.N_UnLockedFloorNum);
		// The chef unlock was saved before the clear, so after the clear the chef counts as new
		// again.
		Assert.True(loaded.SaveData.CheckCharacterUnlock(_ConstData.MINION_TYPE_CHEF));
	}
}
