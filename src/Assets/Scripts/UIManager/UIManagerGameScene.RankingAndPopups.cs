/*
 * Drives the game scene's ranking board, the key rewards after a floor clear, purchase and restore
 * results, the main popups and the Escape/back key. Ranking replies arrive as JSON text in
 * RankInfoResult or RankInfoMeWithResult. They are stored in the shared rank_top_info table, with
 * rank_limit rows of five columns (rank, nickname, country, score, user type), and ShowRanking
 * later renders that table, so a parse must run before ShowRanking for fresh rows to appear. Popup
 * flow is steered by t_nGameState: each opener sets a state, and ClosePopupUI and KeyPopupOFF read
 * the current state to decide which screen to restore. Purchases and restores unlock entries in
 * GameManager's character data, persist them with GameManager.Instance.Save and refresh the
 * new-character icons.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using SimpleJSON;
using UnityEngine.Purchasing;

public partial class UIManagerGameScene : _ConstData
{
    /// <summary>
    /// Fills the five world-top rows from rank_top_info and the player's own row from save data.
    /// viewType 0 shows this run's clear time beside the stored best, and viewType 1 shows only the
    /// stored best. Only indices 0 to 4 have text fields, so rows past index 4 are never drawn even
    /// if rank_limit is larger.
    /// </summary>
    public void ShowRanking(int viewType)
    {
        // Clear time is play-term time minus the stage limit time. For example, 50 minus 7.5 gives
        // 42.5, which is shown as "42.500 s". It is computed even for viewType 1, which does not
        // display it.
        float clearTimeResult = f_PlayTermTime - f_StageLimitTime;

        // The icon is hidden first, so it stays hidden unless a drawn row is marked as the
        // player's.
        obj_Rank_Me_Icon.SetActive(false);

        for (int i = 0; i < rank_limit; i++)
        {
            // Column 3 (score) decides whether a row exists; both parsers null all five columns
            // together for a missing entry.
            if (rank_top_info[i, 3] != null)
            {
                if (i == 0)
                {
                    t_WorldTop1_ID.text = rank_top_info[0, 1];
                    // The score is parsed with the invariant culture to match the
                    // invariant-culture record posted to the server, so a device locale with comma
                    // decimals still reads values like 12.345 correctly.
                    t_WorldTop1_Record.text = "" + FloatToTime(float.Parse(rank_top_info[0, 3], System.Globalization.CultureInfo.InvariantCulture.NumberFormat), "#00.000") + " s";

                    // Column 4 holds the server's user_type, and the value "me" marks the player's
                    // own entry.
                    if (rank_top_info[0, 4].Equals("me"))
                    {
                        obj_Rank_Me_Icon.SetActive(true);
                        // The icon sits halfway between the rank number and the center line. With
                        // the number at x=4 and the line at x=0, me_Icon_x_pos is 2, so the icon
                        // lands at x = 4 - 2 = 2, keeping the number's y.
                        me_Icon_x_pos = (rankNumObj[0].transform.position.x - rank_Center_Line.transform.position.x) * 0.5f;
                        obj_Rank_Me_Icon.transform.transform.position = new Vector2(rankNumObj[0].transform.position.x - me_Icon_x_pos, rankNumObj[0].transform.position.y);
                    }
                }
                else if (i == 1)
                {
                    // Rows 1 to 4 repeat row 0's logic with their own text fields and rankNumObj
                    // entry, so a change to one branch must be copied to all five.
                    t_WorldTop2_ID.text = rank_top_info[1, 1];
                    t_WorldTop2_Record.text = "" + FloatToTime(float.Parse(rank_top_info[1, 3], System.Globalization.CultureInfo.InvariantCulture.NumberFormat), "#00.000") + " s";

                    if (rank_top_info[1, 4].Equals("me"))
                    {
                        obj_Rank_Me_Icon.SetActive(true);
                        me_Icon_x_pos = (rankNumObj[1].transform.position.x - rank_Center_Line.transform.position.x) * 0.5f;
                        obj_Rank_Me_Icon.transform.transform.position = new Vector2(rankNumObj[1].transform.position.x - me_Icon_x_pos, rankNumObj[1].transform.position.y);
                    }
                }
                else if (i == 2)
                {
                    t_WorldTop3_ID.text = rank_top_info[2, 1];
                    t_WorldTop3_Record.text = "" + FloatToTime(float.Parse(rank_top_info[2, 3], System.Globalization.CultureInfo.InvariantCulture.NumberFormat), "#00.000") + " s";

                    if (rank_top_info[2, 4].Equals("me"))
                    {
                        obj_Rank_Me_Icon.SetActive(true);
                        me_Icon_x_pos = (rankNumObj[2].transform.position.x - rank_Center_Line.transform.position.x) * 0.5f;
                        obj_Rank_Me_Icon.transform.transform.position = new Vector2(rankNumObj[2].transform.position.x - me_Icon_x_pos, rankNumObj[2].transform.position.y);
                    }

                }
                else if (i == 3)
                {
                    t_WorldTop4_ID.text = rank_top_info[3, 1];
                    t_WorldTop4_Record.text = "" + FloatToTime(float.Parse(rank_top_info[3, 3], System.Globalization.CultureInfo.InvariantCulture.NumberFormat), "#00.000") + " s";

                    if (rank_top_info[3, 4].Equals("me"))
                    {
                        obj_Rank_Me_Icon.SetActive(true);
                        me_Icon_x_pos = (rankNumObj[3].transform.position.x - rank_Center_Line.transform.position.x) * 0.5f;
                        obj_Rank_Me_Icon.transform.transform.position = new Vector2(rankNumObj[3].transform.position.x - me_Icon_x_pos, rankNumObj[3].transform.position.y);
                    }
                }
                else if (i == 4)
                {
                    t_WorldTop5_ID.text = rank_top_info[4, 1];
                    t_WorldTop5_Record.text = "" + FloatToTime(float.Parse(rank_top_info[4, 3], System.Globalization.CultureInfo.InvariantCulture.NumberFormat), "#00.000") + " s";

                    if (rank_top_info[4, 4].Equals("me"))
                    {
                        obj_Rank_Me_Icon.SetActive(true);
                        me_Icon_x_pos = (rankNumObj[4].transform.position.x - rank_Center_Line.transform.position.x) * 0.5f;
                        obj_Rank_Me_Icon.transform.transform.position = new Vector2(rankNumObj[4].transform.position.x - me_Icon_x_pos, rankNumObj[4].transform.position.y);
                    }
                }
            }
            else
            {
                if (i == 0)
                {
                    // Empty slots show NO DATA for both name and record, so text left from an
                    // earlier board is overwritten.
                    t_WorldTop1_ID.text = "NO DATA";
                    t_WorldTop1_Record.text = ("NO DATA");
                }
                else if (i == 1)
                {
                    t_WorldTop2_ID.text = "NO DATA";
                    t_WorldTop2_Record.text = ("NO DATA");
                }
                else if (i == 2)
                {
                    t_WorldTop3_ID.text = "NO DATA";
                    t_WorldTop3_Record.text = ("NO DATA");
                }
                else if (i == 3)
                {
                    t_WorldTop4_ID.text = "NO DATA";
                    t_WorldTop4_Record.text = ("NO DATA");
                }
                else if (i == 4)
                {
                    t_WorldTop5_ID.text = "NO DATA";
                    t_WorldTop5_Record.text = ("NO DATA");
                }
            }
        }

        // The label uses the 1-based selected floor, while the save lookup below subtracts one for
        // a 0-based index: floor 3 reads stage save slot 2.
        t_Cur_Floor.text = "" + GameManager.Instance.N_Selected_Floor + "F";

        StageSaveData localSave = GameManager.Instance.SaveData.GetStageSaveData(GameManager.Instance.N_Selected_Floor - 1);

        if (viewType == 0)
        {
            t_MyNickName.text = GameManager.Instance.SaveData.SaveData_NickName;
            // BestTime is shown without a range check here; GetAllRankInfo has already lowered it
            // to this run's time when the run was better.
            t_MyBestRecord_Time.text = "" + FloatToTime(localSave.BestTime, "#00.000") + " s";
            t_MyCurRecord_Time.text = "" + FloatToTime(clearTimeResult, "#00.000") + " s";
        }
        else if (viewType == 1)
        {
            t_MyNickName.text = GameManager.Instance.SaveData.SaveData_NickName;

            // A BestTime outside the open range 0 to 10000 counts as no record, so both fields
            // read NO DATA.
            if (localSave.BestTime < 10000f && localSave.BestTime > 0f)
            {
                t_MyBestRecord_Time.text = "" + FloatToTime(localSave.BestTime, "#00.000") + " s";
                t_MyCurRecord_Time.text = ("NO DATA");
            }
            else
            {
                t_MyBestRecord_Time.text = ("NO DATA");
                t_MyCurRecord_Time.text = ("NO DATA");
            }

        }

    }

    /// <summary>
    /// Awards keys for a floor clear by banding f_Ratio against three thresholds and keeping only
    /// improvements. The floor's KeyCount stores the best result, and only the difference is added
    /// to the global key total. Those new keys are spawned as items and saved before achievements
    /// and leaderboards are reported.
    /// </summary>
    public void GetKey()
    {
        int nHadKey = 0;
        int nResult = 0;
        StageSaveData localSave = GameManager.Instance.SaveData.GetStageSaveData(GameManager.Instance.N_Selected_Floor - 1);

        if (localSave != null)
        {
            nHadKey = localSave.KeyCount;
        }

        // A ratio below f_TimeCheck_Percent_01 leaves nResult at 0; the bands only work when the
        // three thresholds are in ascending order.
        if (f_Ratio >= f_TimeCheck_Percent_01 && f_Ratio < f_TimeCheck_Percent_02)
            nResult = 1;
        else if (f_Ratio >= f_TimeCheck_Percent_02 && f_Ratio < f_TimeCheck_Percent_03)
            nResult = 2;
        else if (f_Ratio >= f_TimeCheck_Percent_03)
            nResult = 3;

        // Example: a floor cleared before with 1 key and now rated 3 stores 3 and grants 3 - 1 = 2
        // new keys. Rating 1 again hits the equal case and grants 0.
        if (nResult >= nHadKey)
        {
            if (localSave != null)
                localSave.KeyCount = nResult;
            nResult -= nHadKey;
        }
        else
        {
            // A worse rating keeps the earlier best and grants no keys.
            localSave.KeyCount = nHadKey;
            nResult = 0;
        }

        // The cleared floor count is copied from GameManager before saving, so the achievement
        // calls below read the updated value.
        GameManager.Instance.SaveData.SaveData_Clear_Floor = GameManager.Instance.N_ClearedFloorNum;
        GameManager.Instance.SaveData.SaveData_Had_Key_Count += nResult;

        // This is called even when nResult is 0, and it receives only the newly earned keys.
        g_ItemManagerScript.CreateKeyForFloorClear(nResult);

        // Save runs before the achievement and leaderboard reports, so the awarded keys are
        // already persisted if those calls fail.
        GameManager.Instance.Save();

        g_AchievementManagerScript.Achievement_Floor_Clear(GameManager.Instance.SaveData.SaveData_Clear_Floor);
        g_AchievementManagerScript.LeaderBoard_rank_clear_floor(GameManager.Instance.SaveData.SaveData_Clear_Floor);
        // Both key reports pass the global key total, not this floor's count.
        g_AchievementManagerScript.Achievement_All_Clear_With_Three_Key(GameManager.Instance.SaveData.SaveData_Had_Key_Count);
        g_AchievementManagerScript.LeaderBoard_rank_collect_key(GameManager.Instance.SaveData.SaveData_Had_Key_Count);
    }

    /// <summary>
    /// Text is replaced only when showing. Hiding just disables the three labels and leaves their
    /// old text in place.
    /// </summary>
    public void TextNew(bool state, string sName, string sText)
    {
        if (state)
        {
            t_Character_Name.text = "" + sName;
            t_New_Character.text = "" + sText;
        }
        t_Character_Name.enabled = state;
        t_New_Character.enabled = state;
        // t_Season_Character is enabled and disabled along with the name labels, though its text
        // is never set here.
        t_Season_Character.enabled = state;
    }

    /// <summary>
    /// Shows or hides the character name. preminum 0 hides the premium star and any other value
    /// shows it. The season label is hidden either way, and obj_Season_text can be shown again
    /// through SeasonCharacterTextVisible.
    /// </summary>
    public void TextCharacterName(bool state, string sName, int preminum)
    {
        if (state)
        {
            t_Character_Name.text = "" + sName;
        }
        t_Character_Name.enabled = state;

        if (preminum == 0)
        {
            obj_Season_text.SetActive(false);
            t_Season_Character.enabled = false;
            obj_Preminum_Star.SetActive(false);
        }
        else
        {
            obj_Season_text.SetActive(false);
            t_Season_Character.enabled = false;
            obj_Preminum_Star.SetActive(true);
        }
    }

    public void SeasonCharacterTextVisible(bool state)
    {
        obj_Season_text.SetActive(state);
    }

    public void PauseBtnAppearState(bool state)
    {
        obj_Btn_Pause.SetActive(state);
    }

    /// <summary>
    /// Applies an all-characters purchase. It sets the saved purchase flag, calls the save data's
    /// CharacterAllUnlock, saves and lets GameManager re-check unlocks. Finally it swaps the
    /// AllCharacter button for the VIP button through CheckPurchasedAllCharacter.
    /// </summary>
    public void CharacterAllUnlock()
    {
        g_StageManagerScript.IsCharacterNew(true);

        GameManager.Instance.SaveData.SaveData_Purchased_Item_AllCharacter = true;
        GameManager.Instance.SaveData.CharacterAllUnlock();
        GameManager.Instance.Save();
        GameManager.Instance.CharacterUnlockCheck();
        CheckPurchasedAllCharacter();
    }

    /// <summary>
    /// Completes a purchase of the premium character that SetPopupText picked into
    /// n_RandomPreminumCharacter. It unlocks that character in the runtime data, selects it and
    /// closes the popup. b_PurchasedPreminumCharacter lets ClosePopupUI tear down the suggestion
    /// scene when closing from the alert state.
    /// </summary>
    public void PurchasedPreminumCharacter()
    {
        b_PurchasedPreminumCharacter = true;

        // Linear search by n_TypeNum that stops at the first match; if no entry matches, nothing
        // in the runtime table is unlocked.
        for (int i = 0; i < GameManager.Instance.g_Character_Data.Length; i++)
        {
            if (GameManager.Instance.g_Character_Data[i].n_TypeNum == n_RandomPreminumCharacter)
            {
                GameManager.Instance.g_Character_Data[i].n_unLocked = 1;
                break;
            }
        }

        // The result of CheckCharacterUnlock decides whether the new-character icon is raised; it
        // runs after the runtime unlock above.
        bool isNew = GameManager.Instance.SaveData.CheckCharacterUnlock(n_RandomPreminumCharacter);

        if (isNew)
        {
            g_StageManagerScript.IsCharacterNew(false);
            g_StageManagerScript.CharacterNewIconActive();
        }

        GameManager.Instance.Save();
        GameManager.Instance.N_PlayerCharacter = n_RandomPreminumCharacter;
        // Closing comes after the save and the selection, so the popup teardown runs with the
        // purchase already recorded.
        ClosePopupUI();
    }

    /// <summary>
    /// Restore path for a premium character, with the type number supplied by the caller. It
    /// repeats the unlock, new-icon and save steps of the purchase but neither selects the
    /// character nor closes a popup.
    /// </summary>
    public void RestorePreminumCharacter(int characterNum)
    {
        n_RandomPreminumCharacter = characterNum;

        for (int i = 0; i < GameManager.Instance.g_Character_Data.Length; i++)
        {
            if (GameManager.Instance.g_Character_Data[i].n_TypeNum == n_RandomPreminumCharacter)
            {
                GameManager.Instance.g_Character_Data[i].n_unLocked = 1;
                break;
            }
        }

        bool isNew = GameManager.Instance.SaveData.CheckCharacterUnlock(n_RandomPreminumCharacter);

        if (isNew)
        {
            g_StageManagerScript.IsCharacterNew(false);
            g_StageManagerScript.CharacterNewIconActive();
        }

        GameManager.Instance.Save();
    }

    /// <summary>
    /// Maps the Escape key, which is the Android back button, to the close or back action for the
    /// current t_nGameState; states not listed ignore the key. Because it uses GetKeyDown, it has
    /// to be called every frame to catch the press.
    /// </summary>
    void AndroidBackBtnProcess()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            switch (t_nGameState)
            {
                case GAME_STATE_TITLE:
                case GAME_STATE_SELECT_STAGE_START:
                    // On the title or stage-select screen, back first retracts the title image if
                    // it is shown. Otherwise it quits when no nickname exists yet, or toggles the
                    // quit popup (stateNum 1) when no game is being played.
                    if (b_TitleImgIn)
                    {
                        GameTitleMove(false);
                    }
                    else
                    {
                        if (!GameManager.Instance.SaveData.SaveData_HasNickName)
                        {
                            // With no nickname set, the game quits at once without a confirmation
                            // popup.
                            ShotdownGame();
							return;
                        }
                        if (!b_GamePlaying)
                        {
                            if (!b_OnPopupUI)
                            {
                                SetGamePopupUI(true, 1);
                            }
                            else
                            {
                                ClosePopupUI();
                            }
                        }
                    }
                    break;

                case GAME_STATE_POPUP_ON_MAIN:
                    ClosePopupUI();
                    break;

                case GAME_STATE_POPUP_ON_CROSSPROMOTION:
                    CloseCrossPromotionUI();
                    break;

                case GAME_STATE_INTERNET_POPUP_ON:
                    CloseInternetConnectPopup();
                    break;

                case GAME_STATE_FREE_AD:
                    KeyPopupOFF();
                    break;

                case GAME_STATE_SETTING:
                case GAME_STATE_EVERY_PLAY:
                case GAME_STATE_PURCHASE_KEY:
                case GAME_STATE_RANKING:
                    // Setting, EveryPlay, key purchase and ranking all return to stage select
                    // through the same coroutine, as does gacha start below.
                    StartCoroutine(BackToSelectStage());
                    break;

                case GAME_STATE_CHARACTER_GACHA_START:
                    StartCoroutine(BackToSelectStage());
                    break;

                case GAME_STATE_POPUP_ON_VIDEO_REWARD:
                    KeyPopupOFF();
                    break;

                case GAME_STATE_CHEARACTER_SELECT_ING:
                    StartCoroutine(CharacterChooseBackToSelectStage());
                    break;

                case GAME_STATE_CHARACTER_GACHA_END:
                    StartCoroutine(CharacterChooseBackToSelectStage());
                    break;

                case GAME_STATE_PLAY:
                    // Pause is ignored until the UI tutorial is done, so back does nothing during
                    // the tutorial.
                    if (b_IsUITutorialDone)
                    {
                        SetGamePause(true);
                    }
                    break;

                case GAME_STATE_PAUSE:
                    SetGamePause(false);
                    break;

                case GAME_STATE_OVER_START:
                    // b_CanInputBtn keeps back from going home on the game-over screen while input
                    // is locked.
                    if (b_CanInputBtn)
                    {
                        StartCoroutine(BackToHomeFadeInOut());
                    }
                    break;

                case GAME_STATE_COUPON:
                    CloseCoupon();
                    break;

                case GAME_STATE_HOME_PAUSE:
                    PushHomeBtnAndroid(false);
                    break;

                case GAME_STATE_POPUP_ON_CREDITS:
                    // Credits returns to settings directly rather than through a coroutine: it
                    // restores the settings panel and re-enables input.
                    g_GameMangerScript.SetGameState(GAME_STATE_SETTING);
                    obj_Setting_UI.SetActive(true);
                    obj_Credits_UI.SetActive(false);
                    b_CanInputBtn = true;
                    break;

            }
        }
    }

    /// <summary>
    /// Starts the popup-off coroutine, then checks t_nGameState. For the premium-suggestion state
    /// it also clears the suggestion flag and rebuilds the elevator scene.
    /// </summary>
    public void ClosePopupUI()
    {
        SetGamePopupUI(false, 0);

        if (t_nGameState == GAME_STATE_SUGGEST_PREMINUM_CHARACTER)
        {
            b_suggetPurchasePreminumCharacter = false;
            g_StageManagerScript.SuggestPreminumCharacterDefault(false);
            g_MinionManagerScript.AllRemoveGameObjMinion();
            g_MinionManagerScript.ElevatorPlayerCharacter();
            g_StageManagerScript.BackPanelMoveOut();
        }
        else if (t_nGameState == GAME_STATE_ALERT)
        {
            // From the alert state, the suggestion scene is torn down only after a premium
            // purchase has set b_PurchasedPreminumCharacter.
            if (b_PurchasedPreminumCharacter)
            {
                g_StageManagerScript.SuggestPreminumCharacterDefault(false);
                g_MinionManagerScript.AllRemoveGameObjMinion();
                g_MinionManagerScript.ElevatorPlayerCharacter();
                g_StageManagerScript.BackPanelMoveOut();
            }
        }

    }

    void SetPrevState(int curentState)
    {
        t_nPrevState = curentState;
    }

    /// <summary>
    /// stateNum picks the popup: 1 is quit, 2 is remove-ad and 3 is the premium-character
    /// suggestion. Values 0, 1 and 2 share GAME_STATE_POPUP_ON_MAIN, and any other value opens the
    /// popup without changing the state. A stateNum of 0 gets no popup content from SetPopupText.
    /// </summary>
    void SetGamePopupUI(bool state, int stateNum)
    {
        if (state) //incase, popup-on
        {
            if (stateNum == 0 || stateNum == 1 || stateNum == 2) // not  refresh character
            {
                g_GameMangerScript.SetGameState(GAME_STATE_POPUP_ON_MAIN);
            }
            else if (stateNum == 3) // character refresh
            {
                g_GameMangerScript.SetGameState(GAME_STATE_SUGGEST_PREMINUM_CHARACTER);
            }
            StartCoroutine(PopupActive(stateNum));
        }
        else // popup-off
        {
            StartCoroutine(PopupUnactive());
        }
    }

    /// <summary>
    /// Content is set before the intro buttons are hidden and the background is blurred. With a
    /// single trailing yield, all of this runs within the StartCoroutine call.
    /// </summary>
    IEnumerator PopupActive(int stateNum)
    {
        SetPopupText(stateNum);

        obj_Intro_Btns_UI.SetActive(false);
        obj_Intro_UI.SetActive(false);
        obj_Btn_Remove_AD.SetActive(false);

        obj_Btn_Free_Key.SetActive(false);

        g_CameraManagerScript.SetBlurEffect(true, f_BlurSize, n_BlurIterations);

        b_OnPopupUI = true;
        b_CanInputBtn = true;
        yield return null;
    }

    /// <summary>
    /// Undoes PopupActive and every SetPopupText variant in one pass. Both popup panels close, the
    /// intro buttons return, BlurDisappear is given 1f and the blur size, and the UI camera is
    /// re-enabled. The preview character is then rebuilt before the state goes back to stage
    /// select.
    /// </summary>
    IEnumerator PopupUnactive()
    {
        obj_Game_Popup_UI.SetActive(false);
        obj_Gacha_Popup_UI.SetActive(false);

        obj_Intro_Btns_UI.SetActive(true);
        obj_Intro_UI.SetActive(true);
        obj_Btn_Remove_AD.SetActive(true);

        obj_Btn_Free_Key.SetActive(true);

        BlurDisappear(1f, f_BlurSize);

        g_CameraManagerScript.SetUICameraActive(true);

        g_StageManagerScript.PreviewCharacterPanelDefaultOrAd(false);
        g_MinionManagerScript.AllRemoveGameObjMinion();
        g_MinionManagerScript.PreviewPlayerCharacter();

        b_OnPopupUI = false;
        g_GameMangerScript.SetGameState(GAME_STATE_SELECT_STAGE_START);
        yield return null;
    }

    public void SetPopupText(int stateNum)
    {
        if (stateNum == 1) // Shutdown Popup
        {
            obj_Game_Popup_UI.SetActive(true);
            t_Popup.text = text_Quit;
            g_CameraManagerScript.SetUICameraActive(false);
        }
        else if (stateNum == 2) // Remove ad Popup
        {
            obj_Gacha_Popup_UI.SetActive(true);
            t_Gacha_Popup.text = text_Remove_AD;
            g_StageManagerScript.PreviewCharacterPanelDefaultOrAd(true);
            g_MinionManagerScript.AllRemoveGameObjMinion();
            g_MinionManagerScript.RemoveAdCharacter();
        }
        else if (stateNum == 3) // PreminumCharacter Popup
        {
            // Makes two passes over the character table. The first counts premium characters that
            // are still locked, excluding the samurai type, and the second stores their indices in
            // an array of exactly that size.
            int cnt = 0;
            int j = 0;

            for (int i = 0; i < GameManager.Instance.g_Character_Data.Length; i++)
            {
                // Samurai is left out here; it is the character that PurchasedAdRemove unlocks.
                if (GameManager.Instance.g_Character_Data[i].n_Preminum == 1 && GameManager.Instance.g_Character_Data[i].n_unLocked == 0 && GameManager.Instance.g_Character_Data[i].n_TypeNum != MINION_TYPE_SAMURAI)
                {
                    cnt++;
                }
            }

            int[] check_array = new int[cnt];

            for (int i = 0; i < GameManager.Instance.g_Character_Data.Length; i++)
            {
                if (GameManager.Instance.g_Character_Data[i].n_Preminum == 1 && GameManager.Instance.g_Character_Data[i].n_unLocked == 0 && GameManager.Instance.g_Character_Data[i].n_TypeNum != MINION_TYPE_SAMURAI)
                {
                    check_array[j] = i;
                    j++;
                }
            }

            // RandomRange is given 0 and cnt - 1 as bounds, so three candidates give 0 and 2. The
            // picked position is mapped through check_array to a character-table index.
            int random = g_MinionManagerScript.RandomRange(0, cnt - 1);
            string premiumName = GameManager.Instance.g_Character_Data[check_array[random]].s_Name;

            // The same type number goes to the purchaser, the minion preview and
            // n_RandomPreminumCharacter, which PurchasedPreminumCharacter later unlocks.
            g_PurchaserManagerScript.SetTargetPremiumCharacter(GameManager.Instance.g_Character_Data[check_array[random]].n_TypeNum);

            obj_Gacha_Popup_UI.SetActive(true);
            // The popup text is the premium prompt, a newline, then the character name in quotes
            // followed by a question mark.
            t_Gacha_Popup.text = text_Preminum_Character + " \n\"" + premiumName + "\" ?";
            g_StageManagerScript.SuggestPreminumCharacterDefault(true);
            g_MinionManagerScript.AllRemoveGameObjMinion();
            g_MinionManagerScript.SuggestPreminumCharacter(GameManager.Instance.g_Character_Data[check_array[random]].n_TypeNum);
            n_RandomPreminumCharacter = GameManager.Instance.g_Character_Data[check_array[random]].n_TypeNum;
        }
    }

    public void NextStageStartByAd()
    {
        StartCoroutine(NextStageStartByAdFadeInOut());
    }

    public void StopBgmInGame()
    {
        g_AudioManagerScript.ToVideoShow();
    }

    /// <summary>
    /// Resumes music after StopBgmInGame: the gameplay track when b_NowStateInGame is set,
    /// otherwise the waiting track, each given 1f.
    /// </summary>
    public void PlayBgmInGame()
    {
        if (b_NowStateInGame)
        {
            g_AudioManagerScript.ToGamePlaying(1f);
        }
        else
        {
            g_AudioManagerScript.ToGameWait(1f);
        }
    }

    /// <summary>
    /// Shows the key-reward popup for rewardKey keys, storing the count in n_RewardKeyCount so
    /// KeyPopupOFF can credit it. Each of the three source states moves to its own popup state,
    /// which KeyPopupOFF uses to restore the matching screen. In any other state no panel appears,
    /// but b_OnPopupUI is still set.
    /// </summary>
    public void KeyPopupON(int rewardKey)
    {
        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);

        n_RewardKeyCount = rewardKey;

        // Logs the current state and the reward count to the in-game console.
        ConsoleAppend("KeyPopupON : " + t_nGameState + " rewardKey : " + rewardKey);

        if (t_nGameState == GAME_STATE_SELECT_STAGE_START)
        {
            if (t_nGameState == GAME_STATE_SELECT_STAGE_START)
            {
                g_GameMangerScript.SetGameState(GAME_STATE_POPUP_ON_MAIN_KEY);
            }

            t_RewardKey.text = "" + rewardKey;
            obj_Game_KeyPopup_UI.SetActive(true);

            obj_Intro_UI.SetActive(true);
            obj_Stage_Fail.SetActive(false);
            // The purchase button is swapped for the normal-purchase variant while the popup is
            // open; KeyPopupOFF swaps them back.
            obj_Btn_PurchaseKey.SetActive(false);
            obj_Btn_Normal_PurchaseKey.SetActive(true);
            obj_Btn_Renrevia_Community.SetActive(false);
            obj_Intro_Btns_UI.SetActive(false);
            obj_Btn_Remove_AD.SetActive(false);

            obj_Btn_Free_Key.SetActive(false);

            g_CameraManagerScript.SetBlurEffect(true, f_BlurSize, n_BlurIterations);
            g_CameraManagerScript.SetUICameraActive(false);
        }
        else if (t_nGameState == GAME_STATE_FREE_AD)
        {
            // From the free-ad screen, the popup moves to the video-reward state, which
            // KeyPopupOFF returns to the free-ad screen.
            g_GameMangerScript.SetGameState(GAME_STATE_POPUP_ON_VIDEO_REWARD);

            t_RewardKey.text = "" + rewardKey;
            obj_Game_KeyPopup_UI.SetActive(true);

            obj_FreeAd_UI.SetActive(false);
            obj_Btn_PurchaseKey.SetActive(false);
            obj_Btn_Normal_PurchaseKey.SetActive(true);
            obj_Btn_Back.SetActive(false);
        }
        else if (t_nGameState == GAME_STATE_ALERT)
        {
            // From the alert state, the popup moves to the coupon-reward state, which KeyPopupOFF
            // returns to settings.
            g_GameMangerScript.SetGameState(GAME_STATE_POPUP_ON_COUPON_REWARD);

            t_RewardKey.text = "" + rewardKey;
            obj_Game_KeyPopup_UI.SetActive(true);

            obj_FreeAd_UI.SetActive(false);
            obj_Btn_PurchaseKey.SetActive(false);
            obj_Btn_Normal_PurchaseKey.SetActive(true);
            obj_Btn_Back.SetActive(false);
        }

        b_OnPopupUI = true;

    }

    /// <summary>
    /// Credits n_RewardKeyCount through PlusPlayerKey and restores the screen for the popup state
    /// set by KeyPopupON. The main key popup returns to stage select, the video reward to the
    /// free-ad screen and the coupon reward to settings. In any other state no keys are added, but
    /// the coin sound still plays and the gacha icons refresh.
    /// </summary>
    public void KeyPopupOFF()
    {
        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_GET_COIN);

        if (t_nGameState == GAME_STATE_POPUP_ON_MAIN_KEY)
        {
            PlusPlayerKey(n_RewardKeyCount);

            obj_Game_KeyPopup_UI.SetActive(false);

            obj_Btn_PurchaseKey.SetActive(true);
            obj_Btn_Normal_PurchaseKey.SetActive(false);
            obj_Btn_Renrevia_Community.SetActive(true);
            obj_Intro_Btns_UI.SetActive(true);
            obj_Intro_UI.SetActive(true);
            obj_Btn_Remove_AD.SetActive(true);

            obj_Btn_Free_Key.SetActive(true);

            BlurDisappear(1f, f_BlurSize);

            g_CameraManagerScript.SetUICameraActive(true);

            g_MinionManagerScript.AllRemoveGameObjMinion();
            g_MinionManagerScript.PreviewPlayerCharacter();

            b_OnPopupUI = false;
            g_GameMangerScript.SetGameState(GAME_STATE_SELECT_STAGE_START);
        }
        else if (t_nGameState == GAME_STATE_POPUP_ON_VIDEO_REWARD)
        {
            g_GameMangerScript.SetGameState(GAME_STATE_FREE_AD);

            PlusPlayerKey(n_RewardKeyCount);

            obj_Game_KeyPopup_UI.SetActive(false);

            obj_FreeAd_UI.SetActive(true);
            obj_Btn_PurchaseKey.SetActive(true);
            obj_Btn_Normal_PurchaseKey.SetActive(false);
            obj_Btn_Back.SetActive(true);
        }
        else if (t_nGameState == GAME_STATE_POPUP_ON_COUPON_REWARD)
        {
            g_GameMangerScript.SetGameState(GAME_STATE_SETTING);

            PlusPlayerKey(n_RewardKeyCount);

            obj_Game_KeyPopup_UI.SetActive(false);

            obj_Btn_PurchaseKey.SetActive(true);
            obj_Btn_Normal_PurchaseKey.SetActive(false);
            obj_Setting_UI.SetActive(true);
            obj_Btn_Back.SetActive(true);
        }

        // Refreshed after the credit, so the gacha icons reflect the new key total.
        GachaRedNewIconActive();
    }

    /// <summary>
    /// Grants exactly one key and hides the key popup without changing the game state or the blur.
    /// </summary>
    private void KeyPopupUnactiveToNextFloor()
    {
        PlusPlayerKey(1);
        obj_Game_KeyPopup_UI.SetActive(false);
        obj_Intro_Btns_UI.SetActive(true);
        g_CameraManagerScript.SetUICameraActive(true);
    }

    /// <summary>
    /// Saves first, then quits and schedules three notifications with delays given in seconds: 24,
    /// 72 and 148 hours. For example, 24 * 60 * 60 = 86400.
    /// </summary>
    public void ShotdownGame()
    {
		GameManager.Instance.Save();
        Application.Quit();
        g_NotificationAndroidScript.createNotification24(24 * 60 * 60);
        g_NotificationAndroidScript.createNotification72(72 * 60 * 60);
        g_NotificationAndroidScript.createNotification148(148 * 60 * 60);
    }

    /// <summary>
    /// The gacha new icons show when the key count is at least n_GachaConsumeKeyCount. With a cost
    /// of 5, 5 keys shows them and 4 hides them.
    /// </summary>
    private void GachaRedNewIconActive()
    {
        if (GameManager.Instance.N_keyCount >= n_GachaConsumeKeyCount)
        {
            obj_Gacha_New_01.SetActive(true);
            obj_Gacha_New_02.SetActive(true);
        }
        else
        {
            obj_Gacha_New_01.SetActive(false);
            obj_Gacha_New_02.SetActive(false);
        }
    }

    private void SettingNewIconActive(bool state)
    {
        obj_Setting_New.SetActive(state);
    }

    public void ShareScreenShot()
    {
        g_ShareScreenManagerScript.OnShareTextWithImage();
    }

    /// <summary>
    /// Loads a scene by its build index.
    /// </summary>
    public void NavigateTo(int level)
    {
        SceneManager.LoadScene(level);
    }

    /// <summary>
    /// The AllCharacter and VIP buttons are mutually exclusive, chosen by the saved all-character
    /// purchase flag.
    /// </summary>
    public void CheckPurchasedAllCharacter()
    {
        if (!GameManager.Instance.SaveData.SaveData_Purchased_Item_AllCharacter)
        {
            obj_Btn_AllCharacter.SetActive(true);
            obj_Btn_VIP.SetActive(false);
        }
        else
        {
            obj_Btn_AllCharacter.SetActive(false);
            obj_Btn_VIP.SetActive(true);
        }
    }

    /// <summary>
    /// Ad removal also unlocks the samurai character and selects it. It persists the ad-removal
    /// flag, closes the popup and calls SetAdFreeKeyBtnIn with 0f. Unlike the premium paths, it
    /// passes true to IsCharacterNew.
    /// </summary>
    public void PurchasedAdRemove()
    {
        for (int i = 0; i < GameManager.Instance.g_Character_Data.Length; i++)
        {
            if (GameManager.Instance.g_Character_Data[i].n_TypeNum == MINION_TYPE_SAMURAI)
            {
                GameManager.Instance.g_Character_Data[i].n_unLocked = 1;
                break;
            }
        }

        bool isNew = GameManager.Instance.SaveData.CheckCharacterUnlock(MINION_TYPE_SAMURAI);

        if (isNew)
        {
            g_StageManagerScript.IsCharacterNew(true);
            g_StageManagerScript.CharacterNewIconActive();
        }

        GameManager.Instance.SaveData.SaveData_Purchased_AD_Remove = true;
        GameManager.Instance.Save();
        GameManager.Instance.N_PlayerCharacter = MINION_TYPE_SAMURAI;
        ClosePopupUI();
        SetAdFreeKeyBtnIn(0f);
    }

    /// <summary>
    /// Restore counterpart of PurchasedAdRemove with the same unlock, flag and save steps. It keeps
    /// the current character and leaves popups and the free-key button untouched.
    /// </summary>
    public void RestoreAdRemove()
    {
        for (int i = 0; i < GameManager.Instance.g_Character_Data.Length; i++)
        {
            if (GameManager.Instance.g_Character_Data[i].n_TypeNum == MINION_TYPE_SAMURAI)
            {
                GameManager.Instance.g_Character_Data[i].n_unLocked = 1;
                break;
            }
        }

        bool isNew = GameManager.Instance.SaveData.CheckCharacterUnlock(MINION_TYPE_SAMURAI);

        if (isNew)
        {
            g_StageManagerScript.IsCharacterNew(true);
            g_StageManagerScript.CharacterNewIconActive();
        }

        GameManager.Instance.SaveData.SaveData_Purchased_AD_Remove = true;
        GameManager.Instance.Save();
    }

    /// <summary>
    /// Compares this run's clear time with the floor's stored best, where lower is better. A new
    /// best is stored, submitted with the ranking request and saved; otherwise only the top list is
    /// fetched. Network calls are skipped without internet, but a new best is still saved locally.
    /// </summary>
    private void GetAllRankInfo()
    {
        float clearTimeResult = f_PlayTermTime - f_StageLimitTime;
        StageSaveData localSave = GameManager.Instance.SaveData.GetStageSaveData(GameManager.Instance.N_Selected_Floor - 1);

        // The comparison is strict: a best of 50.2 and a run of 42.5 store 42.5, while a run equal
        // to the best counts as no improvement.
        if (localSave.BestTime > clearTimeResult)
        {
            localSave.BestTime = clearTimeResult;

            if (GetInternetCheck())
                GetTopRankingListWithMe(clearTimeResult);

            GameManager.Instance.Save();
        }
        else
        {
            if (GetInternetCheck())
                GetTopRankingList();
        }
    }

    /// <summary>
    /// Sends a GET whose query carries the key, the floor as table, the device uuid, rank_limit
    /// rows and the order; the reply is tagged with http_id_rank_info.
    /// </summary>
    private void GetTopRankingList()
    {
        WWWHelper wwwHelper = WWWHelper.Instance;
        rank_Get_url = rank_server_info_url + "?key=" + rank_key + "&table=" + GameManager.Instance.N_Selected_Floor + "&uuid=" + GameManager.Instance.SaveData.SaveData_uuid + "&limit=" + rank_limit + "&order=" + rank_order_asc;
        wwwHelper.get(http_id_rank_info, rank_Get_url);
    }

    /// <summary>
    /// Posts the new record. rank_message joins key, floor, uuid and record with '|' and is signed
    /// by CreateHashKey, so the record must be formatted with the invariant culture in both the
    /// message and the record parameter.
    /// </summary>
    private void GetTopRankingListWithMe(float clearTime)
    {
        WWWHelper wwwHelper = WWWHelper.Instance;
        rank_message = rank_key + "|" + GameManager.Instance.N_Selected_Floor + "|" + GameManager.Instance.SaveData.SaveData_uuid + "|" + clearTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
        rank_hash = CreateHashKey(rank_message, rank_secret);
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("key", rank_key);
        parameters.Add("table", GameManager.Instance.N_Selected_Floor.ToString());
        parameters.Add("uuid", GameManager.Instance.SaveData.SaveData_uuid);
        parameters.Add("nickname", GameManager.Instance.SaveData.SaveData_NickName);
        // The country field is filled with the device's system language name.
        parameters.Add("country", Application.systemLanguage.ToString());
        parameters.Add("record", clearTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
        parameters.Add("limit", rank_limit.ToString());
        parameters.Add("hash", rank_hash.ToString());
        parameters.Add("order", rank_order_asc);
        wwwHelper.post(http_id_rank_record, rank_server_release_url, parameters);
    }

    /// <summary>
    /// Computes an HMAC-SHA256 of the ASCII bytes of message, keyed by secret, and returns it as
    /// Base64. A null secret is treated as an empty string. ASCII encoding turns non-ASCII
    /// characters into '?', so the receiver must hash the same byte form to match.
    /// </summary>
    private string CreateHashKey(string message, string secret)
    {
        secret = secret ?? "";
        var encoding = new System.Text.ASCIIEncoding();
        byte[] keyBytes = encoding.GetBytes(secret);
        byte[] messageBytes = encoding.GetBytes(message);
        using (var hmacsha256 = new System.Security.Cryptography.HMACSHA256(keyBytes))
        {
            byte[] hashmessage = hmacsha256.ComputeHash(messageBytes);
            return Convert.ToBase64String(hashmessage);
        }
    }

    /// <summary>
    /// Parses the top-list reply, a JSON array of entries, into rank_top_info. Rows past the
    /// array's end are nulled, so ShowRanking prints NO DATA for them.
    /// </summary>
    public void RankInfoResult(string text)
    {
        json_Info = JSONNode.Parse(text);

        for (int i = 0; i < rank_limit; i++)
        {
            // An entry that compares equal to null marks a missing position, and all five columns
            // are then cleared together.
            if (json_Info[i] != null)
            {
                rank_top_info[i, 0] = json_Info[i]["rank"].Value;
                rank_top_info[i, 1] = json_Info[i]["nickname"].Value;
                rank_top_info[i, 2] = json_Info[i]["country"].Value;
                rank_top_info[i, 3] = json_Info[i]["score"].Value;
                rank_top_info[i, 4] = json_Info[i]["user_type"].Value;
            }
            else
            {
                rank_top_info[i, 0] = null;
                rank_top_info[i, 1] = null;
                rank_top_info[i, 2] = null;
                rank_top_info[i, 3] = null;
                rank_top_info[i, 4] = null;
            }
        }

    }

    /// <summary>
    /// Parses the reply to a record post. Its "my" object fills rank_my_info with the player's
    /// rank, nickname, country and score, and its "ranking" list fills rank_top_info the same way
    /// RankInfoResult does.
    /// </summary>
    private void RankInfoMeWithResult(string text)
    {
        json_Info = JSONNode.Parse(text);

        rank_my_info[0] = json_Info["my"]["rank"].Value;
        rank_my_info[1] = json_Info["my"]["nickname"].Value;
        rank_my_info[2] = json_Info["my"]["country"].Value;
        rank_my_info[3] = json_Info["my"]["score"].Value;

        for (int i = 0; i < rank_limit; i++)
        {
            if (json_Info["ranking"][i] != null)
            {
                rank_top_info[i, 0] = json_Info["ranking"][i]["rank"].Value;
                rank_top_info[i, 1] = json_Info["ranking"][i]["nickname"].Value;
                rank_top_info[i, 2] = json_Info["ranking"][i]["country"].Value;
                rank_top_info[i, 3] = json_Info["ranking"][i]["score"].Value;
                rank_top_info[i, 4] = json_Info["ranking"][i]["user_type"].Value;
            }
            else
            {
                rank_top_info[i, 0] = null;
                rank_top_info[i, 1] = null;
                rank_top_info[i, 2] = null;
                rank_top_info[i, 3] = null;
                rank_top_info[i, 4] = null;
            }
        }
    }

    /// <summary>
    /// Stores the given id and name in account_id and account_name.
    /// </summary>
    void SetAccountIdName(string id, string name)
    {
        account_id = id;
        account_name = name;
    }
}
