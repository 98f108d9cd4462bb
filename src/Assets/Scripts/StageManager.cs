/*
 * Runs the stage-select screen. Three reusable floor objects form a sliding window around the
 * selected floor, and LeanTouch drags move them. The same screen drives a floor info panel, key
 * icons, a character panel and elevator animations, mostly through DOTween. Each Update copies the
 * game state and runs GameProcess, which brings in the select UI after the first tap. Dragging
 * moves the floors and changes GameManager.Instance.N_Selected_Floor once per gesture. On release,
 * MoveDefaultPosElevator snaps the floors and renumbers the one that left the window, and the info
 * panel is refreshed. The swipe flags and n_SelectedFloorIndex are shared between the drag and
 * release handlers, and must match where the floors actually sit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Uses the GAME_STATE_, AUDIO_EFFECT_ and FLOOR_NUM_ constants without qualification, taking them
/// from _ConstData.
/// </summary>
public class StageManager : _ConstData
{
	/// <summary>
	/// Scales drag pixels into a local Y offset per frame. For example, 120 px in a 1/60 s frame
	/// gives 120 * 0.5 / 60 = 1.0.
	/// </summary>
	private float moveSensitivityY = 0.5f;
	/// <summary>
	/// Duration of the snap tweens run on release; ActiveAcceptSwipe re-enables swiping after this
	/// same 0.2 s.
	/// </summary>
	private float f_FloorMoveDuration = 0.2f;

	/// <summary>
	/// Copied from g_GameMangerScript every Update, so touch callbacks compare against the state as
	/// of the last frame.
	/// </summary>
	public int t_nGameState;

	public GameStateManager g_GameMangerScript;
	public UIManagerGameScene g_UIManagerScript;
	public AudioManager g_AudioManagerScript;
	public CameraManagerGameScene g_CameraManagerScript;
	public FloorNumberManager g_FloorNumberManagerScript;
	Fading g_FadingScript;

	/// <summary>
	/// Set by the first tap. GameProcess then moves the title out until b_DoNotAgainTitleMoveIn is
	/// set.
	/// </summary>
	bool b_TitleMoveOut;
	bool b_DoNotAgainTitleMoveIn;
	/// <summary>
	/// Off after InitState and on in SetSelectStageDefault. Each accepted release clears it for 0.2
	/// s.
	/// </summary>
	bool b_AcceptSwipe;

	float f_DefaultSpeed;

	GameObject obj_SelectStageParent;

	public Camera MainCamera;

	/// <summary>
	/// World positions for the character panel. They stay Vector3.zero until
	/// SetPreviewCharacterPanel runs, so panel moves made before that go to the origin.
	/// </summary>
	Vector3 v_Character_Panel_Move_In;
	Vector3 v_Character_Panel_Move_Out;
	Vector3 v_Character_Panel_Ad;

	//elevaor
	public GameObject obj_SelectCharacterPanel;
	public GameObject obj_Character_New_Icon;
	public GameObject obj_Elevator;
	public GameObject obj_Elevator_Inside;
	public GameObject obj_Elevator_Survivor;
	public GameObject obj_Elevator_Exterior;

	//floor
	public GameObject obj_Floor_Info;
	public GameObject obj_Floor_BlackPanel;
	public GameObject obj_Floor_GreenPanel;
	public GameObject obj_Floor_Rank_Panel;
	public TextMesh t_Need_Key_Count;
	/// <summary>
	/// Indices as SetFloorInfo uses them: 0 locked with a key cost, 1 unlocked but not cleared, 2
	/// cleared with its keys, 3 at or past N_NoMoreFloorNum.
	/// </summary>
	public GameObject[] obj_Floor_State;
	/// <summary>
	/// Controllers are read for indices 0-2, and loops over array_Floor.Length index those
	/// controllers, so this array is expected to hold exactly three floors.
	/// </summary>
	public GameObject[] array_Floor;
	public GameObject[] array_Elevator_Light;
	FloorController[] array_Floor_Controller;
	/// <summary>
	/// Slot in array_Floor of the selected floor. It wraps within 0-2 as the drag changes the
	/// selection.
	/// </summary>
	int n_SelectedFloorIndex;
	bool b_AcceptKeyInput;

	/// <summary>
	/// b_Drag marks that floors were moved by a drag. b_SwipeUp and b_SwipeDown latch the first
	/// direction that passed the dead zone. All three are cleared after snapping.
	/// </summary>
	bool b_Drag;
	bool b_SwipeUp;
	bool b_SwipeDown;
	/// <summary>
	/// True while the current touch began on or was reported as UI. It blocks drags and swipe
	/// release until the next finger up.
	/// </summary>
	bool b_TouchUI;

	/// <summary>
	/// Vertical spacing between neighbouring floors. For example, a 1920 px tall screen gives 1920
	/// * 0.09 * 0.5 = 86.4.
	/// </summary>
	float f_ElevatorGap;
	Transform[] ArrayRemoveFloorNum;
	/// <summary>
	/// Digit buffer for SetFloorNum, holding at most three digits, most significant first.
	/// </summary>
	int[] arrayFloorNum;
	public GameObject[] array_White_Key;
	public GameObject[] array_Black_Key;
	/// <summary>
	/// Key count shown during the floor-clear sequence. It is seeded from save data and raised by
	/// KeyIncreaseAni.
	/// </summary>
	int prevHadKeyCount;

	Vector2 v_Touch_Down_Pos;
	Vector2 v_Touch_Up_Pos;

	bool b_IsCharacterNew;

	/// <summary>
	/// InitState must run first because it fills array_Floor_Controller, and the gap must exist
	/// before SetFloorPosInit places floors with it.
	/// </summary>
	void  Awake()
	{
		InitState();

		f_ElevatorGap = Screen.height * 0.09f * 0.5f;
		SetFloorPosInit();
		TurnOnElevatorLight(false);

		b_IsCharacterNew = false;
	}

	/// <summary>
	/// Turns screen fractions into world points at a depth derived from the camera size. Move_In is
	/// 11.2% of width, Move_Out is 24% of width left of the screen, and Ad is 20.8% of width at 27%
	/// height and twice the depth. The panel is then placed at Move_Out instantly.
	/// </summary>
	public void SetPreviewCharacterPanel(float cameraOrthosize)
	{
        float realScreenScaleRatio = Screen.height / (Screen.width / 16f) / 9f;

        v_Character_Panel_Move_In = MainCamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.16f * 0.7f, Screen.height * 0.09f * 1f, cameraOrthosize * 0.1f * 5f));
		v_Character_Panel_Move_Out = MainCamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.16f * 1.5f * -1f, Screen.height * 0.09f * 1f, cameraOrthosize * 0.1f * 5f));
		v_Character_Panel_Ad = MainCamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.16f * 1.3f, Screen.height * 0.09f * 3f, cameraOrthosize * 0.1f * 10f));

        CharacterNewIconActive();

        obj_SelectCharacterPanel.SetActive(true);
		obj_SelectCharacterPanel.transform.DOMove(v_Character_Panel_Move_Out, 0);
	}

	/// <summary>
	/// The four LeanTouch handlers are attached here and removed in OnDisable, so a disabled
	/// manager receives no touches.
	/// </summary>
	protected virtual void  OnEnable()
	{
		Lean.LeanTouch.OnFingerDown += OnFingerDown;
		Lean.LeanTouch.OnSoloDrag += OnSoloDrag;
		Lean.LeanTouch.OnFingerTap += OnFingerTap;
		Lean.LeanTouch.OnFingerUp += OnFingerUp;
	}

	protected virtual void  OnDisable()
	{
		Lean.LeanTouch.OnFingerDown -= OnFingerDown;
		Lean.LeanTouch.OnSoloDrag -= OnSoloDrag;
		Lean.LeanTouch.OnFingerTap -= OnFingerTap;
		Lean.LeanTouch.OnFingerUp -= OnFingerUp;
	}

	/// <summary>
	/// Stores the start point that OnFingerUp measures swipe distance from.
	/// </summary>
	public void OnFingerDown(Lean.LeanFinger finger)
	{
		if (finger.IsOverGui)
		{
			b_TouchUI = true;
		}

		v_Touch_Down_Pos = finger.ScreenPosition;
	}
	
	public void OnFingerTap(Lean.LeanFinger finger)
	{
		if (finger.IsOverGui)
		{
			b_TouchUI = true;
		}

		// Arms the title move-out only once; after SetSelectStageDefault sets
		// b_DoNotAgainTitleMoveIn, taps no longer do anything here.
		if (b_TitleMoveOut == false && b_DoNotAgainTitleMoveIn == false)
		{
			b_TitleMoveOut = true;
		}
	}

	public void OnFingerUp(Lean.LeanFinger finger)
	{
		v_Touch_Up_Pos = finger.ScreenPosition;

		// A release counts as a swipe only if it ends more than 10 px from where it started,
		// measured in a straight line.
		if (t_nGameState == GAME_STATE_SELECT_STAGE_START && Vector2.Distance(v_Touch_Down_Pos, v_Touch_Up_Pos) > 10f)
		{
			if (b_AcceptSwipe && b_AcceptKeyInput && !b_TouchUI)
			{//b_TouchUI는 터치다운/터치업의 범위가 UI일때를 의미하므로. 이전의 SetElevator Default를 포함한 Move는 같이 있어선 안된다
				// Must run before SwitchFloorInfo reads N_Selected_Floor, which the drag has
				// already changed. It also clears the swipe flags.
				MoveDefaultPosElevator(); // 층 이동

				StartCoroutine(SwitchFloorInfo(GameManager.Instance.N_Selected_Floor));

				// Called by name, so renaming ActiveAcceptSwipe breaks this call without a compile
				// error.
				Invoke("ActiveAcceptSwipe", 0.2f);

				b_AcceptSwipe = false;
			}
		}
		else if(t_nGameState == GAME_STATE_HOME_PAUSE)
        {
			g_UIManagerScript.PushHomeBtnAndroid(false);
		}

		// Reset on every release so the next gesture is judged fresh.
		b_TouchUI = false;
	}

	void ActiveAcceptSwipe()
	{
		b_AcceptSwipe = true;
	}

	public void KeyInputAcceptState(bool state)
	{
		b_AcceptKeyInput = state;
	}

	public void UnactiveFloorInfoPanel()
	{
		obj_Floor_Info.SetActive(false);
	}

	/// <summary>
	/// Lets UI handlers mark the current touch as UI, so drag and release ignore it until the
	/// finger lifts.
	/// </summary>
	public void TouchUI()
	{
		b_TouchUI = true;
	}

	/// <summary>
	/// A positive y drag moves floors up and selects the floor below; a negative one selects the
	/// floor above. The selection changes only on the first frame past the dead zone in a gesture,
	/// because the flags stay latched until release.
	/// </summary>
	void  OnSoloDrag(Vector2 pixels)
	{
		if (t_nGameState == GAME_STATE_SELECT_STAGE_START && b_AcceptSwipe && b_AcceptKeyInput && !b_TouchUI)
		{//TouchUI 변수는 직접적으로 터치UI를 제어할수 있으므로 이벤트 방지용 defensive programming을 위한 용도이다
			float _moveAmount = pixels.y * moveSensitivityY * Time.deltaTime;

			// Dead zone of ±0.04. At 60 fps this means roughly 4.8 px of drag per frame is needed.
			if (_moveAmount >= 0.04f)
			{
				MoveUpFloor(_moveAmount);

				if (!b_SwipeUp && !b_SwipeDown)
				{
					b_SwipeUp = true;

					// Floor 1 is the lower bound. At floor 1 the floors still follow the finger,
					// but the selection and index stay as they are.
					if (GameManager.Instance.N_Selected_Floor > 1)
					{
						GameManager.Instance.N_Selected_Floor--;

						// Index steps down with wraparound, so 0 becomes 2, matching the reverse
						// rotation in MoveDefaultPosElevator.
						if (n_SelectedFloorIndex > 0)
						{
							n_SelectedFloorIndex--;
						}
						else{
							n_SelectedFloorIndex = 2;
						}
					}
				}

				// Checked on every qualifying frame, not only on the latching one.
				if (GameManager.Instance.N_Selected_Floor == GameManager.Instance.N_NoMoreFloorNum - 1)
				{
					g_UIManagerScript.PlayBtnMoveOut(false);
				}
			}
			else if (_moveAmount <= -0.04f)
			{
				MoveDownFloor(_moveAmount);

				if (!b_SwipeUp && !b_SwipeDown)
				{
					b_SwipeDown = true;

					// The selection can go at most one past the last cleared floor. For example,
					// with 4 cleared, it stops at 5.
					if (GameManager.Instance.N_Selected_Floor < GameManager.Instance.N_ClearedFloorNum + 1)
					{
						GameManager.Instance.N_Selected_Floor++;

						if (n_SelectedFloorIndex < 2)
						{
							n_SelectedFloorIndex++;
						}
						else{
							n_SelectedFloorIndex = 0;
						}
					}

					// Checked only on the latching frame, right after the selection changes.
					if (GameManager.Instance.N_Selected_Floor >= GameManager.Instance.N_NoMoreFloorNum)
					{
						g_UIManagerScript.PlayBtnMoveOut(true);
					}
				}
			}

			// Without this flag, MoveDefaultPosElevator skips snapping and only clears the flags.
			b_Drag = true;
		}
	}

	void InitState()
	{
		// Requires an object named GameManager that has a Fading component; otherwise GetComponent
		// is called on null.
		g_FadingScript = GameObject.Find("GameManager").GetComponent<Fading>();

		if (GameObject.Find("StageParent") != null)
		{
			obj_SelectStageParent = GameObject.Find("StageParent");
		}

		ElevatorExteriorVisible(false);
		obj_Elevator_Inside.SetActive(false);
		obj_Elevator_Survivor.SetActive(false);
		obj_Floor_Info.SetActive(false);

		b_TitleMoveOut = false;
		b_DoNotAgainTitleMoveIn = false;
		b_AcceptSwipe = false;
		// array_Floor_Controller has a fixed size of 3, filled from the first three entries of
		// array_Floor.
		ArrayRemoveFloorNum = new Transform[5];
		arrayFloorNum = new int[3];
		array_Floor_Controller = new FloorController[3];
		for (int i = 0; i < array_Floor_Controller.Length; i++)
		{
			array_Floor_Controller[i] = array_Floor[i].transform.GetComponent<FloorController>();
		}
	}

	/// <summary>
	/// Splits floorNum into up to three digits and creates one digit object per digit under the
	/// floor's number root. Existing digits are not removed, so callers run RemoveFloorNum first.
	/// </summary>
	public void SetFloorNum(int index, int floorNum)
	{
		int t_number = 0;
		GameObject t_root = array_Floor_Controller[index].GetFloorNumParentObj();

		if (floorNum / 100 > 0)
		{
			arrayFloorNum[t_number] = floorNum / 100; //백의 자리
			t_number++;
			arrayFloorNum[t_number] = (floorNum % 100) / 10;
			t_number++;
			arrayFloorNum[t_number] = (floorNum % 100) % 10;
			t_number++;
		}
		else if (floorNum / 100 <= 0 && floorNum / 10 > 0)
		{
			arrayFloorNum[t_number] = floorNum / 10;
			t_number++;
			arrayFloorNum[t_number] = floorNum % 10;
			t_number++;
		}
		else if (floorNum / 10 <= 0)
		{
			arrayFloorNum[t_number] = floorNum;
			t_number++;
		}

		Vector3 t_Pos;
		for (int i = 0; i < t_number; i++)
		{
			// Digits are right-aligned to the root, 0.42 apart. For 123, the digits 1, 2 and 3 go
			// to root.x - 0.84, root.x - 0.42 and root.x.
			t_Pos = new Vector3(t_root.transform.position.x - 0.42f * (t_number - (i + 1)), t_root.transform.position.y, t_root.transform.position.z);

			// Maps each digit to its FLOOR_NUM_ constant for the number manager.
			switch(arrayFloorNum[i])
			{
				case 0:
				{
					g_FloorNumberManagerScript.CreateFloorNum(FLOOR_NUM_0, t_Pos, t_root);
					break;
				}
				case 1:
				{
					g_FloorNumberManagerScript.CreateFloorNum(FLOOR_NUM_1, t_Pos, t_root);
					break;
				}
				case 2:
				{
					g_FloorNumberManagerScript.CreateFloorNum(FLOOR_NUM_2, t_Pos, t_root);
					break;
				}
				case 3:
				{
					g_FloorNumberManagerScript.CreateFloorNum(FLOOR_NUM_3, t_Pos, t_root);
					break;
				}
				case 4:
				{
					g_FloorNumberManagerScript.CreateFloorNum(FLOOR_NUM_4, t_Pos, t_root);
					break;
				}
				case 5:
				{
					g_FloorNumberManagerScript.CreateFloorNum(FLOOR_NUM_5, t_Pos, t_root);
					break;
				}
				case 6:
				{
					g_FloorNumberManagerScript.CreateFloorNum(FLOOR_NUM_6, t_Pos, t_root);
					break;
				}
				case 7:
				{
					g_FloorNumberManagerScript.CreateFloorNum(FLOOR_NUM_7, t_Pos, t_root);
					break;
				}
				case 8:
				{
					g_FloorNumberManagerScript.CreateFloorNum(FLOOR_NUM_8, t_Pos, t_root);
					break;
				}
				case 9:
				{
					g_FloorNumberManagerScript.CreateFloorNum(FLOOR_NUM_9, t_Pos, t_root);
					break;
				}
			}
		}
	}

	public void RemoveFloorNum(int index)
	{
		array_Floor_Controller[index].FloorNumberRemoveAll();
	}

	/// <summary>
	/// Builds the starting window. With 0 or 1 unlocked floors, floors 1, 2 and 3 sit at 0, gap and
	/// 2·gap, and the upper two are chained. Otherwise the window is unlocked-1, unlocked and
	/// unlocked+1 at -gap, 0 and gap. For example, with 5 unlocked this gives floors 4, 5 and 6
	/// with slot 1 selected. In both cases the selected floor ends at local y 0.
	/// </summary>
	public void SetFloorPosInit()
	{
		if (GameManager.Instance.N_UnLockedFloorNum == 0 || GameManager.Instance.N_UnLockedFloorNum == 1)
		{
			GameManager.Instance.N_Selected_Floor = 1;
			for (int i = 0; i < array_Floor.Length; i++)
			{
				array_Floor[i].SetActive(true);
				RemoveFloorNum(i);

				array_Floor[i].transform.localPosition = new Vector3(0.83f, this.f_ElevatorGap * (i ), 0);
				array_Floor_Controller[i].SetFloorArrayIndex(i);

				array_Floor_Controller[i].SetFloorNum(GameManager.Instance.N_Selected_Floor + i);
				SetFloorNum(i, GameManager.Instance.N_Selected_Floor + i);

				if (i > 0)
				{
					array_Floor_Controller[i].SetVisibleChaindLocker(true);
				}
			}
		}
		else
		{
			// The first branch does not set n_SelectedFloorIndex. There the selected floor, floor
			// 1, is slot 0.
			n_SelectedFloorIndex = 1;
			GameManager.Instance.N_Selected_Floor = GameManager.Instance.N_UnLockedFloorNum;
			for (int i = 0; i < array_Floor.Length; i++)
			{
				array_Floor[i].SetActive(true);
				RemoveFloorNum(i);

				array_Floor[i].transform.localPosition = new Vector3(0.83f, -1f * f_ElevatorGap + this.f_ElevatorGap * i, 0);
				array_Floor_Controller[i].SetFloorArrayIndex(i);

				array_Floor_Controller[i].SetFloorNum(GameManager.Instance.N_UnLockedFloorNum + (i - 1));
				SetFloorNum(i, GameManager.Instance.N_UnLockedFloorNum + (i - 1));
			}
		}

		b_Drag = false;
		b_SwipeUp = false;
		b_SwipeDown = false;
		b_TouchUI = false;

		KeyInputAcceptState(true);

		ElevatorSetDefaultPos();
	}

	/// <summary>
	/// Same as SetFloorPosInit, but centred on the current N_Selected_Floor instead of the unlocked
	/// floor. It does not update the chain locks.
	/// </summary>
	public void SetFloorPosDefault()
	{
		if ((GameManager.Instance.N_UnLockedFloorNum == 0 || GameManager.Instance.N_UnLockedFloorNum == 1) && GameManager.Instance.N_Selected_Floor <= 1)
		{
			GameManager.Instance.N_Selected_Floor = 1;
			for (int i = 0; i < array_Floor.Length; i++)
			{
				array_Floor[i].SetActive(true);
				RemoveFloorNum(i);

				array_Floor[i].transform.localPosition = new Vector3(0.83f, this.f_ElevatorGap * (i ), 0);
                array_Floor_Controller[i].SetFloorArrayIndex(i);

                array_Floor_Controller[i].SetFloorNum(GameManager.Instance.N_Selected_Floor + i);
				SetFloorNum(i, GameManager.Instance.N_Selected_Floor + i);
			}
		}
		else
		{
			n_SelectedFloorIndex = 1;
			for (int i = 0; i < array_Floor.Length; i++)
			{
				array_Floor[i].SetActive(true);
				RemoveFloorNum(i);

				array_Floor[i].transform.localPosition = new Vector3(0.83f, -1f * f_ElevatorGap + this.f_ElevatorGap * i, 0);
				array_Floor_Controller[i].SetFloorArrayIndex(i);

				array_Floor_Controller[i].SetFloorNum(GameManager.Instance.N_Selected_Floor + (i - 1));
				SetFloorNum(i, GameManager.Instance.N_Selected_Floor + (i - 1));
			}
		}

		b_Drag = false;
		b_SwipeUp = false;
		b_SwipeDown = false;
		b_TouchUI = false;

		KeyInputAcceptState(true);

		ElevatorSetDefaultPos();
	}

    public void ElevatorSetDefaultPos()
    {
		// A zero-duration tween places the elevator at local y -3.5 at once.
		obj_Elevator.transform.DOLocalMoveY(-3.5f, 0);
    }

	public void SetelectedFloorIndex(int index)
	{
		n_SelectedFloorIndex = index;
	}

	void  Update()
	{
		t_nGameState = g_GameMangerScript.GetGameState();

		GameProcess();
	}

	void GameProcess()
	{
		// Runs while in the select state after the title tap, until b_DoNotAgainTitleMoveIn is
		// set. Without a saved nickname, the title move-out is requested every frame and the
		// select UI is not brought in here.
		if (t_nGameState == GAME_STATE_SELECT_STAGE_START && b_TitleMoveOut && !b_DoNotAgainTitleMoveIn)
		{
			g_UIManagerScript.GameTitleMove(false);

			if (GameManager.Instance.SaveData.SaveData_HasNickName)
			{
				SetSelectStageDefault();
			}
		}
	}

	/// <summary>
	/// Setting b_DoNotAgainTitleMoveIn stops GameProcess from repeating. The floor info shows the
	/// unlocked floor and slides to x 10.44 while the blur fades out.
	/// </summary>
	public void SetSelectStageDefault()
	{
		g_UIManagerScript.IntroBtnsMoveIn();
		g_UIManagerScript.SetAdFreeKeyBtnIn(0.5f);

		b_DoNotAgainTitleMoveIn = true;

		BackPanelMoveInto(1f);

		b_AcceptSwipe = true;
		obj_Floor_Info.SetActive(true);
		SetFloorInfo(GameManager.Instance.N_UnLockedFloorNum);

		obj_Floor_Info.transform.DOLocalMoveX(10.44f, 0.5f);
		StartCoroutine(BlurClearStart(0.5f));
	}

	/// <summary>
	/// Lowers the blur from 5 by range each frame and switches blur off once the value drops below
	/// zero. With 0.5 this is eleven frames (4.5 … 0, then -0.5). A range of zero or less never
	/// ends the loop.
	/// </summary>
	IEnumerator BlurClearStart(float range)
	{
		float effect = 5f;

		while (true)
		{
			effect -= range;

			g_CameraManagerScript.SetBlurEffect(true, effect, 2);

			if (effect < 0.0f)
			{
				g_CameraManagerScript.SetBlurEffect(false, 0f, 0);
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Both move helpers add the signed amount, so the sign of movePosY alone decides the
	/// direction.
	/// </summary>
	void MoveUpFloor(float movePosY)
	{
		for (int i = 0; i < array_Floor.Length; i++)
		{
			array_Floor[i].transform.localPosition += new Vector3(0f, movePosY, 0);
		}
	}
	
	void MoveDownFloor(float movePosY)
	{
		for (int i = 0; i < array_Floor.Length; i++)
		{
			array_Floor[i].transform.localPosition += new Vector3(0f, movePosY, 0);
		}
	}

	/// <summary>
	/// Snaps floors back so the selected floor is at y 0, one neighbour is at ±gap, and the third
	/// slot is reused. With selection 0 or 1, each floor goes to (floorNum-1)·gap. Otherwise the
	/// floor beyond the new selection keeps its place as a neighbour, and the leftover slot is
	/// renumbered onto the opposite side.
	/// </summary>
	void MoveDefaultPosElevator()
	{
		if (b_Drag)
		{
			if (GameManager.Instance.N_Selected_Floor == 1 || GameManager.Instance.N_Selected_Floor == 0)
			{
				g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_FLOOR_MOVE);
				
				for (int i = 0; i < array_Floor.Length; i++)
				{
					array_Floor[i].transform.DOLocalMoveY((array_Floor_Controller[i].GetFloorNum() - 1) * f_ElevatorGap, f_FloorMoveDuration);
					
					SetVisibleChaindLock(i, array_Floor_Controller[i].GetFloorNum());
				}
			}
			else if (GameManager.Instance.N_Selected_Floor > 1)
			{
				// Example: floors 4, 5 and 6 in slots 0-2, and the drag moved the selection from 5
				// to 4, slot 0. Slot 0 goes to 0, slot 1 (5) goes to +gap, and slot 2 (6) jumps to
				// -15, becomes floor 3 and tweens to -gap.
				if (b_SwipeUp)
				{
					g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_FLOOR_MOVE);
					
					for (int i = 0; i < array_Floor.Length; i++)
					{
						if (i != n_SelectedFloorIndex)
						{
							if (array_Floor_Controller[i].GetFloorNum() == array_Floor_Controller[n_SelectedFloorIndex].GetFloorNum() + 1)
							{
								array_Floor[i].transform.DOLocalMoveY(-1f * f_ElevatorGap + 2f * f_ElevatorGap, f_FloorMoveDuration);
							}
							else
							{
								// The reused floor starts at -15 and tweens to -gap, so it enters
								// from below rather than travelling down past the others.
								array_Floor[i].transform.localPosition = new Vector3(array_Floor[i].transform.localPosition.x, -15f, array_Floor[i].transform.localPosition.z);
								RemoveFloorNum(i);

								// Both the drawn digits and the controller's number must change
								// together, since later snaps and locks read GetFloorNum.
								SetFloorNum(i, array_Floor_Controller[n_SelectedFloorIndex].GetFloorNum() - 1);
								array_Floor_Controller[i].SetFloorNum(array_Floor_Controller[n_SelectedFloorIndex].GetFloorNum() - 1);
								
								array_Floor[i].transform.DOLocalMoveY(-1f * f_ElevatorGap, f_FloorMoveDuration);
							}
						}
						else
						{
							array_Floor[i].transform.DOLocalMoveY(-1f * f_ElevatorGap + 1f * f_ElevatorGap, f_FloorMoveDuration);
						}
						
						SetVisibleChaindLock(i, array_Floor_Controller[i].GetFloorNum());
					}
				}
				else if (b_SwipeDown)
				{
					g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_FLOOR_MOVE);
					
					for (int i = 0; i < array_Floor.Length; i++)
					{
						if (i != n_SelectedFloorIndex)
						{
							if (array_Floor_Controller[i].GetFloorNum() == array_Floor_Controller[n_SelectedFloorIndex].GetFloorNum() - 1)
							{
								array_Floor[i].transform.DOLocalMoveY(-1f * f_ElevatorGap, f_FloorMoveDuration);
							}
							else
							{
								// Mirror of the swipe-up case. The reused floor starts at +15,
								// becomes selected+1 and tweens to +gap.
								array_Floor[i].transform.localPosition = new Vector3(array_Floor[i].transform.localPosition.x, 15f, array_Floor[i].transform.localPosition.z);
								RemoveFloorNum(i);
								
								SetFloorNum(i, array_Floor_Controller[n_SelectedFloorIndex].GetFloorNum() + 1);
								array_Floor_Controller[i].SetFloorNum(array_Floor_Controller[n_SelectedFloorIndex].GetFloorNum() + 1);
								
								array_Floor[i].transform.DOLocalMoveY(-1f * f_ElevatorGap + 2f * f_ElevatorGap, f_FloorMoveDuration);
							}
						}
						else
						{
							array_Floor[i].transform.DOLocalMoveY(-1f * f_ElevatorGap + 1f * f_ElevatorGap, f_FloorMoveDuration);
						}

						SetVisibleChaindLock(i, array_Floor_Controller[i].GetFloorNum());
					}
				}
			}
        }

		// Cleared even when nothing snapped, so the next gesture can latch a direction again.
		b_Drag = false;
		b_SwipeUp = false;
		b_SwipeDown = false;
	}

	void ChainLockDefault()
	{
		for (int i = 0; i < array_Floor.Length; i++)
		{
			SetVisibleChaindLock(i, array_Floor_Controller[i].GetFloorNum());
		}
	}

	/// <summary>
	/// Shows the chain on any floor above N_UnLockedFloorNum. For example, with 5 unlocked, floor 6
	/// is chained and floor 5 is not.
	/// </summary>
	private void SetVisibleChaindLock(int arrayIndex, int floorNum)
	{
		if (floorNum > GameManager.Instance.N_UnLockedFloorNum)
		{
			array_Floor_Controller[arrayIndex].SetVisibleChaindLocker(true);
		}
		else
		{
			array_Floor_Controller[arrayIndex].SetVisibleChaindLocker(false);
		}
	}

	/// <summary>
	/// Slot 2 is the top floor only right after SetFloorPosInit or SetFloorPosDefault; recycling
	/// can move it to any position.
	/// </summary>
	public void TopFloorChainLockAppear()
	{
		array_Floor_Controller[2].SetVisibleChaindLocker(true);
	}

	public void SetChaindUnlockAppear()
	{
		for (int i = 0; i < array_Floor.Length; i++)
		{
			array_Floor_Controller[i].SetVisibleChaindLocker(false);
			array_Floor_Controller[i].SetChaindUnLock(true);
		}
	}

	public void SetChaindUnlockDisappear()
	{
		for (int i = 0; i < array_Floor.Length; i++)
		{
			array_Floor_Controller[i].SetChaindUnLock(false);
		}
	}
	
	/// <summary>
	/// Slides the panel out to x 17 over 0.1 s, swaps its contents while hidden, then slides it
	/// back to 10.44. The floor number is the one passed at call time.
	/// </summary>
	IEnumerator SwitchFloorInfo(int selectedFloor)
	{
		this.obj_Floor_Info.transform.DOLocalMoveX(17f, 0.1f);

		yield return new WaitForSeconds(0.1f);

		SetFloorInfo(selectedFloor);

		this.obj_Floor_Info.transform.DOLocalMoveX(10.44f, 0.1f);

		yield break;
	}
	
	/// <summary>
	/// Chooses among four displays. For example, with 4 cleared, 5 unlocked and 10 as
	/// N_NoMoreFloorNum: floor 3 shows green with keys (state 2), floor 5 shows state 1, floor 6
	/// shows state 0 with the key cost, and floor 10 shows state 3.
	/// </summary>
	public void SetFloorInfo(int selectFloor)
	{
		obj_Floor_Info.SetActive(true);

		if (selectFloor < GameManager.Instance.N_NoMoreFloorNum)
		{
			if (selectFloor <= GameManager.Instance.N_ClearedFloorNum)
			{
				obj_Floor_BlackPanel.SetActive(false);
				obj_Floor_GreenPanel.SetActive(true);
				FloorRankPanelActive(true);

				for (int i = 0; i < obj_Floor_State.Length; i++)
				{
					if (i == 2)
					{
						obj_Floor_State[i].SetActive(true);
						SetRewardKeyCount(selectFloor);
					}
					else
					{
						obj_Floor_State[i].SetActive(false);
					}
				}
			}
			else if (selectFloor == GameManager.Instance.N_UnLockedFloorNum && selectFloor > GameManager.Instance.N_ClearedFloorNum)
			{
				obj_Floor_BlackPanel.SetActive(true);
				obj_Floor_GreenPanel.SetActive(false);
				FloorRankPanelActive(false);

				for (int i = 0; i < obj_Floor_State.Length; i++)
				{
					if (i == 1)
					{
						obj_Floor_State[i].SetActive(true);
					}
					else
					{
						obj_Floor_State[i].SetActive(false);
					}
				}
			}
			else
			{
				obj_Floor_BlackPanel.SetActive(true);
				obj_Floor_GreenPanel.SetActive(false);
				FloorRankPanelActive(false);

				for (int i = 0; i < obj_Floor_State.Length; i++)
				{
					if (i == 0)
					{
						obj_Floor_State[i].SetActive(true);
					}
					else
					{
						obj_Floor_State[i].SetActive(false);
					}
				}

				t_Need_Key_Count.text = "" + GameManager.Instance.N_Next_Floor_Need_Key_Count;
			}
		}
		else
		{
			obj_Floor_BlackPanel.SetActive(true);
			obj_Floor_GreenPanel.SetActive(false);
			FloorRankPanelActive(false);

			for (int i = 0; i < obj_Floor_State.Length; i++)
			{
				if (i == 3)
				{
					obj_Floor_State[i].SetActive(true);
				}
				else
				{
					obj_Floor_State[i].SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Save data is indexed from zero, so floor n reads entry n-1. The first KeyCount white keys
	/// are lit and the rest show black. Null data or a count outside 0-3 leaves the icons
	/// unchanged.
	/// </summary>
	public void SetRewardKeyCount(int selectdFloor)
	{
		StageSaveData selectedFloorStageData = GameManager.Instance.SaveData.GetStageSaveData(selectdFloor - 1);

		if (selectedFloorStageData != null)
		{
			if (selectedFloorStageData.KeyCount == 0)
			{
				for (int i = 0; i < array_White_Key.Length; i++)
				{
					array_White_Key[i].SetActive(false);
				}
				for (int i = 0; i < array_Black_Key.Length; i++)
				{
					array_Black_Key[i].SetActive(true);
				}
			}
			else if (selectedFloorStageData.KeyCount == 1)
			{
				for (int i = 0; i < array_White_Key.Length; i++)
				{
					if (i < 1)
					{
						array_White_Key[i].SetActive(true);
					}
					else
					{
						array_White_Key[i].SetActive(false);
					}
				}
				for (int i = 0; i < array_Black_Key.Length; i++)
				{
					if (i < 1)
					{
						array_Black_Key[i].SetActive(false);
					}
					else
					{
						array_Black_Key[i].SetActive(true);
					}
				}
			}
			else if (selectedFloorStageData.KeyCount == 2)
			{
				for (int i = 0; i < array_White_Key.Length; i++)
				{
					if (i < 2)
					{
						array_White_Key[i].SetActive(true);
					}
					else
					{
						array_White_Key[i].SetActive(false);
					}
				}
				for (int i = 0; i < array_Black_Key.Length; i++)
				{
					if (i < 2)
					{
						array_Black_Key[i].SetActive(false);
					}
					else
					{
						array_Black_Key[i].SetActive(true);
					}
				}
			}

			else if (selectedFloorStageData.KeyCount == 3)
			{
				for (int i = 0; i < array_White_Key.Length; i++)
				{
					array_White_Key[i].SetActive(true);
				}
				for (int i = 0; i < array_Black_Key.Length; i++)
				{
					array_Black_Key[i].SetActive(false);
				}
			}
		}
	}

	public void FloorRankPanelActive(bool state)
	{
		obj_Floor_Rank_Panel.SetActive(state);
	}

	/// <summary>
	/// Relies on SetPreviewCharacterPanel having computed Move_In; it also refreshes the
	/// new-character icon first.
	/// </summary>
	public void BackPanelMoveInto(float duration)
    {
        CharacterNewIconActive();

        obj_SelectCharacterPanel.SetActive(true);
		obj_SelectCharacterPanel.transform.DOMove(v_Character_Panel_Move_In, duration);
	}

	/// <summary>
	/// Places the panel instantly at either the ad position or the normal position.
	/// </summary>
	public void PreviewCharacterPanelDefaultOrAd(bool Ad)
	{
		if (Ad)
		{
			obj_SelectCharacterPanel.transform.DOMove(v_Character_Panel_Ad, 0);
		}
		else
		{
			obj_SelectCharacterPanel.transform.DOMove(v_Character_Panel_Move_In, 0);
		}
	}

	public void SuggestPreminumCharacterDefault(bool state)
	{
		if (state)
		{
			obj_SelectCharacterPanel.SetActive(true);
			obj_SelectCharacterPanel.transform.DOMove(v_Character_Panel_Ad, 0);
		}
		else
		{
			obj_SelectCharacterPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Moves the panel off-screen before hiding it, so the next BackPanelMoveInto slides it in from
	/// the left.
	/// </summary>
	public void BackPanelMoveOut()
    {
        obj_SelectCharacterPanel.transform.DOMove(v_Character_Panel_Move_Out, 0);
        obj_SelectCharacterPanel.SetActive(false);
    }
	
	public void TurnOnElevatorLight(bool lightState)
	{
		if (lightState)
		{
			for (int i = 0; i < array_Elevator_Light.Length; i++)
			{
				array_Elevator_Light[i].SetActive(true);
			}
		}
		else
		{
			for (int i = 0; i < array_Elevator_Light.Length; i++)
			{
				array_Elevator_Light[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Hides the exterior and opens the door on every floor object, not just the selected one.
	/// </summary>
	public void OpenElevatorDoor()
	{
		g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_ELEVATOR_OPEN_DOOR);

		ElevatorExteriorVisible(false);
		for (int i = 0; i < array_Floor.Length; i++)
		{
			array_Floor_Controller[i].OpenElevatorDoor();
		}
	}

	public void CloseElevatorDoor()
	{
		for (int i = 0; i < array_Floor.Length; i++)
		{
			array_Floor_Controller[i].CloseElevatorDoor();
		}
	}

	/// <summary>
	/// Starts the elevator at local y -2 and raises it to 0 over 1 s, with both the exterior and
	/// the inside shown.
	/// </summary>
	public void MoveInElevator()
	{
		ElevatorExteriorVisible(true);
		ElevatorInsideVisible(true);

		obj_Elevator.transform.DOLocalMoveY(-2, 0);
		obj_Elevator.transform.DOLocalMoveY(0, 1);
	}

	public void ElevatorInsideVisible(bool state)
	{
		// Hiding the inside closes every floor's door first; showing it leaves the doors as they
		// are.
		if (state == false)
		{
			CloseElevatorDoor();
		}

		obj_Elevator_Inside.SetActive(state);
	}

	public void ElevatorExteriorVisible(bool state)
	{
		obj_Elevator_Exterior.SetActive(state);
	}

	/// <summary>
	/// Reverse of MoveInElevator: 0 down to -2 over 1 s. The exterior visibility is left as it is.
	/// </summary>
	public void MoveOutElevator()
	{
		ElevatorInsideVisible(true);

		obj_Elevator.transform.DOLocalMoveY(0, 0);
		obj_Elevator.transform.DOLocalMoveY(-2, 1);
	}

	/// <summary>
	/// Shows the open elevator with the survivor and the selected floor's info. prevHadKeyCount
	/// must be seeded before KeyIncreaseAni(0) draws it; if the save entry is null, the previous
	/// value stays.
	/// </summary>
	public void StartFloorClearSequence()
	{
		OpenElevatorDoor();
		obj_Elevator_Inside.SetActive(true);
		obj_Elevator.transform.DOLocalMoveY(0, 0);
		obj_Elevator_Survivor.SetActive(true);
		obj_Floor_Info.SetActive(true);

		SetFloorInfo(GameManager.Instance.N_Selected_Floor);

		StageSaveData selectedFloorStageData = GameManager.Instance.SaveData.GetStageSaveData(GameManager.Instance.N_Selected_Floor - 1);
		
		if (selectedFloorStageData != null)
		{
			prevHadKeyCount = selectedFloorStageData.KeyCount;
		}
		
		KeyIncreaseAni(0);
		
		ChainLockDefault();

	}

	public void UnactiveElevator()
	{
		obj_Elevator.SetActive(false);
	}

	public void CloseFloorClearSequence()
	{
		CloseElevatorDoor();
		obj_Elevator_Inside.SetActive(false);
		obj_Elevator_Survivor.SetActive(false);
	}

	/// <summary>
	/// Unlike CloseFloorClearSequence, this leaves the elevator inside visible.
	/// </summary>
	public void CloseFloorClearToNextSequence()
	{
		CloseElevatorDoor();
		obj_Elevator_Survivor.SetActive(false);
	}

	public void UnactiveFloorSelectObject()
	{
		for (int i = 0; i < array_Floor.Length; i++)
		{
			array_Floor[i].SetActive(false);
		}
		obj_Floor_Info.SetActive(false);
	}

	/// <summary>
	/// Tweens the selected floor to -gap and the floor above it to 0 over 1.5 s, then increments
	/// the selection. The third floor and n_SelectedFloorIndex are not touched. For example, with 5
	/// selected, 5 goes down, 6 moves to centre, and the selection becomes 6.
	/// </summary>
	public void NextFloorMoveSequence()
	{
		for (int i = 0; i < array_Floor.Length; i++)
		{
			if (array_Floor_Controller[i].GetFloorNum() == GameManager.Instance.N_Selected_Floor)
			{
				array_Floor[i].transform.DOLocalMoveY(-1f * f_ElevatorGap, 1.5f);
			}
			else if (array_Floor_Controller[i].GetFloorNum() == GameManager.Instance.N_Selected_Floor + 1)
			{
				array_Floor[i].transform.DOLocalMoveY(0 * f_ElevatorGap, 1.5f);
			}
		}

		GameManager.Instance.N_Selected_Floor += 1;
	}

	/// <summary>
	/// Adds to the running count and redraws with the same pattern as SetRewardKeyCount. For
	/// example, 1 plus 1 lights two white keys. Totals outside 0-3 leave the icons unchanged.
	/// </summary>
	public void KeyIncreaseAni(int increaseKey)
    {
		prevHadKeyCount += increaseKey;

		if (prevHadKeyCount == 0)
		{
			for (int i = 0; i < array_White_Key.Length; i++)
			{
				array_White_Key[i].SetActive(false);
			}
			for (int i = 0; i < array_Black_Key.Length; i++)
			{
				array_Black_Key[i].SetActive(true);
			}

		}
		else if (prevHadKeyCount == 1)
		{

			for (int i = 0; i < array_White_Key.Length; i++)
			{
				if (i < 1)
				{
					array_White_Key[i].SetActive(true);
				}
				else
				{
					array_White_Key[i].SetActive(false);
				}
			}
			for (int i = 0; i < array_Black_Key.Length; i++)
			{
				if (i < 1)
				{
					array_Black_Key[i].SetActive(false);
				}
				else
				{
					array_Black_Key[i].SetActive(true);
				}
			}
		}
		else if (prevHadKeyCount == 2)
		{
			for (int i = 0; i < array_White_Key.Length; i++)
			{
				if (i < 2)
				{
					array_White_Key[i].SetActive(true);
				}
				else
				{
					array_White_Key[i].SetActive(false);
				}
			}
			for (int i = 0; i < array_Black_Key.Length; i++)
			{
				if (i < 2)
				{
					array_Black_Key[i].SetActive(false);
				}
				else
				{
					array_Black_Key[i].SetActive(true);
				}
			}
		}
		else if (prevHadKeyCount == 3)
		{
			for (int i = 0; i < array_White_Key.Length; i++)
			{
					array_White_Key[i].SetActive(true);
			}
			for (int i = 0; i < array_Black_Key.Length; i++)
			{
				array_Black_Key[i].SetActive(false);
			}
		}
	}

    /// <summary>
    /// Called whenever the character panel is shown, so the icon follows b_IsCharacterNew at that
    /// moment.
    /// </summary>
    public void CharacterNewIconActive()
    {
        if (b_IsCharacterNew) 
        {
            obj_Character_New_Icon.SetActive(true);
        }
        else
        {
            obj_Character_New_Icon.SetActive(false);
        }
    }
    
    /// <summary>
    /// Only stores the flag; the icon changes on the next CharacterNewIconActive call.
    /// </summary>
    public void IsCharacterNew(bool state)
    {
        b_IsCharacterNew = state;
    }
}
