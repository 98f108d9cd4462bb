/*
 * Drives the game scene's menus: the pause and settings buttons, the coupon and credits panels,
 * the intro and gacha screens, and the fade-covered moves between them. Button handlers take an
 * int code and branch on it. Audio toggles flip a flag on the GameManager singleton, copy it into
 * its save data, refresh the matching icon pair and save. Longer moves run as coroutines: fade
 * out, wait the time BeginFade(1) returns, rebuild scene and UI while the screen is covered, then
 * BeginFade(-1). The shared b_CanInputBtn flag makes several entry points ignore clicks until a
 * finished action sets it back to true.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class UIManagerGameScene : _ConstData
{
    
    /// <summary>
    /// Keeps the pause menu's icons in step with the two audio flags, so exactly one icon of each
    /// on/off pair is active. The settings menu has its own icon set, refreshed by
    /// SetOnSettingBGMSoundEffectIcon.
    /// </summary>
    private void SetOnPauseBGMSoundEffectIcon()
    {
        if (GameManager.Instance.B_BGM_On)
        {
            obj_BGM_ON_ICON.SetActive(true);
            obj_BGM_OFF_ICON.SetActive(false);
        }
        else
        {
            obj_BGM_ON_ICON.SetActive(false);
            obj_BGM_OFF_ICON.SetActive(true);
        }

        if (GameManager.Instance.B_SoundEffect_On)
        {
            obj_SOUNDEFFECT_ON_ICON.SetActive(true);
            obj_SOUNDEFFECT_OFF_ICON.SetActive(false);
        }
        else
        {
            obj_SOUNDEFFECT_ON_ICON.SetActive(false);
            obj_SOUNDEFFECT_OFF_ICON.SetActive(true);
        }
    }

    /// <summary>
    /// Pause menu dispatcher: 0 toggles music, 1 toggles sound effects, 2 resumes, 3 returns home,
    /// 4 restarts the floor. Any other code does nothing.
    /// </summary>
    public void PauseBtn(int num)
    {
        if (num == 0)
        {
            // The click sound plays before the flag flips, so it uses the old setting.
            g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
            if (GameManager.Instance.B_BGM_On)
            {
                GameManager.Instance.B_BGM_On = false;
                // The save-data copy mirrors the live flag and is written to storage by Save
                // below.
                GameManager.Instance.SaveData.SaveData_BGM_ON = GameManager.Instance.B_BGM_On;
            }
            else
            {
                GameManager.Instance.B_BGM_On = true;
                GameManager.Instance.SaveData.SaveData_BGM_ON = GameManager.Instance.B_BGM_On;
            }
            // The flag is already flipped when BGMOn runs, so it sees the new music setting.
            g_AudioManagerScript.BGMOn();
            // The icons are refreshed before saving, so they update even if saving is slow.
            SetOnPauseBGMSoundEffectIcon();
            GameManager.Instance.Save();


        }
        else if (num == 1)
        {
            g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
            if (GameManager.Instance.B_SoundEffect_On)
            {
                GameManager.Instance.B_SoundEffect_On = false;
                GameManager.Instance.SaveData.SaveData_SoundEffect_ON = GameManager.Instance.B_SoundEffect_On;
            }
            else
            {
                GameManager.Instance.B_SoundEffect_On = true;
                GameManager.Instance.SaveData.SaveData_SoundEffect_ON = GameManager.Instance.B_SoundEffect_On;
            }
            SetOnPauseBGMSoundEffectIcon();
            GameManager.Instance.Save();
        }
        else if(num == 2)
        {
            //재개
            g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
            // Resuming only unpauses; it changes no game state here.
            SetGamePause(false);
        }
        else if (num == 3)
        {
            //홈화면
            //페이드이벤트 + HomeSetting
            StartCoroutine(OnPauseBackHomeFadeInOut());
        }
        else if (num == 4)
        {
            //Restart
            //페이드 이벤트 + RightSetting
            StartCoroutine(OnPauseRestartFadeInOut());
        }
    }

    /// <summary>
    /// Settings menu dispatcher: 0 and 1 toggle music and effects like PauseBtn, but refresh the
    /// settings icons. 2 and 3 only play the click. 4 opens a store link. 5 opens coupon entry, 6
    /// shows credits, and 7 to 10 open web pages. Every code, including unknown ones, ends by
    /// re-enabling button input.
    /// </summary>
    public void SettingBtn(int num)
    {
        if (num == 0)
        {
            if (GameManager.Instance.B_BGM_On)
            {
                g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);

                GameManager.Instance.B_BGM_On = false;
                GameManager.Instance.SaveData.SaveData_BGM_ON = GameManager.Instance.B_BGM_On;
            }
            else
            {

                g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
                GameManager.Instance.B_BGM_On = true;
                GameManager.Instance.SaveData.SaveData_BGM_ON = GameManager.Instance.B_BGM_On;
            }
            g_AudioManagerScript.BGMOn();
            SetOnSettingBGMSoundEffectIcon();
            GameManager.Instance.Save();


        }
        else if (num == 1)
        {
            if (GameManager.Instance.B_SoundEffect_On)
            {
                g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
                GameManager.Instance.B_SoundEffect_On = false;
                GameManager.Instance.SaveData.SaveData_SoundEffect_ON = GameManager.Instance.B_SoundEffect_On;
                
            }
            else
            {
                g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
                GameManager.Instance.B_SoundEffect_On = true;
                GameManager.Instance.SaveData.SaveData_SoundEffect_ON = GameManager.Instance.B_SoundEffect_On;
                

            }
            SetOnSettingBGMSoundEffectIcon();
            GameManager.Instance.Save();
        }
        else if (num == 2)
        {
            //PrivacyPoilcy
            g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
        }
        else if (num == 3)
        {
            //TermsofService
            g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
        }
        else if (num == 4)
        {
            // With no connection, the progress alert is switched on first, then switched to mode 1
            // with the disconnect text.
            if (GetInternetCheck())
            {
                g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
                // SetSkipPass(true) is set before the app leaves for the external link.
                SetSkipPass(true);
                Application.OpenURL(url_GoogleMoreGame);
            }
            else
            {
                AlertPopupPrograssON();
                AlertPopupSwitch(1, text_Internet_Disconnect);
            }
        }
        else if (num == 5)
        {
            g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);

            StartCoupon();
        }
        else if(num ==6)
        {
            g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
            SetStateCredtis();
        }
        else if (num == 7)
        {
            if (GetInternetCheck())
            {
                // LoadWebview does nothing while a web view already exists, so a second notice tap
                // is ignored until _webView is cleared.
                LoadWebview(url_Noti_01);
            }
            else
            {
                AlertPopupPrograssON();
                AlertPopupSwitch(1, text_Internet_Disconnect);
            }
            
        }
        else if (num == 8)
        {
            if (GetInternetCheck())
            {
                LoadWebview(url_Noti_02);
            }
            else
            {
                AlertPopupPrograssON();
                AlertPopupSwitch(1, text_Internet_Disconnect);
            }
        }
        else if (num == 9)
        {
            if (GetInternetCheck())
            {
                LoadWebview(url_Noti_03);
            }
            else
            {
                AlertPopupPrograssON();
                AlertPopupSwitch(1, text_Internet_Disconnect);
            }
        }
        else if(num == 10)
        {
            if (GetInternetCheck())
            {
                LoadWebview(url_Event);
            }
            else
            {
                AlertPopupPrograssON();
                AlertPopupSwitch(1, text_Internet_Disconnect);
            }
        }
        // This runs after every branch, so a click ignored elsewhere for b_CanInputBtn is accepted
        // again once the settings menu is used.
        b_CanInputBtn = true;
    }

    /// <summary>
    /// Switches from the settings panel to the coupon input. The field is emptied so an earlier
    /// entry does not carry over. The normal purchase-key button replaces the regular one while the
    /// field is open.
    /// </summary>
    private void StartCoupon()
    {
        g_GameMangerScript.SetGameState(GAME_STATE_COUPON);

        obj_Setting_UI.SetActive(false);
        obj_InputField_UI.SetActive(true);
        obj_iField_CouponNum.SetActive(true);

        iField_CouponNum.text = string.Empty;

        obj_Btn_PurchaseKey.SetActive(false);
        obj_Btn_Normal_PurchaseKey.SetActive(true);
    }

    /// <summary>
    /// Undoes StartCoupon depending on the current state. From the coupon state it returns to the
    /// settings state and restores the panel and purchase-key button. From the alert state it only
    /// hides the input field and leaves the normal purchase-key button showing, without changing
    /// state. In any other state only input is re-enabled.
    /// </summary>
    private void CloseCoupon()
    {
        if(t_nGameState == GAME_STATE_COUPON)
        {
            g_GameMangerScript.SetGameState(GAME_STATE_SETTING);
            obj_Setting_UI.SetActive(true);
            obj_InputField_UI.SetActive(false);
            obj_iField_CouponNum.SetActive(false);

            obj_Btn_PurchaseKey.SetActive(true);
            obj_Btn_Normal_PurchaseKey.SetActive(false);
        }
        else if(t_nGameState == GAME_STATE_ALERT)
        {
            obj_InputField_UI.SetActive(false);
            obj_iField_CouponNum.SetActive(false);

            obj_Btn_PurchaseKey.SetActive(false);
            obj_Btn_Normal_PurchaseKey.SetActive(true);
        }
        b_CanInputBtn = true;
    }

    /// <summary>
    /// Opens the credits panel in place of settings. The saved nickname followed by "  :)" fills
    /// the special thanks text; for example, "Kim" shows as "Kim  :)".
    /// </summary>
    private void SetStateCredtis()
    {
        g_GameMangerScript.SetGameState(GAME_STATE_POPUP_ON_CREDITS);
        obj_Setting_UI.SetActive(false);
        t_Special_Thanks.text = GameManager.Instance.SaveData.SaveData_NickName + "  :)";

        obj_Credits_UI.SetActive(true);

    }
    /// <summary>
    /// Same on/off mirroring as the pause icons, but for the settings panel's own icon objects.
    /// </summary>
    private void SetOnSettingBGMSoundEffectIcon()
    {
        if (GameManager.Instance.B_BGM_On)
        {
            obj_BGM_SETTING_ON_ICON.SetActive(true);
            obj_BGM_SETTING_OFF_ICON.SetActive(false);
        }
        else
        {
            obj_BGM_SETTING_ON_ICON.SetActive(false);
            obj_BGM_SETTING_OFF_ICON.SetActive(true);
        }

        if (GameManager.Instance.B_SoundEffect_On)
        {
            obj_SOUNDEFFECT_SETTING_ON_ICON.SetActive(true);
            obj_SOUNDEFFECT_SETTING_OFF_ICON.SetActive(false);
        }
        else
        {
            obj_SOUNDEFFECT_SETTING_ON_ICON.SetActive(false);
            obj_SOUNDEFFECT_SETTING_OFF_ICON.SetActive(true);
        }
    }


    /// <summary>
    /// Returns from a paused game to the intro screen. The screen fades out, the play session is
    /// torn down while hidden, the intro UI and buttons are put back, and the screen fades in after
    /// one more second.
    /// </summary>
    IEnumerator OnPauseBackHomeFadeInOut()
    {
        // Stops the stage timer first, so no time is counted during the transition.
        b_TimeCount = false;
        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
        g_MinionManagerScript.SetKeyInputState(false);
        // The game is unpaused before the first wait; WaitForSeconds counts scaled game time.
        SetGamePause(false);
        yield return new WaitForSeconds(0.2f);
        g_FadingScript.SetRedFadeState(false);

        g_AudioManagerScript.ToGameWait(1.0f);
        g_StageManagerScript.SetFloorPosDefault();
        // Starts a 2-second camera zoom back to 5.5, which runs under the fade.
        g_CameraManagerScript.ChangeCameraOrthoSize(5.5f, 2.0f);

        g_FadingScript.SetRedFadeState(false);
        // BeginFade(1) returns the fade-out length; waiting that long makes the teardown below
        // happen only once the screen is covered.
        float fadeTime = g_FadingScript.BeginFade(1);
        g_FadingScript.SetFadeState(true);
        yield return new WaitForSeconds(fadeTime);


        g_ParticleManagerScript.RemoveParticle_Total();
        UnactiveIntroImg();
        // A zero-duration DOMoveY snaps the rank panel and clear button off-screen at once instead
        // of sliding.
        obj_Rank_Panle.transform.DOMoveY(f_RankPanle_Out_Pos, 0.0f);
        obj_ClearBtn.transform.DOMoveY(f_Btn_Bottom_Out_Pos, 0.0f);
        SetUIManagerGameSceneDefault();
        obj_GamePlay_UI.SetActive(false);
        obj_Intro_UI.SetActive(true);

        obj_Btn_PurchaseKey.SetActive(true);
        obj_Btn_Normal_PurchaseKey.SetActive(false);
        obj_Btn_Renrevia_Community.SetActive(true);
        SetIntroBtnsActive(true);
        g_CameraManagerScript.CameraChangeToMain();
        // Player minions, tail minions and small monsters are all cleared before the player
        // preview is rebuilt, so no play-session objects remain on the intro screen.
        g_MinionManagerScript.AllRemoveSnakeTailMinion();
        g_MinionManagerScript.TailMinionAllRemove();
        g_MinionManagerScript.AllRemoveGameObjMinion();
        g_MinionManagerScript.PreviewPlayerCharacter();
        g_MinionManagerScript.SetPlayerSight(false);
        g_MonsterArrayManagerScript.AllDestorySmallMonster();
        g_MonsterArrayManagerScript.RestartMonsterData();
        b_TimeCount = false;

        // The state switches to stage select only after the teardown, then the floor info is
        // reloaded for the selected floor.
        g_GameMangerScript.SetGameState(GAME_STATE_SELECT_STAGE_START);
        g_StageManagerScript.CloseFloorClearSequence();
        g_StageManagerScript.SetFloorInfo(GameManager.Instance.N_Selected_Floor);
        g_StageManagerScript.BackPanelMoveInto(0.0f);
        // Zero duration places the ad-free and free-key buttons in their final spots at once.
        SetAdFreeKeyBtnIn(0.0f);
        IntroBtnsMoveIn();
        // Waits one second before BeginFade(-1) fades back in, so the buttons sliding in for 0.5
        // seconds have settled.
        yield return new WaitForSeconds(1.0f);

        g_FadingScript.BeginFade(-1);


    }

    /// <summary>
    /// Restarts the current floor from its first stage. Input and the timer stop, the screen fades
    /// out, minions, monsters and map tiles are rebuilt, and then a READY/GO countdown runs before
    /// GameReady. From the call, about fade time + 4.3 seconds pass before play resumes (0.2 + fade
    /// + 0.1 + 1 + 1 + 1 + 1).
    /// </summary>
    IEnumerator OnPauseRestartFadeInOut()
    {
        b_TimeCount = false;
        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
        g_MinionManagerScript.SetKeyInputState(false);
        SetGamePause(false);
        // The blank state is set before the first wait, so no other state logic runs during the
        // fade.
        g_GameMangerScript.SetGameState(GAME_STATE_BLANK);
        yield return new WaitForSeconds(0.2f);
        g_FadingScript.SetRedFadeState(false);
        // The exit door is closed before the fade starts, while the scene is still visible.
        g_ArrayManagerScript.ForceExitDoorClose();
        float fadeTime = g_FadingScript.BeginFade(1);
        g_FadingScript.SetFadeState(true);
        yield return new WaitForSeconds(fadeTime);

        obj_GamePlay_UI.SetActive(false);

        // Blur is switched on while hidden; BlurDisappear near the end clears it over one second.
        g_CameraManagerScript.SetBlurEffect(true, f_BlurSize, n_BlurIterations);
        g_ParticleManagerScript.RemoveParticle_Total();
        g_CameraManagerScript.CameraChangeToMain();
        g_MinionManagerScript.AllRemoveSnakeTailMinion();
        g_MinionManagerScript.TailMinionAllRemove();
        g_MinionManagerScript.AllRemoveGameObjMinion();
        // After all minions are removed, a fresh starting set is added and the head minion is
        // reset. The call takes the arguments 0 and 1.
        g_MinionManagerScript.FirstNewAddMinions(0, 1);
        g_MinionManagerScript.HeadMinionSetDefaultState();
        g_MonsterArrayManagerScript.AllDestorySmallMonster();
        g_MonsterArrayManagerScript.RestartMonsterData();
        yield return new WaitForSeconds(0.1f);
        g_GameMangerScript.SetGameState(GAME_STATE_INTRO_START);
        //*************************************
        // Stage set
        //*************************************
        g_ArrayManagerScript.AllClearMapTile();
        // The stage counter is reset to 0 before the map loads, so the selected floor starts again
        // from its first stage.
        GameManager.Instance.N_Floor_Stage_Count = 0;
        g_ArrayManagerScript.SetMapLevelAndData(GameManager.Instance.N_Selected_Floor, GameManager.Instance.N_Floor_Stage_Count);

        g_MinionManagerScript.SetPlayerSight(true);
        // The stage red dot is refreshed with the reset count, 0.
        SetStageRedDotActive(GameManager.Instance.N_Floor_Stage_Count);
        yield return new WaitForSeconds(1.0f);
        g_FadingScript.BeginFade(-1);
        yield return new WaitForSeconds(1.0f);
        obj_Ready.SetActive(true);
        // Prefixing string.Empty makes + build text from the floor number; floor 3 shows "3F".
        t_Floor.text = string.Empty + GameManager.Instance.N_Selected_Floor + "F";
        t_Ready.text = "READY";
        yield return new WaitForSeconds(1.0f);
        t_Ready.text = "GO";
        yield return new WaitForSeconds(1.0f);
        obj_Ready.SetActive(false);


        BlurDisappear(1.0f, f_BlurSize);

        // GameReady sets the ready state and shows the play UI. The stage time limit is set only
        // after it, then SetTime runs.
        GameReady();
        SetStageTime(GameManager.Instance.F_FloorLimitTime);
        SetTime();
    }


    /// <summary>
    /// Stores the type that the ChoosenMinion lookups below search for in the character data.
    /// </summary>
    public void ChoosenMinionType(int choosenType)
    {
        n_ChooseMinionType = choosenType;
    }

    /// <summary>
    /// Scans the character data for the first entry whose n_TypeNum matches the stored type and
    /// returns its name. Returns "None" if no entry matches, including when the array is empty.
    /// </summary>
    public string ChoosenMinionGetName()
    {
        for (int i = 0; i < GameManager.Instance.g_Character_Data.Length; i++)
        {
            if (GameManager.Instance.g_Character_Data[i].n_TypeNum == n_ChooseMinionType)
            {
                return GameManager.Instance.g_Character_Data[i].s_Name;
            }
        }
        return "None";
    }

    /// <summary>
    /// Returns the n_Preminum value of the first matching entry, or 0 when none matches.
    /// </summary>
    public int ChoosenMinionGetPreminum()
    {
        int temp = 0;
        for (int i = 0; i < GameManager.Instance.g_Character_Data.Length; i++)
        {
            if (GameManager.Instance.g_Character_Data[i].n_TypeNum == n_ChooseMinionType)
            {
                temp =  GameManager.Instance.g_Character_Data[i].n_Preminum;
                break;
            }
        }
        return temp;
    }

    /// <summary>
    /// Same first-match lookup as ChoosenMinionGetName, but for the type passed in; returns "None"
    /// when no entry matches.
    /// </summary>
    public string GetMinionName(int type)
    {
        for (int i = 0; i < GameManager.Instance.g_Character_Data.Length; i++)
        {
            if (GameManager.Instance.g_Character_Data[i].n_TypeNum == type)
            {
                return GameManager.Instance.g_Character_Data[i].s_Name;
            }
        }
        return "None";
    }

    /// <summary>
    /// Returns true if any entry with the stored type has n_unLocked equal to 1. A matching entry
    /// with any other value does not end the scan, so a later duplicate entry can still unlock.
    /// </summary>
    public bool ChoosenMinionCheckIsUnLockd()
    {
        for (int i = 0; i < GameManager.Instance.g_Character_Data.Length; i++)
        {
            if (GameManager.Instance.g_Character_Data[i].n_TypeNum == n_ChooseMinionType)
            {
                if (GameManager.Instance.g_Character_Data[i].n_unLocked == 1)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Puts the scene into the ready state for a new floor attempt. The save count is reset to 0
    /// and the level to 1, the play UI and pause button are shown, and the camera follows the head
    /// minion while zooming to 4.5 over 2 seconds.
    /// </summary>
    public void GameReady()
    {
        g_GameMangerScript.SetGameState(GAME_STATE_READY);
        GameManager.Instance.N_SaveCount = 0;
        GameManager.Instance.N_CurLevel = 1;
        SetDefaultVictimCount();

        g_MinionManagerScript.SetExitPos(false);
        obj_GamePlay_UI.SetActive(true);
        obj_Btn_Pause.SetActive(true);
        // Floor 1 hides the stage counter; every other floor shows it.
        if (GameManager.Instance.N_Selected_Floor == 1)
        {
            obj_StageCounter.SetActive(false);
        }
        else
        {
            obj_StageCounter.SetActive(true);
        }
        g_CameraManagerScript.ChangetCameraAimHeadMinion();
        g_CameraManagerScript.ChangeCameraOrthoSize(4.5f, 2.0f);

    }
    /// <summary>
    /// Tweens only the Y position; a duration of 0 snaps the object straight to the end value.
    /// </summary>
    void GameObjectYAxisMove(GameObject obj,float endValue,float duration)
    {
        obj.transform.DOMoveY(endValue, duration);
    }

    void GameObjectXAxisMove(GameObject obj,float endValue,float duration)
    {
        // The third argument enables DOTween snapping, so X values are rounded to whole numbers as
        // they move.
        obj.transform.DOMoveX(endValue, duration, true);
    }
    /// <summary>
    /// Lays out the intro buttons. Try-again and select snap off-screen at once, while the main
    /// buttons slide in over 0.5 seconds.
    /// </summary>
    public void IntroBtnsMoveIn()
    {
        GachaRedNewIconActive();
        //버튼들 올라오도록 세팅
        GameObjectYAxisMove(obj_Btn_TryAgain, f_Btn_Bottom_Out_Pos, 0);
        GameObjectYAxisMove(obj_Btn_Select, f_Btn_Bottom_Out_Pos, 0);
        GameObjectYAxisMove(obj_Btn_LeaderBoard, f_Btn_Bottom_In_Pos, 0.5f);
        GameObjectYAxisMove(obj_Btn_Achievement, f_Btn_Bottom_In_Pos, 0.5f);
        GameObjectYAxisMove(obj_Btn_Gacha_Main, f_Btn_Bottom_In_Pos, 0.5f);
        GameObjectYAxisMove(obj_Btn_Setting, f_Btn_Bottom_In_Pos, 0.5f);


        // When the selected floor equals N_NoMoreFloorNum, the play button slides out instead of
        // in, so no play entry is offered there.
        if(GameManager.Instance.N_Selected_Floor == GameManager.Instance.N_NoMoreFloorNum)
        {
            GameObjectYAxisMove(obj_Btn_Play, f_Btn_Bottom_Out_Pos, 0.5f);
        }
        else
        {
            GameObjectYAxisMove(obj_Btn_Play, f_Btn_Bottom_In_Pos, 0.5f);
        }
    }

    /// <summary>
    /// Intro button dispatcher. Every click turns off cross-promotion popups and plays the click
    /// sound, even when the input gate then ignores it. Codes 0 and 1 close the gate until their
    /// action reopens it. Code 2 opens a web page without checking the gate.
    /// </summary>
    public void IntroBtnClick(int num)
    {
        b_CanPopupCrossPromotion = false;
        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
        
        if (num == 0)
        {
            if (b_CanInputBtn)
            {
                b_CanInputBtn = false;
                obj_Btn_Preminum_Purchase.SetActive(false);
                obj_Btn_RemoveCharacter_Prucahse.SetActive(true);
                // The premium purchase button is hidden and the remove-character purchase button
                // shown before popup type 2 opens.
                SetGamePopupUI(true,2);
            }
        }
        else if (num == 1)
        {
            if (b_CanInputBtn)
            {
                b_CanInputBtn = false;
                MainMoveToFreeAd();
            }
        }
        else if (num == 2)
        {
            if (GetInternetCheck())
            {
                LoadWebview(url_RenreviaCommunity);
            }
            else
            {
                AlertPopupPrograssON();
                AlertPopupSwitch(1, text_Internet_Disconnect);
            }
        }
    }

    /// <summary>
    /// Opens at most one web view at a time. While _webView is set, later calls return without
    /// loading. The URL is assigned before Load and Show.
    /// </summary>
    public void LoadWebview(string url)
    {
        if (_webView != null)
        {
            return;
        }

        _webView = CreateWebView();
        _webView.url = url;
        _webView.Load();
        _webView.Show();
    }

    /// <summary>
    /// Reuses a scene object named "UI_WebView" if one exists, otherwise creates it. A new web view
    /// component is added to that object on each call. The toolbar is switched on.
    /// </summary>
    private UniWebView CreateWebView()
    {
        GameObject webViewObject = GameObject.Find("UI_WebView");
        if (webViewObject == null)
        {
            webViewObject = new GameObject(name: "UI_WebView");
        }
        UniWebView result = webViewObject.AddComponent<UniWebView>();
        result.toolBarShow = true;
        return result;
    }

    public void WebViewClosed()
    {
    }

  

    /// <summary>
    /// Slides the left-side purchase buttons to their in position over the given duration. When ad
    /// removal is not purchased, both buttons are shown. Once it is purchased, only the free-key
    /// button is shown and it is first moved to the ad button's row.
    /// </summary>
    public void SetAdFreeKeyBtnIn(float duration)
    {
        if (!GameManager.Instance.SaveData.SaveData_Purchased_AD_Remove)
        {
            obj_Btn_Remove_AD.SetActive(true);
            GameObjectXAxisMove(obj_Btn_Remove_AD, f_Btn_Left_In_Pos, duration);
            obj_Btn_Free_Key.SetActive(true);
            GameObjectXAxisMove(obj_Btn_Free_Key, f_Btn_Left_In_Pos, duration);
        }
        else
        {
            obj_Btn_Remove_AD.SetActive(false);
            obj_Btn_Free_Key.SetActive(true);
            // Starts the free-key button at the off-screen X and a Y of about 0.76 of the screen
            // height (0.09 × 8.45 = 0.7605); at 1920 pixels high that is 1460.16.
            obj_Btn_Free_Key.transform.position = new Vector2(f_Btn_Left_Out_Pos, Screen.height * 0.09f *8.45f);
            GameObjectXAxisMove(obj_Btn_Free_Key, f_Btn_Left_In_Pos, duration);
        }
    }

    /// <summary>
    /// Snaps both left buttons off-screen with zero duration and then hides them, so
    /// SetAdFreeKeyBtnIn can bring them back in from outside.
    /// </summary>
    public void SetAdFreeKeyBtnOut()
    {
        GameObjectXAxisMove(obj_Btn_Free_Key, f_Btn_Left_Out_Pos, 0.0f);
        GameObjectXAxisMove(obj_Btn_Remove_AD, f_Btn_Left_Out_Pos, 0.0f);
        obj_Btn_Free_Key.SetActive(false);
        obj_Btn_Remove_AD.SetActive(false);

    }

    /// <summary>
    /// Slides the main intro buttons below the screen over 0.5 seconds. Try-again, select and back
    /// are not moved here.
    /// </summary>
    void IntroBtnsMoveOut()
    {
        GameObjectYAxisMove(obj_Btn_Play, f_Btn_Bottom_Out_Pos, 0.5f);
        GameObjectYAxisMove(obj_Btn_LeaderBoard, f_Btn_Bottom_Out_Pos, 0.5f);
        GameObjectYAxisMove(obj_Btn_Achievement, f_Btn_Bottom_Out_Pos, 0.5f);
        GameObjectYAxisMove(obj_Btn_Gacha_Main, f_Btn_Bottom_Out_Pos, 0.5f);
        GameObjectYAxisMove(obj_Btn_Setting, f_Btn_Bottom_Out_Pos, 0.5f);
    }

    /// <summary>
    /// Switches the main intro buttons on or off together, including the back button.
    /// </summary>
    void SetIntroBtnsActive(bool state)
    {
        obj_Btn_Play.SetActive(state);
        obj_Btn_Back.SetActive(state);
        obj_Btn_Achievement.SetActive(state);
        obj_Btn_Gacha_Main.SetActive(state);
        obj_Btn_Setting.SetActive(state);
        obj_Btn_LeaderBoard.SetActive(state);
    }

    void GameObjectActiveOrUnactive(GameObject obj,bool active)
    {
        obj.SetActive(active);
    }
    /// <summary>
    /// Hides the title image and intro buttons, then starts their slide out, so a later
    /// IntroBtnsMoveIn begins from off-screen.
    /// </summary>
    public void UnactiveIntroImg()
    {
        GameObjectActiveOrUnactive(obj_MainTitleImg, false);

        SetIntroBtnsActive(false);
        IntroBtnsMoveOut();
    }

    /// <summary>
    /// Called when a gacha draw finishes. It records the drawn type and slides in select, try-again
    /// and back so the player can keep, redraw or leave. The regular purchase-key button is
    /// restored.
    /// </summary>
    public void GetGachaCharacterEnd(int type)
    {
        n_GachaType = type;
        GameObjectYAxisMove(obj_Btn_Select, f_Btn_Bottom_In_Pos, 0.5f);
        GameObjectYAxisMove(obj_Btn_TryAgain, f_Btn_Bottom_In_Pos, 0.5f);
        GameObjectYAxisMove(obj_Btn_Back, f_Btn_Bottom_In_Pos, 0.5f);
        g_AudioManagerScript.ToGameWait(1.0f);

        obj_Btn_PurchaseKey.SetActive(true);
        obj_Btn_Normal_PurchaseKey.SetActive(false);
    }

    /// <summary>
    /// Called when a season character is given. Unlike the gacha path, it also makes the type the
    /// chosen minion, so the ChoosenMinion lookups return its data, and only select is offered.
    /// </summary>
    public void GetSeasonCharacterEnd(int type)
    {
        n_GachaType = type;
        n_ChooseMinionType = type;

        GameObjectYAxisMove(obj_Btn_Select, f_Btn_Bottom_In_Pos, 0.5f);
        g_AudioManagerScript.ToGamePlaying(1.0f);

        obj_Btn_PurchaseKey.SetActive(true);
        obj_Btn_Normal_PurchaseKey.SetActive(false);

    }
   

    /// <summary>
    /// Entry point to the gacha screen. The input gate closes here, and StartGachaCharacter opens
    /// it again after setup.
    /// </summary>
    public void MainActiveCharacterGacha()
    {
        if (b_CanInputBtn)
        {
            b_CanInputBtn = false;
            b_CanPopupCrossPromotion = false;
            StartCoroutine(StartGachaCharacter());
        }
        
    }

    /// <summary>
    /// Fades out, resets the character preview and hides the left purchase buttons. It then sets
    /// the gacha state with a close 1.5 camera zoom. Only the gacha-play and back buttons are in
    /// view, with the capsule machine in front of a gray panel. Input is re-enabled before the fade
    /// back in.
    /// </summary>
    private IEnumerator StartGachaCharacter()
    {
        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
        float fadeTime = g_FadingScript.BeginFade(1);
        g_FadingScript.SetFadeState(true);
        yield return new WaitForSeconds(fadeTime);
     

        g_MinionManagerScript.AllRemoveGameObjMinion();
        g_MinionManagerScript.SetSelecterChatacterDefaultPos();
        g_MinionManagerScript.SetSelecterChatacterDefaultPos();

        SetAdFreeKeyBtnOut();


        g_GameMangerScript.SetGameState(GAME_STATE_CHARACTER_GACHA_START);

        // Zero-duration moves snap every button and panel to place while the screen is covered, so
        // no slide is seen.
        obj_Rank_Panle.transform.DOMoveY(f_RankPanle_Out_Pos, 0.0f);
        obj_Floor_Clear_Rank.SetActive(false);
        g_CameraManagerScript.ChangeCameraOrthoSize(1.5f, 0.0f);

        SetIntroBtnsActive(true);
        obj_Btn_Gacha_Play.SetActive(true);
        obj_Btn_Back.SetActive(true);
        TextNew(false, string.Empty, string.Empty);
        GameObjectYAxisMove(obj_Btn_TryAgain, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Select, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Play, f_Btn_Bottom_In_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Back, f_Btn_Bottom_In_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Play, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_LeaderBoard, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Achievement, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Main, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Setting, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Sub, f_Btn_Bottom_Out_Pos, 0.0f);
        
        g_CapsuleManagerScript.SetVisbleCapsuleMachine(true);
        g_CapsuleManagerScript.SetScaleCapsuleMachine(1.0f, 0.0f);
        g_CapsuleManagerScript.SetVisibleBackGrayPanel(true);
        g_StageManagerScript.BackPanelMoveOut();
        b_TimeCount = false;
        obj_Preminum_Star.SetActive(false);
        // A short 0.1 second pause lets the new layout settle before input opens and the fade-in
        // starts.
        yield return new WaitForSeconds(0.1f);

        b_CanInputBtn = true;

        g_FadingScript.BeginFade(-1);
        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    /// Gacha entry used away from the intro screen. It first runs the same teardown as the
    /// return-home path, then applies the gacha layout from StartGachaCharacter. Input is
    /// re-enabled before the fade-in.
    /// </summary>
    private IEnumerator SubStartGachaCharacter()
    {
        float fadeTime = g_FadingScript.BeginFade(1);
        g_FadingScript.SetFadeState(true);

        yield return new WaitForSeconds(fadeTime);
        g_AudioManagerScript.ToGameWait(1.0f);
        BlurDisappear(1.0f, f_BlurSize);
        g_ParticleManagerScript.RemoveParticle_Total();
        UnactiveIntroImg();
        obj_Rank_Panle.transform.DOMoveY(f_RankPanle_Out_Pos, 0.0f);
        obj_ClearBtn.transform.DOMoveY(f_Btn_Bottom_Out_Pos, 0.0f);
        SetUIManagerGameSceneDefault();
        obj_GamePlay_UI.SetActive(false);
        obj_Intro_UI.SetActive(true);

        obj_Btn_PurchaseKey.SetActive(true);
        obj_Btn_Normal_PurchaseKey.SetActive(false);
        obj_Btn_Renrevia_Community.SetActive(true);
        // The intro buttons are activated here and again below; both calls activate the same set.
        SetIntroBtnsActive(true);


        g_GameMangerScript.SetGameState(GAME_STATE_CHARACTER_GACHA_START);

        obj_Floor_Clear_Rank.SetActive(false);
        g_CameraManagerScript.ChangeCameraOrthoSize(1.5f, 0.0f);

        SetIntroBtnsActive(true);
        obj_Btn_Gacha_Play.SetActive(true);
        obj_Btn_Back.SetActive(true);
        GameObjectYAxisMove(obj_Btn_Gacha_Play, f_Btn_Bottom_In_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Back, f_Btn_Bottom_In_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Play, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_LeaderBoard, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Achievement, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Main, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Setting, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Sub, f_Btn_Bottom_Out_Pos, 0.0f);

        g_CapsuleManagerScript.SetVisbleCapsuleMachine(true);
        g_CapsuleManagerScript.SetScaleCapsuleMachine(1.0f, 0.0f);
        g_CapsuleManagerScript.SetVisibleBackGrayPanel(true);
        b_TimeCount = false;
        yield return new WaitForSeconds(0.1f);

        b_CanInputBtn = true;

        g_FadingScript.BeginFade(-1);
        yield return new WaitForSeconds(1.0f);
       
    }

    /// <summary>
    /// Moves to the ranked-character scene instead of the gacha machine. The state is set to
    /// GAME_STATE_RANK_CHARACTER, and the big capsule is shown instead of the machine, with the
    /// gacha-play and back buttons hidden.
    /// </summary>
    private IEnumerator SubStartSeasonCharacter()
    {
        float fadeTime = g_FadingScript.BeginFade(1);
        g_FadingScript.SetFadeState(true);

        yield return new WaitForSeconds(fadeTime);
        g_AudioManagerScript.ToMachinePlaying(1.0f);
        BlurDisappear(1.0f, f_BlurSize);
        g_ParticleManagerScript.RemoveParticle_Total();
        UnactiveIntroImg();

        // The normal purchase-key button replaces the regular one, and the community button is
        // hidden during this scene.
        obj_Btn_PurchaseKey.SetActive(false);
        obj_Btn_Normal_PurchaseKey.SetActive(true);
        obj_Btn_Renrevia_Community.SetActive(false);
        

        g_GameMangerScript.SetGameState(GAME_STATE_RANK_CHARACTER);
        obj_Floor_Clear_Rank.SetActive(false);
        g_CameraManagerScript.ChangeCameraOrthoSize(1.5f, 0.0f);

        SetIntroBtnsActive(true);
        obj_Btn_Gacha_Play.SetActive(false);
        obj_Btn_Back.SetActive(false);
        GameObjectYAxisMove(obj_Btn_Play, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_LeaderBoard, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Achievement, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Main, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Setting, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Sub, f_Btn_Bottom_Out_Pos, 0.0f);

        g_CapsuleManagerScript.SetVisbleCapsuleMachine(false);
        g_CapsuleManagerScript.SetVisbleBigCapsule(true);
        g_CapsuleManagerScript.SetVisibleBackGrayPanel(true);
        b_TimeCount = false;
        yield return new WaitForSeconds(0.1f);

        g_FadingScript.BeginFade(-1);
        yield return new WaitForSeconds(1.0f);
        // The capsule manager starts its ranked-character sequence only after the fade-in and a
        // one-second wait, so it begins on a visible screen.
        g_CapsuleManagerScript.RankCharacterStartCorutine();

    }

    /// <summary>
    /// Opens settings through the StartSetting coroutine, using the same input gate and
    /// cross-promotion switch-off as the gacha entry.
    /// </summary>
    public void MainMoveToSetting()
    {
        if (b_CanInputBtn)
        {
            b_CanInputBtn = false;
            b_CanPopupCrossPromotion = false;
            StartCoroutine(StartSetting());
        }
    }
}
