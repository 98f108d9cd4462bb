/*
 * Lays out the game-scene buttons and panels from the screen size, runs a per-frame check of the
 * game state, and handles the alert popup, the nickname and coupon input, and the fade transitions
 * between stage select, character select, ranking, stage clear and gacha. Start computes every
 * on-screen and off-screen position first, then Update caches the state from g_GameMangerScript
 * and hands it to GameProcess each frame. Opening an alert saves the current state through
 * SetPrevState so that closing can restore it. b_AlertPopupOn is a request that GameProcess turns
 * into showing obj_Alert_UI, and b_CanInputBtn blocks repeat taps while a transition runs. Each
 * transition coroutine fades out, waits the time BeginFade returns, moves the UI, then fades back
 * in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class UIManagerGameScene : _ConstData
{
    

    /// <summary>
    /// Positions are built from two units: 0.09 of the screen height for rows and 0.16 of the width
    /// for columns. "In" values are on screen and "Out" values are past an edge. On a 1920x1080
    /// screen, bottom-in is 1080*0.09*1.22 = 118.584 and bottom-out is -194.4. Left-in is
    /// 1920*0.16*0.18 = 55.296 and right-in is 1920 - 61.44 = 1858.56. Every later move in this
    /// class reads these fields, so this must run before them.
    /// </summary>
    private void AllBtnPositionInit()
    {
        f_Btn_Bottom_In_Pos = Screen.height * 0.09f * 1.22f;
        f_Btn_Bottom_Out_Pos = Screen.height * 0.09f * 2f * -1;

        f_Btn_Top_In_Pos = Screen.height - Screen.height * 0.09f * 1;
        f_Btn_Top_Out_Pos = Screen.height + Screen.height * 0.09f * 2;

        f_Btn_Left_In_Pos = Screen.width * 0.16f * 0.18f;
        f_Btn_Left_Out_Pos = Screen.width * 0.16f * 2f * -1f;
        f_Btn_Right_In_Pos = Screen.width - Screen.width * 0.16f * 0.2f;

        f_Center_Pos = Screen.width * 0.5f;
        f_Center_Pos_Y = Screen.height * 0.5f;

        f_TimeCheck_Percent_01 = 0;
        f_TimeCheck_Percent_02 = 0.15f;
        f_TimeCheck_Percent_03 = 0.3f;

        f_RankPanle_In_Pos = Screen.height * 0.58f;
        f_RankPanle_Out_Pos = Screen.height + 500;
        // A zero-duration tween, so the rank panel jumps 500 pixels above the top edge instead of
        // sliding there.
        obj_Rank_Panle.transform.DOMoveY(f_RankPanle_Out_Pos, 0f);

        
        // The left column is stacked at 10, 8.45 and 6.9 row units up. The remove-ad and free-key
        // buttons start off the left edge until they are moved in.
        obj_Intro_Key_Set.transform.position = new Vector2(f_Btn_Left_In_Pos, Screen.height * 0.09f * 10);
        obj_Btn_Remove_AD.transform.position = new Vector2(f_Btn_Left_Out_Pos, Screen.height * 0.09f * 8.45f);
        obj_Btn_Free_Key.transform.position = new Vector2(f_Btn_Left_Out_Pos, Screen.height * 0.09f * 6.9f);

        // Back and try-again start below the screen and are only raised by the transition
        // coroutines.
        obj_Btn_Back.transform.position = new Vector2(f_Btn_Left_In_Pos, f_Btn_Bottom_Out_Pos);
        obj_Btn_TryAgain.transform.position = new Vector2(Screen.width * 0.16f * 0.75f, f_Btn_Bottom_Out_Pos);

        obj_Btn_Renrevia_Community.transform.position = new Vector2(f_Btn_Right_In_Pos, Screen.height * 0.09f * 10);
        obj_Btn_Play.transform.position = new Vector2(f_Btn_Right_In_Pos, f_Btn_Bottom_Out_Pos);
        obj_Btn_Gacha_Sub.transform.position = new Vector2(f_Btn_Right_In_Pos, f_Btn_Bottom_Out_Pos);

        obj_MainTitleImg.transform.position = new Vector2(f_Center_Pos, f_Btn_Top_Out_Pos);
        t_New_Character.transform.position = new Vector2(f_Center_Pos, f_Btn_Top_In_Pos - Screen.height * 0.09f * 0.3f);

        obj_Btn_Gacha_Play.transform.position = new Vector2(f_Center_Pos, f_Btn_Bottom_Out_Pos);

        t_Character_Name.transform.position = new Vector2(f_Center_Pos, f_Btn_Bottom_In_Pos);
        t_Season_Character.transform.position = new Vector2(f_Center_Pos, f_Btn_Bottom_In_Pos + Screen.height * 0.09f * 1);
        
        obj_Preminum_Star.transform.position = new Vector2(f_Center_Pos, f_Btn_Bottom_In_Pos + Screen.height * 0.09f * 1);
        // The four main-menu buttons sit at -0.9, -0.3, +0.3 and +0.9 column units around the
        // centre, so they are spaced evenly and symmetrically. All four start below the screen.
        obj_Btn_LeaderBoard.transform.position = new Vector2(f_Center_Pos - Screen.width * 0.16f * 0.9f, f_Btn_Bottom_Out_Pos);
        obj_Btn_Achievement.transform.position = new Vector2(f_Center_Pos - Screen.width * 0.16f * 0.3f, f_Btn_Bottom_Out_Pos);
        obj_Btn_Gacha_Main.transform.position = new Vector2(f_Center_Pos + Screen.width * 0.16f * 0.3f, f_Btn_Bottom_Out_Pos);
        obj_Btn_Setting.transform.position = new Vector2(f_Center_Pos + Screen.width * 0.16f * 0.9f, f_Btn_Bottom_Out_Pos);

        obj_Btn_Setting_Restore.SetActive(false);

        obj_Btn_Setting_BGM.transform.DOLocalMoveX(165, 0f);
        obj_Btn_Setting_Effect.transform.DOLocalMoveX(330, 0f);

        obj_ClearBtn.transform.position = new Vector2(f_Center_Pos, f_Btn_Bottom_Out_Pos);
        obj_Clear_Btn_Present.transform.position = new Vector2(f_Center_Pos, f_Btn_Bottom_Out_Pos);

        // Makes the black backdrop 1.5 times the screen in each direction, for example 2880x1620
        // on 1920x1080, so it still covers the screen with margin to spare.
        img_Alert_Black_BG.rectTransform.sizeDelta = new Vector2(Screen.width + (Screen.width * 0.5f), Screen.height + (Screen.height * 0.5f));
    }


    





    /// <summary>
    /// Order matters: positions must exist before SetUIManagerGameSceneDefault moves the rank panel
    /// to f_RankPanle_Out_Pos. The chosen minion type is seeded from the saved player character
    /// before the stage data is set.
    /// </summary>
    private void Start()
    {
        AllBtnPositionInit();
        n_FinalChooseMinionType = GameManager.Instance.N_PlayerCharacter;
        SetInitStageData();
        SetUIManagerGameSceneDefault();
    }

    // Update is called once per frame
    void Update()
    {
        // Every handler in this class reads this cached copy, so a SetGameState call made during
        // the frame is seen here only on the next Update.
        t_nGameState = g_GameMangerScript.GetGameState();
        GameProcess();
        AndroidBackBtnProcess();
    }

    /// <summary>
    /// Resets the tutorial to its first step, parks the rank panel off-screen, and collapses the
    /// stage-fail panel to zero height before hiding it.
    /// </summary>
    public void SetUIManagerGameSceneDefault() 
    {

        n_Tutorial_Step = 1;
        obj_Rank_Panle.transform.DOMoveY(f_RankPanle_Out_Pos, 0f);
        obj_Floor_Clear_Rank.SetActive(false);

        obj_Stage_Fail.transform.DOScaleY(0f, 0f);
        obj_Stage_Fail.SetActive(false);
    }
    /// <summary>
    /// true slides the title to 60% of the screen height over one second and shows the tap prompt.
    /// false slides the title 700 pixels above the top edge. It then either opens nickname entry
    /// when none is saved, or shows the intro key buttons and may schedule a cross promotion.
    /// </summary>
    public void GameTitleMove(bool state)
    { 
        b_TitleImgIn = state;

        if (state)
        {
            GameObjectYAxisMove(obj_MainTitleImg, Screen.height - Screen.height * 0.4f, 1f);
            obj_TabToStart.SetActive(true);
        }
        else
        {
            GameObjectYAxisMove(obj_MainTitleImg, Screen.height + 700f, 1f);
            obj_TabToStart.SetActive(false);
            
            if (!GameManager.Instance.SaveData.SaveData_HasNickName)
            {
                obj_InputField_UI.SetActive(true);
                obj_iField_Nickname.SetActive(true);
              
            }
            else
            {
                obj_Intro_Key_Set.SetActive(true);
                obj_Btn_Renrevia_Community.SetActive(true);

                // A cross promotion is only considered past floor _ADUnlockStage and when the
                // server flag allows it. The roll passes when checkNum <= the server percent: with
                // a percent of 30, rolls of 0 through 30 pass. CrossPromotionConnect is then
                // called one second later by name through Invoke.
                if(GameManager.Instance.N_Selected_Floor > _ADUnlockStage && GameManager.Instance.B_server_info_View_CrossPromotion)
                {
                    int checkNum = g_MinionManagerScript.RandomRange(0, 100);
                    if(checkNum <= GameManager.Instance.N_server_info_CrossPromotion_percent)
                    { Invoke("CrossPromotionConnect", 1f); }
                }
            }
        }
    }

    /// <summary>
    /// One submit handler serves two inputs, chosen by the cached state. In the coupon state it
    /// checks the coupon field. Otherwise it handles the nickname field.
    /// </summary>
    public void SubmitInputField()
    {
        if(t_nGameState == GAME_STATE_COUPON){
         
            // Coupons shorter than 8 characters are rejected with text_Coupon_Wrong and never
            // sent. Longer ones are stored in coupon_Number before SendCouponNumber runs.
            if (iField_CouponNum.text.Length < 8) //순수스트링 8자 넘으면 완료버튼
            {
                AlertPopupON(text_Coupon_Wrong);
            }
            else
            {
                coupon_Number = iField_CouponNum.text;
                SendCouponNumber();
            }
            
        }
        else { 
        
             // Runs on every nickname submit, even an empty one.
             SetSkipPass(true);

             // An empty nickname only plays the alert sound and leaves the input open. A non-empty
             // one saves the name, the has-nickname flag and a fresh ID from GetUniqueID, then
             // persists them with Save.
             if (iField_Nickname.text.Length == 0)
             {
                g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON_ALERT);
             }
             else
             {
                 g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);

                g_StageManagerScript.SetSelectStageDefault();

                 obj_Intro_Key_Set.SetActive(true);
                 obj_Btn_Renrevia_Community.SetActive(true);

                 obj_InputField_UI.SetActive(false);
                 obj_iField_Nickname.SetActive(false);
                 GameManager.Instance.SaveData.SaveData_NickName = iField_Nickname.text;
                 GameManager.Instance.SaveData.SaveData_HasNickName = true;
                 GameManager.Instance.SaveData.SaveData_uuid = GetUniqueID();
                 GameManager.Instance.Save();
             }
        }
    }

    /// <summary>
    /// Saves the current state so AlertPopupOFFByUIBtn or ForceCloseAlertPopup can return to it. It
    /// then shows the text-and-button form of the popup. The popup object itself is only activated
    /// on the next GameProcess pass, which consumes b_AlertPopupOn.
    /// </summary>
    public void AlertPopupON(string message)
    {
        SetPrevState(t_nGameState);
        g_GameMangerScript.SetGameState(GAME_STATE_ALERT);

        obj_Alert_Text.SetActive(true);
        obj_Alert_Btn.SetActive(true);
        obj_Alert_Prograss.SetActive(false);
        b_AlertPopupOn = true;

        t_AlertMessage.text = message;
    }

    /// <summary>
    /// Closes the popup and sets the caller's state instead of the saved previous one.
    /// </summary>
    public void AlertPopupOFF(int state)
    {
        g_GameMangerScript.SetGameState(state);
        b_AlertPopupOn = false;
        obj_Alert_UI.SetActive(false);

    }

    /// <summary>
    /// Closes the popup back to the saved state, then clears the premium purchase flags. When a
    /// purchase succeeded and purchase_item_num is 4, it overrides that restored state with
    /// GAME_STATE_SELECT_STAGE_START.
    /// </summary>
    public void AlertPopupOFFByUIBtn()
    {
        g_GameMangerScript.SetGameState(t_nPrevState);
        b_AlertPopupOn = false;
        obj_Alert_UI.SetActive(false);

        if (b_PurchasedPreminumCharacter)
        {
            b_suggetPurchasePreminumCharacter = false;
            b_PurchasedPreminumCharacter = false;
        }

        if(b_PrucahseRequestSuccess && purchase_item_num == 4)
        {
            g_GameMangerScript.SetGameState(GAME_STATE_SELECT_STAGE_START);
            b_PrucahseRequestSuccess = false;
        }
        

    }

    /// <summary>
    /// Changes an already-open popup without touching the game state or the saved previous state. 1
    /// switches it to text with a button. 2 marks the progress as not done and starts
    /// StartLoadingPrograss. Any other value does nothing.
    /// </summary>
    public void AlertPopupSwitch(int stateNum, string message)
    {
        if (stateNum == 1)
        {//ButtonAlert
            obj_Alert_Text.SetActive(true);
            obj_Alert_Btn.SetActive(true);
            obj_Alert_Prograss.SetActive(false);
            b_AlertPopupOn = true;

            t_AlertMessage.text = message;
        }
        else if (stateNum == 2)
        {//PrograssAlert
            b_AlertPopupOn = true;
            b_AlertPrograssDone = false;
            StartCoroutine(StartLoadingPrograss());
        }
    }

    /// <summary>
    /// Opens the spinner form of the popup. It clears the result to 0 and the angle, and saves the
    /// previous state just as AlertPopupON does.
    /// </summary>
    public void AlertPopupPrograssON()
    {
        n_AlertPrograssResult = 0;
        SetPrevState(t_nGameState);
        g_GameMangerScript.SetGameState(GAME_STATE_ALERT);

        obj_Alert_Text.SetActive(false);
        obj_Alert_Btn.SetActive(false);
        obj_Alert_Prograss.SetActive(true);
        b_AlertPopupOn = true;
        b_AlertPrograssDone = false;
        f_prograssAngle = 0;   
    }

    public void AlertPopupProcessing()
    {
        // The angle decreases by 150 degrees per second about the Z axis, so one full turn of the
        // spinner takes 2.4 seconds. It must be called every frame to keep spinning.
        f_prograssAngle -= Time.deltaTime * 150.0f;
        obj_Alert_Prograss.transform.rotation = Quaternion.AngleAxis(f_prograssAngle, new Vector3(0, 0, 1));
    }

    /// <summary>
    /// Reports result 1. StartLoadingPrograss turns that result into the coupon-wrong message.
    /// </summary>
    private void ForceStopPrograss()
    {
        LoadingPrograssDone(1);
    }

    /// <summary>
    /// Only records the outcome. StartLoadingPrograss polls these two fields each frame and reacts
    /// on its next pass.
    /// </summary>
    public void LoadingPrograssDone(int result)
    {
        b_AlertPrograssDone = true;
        n_AlertPrograssResult = result;

    }

    /// <summary>
    /// Closes the popup back to the state saved when it opened, with none of the purchase handling
    /// in AlertPopupOFFByUIBtn.
    /// </summary>
    private void ForceCloseAlertPopup()
    {
        g_GameMangerScript.SetGameState(t_nPrevState);
        b_AlertPopupOn = false;
        obj_Alert_UI.SetActive(false);
    }

    /// <summary>
    /// Spins the spinner once per frame until LoadingPrograssDone is reported. Result 0 closes the
    /// popup into the coupon-reward state. Result 1 turns the popup into the coupon-wrong message.
    /// Any other result ends the loop without changing the popup.
    /// </summary>
    IEnumerator StartLoadingPrograss()
    {
        while (true)
        {
            AlertPopupProcessing();

            if (b_AlertPrograssDone)
            {
                if(n_AlertPrograssResult == 0)
                {
                    AlertPopupOFF(GAME_STATE_POPUP_ON_COUPON_REWARD);
                }
                else if(n_AlertPrograssResult == 1)
                {
                    AlertPopupSwitch(1, text_Coupon_Wrong);
                }
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Builds language-platform-A-B-C, where A, B and C are hex numbers. A is the whole seconds
    /// since dEpoch, for example 1000000 gives F4240. B is Time.time in millionths of a second, so
    /// 2.5 seconds gives 2625A0. C is a random number below 1000000000 from a new System.Random.
    /// </summary>
    public string GetUniqueID()
    {
        System.Random generator = new System.Random();
        DateTime dEpoch = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);
        double nSecondsSinceEpoch = (DateTime.UtcNow - dEpoch).TotalSeconds;
        string result = Application.systemLanguage + "-" + platform + "-" +
                                String.Format("{0:X}", Convert.ToInt32(nSecondsSinceEpoch)) + "-" +
                                String.Format("{0:X}", Convert.ToInt64(Time.time * 1000000)) + "-" +
                                String.Format("{0:X}", generator.Next(1000000000));

        return result;
    }

    private void GameProcess()
    {
        // Turns the request flag into showing the popup object and clears the flag, so this
        // happens once per request.
        if (b_AlertPopupOn)
        {
            obj_Alert_UI.SetActive(true);
            b_AlertPopupOn = false;
        }
        // Most states need no per-frame work. Each START state is moved to its ING state one frame
        // after being set, and READY becomes PLAY the same way.
        switch (t_nGameState)
        {
            case GAME_STATE_SELECT_STAGE_START:
                break;
            case GAME_STATE_INTRO_START:
                break;
            case GAME_STATE_INTRO_ING:
                break;
            case GAME_STATE_INTRO_WAIT:
                break;
            case GAME_STATE_CHEARACTER_SELECT_START:
                g_GameMangerScript.SetGameState(GAME_STATE_CHEARACTER_SELECT_ING);
                break;
            case GAME_STATE_CHEARACTER_SELECT_ING:
                break;
            case GAME_STATE_MAP_SELECT_START:
                // Cancels any pending timed IntroBtnsMoveIn so the intro buttons do not slide back
                // in over map selection.
                CancelInvoke("IntroBtnsMoveIn");
                GameObjectActiveOrUnactive(obj_MainTitleImg, false);
                g_GameMangerScript.SetGameState(GAME_STATE_MAP_SELECT_ING);
                break;
            case GAME_STATE_MAP_SELECT_ING:
                break;
            case GAME_STATE_READY:
                g_GameMangerScript.SetGameState(GAME_STATE_PLAY);
                break;
            case GAME_STATE_TUTORIAL:

                // The UI tutorial runs only on floor 1 and only until b_IsUITutorialDone is set.
                if (!b_IsUITutorialDone && GameManager.Instance.N_Selected_Floor == 1)
                {
                    Tutorial();
                }

                break;

            case GAME_STATE_PLAY:
                if (!b_IsUITutorialDone && GameManager.Instance.N_Selected_Floor == 1)
                {
                    Tutorial();
                }
                // The countdown waits until the tutorial is finished and b_TimeCount is on. The
                // boost countdown runs independently of both.
                if (b_IsUITutorialDone && b_TimeCount)
                {
                    TimeCountDown();
                }
                if (b_IsBoosting)
                {
                    BoostTimeCountDown();
                }
                break;
            case GAME_STATE_SETTING:
                break;
            case GAME_STATE_CHARACTER_GACHA_START:
                break;
            case GAME_STATE_CHARACTER_GACHA_ING:
                break;
            case GAME_STATE_CHARACTER_GACHA_END:
                break;
            case GAME_STATE_SUCCESS:
            case GAME_STATE_OVER_START:
                break;
            case GAME_STATE_OVER:
                break;
            case GAME_STATE_RESTART:
                break;
        }
    }

    

    public void BtnClick_CharacterSelect()
    {
      
            
        // b_CanInputBtn stays false until CharacterSelect finishes its layout, which blocks double
        // taps from starting two transitions.
        if (b_CanInputBtn)
        {
            b_CanInputBtn = false;
            StartCoroutine(CharacterSelect());
            
        }
        
    }

    /// <summary>
    /// Fades out and waits the duration BeginFade returns, then sets the START state, which
    /// GameProcess advances to ING on the next frame. It rebuilds the minions and zooms the camera
    /// to 2.5. After 0.3 seconds it swaps the bottom buttons, unlocks input and fades in 0.3
    /// seconds later.
    /// </summary>
    IEnumerator CharacterSelect()
    {
        b_CanPopupCrossPromotion = false;
        float fadeTime = g_FadingScript.BeginFade(1);
        g_FadingScript.SetFadeState(true);
        yield return new WaitForSeconds(fadeTime);

        g_GameMangerScript.SetGameState(GAME_STATE_CHEARACTER_SELECT_START);
        g_MinionManagerScript.AllRemoveGameObjMinion();
        g_MinionManagerScript.ArrayChooseMinions();
        g_CameraManagerScript.ChangeCameraOrthoSize(2.5f, 0f);
        CancelInvoke("IntroBtnsMoveIn");

        yield return new WaitForSeconds(0.3f);
        GameObjectActiveOrUnactive(obj_MainTitleImg, false);
        GameObjectYAxisMove(obj_Btn_Select, f_Btn_Bottom_In_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_Play, f_Btn_Bottom_Out_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_Back, f_Btn_Bottom_In_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_LeaderBoard, f_Btn_Bottom_Out_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_Achievement, f_Btn_Bottom_Out_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Main, f_Btn_Bottom_Out_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_Setting, f_Btn_Bottom_Out_Pos, 0f);
        SetAdFreeKeyBtnOut();
        g_StageManagerScript.BackPanelMoveOut();

        b_CanInputBtn = true;

        yield return new WaitForSeconds(0.3f);

        g_FadingScript.BeginFade(-1);
        

    }

    /// <summary>
    /// With no connection, the spinner popup is opened only to save the previous state and enter
    /// the alert state, and is then switched straight to the disconnect message. Input is unlocked
    /// right away because no transition starts.
    /// </summary>
    public void BtnClick_Ranking()
    {
        

        if (b_CanInputBtn)
        {
            b_CanInputBtn = false;
            
            if (GetInternetCheck())
            {//인터넷 연결이 되어있는가?
                b_CanPopupCrossPromotion = false;
                StartCoroutine(StartRanking());
            }
            else
            {//인터넷 연결이 되어있지 않을 때의 반응
                AlertPopupPrograssON();
                AlertPopupSwitch(1, text_Internet_Disconnect);
                b_CanInputBtn = true;
                
            }

        }


    }

    /// <summary>
    /// Requests the top ranking list and schedules GetListForceDone for five seconds later. The
    /// spinner turns each frame until b_GetRankListDone is set. The scheduled call is then
    /// cancelled and the popup closed back to the saved state before the fade-out begins.
    /// </summary>
    IEnumerator StartRanking()
    {
        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);

        
        b_GetRankListDone = false;
        GetTopRankingList();
        Invoke("GetListForceDone", 5f);
        AlertPopupPrograssON();
        while (true)
        {
            AlertPopupProcessing();

            if (b_GetRankListDone)
            {
                CancelInvoke("GetListForceDone");
                ForceCloseAlertPopup();
                break;
            }
            yield return null;
        }

        float fadeTime = g_FadingScript.BeginFade(1);
        g_FadingScript.SetFadeState(true);
        yield return new WaitForSeconds(fadeTime); //페이드아웃시간만큼 기다리는 부분
        

        SetAdFreeKeyBtnOut();
        // After the fade, the game enters the ranking state. The camera zooms to 1.5, every bottom
        // button except Back is moved below the screen, and the rank panel is slid into view.
        g_GameMangerScript.SetGameState(GAME_STATE_RANKING);
        g_CameraManagerScript.ChangeCameraOrthoSize(1.5f, 0f);
        obj_Purchase_Key_UI.SetActive(false);
        SetIntroBtnsActive(true);
        obj_Btn_Back.SetActive(true);
        obj_Setting_UI.SetActive(false);
        TextNew(false, string.Empty, string.Empty);


        GameObjectYAxisMove(obj_Btn_TryAgain, f_Btn_Bottom_Out_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_Select, f_Btn_Bottom_Out_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Play, f_Btn_Bottom_Out_Pos, 0f);

        GameObjectYAxisMove(obj_Btn_Back, f_Btn_Bottom_In_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_Play, f_Btn_Bottom_Out_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_LeaderBoard, f_Btn_Bottom_Out_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_Achievement, f_Btn_Bottom_Out_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Main, f_Btn_Bottom_Out_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_Setting, f_Btn_Bottom_Out_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Sub, f_Btn_Bottom_Out_Pos, 0f);

        g_CapsuleManagerScript.SetVisibleBackGrayPanel(true);
        g_CapsuleManagerScript.SetVisbleCapsuleMachine(false);
        g_StageManagerScript.BackPanelMoveOut();
        obj_Floor_Clear_Rank.SetActive(true);
        ShowRanking(1);
        obj_Rank_Panle.transform.DOMoveY(f_RankPanle_In_Pos, 0f);
        b_TimeCount = false;

        yield return new WaitForSeconds(0.1f);
        b_CanInputBtn = true;

        g_FadingScript.BeginFade(-1);
        yield return new WaitForSeconds(1f);
    }
    
    /// <summary>
    /// Locks input, then picks the way back from the cached state. The character-select and
    /// gacha-end states return through CharacterChooseBackToSelectStage. The listed menu states
    /// return through BackToSelectStage. Credits goes straight back to settings and unlocks input
    /// at once, and the coupon state calls CloseCoupon.
    /// </summary>
    public void BtnClick_BackBtn()
    {
        if (b_CanInputBtn)
        {
            b_CanInputBtn = false;

            switch (t_nGameState)
            {
                case GAME_STATE_CHEARACTER_SELECT_ING:

                    StartCoroutine(CharacterChooseBackToSelectStage());
                    break;

                case GAME_STATE_SETTING:
                case GAME_STATE_PURCHASE_KEY:
                case GAME_STATE_EVERY_PLAY:
                case GAME_STATE_RANKING:
                case GAME_STATE_FREE_AD:
                case GAME_STATE_CHARACTER_GACHA_START:
                    StartCoroutine(BackToSelectStage());
                    break;

                case GAME_STATE_CHARACTER_GACHA_END:

                    StartCoroutine(CharacterChooseBackToSelectStage());
                    break;

                case GAME_STATE_POPUP_ON_CREDITS:
                    g_GameMangerScript.SetGameState(GAME_STATE_SETTING);
                    obj_Setting_UI.SetActive(true);
                    obj_Credits_UI.SetActive(false);
                    b_CanInputBtn = true;
                    break;

                case GAME_STATE_COUPON:
                    CloseCoupon();
                    break;
            }
        }
    }

  

    

    /// <summary>
    /// Returns to stage select from a menu. It resets the floor view, removes the minions and
    /// previews the player's character. It zooms to 5.5, raises the main-menu row, lowers Play's
    /// neighbours in other modes, and hides the ranking, settings, ad and purchase panels. Input is
    /// unlocked 0.1 seconds before the fade-in.
    /// </summary>
    IEnumerator BackToSelectStage()
    {
        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
        float fadeTime = g_FadingScript.BeginFade(1);
        g_FadingScript.SetFadeState(true);
        yield return new WaitForSeconds(fadeTime); //페이드아웃시간만큼 기다리는 부분
       
        g_StageManagerScript.SetFloorPosDefault();
        g_StageManagerScript.CloseFloorClearSequence();
        g_MinionManagerScript.AllRemoveGameObjMinion();
        g_MinionManagerScript.PreviewPlayerCharacter();
        g_StageManagerScript.BackPanelMoveInto(0f);

        g_MinionManagerScript.SetPlayerSight(false);
        g_MinionManagerScript.SetKeyInputState(true);

        g_GameMangerScript.SetGameState(GAME_STATE_SELECT_STAGE_START);
        g_CameraManagerScript.ChangeCameraOrthoSize(5.5f, 0f);
        GachaRedNewIconActive();

        GameObjectYAxisMove(obj_Btn_TryAgain, f_Btn_Bottom_Out_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_Select, f_Btn_Bottom_Out_Pos, 0f);

        GameObjectYAxisMove(obj_Btn_Play, f_Btn_Bottom_In_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_LeaderBoard, f_Btn_Bottom_In_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_Achievement, f_Btn_Bottom_In_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Main, f_Btn_Bottom_In_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_Setting, f_Btn_Bottom_In_Pos, 0f);

        GameObjectYAxisMove(obj_Btn_Gacha_Play, f_Btn_Bottom_Out_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Sub, f_Btn_Bottom_Out_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_Back, f_Btn_Bottom_Out_Pos, 0f);
        obj_Rank_Panle.transform.DOMoveY(f_RankPanle_Out_Pos, 0f);

        g_CapsuleManagerScript.SetVisbleCapsuleMachine(false);
        g_CapsuleManagerScript.SetVisibleBackGrayPanel(false);
        obj_Setting_UI.SetActive(false);
        obj_FreeAd_UI.SetActive(false);
        obj_Purchase_Key_UI.SetActive(false);

        obj_Btn_Gacha_Play.SetActive(false);
        obj_Floor_Clear_Rank.SetActive(false);
        b_TimeCount = false;

        SetAdFreeKeyBtnIn(0f);
        g_StageManagerScript.BackPanelMoveInto(0f);

        yield return new WaitForSeconds(0.1f);
        b_CanInputBtn = true;
        g_FadingScript.BeginFade(-1);

        yield return new WaitForSeconds(1f);

        

    }

    /// <summary>
    /// Returns from character selection or a gacha result to stage select. Unlike
    /// BackToSelectStage, it puts the selector back at its default position and calls
    /// IntroBtnsMoveIn directly instead of raising the bottom row here.
    /// </summary>
    IEnumerator CharacterChooseBackToSelectStage()
    {
        ConsoleAppend("CharacterChooseBackToSelectStage ");
        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
        float fadeTime = g_FadingScript.BeginFade(1);
        g_FadingScript.SetFadeState(true);
        yield return new WaitForSeconds(fadeTime); //페이드아웃시간만큼 기다리는 부분

        g_GameMangerScript.SetGameState(GAME_STATE_SELECT_STAGE_START);
        g_CameraManagerScript.ChangeCameraOrthoSize(5.5f, 0f);
        g_MinionManagerScript.AllRemoveGameObjMinion();
        g_MinionManagerScript.SetSelecterChatacterDefaultPos();
        g_MinionManagerScript.PreviewPlayerCharacter();
        g_MinionManagerScript.SetPlayerSight(false);
        SetIntroBtnsActive(true);
        IntroBtnsMoveIn();
        g_StageManagerScript.BackPanelMoveInto(0f);


        GameObjectYAxisMove(obj_Btn_Select, f_Btn_Bottom_Out_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_Back, f_Btn_Bottom_Out_Pos, 0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Sub, f_Btn_Bottom_Out_Pos, 0f);
        TextNew(false, string.Empty, string.Empty);

        g_CapsuleManagerScript.SetVisibleBackGrayPanel(false);
        SetAdFreeKeyBtnIn(0f);
        obj_Preminum_Star.SetActive(false);

        yield return new WaitForSeconds(0.1f);
        b_CanInputBtn = true;

        g_FadingScript.BeginFade(-1);

        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Goes back from rank-character viewing to the stage-clear screen. It turns the camera blur on
    /// with the stored size and iterations, shows the clear button, and keeps the present button
    /// below the screen.
    /// </summary>
    IEnumerator RankCharacterBackToClearStage()
    {
        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);

        float fadeTime = g_FadingScript.BeginFade(1);
        g_FadingScript.SetFadeState(true);
        yield return new WaitForSeconds(fadeTime); //페이드아웃시간만큼 기다리는 부분

        g_CameraManagerScript.SetBlurEffect(true, f_BlurSize, n_BlurIterations);
        g_MinionManagerScript.AllRemoveGameObjMinion();
        TextNew(false, string.Empty, string.Empty);
        g_GameMangerScript.SetGameState(GAME_STATE_STAGE_CLEAR);
        g_CameraManagerScript.ChangeCameraOrthoSize(5.5f, 0f);

        GameObjectYAxisMove(obj_Btn_Select, f_Btn_Bottom_Out_Pos, 0f);

        obj_Floor_Clear_Rank.SetActive(true);
        obj_ClearBtn.transform.DOMoveY(f_Btn_Bottom_In_Pos, 0f);
        obj_Clear_Btn_Present.transform.DOMoveY(f_Btn_Bottom_Out_Pos, 0f);


        g_CapsuleManagerScript.SetVisbleBigCapsule(false);
        g_CapsuleManagerScript.SetVisibleBackGrayPanel(false);

        SetIntroBtnsActive(false);

        yield return new WaitForSeconds(0.1f);


        g_FadingScript.BeginFade(-1);

        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// The Play button's meaning depends on the cached state. From stage select it starts a floor.
    /// From the character, gacha and rank-character views it commits the minion type being shown.
    /// During play-type states it changes the type in place, and the intro states ignore it.
    /// </summary>
    public void SetStateIntroWaitByPlayBtn() //게임시작가능한지
    {
        b_CanPopupCrossPromotion = false;
        switch (t_nGameState)
        {
            case GAME_STATE_SELECT_STAGE_START:
                {
                    // Selecting a floor other than the highest unlocked one resets
                    // n_SameFloorDeadCount to 0.
                    if (GameManager.Instance.N_UnLockedFloorNum != GameManager.Instance.N_Selected_Floor)
                    {
                        n_SameFloorDeadCount = 0; //갱신되지 않은 층중복사망한계 초기화
                    }

                    // A floor above the unlocked one costs N_Next_Floor_Need_Key_Count keys
                    // through MinusPlayerKey. For example, with unlocked 5 and selected 6, success
                    // raises unlocked to 6 and saves it with the key count left afterwards.
                    // Failure only plays the alert sound and nothing starts. Floors at or below
                    // the unlocked one start without any cost.
                    if (GameManager.Instance.N_UnLockedFloorNum < GameManager.Instance.N_Selected_Floor)
                    {
                        if (MinusPlayerKey(GameManager.Instance.N_Next_Floor_Need_Key_Count))
                        {
                            GameManager.Instance.N_UnLockedFloorNum = GameManager.Instance.N_Selected_Floor;
                            GameManager.Instance.SaveData.SaveData_Unlocked_Floor = GameManager.Instance.N_UnLockedFloorNum;
                            GameManager.Instance.SaveData.SaveData_Key_Count = GameManager.Instance.N_keyCount;
                            GameManager.Instance.Save();

                            UnactiveIntroImg();
                            g_AudioManagerScript.ToGamePlaying(1f);
                            g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_OPEN_CHAIN_LOCKER);
                            g_StageManagerScript.SetChaindUnlockAppear();

                            g_StageManagerScript.SetFloorInfo(GameManager.Instance.N_Selected_Floor);

                            StartCoroutine(GameStartFadeInOut());
                            obj_Btn_PurchaseKey.SetActive(false);
                            obj_Btn_Normal_PurchaseKey.SetActive(true);
                            obj_Btn_Renrevia_Community.SetActive(false);
                        }
                        else
                        {
                            g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON_ALERT);
                        }
                    }
                    else
                    {
                        UnactiveIntroImg();
                        g_AudioManagerScript.ToGamePlaying(1f);

                        StartCoroutine(GameStartFadeInOut());
                        obj_Btn_PurchaseKey.SetActive(false);
                        obj_Btn_Normal_PurchaseKey.SetActive(true);
                        obj_Btn_Renrevia_Community.SetActive(false);
                    }
                    break;
                }

            case GAME_STATE_CHEARACTER_SELECT_ING:
                {
                    n_FinalChooseMinionType = n_ChooseMinionType;
                    g_MinionManagerScript.SetChangeMinionType(n_FinalChooseMinionType);
                    TextNew(false, string.Empty, string.Empty);
                    StartCoroutine(CharacterChooseBackToSelectStage());
                    break;
                }
            case GAME_STATE_MAP_SELECT_START:
            case GAME_STATE_MAP_SELECT_ING:
            case GAME_STATE_TUTORIAL:
            case GAME_STATE_READY:
            case GAME_STATE_PLAY:
            case GAME_STATE_PAUSE:
            case GAME_STATE_SUCCESS:
            case GAME_STATE_LEVEL_UP:
            case GAME_STATE_WAVE_CLEAR:
                {
                    n_FinalChooseMinionType = n_ChooseMinionType;
                    g_MinionManagerScript.SetChangeMinionType(n_FinalChooseMinionType);
                    break;
                }
            case GAME_STATE_INTRO_START:
            case GAME_STATE_INTRO_ING:
            case GAME_STATE_INTRO_WAIT:
                {

                    break;
                }
            case GAME_STATE_CHARACTER_GACHA_END:
                {
                    // A gacha result commits n_GachaType rather than n_ChooseMinionType, and then
                    // Restart is called.
                    n_FinalChooseMinionType = n_GachaType;
                    g_MinionManagerScript.SetChangeMinionType(n_FinalChooseMinionType);
                    TextNew(false, string.Empty, string.Empty);
                    Restart();
                    break;
                }

            case GAME_STATE_RANK_CHARACTER:
                {
                    n_FinalChooseMinionType = n_ChooseMinionType;
                    g_MinionManagerScript.SetChangeMinionType(n_FinalChooseMinionType);
                    StartCoroutine(RankCharacterBackToClearStage());
                    break;
                }
        }
    }

    /// <summary>
    /// Does nothing outside GAME_STATE_CHARACTER_GACHA_START, which keeps a second tap during a
    /// draw from spending keys again. If GachaMinusPlayerKey accepts n_GachaConsumeKeyCount, it
    /// moves to the ING state, starts the capsule machine and hides the play and back buttons.
    /// Otherwise it only plays the alert sound.
    /// </summary>
    public void GachaPlayBtn()
    {

        if(t_nGameState != GAME_STATE_CHARACTER_GACHA_START) { return; }
        
        if (GachaMinusPlayerKey(n_GachaConsumeKeyCount)) //키 로직 처리
        {
     

            g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
            g_AudioManagerScript.ToMachinePlaying(0.1f);
            g_GameMangerScript.SetGameState(GAME_STATE_CHARACTER_GACHA_ING);
            g_CapsuleManagerScript.GachaStart();
            GameObjectYAxisMove(obj_Btn_Gacha_Play, f_Btn_Bottom_Out_Pos, 0f);
            GameObjectYAxisMove(obj_Btn_Back, f_Btn_Bottom_Out_Pos, 0f);
            
            obj_Btn_Gacha_Play.SetActive(false);
            obj_Btn_PurchaseKey.SetActive(false);
            obj_Btn_Normal_PurchaseKey.SetActive(true);
        }
        else 
        {
            g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON_ALERT);
        }
    }

}
