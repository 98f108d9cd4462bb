/*
 * Runs the game scene's timed screen changes as coroutines: returning to the intro, restarting a
 * floor, riding the elevator to the next floor, advancing to the next stage, and showing the
 * floor-clear and stage-fail screens. Most routines follow one pattern. They start a covering
 * fade, wait the time BeginFade returns, rebuild the scene out of sight, and then uncover it with
 * BeginFade(-1). b_CanInputBtn, b_TimeCount, b_TimePause and the blur effect are shared flags that
 * the routines switch on and off as they go. The floor and stage counters live on
 * GameManager.Instance, and each routine reads or changes them before the map is loaded.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;

using UnityEngine.UI;
using DG.Tweening;

using System.Collections.Generic;

public partial class UIManagerGameScene : _ConstData {

	/// <summary>
	/// Returns from play to the floor-select intro. It must be started with StartCoroutine, as must
	/// every IEnumerator here.
	/// </summary>
	private IEnumerator BackToHomeFadeInOut()
	{
		g_StageManagerScript.SetFloorPosDefault();
		g_CameraManagerScript.ChangeCameraOrthoSize (4.5f, 1f);
		g_FadingScript.SetRedFadeState(false);
		// BeginFade(1) starts the covering fade and returns its length. Everything after the wait
		// happens while the screen is covered.
		float fadeTime	= g_FadingScript.BeginFade(1);
		g_FadingScript.SetFadeState(true);
		
		yield return new WaitForSeconds(fadeTime);
		
		g_AudioManagerScript.ToGameWait(1.0f);
		BlurDisappear(1f, f_BlurSize);
		g_CameraManagerScript.SetMotionblurEffect(false);
		g_ParticleManagerScript.RemoveParticle_Total();

		UnactiveIntroImg();
		// DOMoveY with a duration of 0 snaps the rank panel and clear button to their off-screen
		// positions at once instead of tweening.
		obj_Rank_Panle.transform.DOMoveY(f_RankPanle_Out_Pos, 0);
		obj_ClearBtn.transform.DOMoveY(f_Btn_Bottom_Out_Pos, 0);
		SetUIManagerGameSceneDefault();
		obj_GamePlay_UI.SetActive(false);
		obj_Intro_UI.SetActive(true);
		obj_Btn_PurchaseKey.SetActive(true);
		obj_Btn_Normal_PurchaseKey.SetActive(false);
		obj_Btn_Renrevia_Community.SetActive(true);
		
		SetIntroBtnsActive(true);
		
		g_CameraManagerScript.CameraChangeToMain();
		// Removes every minion kind before any new character is placed. The later preview is only
		// created after this cleanup.
		g_MinionManagerScript.AllRemoveSnakeTailMinion();
		g_MinionManagerScript.TailMinionAllRemove();
		g_MinionManagerScript.AllRemoveGameObjMinion();
		
		g_MonsterArrayManagerScript.AllDestorySmallMonster();
		g_MonsterArrayManagerScript.RestartMonsterData();
		
		// Every routine in this file clears b_TimeCount except NextStageDirectStartFadeInOut,
		// which is the only one that sets it true.
		b_TimeCount = false;
		
		// 기본 UI 설정, 플레이어 헤드 설정
		g_GameMangerScript.SetGameState(GAME_STATE_SELECT_STAGE_START);
		g_StageManagerScript.BackPanelMoveInto(0);
		g_StageManagerScript.CloseFloorClearSequence();
		// 층 정보 설정
		g_StageManagerScript.SetFloorInfo(GameManager.Instance.N_Selected_Floor);
		
		SetAdFreeKeyBtnIn(0f);
		
		IntroBtnsMoveIn();
		
		// The character preview waits 1 s, and input returns 0.1 s after that. b_CanInputBtn is
		// true before BeginFade(-1) starts uncovering the screen.
		yield return new WaitForSeconds (1f);
		
		g_MinionManagerScript.PreviewPlayerCharacter();
		g_MinionManagerScript.SetPlayerSight(false);
			
		yield return new WaitForSeconds (0.1f);
		b_CanInputBtn = true;
		
		g_FadingScript.BeginFade(-1);
		yield return new WaitForSeconds(1f);
		
		
	}


	// GameOverPanel -> start
	private IEnumerator SameStageRestartFadeInOut()
	{
		
		// Restarts the selected floor from its first stage. The blur is switched on under the
		// cover, so the Ready/Go panel shows over a blurred board, and BlurDisappear removes it
		// once GO is hidden.
		g_CameraManagerScript.ChangeCameraOrthoSize (4.5f, 1f);
		g_FadingScript.SetRedFadeState(false);
		float fadeTime	= g_FadingScript.BeginFade(1);
		g_FadingScript.SetFadeState(true);
		
		yield return new WaitForSeconds(fadeTime);
		
		g_StageManagerScript.UnactiveFloorSelectObject();
		g_CameraManagerScript.SetBlurEffect(true, f_BlurSize, n_BlurIterations);
		g_CameraManagerScript.SetMotionblurEffect(false);
		g_ParticleManagerScript.RemoveParticle_Total();

		UnactiveIntroImg();
		obj_Rank_Panle.transform.DOMoveY(f_RankPanle_Out_Pos, 0);
		obj_ClearBtn.transform.DOMoveY(f_Btn_Bottom_Out_Pos, 0);
		obj_Floor_Clear_Rank.SetActive(false);
		obj_Stage_Fail.transform.DOScaleY(0, 0);
		obj_Stage_Fail.SetActive(false);
		obj_Intro_UI.SetActive(false);
		obj_GamePlay_UI.SetActive(false);
		
		g_CameraManagerScript.CameraChangeToMain();
		g_MinionManagerScript.AllRemoveSnakeTailMinion();
		g_MinionManagerScript.TailMinionAllRemove();
		g_MinionManagerScript.AllRemoveGameObjMinion();
		
		// FirstNewAddMinions(0, 1) and HeadMinionSetDefaultState rebuild the starting player. They
		// are called only after the three removal calls.
		g_MinionManagerScript.FirstNewAddMinions(0, 1);
		g_MinionManagerScript.HeadMinionSetDefaultState();
		
		g_MonsterArrayManagerScript.AllDestorySmallMonster();
		g_MonsterArrayManagerScript.RestartMonsterData();
		
		yield return new WaitForSeconds(0.1f);
		b_TimeCount = false;
		
		// 기본 UI 설정, 플레이어 헤드 설정
		g_GameMangerScript.SetGameState(GAME_STATE_INTRO_START);
		g_ArrayManagerScript.AllClearMapTile();
		// Resetting N_Floor_Stage_Count to 0 makes SetMapLevelAndData load stage 0, and
		// SetStageRedDotActive marks that same index.
		GameManager.Instance.N_Floor_Stage_Count = 0;
		g_ArrayManagerScript.SetMapLevelAndData(GameManager.Instance.N_Selected_Floor, GameManager.Instance.N_Floor_Stage_Count);
		g_MinionManagerScript.SetPlayerSight(true);
		g_StageManagerScript.CloseFloorClearSequence();
		g_StageManagerScript.BackPanelMoveOut();
		// 층 정보, Stage 도트 설정
		SetStageRedDotActive(GameManager.Instance.N_Floor_Stage_Count);
		
		b_CanInputBtn = true;
		
		yield return new WaitForSeconds (1f);
		
		g_FadingScript.BeginFade(-1);
		
		
		yield return new WaitForSeconds(1f);
		
		// Ready Panle;
		obj_Ready.SetActive(true);
		
		// For floor 7 this shows "7F". The panel shows READY for 1 s, then GO for 1 s, and then
		// hides.
		t_Floor.text = "" + GameManager.Instance.N_Selected_Floor + "F";
		t_Ready.text = "READY";
		
		yield return new WaitForSeconds(1f);
		
		t_Ready.text = "GO";
		
		yield return new WaitForSeconds(1f);
		
		obj_Ready.SetActive(false);
		BlurDisappear(1f, f_BlurSize);
		
		GameReady();
		
		// This routine always sets the floor limit time and calls SetTime, floor 1 included. The
		// elevator routines differ on this point.
		SetStageTime(GameManager.Instance.F_FloorLimitTime);
		SetTime();
		
	}

	/// <summary>
	/// Takes the player to the next floor through the elevator scene. If the selected floor is the
	/// highest unlocked one, the routine first records it as cleared and saves.
	/// </summary>
	private IEnumerator NextStageStartByAdFadeInOut()
	{
		g_StageManagerScript.TurnOnElevatorLight(false);
		
		if (GameManager.Instance.N_UnLockedFloorNum == GameManager.Instance.N_Selected_Floor)
		{
			GameManager.Instance.N_ClearedFloorNum = GameManager.Instance.N_UnLockedFloorNum;
			GameManager.Instance.SaveData.SaveData_Clear_Floor = GameManager.Instance.N_ClearedFloorNum;
			
			// GetStageSaveData is indexed from zero, so selecting floor 5 edits entry 4.
			StageSaveData tempStageSaveData = GameManager.Instance.SaveData.GetStageSaveData(GameManager.Instance.N_Selected_Floor - 1);
			tempStageSaveData.BestTime = 10001f;
			
			GameManager.Instance.Save();
		}
	
		g_StageManagerScript.SetFloorPosDefault();
		g_CameraManagerScript.ChangeCameraOrthoSize (4.5f, 1f);
		g_FadingScript.SetRedFadeState(false);
		// BlurDisappear finishes inside this call, so the blur is already off before the fade
		// starts.
		BlurDisappear(1f, f_BlurSize);
		float fadeTime	= g_FadingScript.BeginFade(1);
		g_FadingScript.SetFadeState(true);
		
		yield return new WaitForSeconds(fadeTime);
		
		g_CameraManagerScript.SetMotionblurEffect(false);
		g_MonsterArrayManagerScript.AllDestorySmallMonster();
		g_MonsterArrayManagerScript.RestartMonsterData();
		g_ArrayManagerScript.AllClearMapTile();
		g_ParticleManagerScript.RemoveParticle_Total();
		obj_Stage_Fail.transform.DOScaleY(0, 0);
		obj_Stage_Fail.SetActive(false);
		obj_Btn_PurchaseKey.SetActive(false);
		obj_Btn_Normal_PurchaseKey.SetActive(true);
		obj_Btn_Renrevia_Community.SetActive(false);
		
		UnactiveIntroImg();
		g_CameraManagerScript.CameraChangeToMain();
		g_MinionManagerScript.AllRemoveSnakeTailMinion();
		g_MinionManagerScript.TailMinionAllRemove();
		g_MinionManagerScript.AllRemoveGameObjMinion();
		
		// Places the player character for the elevator scene with sight turned off.
		g_MinionManagerScript.ElevatorPlayerCharacter();
		g_MinionManagerScript.SetPlayerSight(false);
		
		yield return new WaitForSeconds(1.5f);
		
		g_FadingScript.BeginFade(-1);
		g_StageManagerScript.MoveInElevator();
		
		// 다음 층으로 가는 시퀀스
		// 제일 최상 층을 클리어 한 경우
		if (GameManager.Instance.N_UnLockedFloorNum < GameManager.Instance.N_Selected_Floor + 1)
		{
			// The next floor is unlocked only if it isn't already. With floor 5 selected and 5
			// unlocked, 5 < 6 holds, so floor 6 is unlocked, saved together with the key count,
			// and the chain-lock animation plays. Both branches wait 2 s in total, so the steps
			// after them keep the same timing.
			GameManager.Instance.N_UnLockedFloorNum = GameManager.Instance.N_Selected_Floor + 1;
			GameManager.Instance.SaveData.SaveData_Unlocked_Floor = GameManager.Instance.N_UnLockedFloorNum;
			GameManager.Instance.SaveData.SaveData_Key_Count = GameManager.Instance.N_keyCount;
			
			GameManager.Instance.Save();
			
			g_StageManagerScript.TopFloorChainLockAppear();
			g_StageManagerScript.NextFloorMoveSequence();
			yield return new WaitForSeconds(1f);
			g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_OPEN_CHAIN_LOCKER);
			g_StageManagerScript.SetChaindUnlockAppear();
			yield return new WaitForSeconds(1f);
			
		}
		else
		{
			g_StageManagerScript.NextFloorMoveSequence();
			yield return new WaitForSeconds(2f);
			
		}
		
		
		// The bell rings after this, then comes 1.2 s, the door opens, 1 s, the player walks, and
		// 1.5 s later the second cover fade begins.
		g_CameraManagerScript.ChangeCameraOrthoSize(3.5f, 4f);
		g_StageManagerScript.TurnOnElevatorLight(true);
		g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_ELEVATOR_BELL);
		yield return new WaitForSeconds(1.2f);
		
		g_StageManagerScript.OpenElevatorDoor();
		
		yield return new WaitForSeconds(1f);
		g_MinionManagerScript.ElevatorPlayerCharacterMoveSequence();
		yield return new WaitForSeconds(1.5f);
		
		fadeTime	= g_FadingScript.BeginFade(1);
		g_FadingScript.SetFadeState(true);
		g_StageManagerScript.TurnOnElevatorLight(false);
		yield return new WaitForSeconds(fadeTime);

		g_ParticleManagerScript.RemoveParticle_Total();
		
		g_MinionManagerScript.AllRemoveSnakeTailMinion();
		g_MinionManagerScript.TailMinionAllRemove();
		g_MinionManagerScript.AllRemoveGameObjMinion();
		
		g_MinionManagerScript.FirstNewAddMinions(0, 1);
		g_MinionManagerScript.HeadMinionSetDefaultState();
		
		g_MonsterArrayManagerScript.AllDestorySmallMonster();
		g_MonsterArrayManagerScript.RestartMonsterData();
		
		yield return new WaitForSeconds(0.1f);
		b_TimeCount = false;
		g_CameraManagerScript.CameraChangeToMain();
		// N_Floor_Stage_Count isn't reset in this routine, so SetStageRedDotActive shows whatever
		// index it already holds.
		g_ArrayManagerScript.SetFloorStageData(GameManager.Instance.N_Selected_Floor);
		g_MinionManagerScript.SetPlayerSight(true);
		g_GameMangerScript.SetGameState(GAME_STATE_INTRO_START);
		SetStageRedDotActive(GameManager.Instance.N_Floor_Stage_Count);
		g_StageManagerScript.SetFloorPosDefault();
		g_StageManagerScript.UnactiveFloorSelectObject();
		g_StageManagerScript.ElevatorInsideVisible(false);
		g_StageManagerScript.SetChaindUnlockDisappear();
		g_CameraManagerScript.SetBlurEffect(true, f_BlurSize, n_BlurIterations);
		obj_Intro_UI.SetActive(false);
		
		yield return new WaitForSeconds(1f);
		
		g_FadingScript.BeginFade(-1);
		
		yield return new WaitForSeconds(1f);
		
		// Ready Panle;
		obj_Ready.SetActive(true);
		
		t_Floor.text = "" + GameManager.Instance.N_Selected_Floor + "F";
		t_Ready.text = "READY";
		
		yield return new WaitForSeconds(1f);
		
		t_Ready.text = "GO";
		
		yield return new WaitForSeconds(1f);
		
		obj_Ready.SetActive(false);
		
		BlurDisappear(1f, f_BlurSize);
		g_MinionManagerScript.SetKeyInputState(true);
		
		GameReady();
		
		// SetTime is skipped on floor 1, and SetStageTime isn't called here at all.
		if (GameManager.Instance.N_Selected_Floor != 1)
		{
			SetTime();
		}
		
	}
	
	
	/// <summary>
	/// Runs the same elevator ride as NextStageStartByAdFadeInOut but starts from the floor-clear
	/// screen. It doesn't record the floor as cleared, it resets N_Floor_Stage_Count to 0 at once,
	/// and it closes the clear screen without a covering fade first.
	/// </summary>
	private IEnumerator NextStageStartFadeInOut()
	{
		g_StageManagerScript.TurnOnElevatorLight(false);
		
		g_StageManagerScript.KeyInputAcceptState(false);
		g_StageManagerScript.UnactiveFloorInfoPanel();
		g_FadingScript.SetRedFadeState(false);
		GameManager.Instance.N_Floor_Stage_Count = 0;
		
		
		UnactiveIntroImg();
		// The rank panel and clear button snap off-screen with a duration of 0, since the
		// floor-clear screen is being replaced.
		obj_Rank_Panle.transform.DOMoveY(f_RankPanle_Out_Pos, 0);			// 스테이지 넘어가는 판당 보여지는 대신, 현재마리수  or 최고기록 Panle
		obj_ClearBtn.transform.DOMoveY(f_Btn_Bottom_Out_Pos, 0);
		obj_Floor_Clear_Rank.SetActive(false);
		obj_Stage_Fail.transform.DOScaleY(0, 0);
		obj_Stage_Fail.SetActive(false);
		obj_Intro_UI.SetActive(false);
		obj_GamePlay_UI.SetActive(false);
		
		g_StageManagerScript.CloseFloorClearToNextSequence();
		g_MinionManagerScript.AllRemoveGameObjMinion();
		g_MinionManagerScript.ElevatorPlayerCharacter();
		
		BlurDisappear(1f, f_BlurSize);
		
		g_CameraManagerScript.ChangeCameraOrthoSize (3.5f, 4f);
		g_CameraManagerScript.LookAtStageSelecterViewPoint();
		
		g_StageManagerScript.SetFloorPosDefault();
		
		g_StageManagerScript.MoveInElevator();
		
		// This uses the same unlock rule and 2 s total timing as the other elevator routine.
		if (GameManager.Instance.N_UnLockedFloorNum < GameManager.Instance.N_Selected_Floor + 1)
		{
			GameManager.Instance.N_UnLockedFloorNum = GameManager.Instance.N_Selected_Floor + 1;
			GameManager.Instance.SaveData.SaveData_Unlocked_Floor = GameManager.Instance.N_UnLockedFloorNum;
			GameManager.Instance.SaveData.SaveData_Key_Count = GameManager.Instance.N_keyCount;
			
			GameManager.Instance.Save();
			
			g_StageManagerScript.TopFloorChainLockAppear();
			g_StageManagerScript.NextFloorMoveSequence();
			yield return new WaitForSeconds(1f);
			g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_OPEN_CHAIN_LOCKER);
			g_StageManagerScript.SetChaindUnlockAppear();
			yield return new WaitForSeconds(1f);
			
		}
		else
		{
			g_StageManagerScript.NextFloorMoveSequence();
			yield return new WaitForSeconds(2f);
			
		}
		
		g_StageManagerScript.TurnOnElevatorLight(true);
		g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_ELEVATOR_BELL);
		yield return new WaitForSeconds(1.2f);
		
		g_StageManagerScript.OpenElevatorDoor();
		
		yield return new WaitForSeconds(1f);
		
		g_MinionManagerScript.ElevatorPlayerCharacterMoveSequence();
		
		yield return new WaitForSeconds(1.5f);
		
		float fadeTime	= g_FadingScript.BeginFade(1);
		
		g_FadingScript.SetFadeState(true);

		yield return new WaitForSeconds(fadeTime);
		// Blur goes on under the cover before the Ready panel. BlurDisappear removes it after GO.
		g_CameraManagerScript.SetBlurEffect(true, f_BlurSize, n_BlurIterations);
		
		g_ParticleManagerScript.RemoveParticle_Total();
		
		g_MinionManagerScript.AllRemoveSnakeTailMinion();
		g_MinionManagerScript.TailMinionAllRemove();
		g_MinionManagerScript.AllRemoveGameObjMinion();
		
		g_MinionManagerScript.FirstNewAddMinions(0, 1);
		g_MinionManagerScript.HeadMinionSetDefaultState();
		
		g_MonsterArrayManagerScript.AllDestorySmallMonster();
		g_MonsterArrayManagerScript.RestartMonsterData();
		
		yield return new WaitForSeconds(0.1f);
		b_TimeCount = false;
		
		g_CameraManagerScript.CameraChangeToMain();
		
		// The old tiles are cleared before SetFloorStageData loads the selected floor's data.
		g_ArrayManagerScript.AllClearMapTile();
		g_ArrayManagerScript.SetFloorStageData(GameManager.Instance.N_Selected_Floor);
		
		g_MinionManagerScript.SetPlayerSight(true);
		g_GameMangerScript.SetGameState(GAME_STATE_INTRO_START);
		SetStageRedDotActive(GameManager.Instance.N_Floor_Stage_Count);
		
		g_StageManagerScript.SetFloorPosDefault();
		g_StageManagerScript.UnactiveFloorSelectObject();
		g_StageManagerScript.ElevatorInsideVisible(false);
		g_StageManagerScript.SetChaindUnlockDisappear();
		
		yield return new WaitForSeconds(1f);
		
		g_FadingScript.BeginFade(-1);
		g_StageManagerScript.TurnOnElevatorLight(false);
		
		yield return new WaitForSeconds(1f);
		
		// Ready Panle;
		obj_Ready.SetActive(true);
		
		t_Floor.text = "" + GameManager.Instance.N_Selected_Floor + "F";
		t_Ready.text = "READY";
		
		yield return new WaitForSeconds(1f);
		
		t_Ready.text = "GO";
		
		yield return new WaitForSeconds(1f);
		
		obj_Ready.SetActive(false);
		BlurDisappear(1f, f_BlurSize);
		g_MinionManagerScript.SetKeyInputState(true);
		
		GameReady();
		
		if (GameManager.Instance.N_Selected_Floor != 1)
		{
			SetTime();
		}
	
	}


	/// <summary>
	/// Moves to the next stage of the same floor without leaving play. b_TimePause holds the timer
	/// and key input stays off while the screen is covered, and both are restored at the end
	/// together with b_TimeZero.
	/// </summary>
	private IEnumerator NextStageDirectStartFadeInOut()
	{
		float fadeTime;
		g_FadingScript.SetRedFadeState(false);
		
		b_TimePause = true;
		g_MinionManagerScript.SetKeyInputState(false);
		
		fadeTime	= g_FadingScript.BeginFade(1);
		
		g_FadingScript.SetFadeState(true);
		
		yield return new WaitForSeconds(fadeTime);

		g_ParticleManagerScript.RemoveParticle_Total();
		
		UnactiveIntroImg();
		obj_Rank_Panle.transform.DOMoveY(f_RankPanle_Out_Pos, 0);			// 스테이지 넘어가는 판당 보여지는 대신, 현재마리수  or 최고기록 Panle
		obj_Floor_Clear_Rank.SetActive(false);
		
		obj_Stage_Fail.transform.DOScaleY(0, 0);
		obj_Stage_Fail.SetActive(false);
		
		
		obj_GamePlay_UI.SetActive(false);
		g_MinionManagerScript.AllRemoveSnakeTailMinion();
		g_MinionManagerScript.TailMinionAllRemove();
		g_MinionManagerScript.AllRemoveGameObjMinion();
		
		g_MinionManagerScript.FirstNewAddMinions(0, 1);
		g_MinionManagerScript.HeadMinionSetDefaultState();
		g_MonsterArrayManagerScript.AllDestorySmallMonster();
		g_MonsterArrayManagerScript.RestartMonsterData();
		
		yield return new WaitForSeconds(0.1f);
		
		b_TimeCount = true;
		
		g_ArrayManagerScript.AllClearMapTile();
		// The counter goes up before loading, so stage 2 becomes 3. SetMapLevelAndData then loads
		// stage 3 and the red dot marks 3.
		GameManager.Instance.N_Floor_Stage_Count++;
		
		g_ArrayManagerScript.SetMapLevelAndData(GameManager.Instance.N_Selected_Floor, GameManager.Instance.N_Floor_Stage_Count);
		SetStageRedDotActive(GameManager.Instance.N_Floor_Stage_Count);
		
		yield return new WaitForSeconds(1f);
		
		// Input and GameReady follow BeginFade(-1) straight away, without waiting for the uncover
		// to finish.
		g_FadingScript.BeginFade(-1);
		
		g_MinionManagerScript.SetKeyInputState(true);
		GameReady();
		
		b_TimeZero = false;
		b_TimePause = false;
		
	}


	// GameStateClear 일 때 Fade In 될때
	private IEnumerator FloorClearFadeInOut()
	{
		// Shows the floor-clear screen. effect holds the blur strength that the later loop raises
		// step by step. Button input is blocked from the first line until the last.
		float effect = 0;
		b_CanInputBtn = false;
		
		// Only clearing the highest unlocked floor moves N_ClearedFloorNum. Nothing is saved at
		// this point.
		if (GameManager.Instance.N_UnLockedFloorNum == GameManager.Instance.N_Selected_Floor)
		{
			GameManager.Instance.N_ClearedFloorNum = GameManager.Instance.N_UnLockedFloorNum;
		}
		
		// The flag is reset before the rank request, and the wait loop below holds the screen
		// until the flag becomes true.
		b_GetRankListDone = false;
		
		GetAllRankInfo();
		if (GetInternetCheck())
		{
			// With internet, GetListForceDone acts as a 5 s timeout, and it is invoked by name, so
			// renaming that method breaks the timeout. Offline, the flag is set at once and the
			// wait ends right after the fade.
			Invoke("GetListForceDone", 5f);
		}
		else
		{
			GetListForceDone();
		}
		
		
		g_StageManagerScript.SetFloorPosDefault();
		
		g_FadingScript.SetRedFadeState(false);
		
		b_TimePause = true;
		
		float fadeTime	= g_FadingScript.BeginFade(1);
		
		g_FadingScript.SetFadeState(true);
		
		
		yield return new WaitForSeconds(fadeTime);

		// The flag is polled once per frame after the fade. CancelInvoke drops a pending timeout
		// so it can't fire later and end a future clear's wait early.
		while (true)
		{
			if (b_GetRankListDone)
			{
				CancelInvoke("GetListForceDone");
				break;
			}

			yield return null;
		}
		
		obj_Intro_Key_Set.SetActive(true);
		
		g_ParticleManagerScript.RemoveParticle_Total();
		
		obj_GamePlay_UI.SetActive(false);
		obj_Intro_UI.SetActive(true);
		obj_Btn_PurchaseKey.SetActive(false);
		obj_Btn_Normal_PurchaseKey.SetActive(true);
		obj_Btn_Renrevia_Community.SetActive(false);
		
		UnactiveIntroImg();
		g_CameraManagerScript.CameraChangeToMain();
		
		g_MinionManagerScript.AllRemoveSnakeTailMinion();
		g_MinionManagerScript.TailMinionAllRemove();
		g_MinionManagerScript.AllRemoveGameObjMinion();
		
		g_MinionManagerScript.FloorClearPlayerCharacter();
		g_MinionManagerScript.SetPlayerSight(false);
		
		g_MonsterArrayManagerScript.AllDestorySmallMonster();
		g_MonsterArrayManagerScript.RestartMonsterData();
		
		b_TimeCount = false;
		
		// 기본 UI 설정, 플레이어 헤드 설정
		g_GameMangerScript.SetGameState(GAME_STATE_STAGE_CLEAR);
		g_StageManagerScript.StartFloorClearSequence();
		g_StageManagerScript.FloorRankPanelActive(false);
		
		yield return new WaitForSeconds(0.5f);
		g_FadingScript.BeginFade(-1);
		
		yield return new WaitForSeconds(1f);
		
		// GetKey runs 1 s after uncovering, and the unlock check follows 2 s later.
		GetKey();
		
		yield return new WaitForSeconds(2f);
		
		
		// FloorClear @ 버튼 사용 언락 확인
		GachaRedNewIconActive();
		
		// FloorClear @ 2_Change & OpenOut
		while (true)
		{
			// The blur rises by 1 every 0.01 s until it passes f_BlurSize. With f_BlurSize at 3
			// the steps are 1, 2, 3, 4, and the loop stops after applying 4.
			effect++;
			g_CameraManagerScript.SetBlurEffect(true, effect, n_BlurIterations);
			
			if (effect > f_BlurSize)
			{
				break;
			}
			yield return new WaitForSeconds(0.01f);
		}
		
		obj_Floor_Clear_Rank.SetActive(true);
		
		ShowRanking(0);
		g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_FLOOR_MOVE);
		obj_Rank_Panle.transform.DOMoveY(f_RankPanle_In_Pos, 1.0f);
		
		// A next floor exists when selected + 1 < N_NoMoreFloorNum. With that limit at 30, floor
		// 28 passes and floor 29 hides the Next button. The key cost is shown only if that next
		// floor is still locked, and in the no-next case the key-set objects are left unchanged.
		if (GameManager.Instance.N_Selected_Floor + 1 < GameManager.Instance.N_NoMoreFloorNum)
		{
			if (GameManager.Instance.N_UnLockedFloorNum < GameManager.Instance.N_Selected_Floor + 1)
			{
				obj_NextKeySet.SetActive(true);
				obj_WhiteBg_NextKeySet.SetActive(true);
				t_Next_Need_Key_Count.text = "" + GameManager.Instance.N_Next_Floor_Need_Key_Count;
			}
			else
			{
				obj_NextKeySet.SetActive(false);
				obj_WhiteBg_NextKeySet.SetActive(false);
			}
		}
		else
		{
			obj_Btn_Rank_Next.SetActive(false);
		}
		
		g_StageManagerScript.CloseElevatorDoor();
		
		yield return new WaitForSeconds(0.5f);
		
		obj_Btn_PurchaseKey.SetActive(true);
		obj_Btn_Normal_PurchaseKey.SetActive(false);
		obj_Btn_Renrevia_Community.SetActive(true);
		g_MinionManagerScript.AllRemoveGameObjMinion();
		
		g_StageManagerScript.ElevatorInsideVisible(false);
		
		// FloorClear @ 3_Button In
		g_CapsuleManagerScript.SeasonCharacterGetFirst();
		
		if (!b_SeasonCharaterBtnAppear)
		{
			obj_ClearBtn.transform.DOMoveY(f_Btn_Bottom_In_Pos, 1.0f);
		}
		else
		{
			obj_Clear_Btn_Present.transform.DOMoveY(f_Btn_Bottom_In_Pos, 1.0f);
			
			SeasonCharacterBtnAppear(false);
		}
		
		
		// Input is re-enabled only after all clear-screen elements are in place.
		b_CanInputBtn = true;
		
	}
	
	/// <summary>
	/// Sets the flag that FloorClearFadeInOut reads once, when it chooses which bottom button
	/// slides in.
	/// </summary>
	public void SeasonCharacterBtnAppear( bool state)
	{
		b_SeasonCharaterBtnAppear = state;
	}
	
	
	/// <summary>
	/// Ends the rank-list wait in FloorClearFadeInOut. It is called directly when offline and by
	/// the delayed Invoke otherwise.
	/// </summary>
	private void GetListForceDone()
	{
		b_GetRankListDone = true;
	}
	
	/// <summary>
	/// Lowers the blur by range on each pass without yielding, so every step runs within one call.
	/// Starting at 3 with range 1 gives 2, 1, 0, -1, and then SetBlurEffect(false, 0, 0) switches
	/// the blur off.
	/// </summary>
	private void BlurDisappear(float range, float startBlurSize)
	{ 
		float	effect;
		effect = startBlurSize;
		
		while (true)
		{
			effect -= range;
			g_CameraManagerScript.SetBlurEffect(true, effect, n_BlurIterations);
			
			if (effect < 0)
			{
				g_CameraManagerScript.SetBlurEffect(false, 0, 0);
				break;
			}

		}
	}
	
	// Stage_Fail
	private IEnumerator FailSequenceStart()
	{
		// Shows the stage-fail panel. It picks a button layout, ramps the blur up, and then scales
		// the panel open.
		float effect = 0;
		
		obj_GamePlay_UI.SetActive(false);
		g_CameraManagerScript.ChangeCameraOrthoSize (3f, 3f);
		yield return new WaitForSeconds(1);
		obj_Intro_UI.SetActive(true);
		obj_Intro_Key_Set.SetActive(true);
		obj_Btn_PurchaseKey.SetActive(false);
		obj_Btn_Normal_PurchaseKey.SetActive(true);
		obj_Btn_Renrevia_Community.SetActive(false);
		obj_Stage_Fail.SetActive(true);

		
		// Deaths are counted only on the highest unlocked floor. Failing an earlier floor goes to
		// the last layout below.
		if (GameManager.Instance.N_UnLockedFloorNum == GameManager.Instance.N_Selected_Floor)
		{
			n_SameFloorDeadCount++;
			
	
			// From the third death on, while fewer than 60 floors are unlocked, a random roll
			// below N_SkipBtnWithAdPercent offers the ad layout. Either video source being ready
			// is enough, but there must also be internet.
			if (n_SameFloorDeadCount >= 3 && GameManager.Instance.N_UnLockedFloorNum < 60)
			{
				int random = g_MinionManagerScript.RandomRange(0, 100);
				
				b_UnityAdsIsReadyVideo = g_UnityAdManagerScript.ReadyUnityAdVideo();
				b_AdcolonyIsReadyVideo = g_AdColonySupportMgrScript.ReadyAdcolonyAdVideo();
				
				// Ad 를 사용할 수 있나 체크
				if (random < GameManager.Instance.N_SkipBtnWithAdPercent)
				{
					if (b_UnityAdsIsReadyVideo || b_AdcolonyIsReadyVideo)
					{
						if (GetInternetCheck())
						{
							
							// This is the four-button layout: Home, Replay and Next sit at -200, 0
							// and 200, and AD is also placed at 200. The death count resets only
							// here, so any other outcome keeps it growing and the next death rolls
							// again.
							obj_Btn_StageFail_Home.transform.DOLocalMoveX(-200f, 0);
							obj_Btn_StageFail_Replay.transform.DOLocalMoveX(0, 0);
							obj_Btn_StageFail_Next.transform.DOLocalMoveX(200f, 0);
							obj_Btn_StageFail_AD.transform.DOLocalMoveX(200f, 0);
							
							obj_Btn_StageFail_Home.SetActive(true);
							obj_Btn_StageFail_Next.SetActive(true);
							obj_Btn_StageFail_AD.SetActive(true);
							obj_Btn_StageFail_Replay.SetActive(true);
							
							n_SameFloorDeadCount = 0;
						}
						else
						{
							// This is the two-button layout with Home at -100 and Replay at 100,
							// which is the same in every non-ad case.
							obj_Btn_StageFail_Home.transform.DOLocalMoveX(-100f, 0);
							obj_Btn_StageFail_Replay.transform.DOLocalMoveX(100f, 0);
							
							obj_Btn_StageFail_Home.SetActive(true);
							obj_Btn_StageFail_Next.SetActive(false);
							obj_Btn_StageFail_AD.SetActive(false);
							obj_Btn_StageFail_Replay.SetActive(true);
						}
					}
					else
					{
						obj_Btn_StageFail_Home.transform.DOLocalMoveX(-100f, 0);
						obj_Btn_StageFail_Replay.transform.DOLocalMoveX(100f, 0);
						
						
						obj_Btn_StageFail_Home.SetActive(true);
						obj_Btn_StageFail_Next.SetActive(false);
						obj_Btn_StageFail_AD.SetActive(false);
						obj_Btn_StageFail_Replay.SetActive(true);
					}
				}
				else
				{
					obj_Btn_StageFail_Home.transform.DOLocalMoveX(-100f, 0);
					obj_Btn_StageFail_Replay.transform.DOLocalMoveX(100f, 0);
					
					
					obj_Btn_StageFail_Home.SetActive(true);
					obj_Btn_StageFail_Next.SetActive(false);
					obj_Btn_StageFail_AD.SetActive(false);
					obj_Btn_StageFail_Replay.SetActive(true);
				}
			}
			else
			{
				obj_Btn_StageFail_Home.transform.DOLocalMoveX(-100f, 0);
				obj_Btn_StageFail_Replay.transform.DOLocalMoveX(100f, 0);
				
				
				obj_Btn_StageFail_Home.SetActive(true);
				obj_Btn_StageFail_Next.SetActive(false);
				obj_Btn_StageFail_AD.SetActive(false);
				obj_Btn_StageFail_Replay.SetActive(true);
			}
		
		}
		else
		{
			// Failing an already-passed floor always offers Next, without an ad.
			obj_Btn_StageFail_Home.transform.DOLocalMoveX(-200f, 0);
			obj_Btn_StageFail_Replay.transform.DOLocalMoveX(0, 0);
			obj_Btn_StageFail_Next.transform.DOLocalMoveX(200f, 0);
			
			obj_Btn_StageFail_Home.SetActive(true);
			obj_Btn_StageFail_Next.SetActive(true);
			obj_Btn_StageFail_AD.SetActive(false);
			obj_Btn_StageFail_Replay.SetActive(true);
		}
		
		
		
		while (true)
		{
			// The blur rises by 0.3 per frame until it passes f_BlurSize. The panel then scales
			// from 0 to full height over 0.5 s.
			effect += 0.3f;
			g_CameraManagerScript.SetBlurEffect(true, effect, n_BlurIterations);
			
			if (effect > f_BlurSize)
			{
				break;
			}
			yield return null;
		}
		obj_Stage_Fail.transform.DOScaleY(1.0f, 0.5f);
	}

	public void StageFailStart()
	{
		// Starts the ad coroutine and the fail sequence together, and neither one waits for the
		// other.
		StartCoroutine(ShowAds("gameover"));
		StartCoroutine(FailSequenceStart());
	}
	
	public void FloorClearStart()
	{
		// Public entry that starts the floor-clear coroutine.
		StartCoroutine(FloorClearFadeInOut());
	}
	
	
	public void NextStageStart()
	{
		// Public entry for the same-floor next-stage transition.
		StartCoroutine(NextStageDirectStartFadeInOut());
	}
	
	public void ConsoleAppend( string text) {
		
	}
	
}
