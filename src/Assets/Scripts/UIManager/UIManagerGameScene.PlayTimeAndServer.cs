using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;
using System.Collections.Generic;
using DG.Tweening;
using SimpleJSON;
#if UNITY_ANDROID
using Stores;
#elif UNITY_IOS || UNITY_TVOS
using UnityEngine.Purchasing.Security;
#endif

public partial class UIManagerGameScene : _ConstData
{
    private IEnumerator StartSetting()
    {
        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
        float fadeTime = g_FadingScript.BeginFade(+1);
        g_FadingScript.SetFadeState(true);
        yield return new WaitForSeconds(fadeTime);
        SetAdFreeKeyBtnOut();
        g_GameMangerScript.SetGameState(GAME_STATE_SETTING);
        g_CameraManagerScript.ChangeCameraOrthoSize(1.5f, 0.0f);
        obj_Setting_UI.SetActive(true);
        SetOnSettingBGMSoundEffectIcon();

        SetIntroBtnsActive(true);
        obj_Btn_Back.SetActive(true);
        GameObjectYAxisMove(obj_Btn_Gacha_Play, f_Btn_Bottom_In_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Back, f_Btn_Bottom_In_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Play, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_LeaderBoard, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Achievement, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Main, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Setting, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Sub, f_Btn_Bottom_Out_Pos, 0.0f);

        g_CapsuleManagerScript.SetVisibleBackGrayPanel(true);
        g_StageManagerScript.BackPanelMoveOut();

        if (GetInternetCheck())
        {
            obj_Internet_Block.SetActive(false);
        }
        else
        {
            obj_Internet_Block.SetActive(true);
        }

        b_TimeCount = false;
        yield return new WaitForSeconds(0.1f);
        b_CanInputBtn = true;
        g_FadingScript.BeginFade(-1);
        yield return new WaitForSeconds(1.0f);
    }

    private void SendNanooEvent()
    {
        WWWHelper w = WWWHelper.Instance;
        eventAndNoti_code = "YOUR_EVENT_BOARD_CODE";
        event_order = "LATEST";
        event_limit = "1";
        get_url = event_server_release_url + "?key=" + rank_key + "&code=" + eventAndNoti_code + "&order=" + event_order + "&limit=" + event_limit;

        w.get(http_id_event, get_url);
    }

    private void SendNanooNoti()
    {
        WWWHelper w = WWWHelper.Instance;
        eventAndNoti_code = "YOUR_NOTICE_BOARD_CODE";
        event_order = "LATEST";
        event_limit = "3";
        get_url = event_server_release_url + "?key=" + rank_key + "&code=" + eventAndNoti_code + "&order=" + event_order + "&limit=" + event_limit;

        w.get(http_id_notice, get_url);
    }

    public void MainMoveToFreeAd()
    {
        b_CanPopupCrossPromotion = false;
        StartCoroutine(StartFreeAd());
    }

    private IEnumerator StartFreeAd()
    {
        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
        float fadeTime = g_FadingScript.BeginFade(+1);
        g_FadingScript.SetFadeState(true);
        yield return new WaitForSeconds(fadeTime);
        SetAdFreeKeyBtnOut();
        g_GameMangerScript.SetGameState(GAME_STATE_FREE_AD);
        g_CameraManagerScript.ChangeCameraOrthoSize(1.5f, 0.0f);
        obj_FreeAd_UI.SetActive(true);
        SetOnSettingBGMSoundEffectIcon();
        obj_Btn_Back.SetActive(true);

        GameObjectYAxisMove(obj_Btn_Back, f_Btn_Bottom_In_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Play, f_Btn_Bottom_In_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Play, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_LeaderBoard, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Achievement, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Main, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Setting, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Sub, f_Btn_Bottom_Out_Pos, 0.0f);

        g_CapsuleManagerScript.SetVisibleBackGrayPanel(true);
        g_StageManagerScript.BackPanelMoveOut();
        b_TimeCount = false;
        yield return new WaitForSeconds(0.1f);
        b_CanInputBtn = true;
        g_FadingScript.BeginFade(-1);
        yield return new WaitForSeconds(1.0f);
    }

    public void PlayVideoAd()
    {
        b_NowStateInGame = false;
        if (GetInternetCheck())
        {
            if (GameManager.Instance.B_server_info_unityads_use == true && GameManager.Instance.B_server_info_adcolony_use == true)
            {
                SetSkipPass(true);
                int play_ad = g_MinionManagerScript.RandomRange(0, 100);
                if (play_ad < GameManager.Instance.N_server_info_unityads_percent)
                {
                    if (g_UnityAdManagerScript.ReadyUnityAdVideo())
                    {
                        g_UnityAdManagerScript.PlayUnityAdVideo(1);
                    }
                    else if (g_AdColonySupportMgrScript.ReadyAdcolonyAdVideo())
                    {
                        g_AdColonySupportMgrScript.ShowVideoAdcolony(1);
                    }
                    else
                    {
                        AlertPopupPrograssON();
                        AlertPopupSwitch(1, text_Video_Not_Available);
                    }
                }
                else
                {
                    if (g_AdColonySupportMgrScript.ReadyAdcolonyAdVideo())
                    {
                        g_AdColonySupportMgrScript.ShowVideoAdcolony(1);
                    }
                    else if (g_UnityAdManagerScript.ReadyUnityAdVideo())
                    {
                        g_UnityAdManagerScript.PlayUnityAdVideo(1);
                    }
                    else
                    {
                        AlertPopupPrograssON();
                        AlertPopupSwitch(1, text_Video_Not_Available);
                    }
                }
            }
            else if (GameManager.Instance.B_server_info_unityads_use == true && GameManager.Instance.B_server_info_adcolony_use == false)
            {
                g_UnityAdManagerScript.PlayUnityAdVideo(1);
            }
            else if (GameManager.Instance.B_server_info_unityads_use == false && GameManager.Instance.B_server_info_adcolony_use == true)
            {
                g_AdColonySupportMgrScript.ShowVideoAdcolony(1);
            }
            else if (GameManager.Instance.B_server_info_unityads_use == false && GameManager.Instance.B_server_info_adcolony_use == false)
            {
                AlertPopupPrograssON();
                AlertPopupSwitch(1, text_Fail_Play_Video);
            }
        }
        else
        {
            AlertPopupPrograssON();
            AlertPopupSwitch(1, text_Internet_Disconnect);
        }
    }

    public void StartOffwallAd()
    {
        b_NowStateInGame = false;
        if (GetInternetCheck())
        {
            SetSkipPass(true);
            StopBgmInGame();
            g_TapjoyManagerScript.ShowOfferwall();
        }
        else
        {
            AlertPopupPrograssON();
            AlertPopupSwitch(1, text_Internet_Disconnect);
        }
        
    }

    public void MainMoveToPurchaseKey()
    {
        if (b_CanInputBtn)
        {
            b_CanInputBtn = false;
            b_CanPopupCrossPromotion = false;
            StartCoroutine(StartPurchaseKey());
        }
    }

    private IEnumerator StartPurchaseKey()
    {
        b_CanPopupCrossPromotion = false;
        g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);
        float fadeTime = g_FadingScript.BeginFade(+1);
        g_FadingScript.SetFadeState(true);
        yield return new WaitForSeconds(fadeTime);
        SetAdFreeKeyBtnOut();
        g_GameMangerScript.SetGameState(GAME_STATE_PURCHASE_KEY);
        g_MinionManagerScript.SetSelecterChatacterDefaultPos();
        g_CameraManagerScript.ChangeCameraOrthoSize(1.5f, 0.0f);
        obj_Purchase_Key_UI.SetActive(true);
        CheckPurchasedAllCharacter();
        obj_FreeAd_UI.SetActive(false);
        SetIntroBtnsActive(true);
        obj_Btn_Back.SetActive(true);
        obj_Setting_UI.SetActive(false);
        TextNew(false, string.Empty, string.Empty);

        GameObjectYAxisMove(obj_Btn_TryAgain, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Select, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Play, f_Btn_Bottom_Out_Pos, 0.0f);

        GameObjectYAxisMove(obj_Btn_Back, f_Btn_Bottom_In_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Play, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_LeaderBoard, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Achievement, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Main, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Setting, f_Btn_Bottom_Out_Pos, 0.0f);
        GameObjectYAxisMove(obj_Btn_Gacha_Sub, f_Btn_Bottom_Out_Pos, 0.0f);

        g_CapsuleManagerScript.SetVisibleBackGrayPanel(true);
        g_CapsuleManagerScript.SetVisbleCapsuleMachine(false);

        obj_Rank_Panle.transform.DOMoveY(f_RankPanle_Out_Pos, 0.0f);
        obj_ClearBtn.transform.DOMoveY(f_Btn_Bottom_Out_Pos, 0.0f);
        obj_Floor_Clear_Rank.SetActive(false);

        g_CameraManagerScript.SetBlurEffect(false, 0, 0);
        g_MinionManagerScript.AllRemoveGameObjMinion();
        g_StageManagerScript.BackPanelMoveOut();
        b_TimeCount = false;
        yield return new WaitForSeconds(0.1f);
        b_CanInputBtn = true;
        g_FadingScript.BeginFade(-1);
        yield return new WaitForSeconds(1.0f);
    }

    public void SwapPlayBtnToGachaBtn(bool state)
    {
        obj_Btn_Gacha_Sub.SetActive(true);
        if (state)
        {
            GameObjectYAxisMove(obj_Btn_Select, f_Btn_Bottom_Out_Pos, 0.3f);
            GameObjectYAxisMove(obj_Btn_Gacha_Sub, f_Btn_Bottom_In_Pos, 0.3f);
        }
        else
        {
            GameObjectYAxisMove(obj_Btn_Select, f_Btn_Bottom_In_Pos, 0.3f);
            GameObjectYAxisMove(obj_Btn_Gacha_Sub, f_Btn_Bottom_Out_Pos, 0.3f);
        }
    }

    public void PlayBtnMoveOut(bool moveOut)
    {
        if (moveOut)
        {
            GameObjectYAxisMove(obj_Btn_Play, f_Btn_Bottom_Out_Pos, 0.3f);
        }
        else
        {
            GameObjectYAxisMove(obj_Btn_Play, f_Btn_Bottom_In_Pos, 0.3f);
        }
    }

    public void Restart()
    {
        StartCoroutine(BackToSelectStage());
    }
    #region 부스트
    public void LeftBoostTimeStart()
    {
        b_IsBoosting = true;
        f_LeftBoostTime = GameManager.Instance.F_MinionBoostTime;
        f_CoolBoostTime = GameManager.Instance.F_MinionBoostTime;
    }

    private void BoostTimeCountDown()
    {
        if (n_BoostCount == 0)
        {
            if (f_LeftBoostTime > 0)
            {
                f_LeftBoostTime -= Time.deltaTime;
                if (f_LeftBoostTime < 0)
                {
                    f_LeftBoostTime = 0;
                    b_IsBoosting = false;
                    n_BoostCount = 1;
                    g_MinionManagerScript.HeadMinionSpeedDefault();
                }
                float ratio = f_LeftBoostTime / f_CoolBoostTime;
                if (Img_CoolBoost)
                {
                    Img_CoolBoost.fillAmount = ratio;
                }
            }
        }
    }

    public void SetSwatBoostGage(float amount)
    {
        f_SwatBoostGage = amount;
        n_SwatShotgunShotCount = 10;
    }

    public void IncreaseSwatBoostGage(int amount)
    {
        n_SwatShotgunShotCount += amount;
        if (n_SwatShotgunShotCount >= 10)
        {
            n_SwatShotgunShotCount = 10;
        }
        f_SwatBoostGage = n_SwatShotgunShotCount * 0.1f;
        if (Img_CoolBoost)
        {
            Img_CoolBoost.fillAmount = f_SwatBoostGage;
        }
    }
    public bool SWATBoostGage()
    {
        if (n_SwatShotgunShotCount > 0)
        {
            n_SwatShotgunShotCount -= 2;
            f_SwatBoostGage = n_SwatShotgunShotCount * 0.1f;
            if (Img_CoolBoost)
            {
                Img_CoolBoost.fillAmount = f_SwatBoostGage;
            }
        }
        else
        {
            n_SwatShotgunShotCount = 0;
            f_SwatBoostGage = 0;
            if (Img_CoolBoost)
            {
                Img_CoolBoost.fillAmount = f_SwatBoostGage;
            }
            return false;
        }
        return true;
    }

    public void ResetBoostTime()
    {
        g_MinionManagerScript.HeadMinionSpeedDefault();
        f_LeftBoostTime = f_CoolBoostTime;
        b_IsBoosting = false;
        n_BoostCount = 0;

        if (Img_CoolBoost)
        {
            Img_CoolBoost.fillAmount = 1.0f;
        }
        SetSwatBoostGage(1.0f);
    }

    public int GetCountBoostCoolTime()
    {
        return n_BoostCount;
    }
    #endregion

    public void SetTime()
    {
        g_MinionManagerScript.SetKeyInputState(true);
        f_CurTime = Time.time;
        f_PlayTermTime = f_StageLimitTime;
        UiTutorialDone();
        b_TimeCount = true;
        b_TimeZero = false;
        b_TimePause = false;
        b_TimeAlertAlready = false;
        if (Img_TimeBar)
        {
            Img_TimeBar.fillAmount = 1.0f;
        }
        SetKeyCountPanel();
    }

    public void SetKeyCountPanel()
    {
        // Key Check Panel 위치를 잡아 준다.
        Vector2 pos = Vector2.zero;
        Vector2 start_pos = obj_TimeKeyCheck_Start_Pos.transform.localPosition;
        float abs_pos = Math.Abs(obj_TimeKeyCheck_Start_Pos.transform.localPosition.x - obj_TimeKeyCheck_End_Pos.transform.localPosition.x);


        pos = new Vector2(start_pos.x, obj_TimeKeyCheck_01.transform.localPosition.y);
        obj_TimeKeyCheck_01.transform.localPosition = new Vector3(pos.x, pos.y);

        pos = new Vector2(start_pos.x, obj_TimeKeyCheck_02.transform.localPosition.y);
        obj_TimeKeyCheck_02.transform.localPosition = new Vector3(pos.x, pos.y);

        pos = new Vector2(start_pos.x, obj_TimeKeyCheck_03.transform.localPosition.y);
        obj_TimeKeyCheck_03.transform.localPosition = new Vector3(pos.x, pos.y);

        obj_TimeKeyCheck_01.transform.DOLocalMoveX(obj_TimeKeyCheck_01.transform.localPosition.x + (abs_pos * f_TimeCheck_Percent_01), 0);
        obj_TimeKeyCheck_02.transform.DOLocalMoveX(obj_TimeKeyCheck_02.transform.localPosition.x + (abs_pos * f_TimeCheck_Percent_02), 0);
        obj_TimeKeyCheck_03.transform.DOLocalMoveX(obj_TimeKeyCheck_03.transform.localPosition.x + (abs_pos * f_TimeCheck_Percent_03), 0);
    }

    public void UiTutorialDone()
    {
        g_MinionManagerScript.SetTutorialDone();
        b_IsUITutorialDone = true;
    }

    public void SetStageTime(float time)
    {
        f_StageLimitTime = time;
    }

    public void IncreaseTime(float time)
    {
        f_StageLimitTime += time;
        f_PlayTermTime += time;
    }

    private void TimeCountDown()
    {
        if (!b_TimeZero)
        {
            if (!b_TimePause)
            {
                f_StageLimitTime -= Time.deltaTime;
                if (f_StageLimitTime <= 5.0f && b_TimeAlertAudioPlay == false && b_TimeAlertAlready == false)
                {
                    obj_TimeBar.transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0.2f), 1.0f, 5, 0.1f);
                    g_FadingScript.SetRedFadeState(true);
                    g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_TIME_COUNTDOWN);
                    b_TimeAlertAudioPlay = true;
                    b_TimeAlertAlready = true;
                }
                if (f_StageLimitTime <= 0)
                {
                    g_MinionManagerScript.HeadMinionDie(MinionState.DIE_ON);
                    b_TimeZero = true;
                    b_TimeAlertAudioPlay = false;
                    b_TimeAlertAlready = false;
                }
                f_Ratio = f_StageLimitTime / f_PlayTermTime;
                if (Img_TimeBar)
                {
                    Img_TimeBar.fillAmount = f_Ratio;
                }
            }
        }
    }

    public string FloatToTime(float toConvert, string format)
    {
        switch (format)
        {
            case "00.0":
                return string.Format("{0:00}.{1:0}",
                    Mathf.Floor(toConvert) % 60,
                    Mathf.Floor((toConvert * 10) % 10));
            case "#0.0":
                return string.Format("{0:#0}.{1:0}",
                    Mathf.Floor(toConvert) % 60,
                    Mathf.Floor((toConvert * 10) % 10));
            case "00.00":
                return string.Format("{0:00}.{1:00}",
                    Mathf.Floor(toConvert) % 60,
                    Mathf.Floor((toConvert * 100) % 100));
            case "00.000":
                return string.Format("{0:00}.{1:000}",
                    Mathf.Floor(toConvert) % 60,
                    Mathf.Floor((toConvert * 1000) % 1000));
            case "#00.000":
                return string.Format("{0:#00}.{1:000}",
                    Mathf.Floor(toConvert),
                    Mathf.Floor((toConvert * 1000) % 1000));
            case "#0:00":
                return string.Format("{0:#0}:{1:00}",
                    Mathf.Floor(toConvert / 60),
                    Mathf.Floor(toConvert) % 60);
            case "#00:00":
                return string.Format("{0:#00}:{1:00}",
                    Mathf.Floor(toConvert / 60),
                    Mathf.Floor(toConvert) % 60);
            case "0:00.0":
                return string.Format("{0:0}:{1:00}.{2:0}",
                    Mathf.Floor(toConvert / 60),
                    Mathf.Floor(toConvert) % 60,
                    Mathf.Floor((toConvert * 10) % 10));
            case "#0:00.0":
                return string.Format("{0:#0}:{1:00}.{2:0}",
                    Mathf.Floor(toConvert / 60),
                    Mathf.Floor(toConvert) % 60,
                    Mathf.Floor((toConvert * 10) % 10));
            case "0:00.00":
                return string.Format("{0:0}:{1:00}.{2:00}",
                    Mathf.Floor(toConvert / 60),
                    Mathf.Floor(toConvert) % 60,
                    Mathf.Floor((toConvert * 100) % 100));
            case "#0:00.00":
                return string.Format("{0:#0}:{1:00}.{2:00}",
                    Mathf.Floor(toConvert / 60),
                    Mathf.Floor(toConvert) % 60,
                    Mathf.Floor((toConvert * 100) % 100));
            case "0:00.000":
                return string.Format("{0:0}:{1:00}.{2:000}",
                    Mathf.Floor(toConvert / 60),
                    Mathf.Floor(toConvert) % 60,
                    Mathf.Floor((toConvert * 1000) % 1000));
            case "#0:00.000":
                return string.Format("{0:#0}:{1:00}.{2:000}",
                    Mathf.Floor(toConvert / 60),
                    Mathf.Floor(toConvert) % 60,
                    Mathf.Floor((toConvert * 1000) % 1000));
            default:
                return "error";
        }
    }

    public int imageWidth(int height, int originalWidth, int originalHeight)
    {
        return height * originalWidth / originalHeight;
    }

    public int imageHeight(int width, int originalWidth, int originalHeight)
    {
        return width * originalHeight / originalWidth;
    }

    public void SetInitStageData()
    {
        // 숫자만 표시
        t_PlayerKey.text = "" + GameManager.Instance.N_keyCount;       // Init playr key
        GameObjectActiveOrUnactive(obj_MainTitleImg, true);
        GameTitleMove(true);
    }

    #region Promotion
    private void CrossPromotionConnect()
    {
        WWWHelper w = WWWHelper.Instance;
        get_url = promotion_server_release_url + "?client_id=" + client_id + "&platform=" + platform + "&orientation=" + orientation + "&language=" + language;

        w.get(http_id_cross, get_url);
    }
    #endregion

    #region Http Request
    private void OnHttpRequest(int id, WWW www)
    {
        if (id == http_id_cross)
        {
            if (www.error != null)
            {
            }
            else {
                CrossPromotionInfoResult(www.text);
            }
        }
        else if (id == http_id_rank_record)
        {
            if (www.error != null)
            {
            }
            else {
                RankInfoMeWithResult(www.text);
            }
        }
        else if (id == http_id_rank_info)
        {
            if (www.error != null)
            {
            }
            else {
                RankInfoResult(www.text);
            }
        }
        else if (id == http_id_coupon_info)
        {
            if (www.error != null)
            {
                AlertPopupPrograssON();
                AlertPopupSwitch(1, text_Coupon_Wrong);
            }
            else
            {
                CouponInfoResult(www.text);
            }
        }
        else if (id == http_id_event)
        {
            if (www.error != null)
            {
            }
            else
            {
                EventInfoResult(www.text);
            }
        }
        else if (id == http_id_notice)
        {
            if (www.error != null)
            {
            }
            else
            {
                NotiInfoResult(www.text);
            }
        }

        else if (id == http_id_purchase_send_request)
        {
            if (www.error != null)
            {
                b_PrucahseRequestSuccess = false;
                b_AlertPrograssDone = true;
                AlertPopupSwitch(1, text_Fail_Purchase_Item);
            }
            else {
                PurchaseSendRequestResult(www.text);
            }
        }
        else if (id == http_id_purchase_send_receipt)
        {
            ConsoleAppend("OnHttpRequest => " + www.error);
            if (www.error != null)
            {
                try
                {
                    if (reCount < 3)
                    {
                        reCount++;
                        RecepitCheck();
                    }
                    else
                    {
                        b_PrucahseRequestSuccess = false;
                        b_AlertPrograssDone = true;
                        AlertPopupSwitch(1, text_Fail_Purchase_Item);
                    }

                }
                catch (Exception e)
                {
                    ConsoleAppend("OnHttpRequestException => " + e.Message.ToString());
                }

                ConsoleAppend("OnHttpRequest reCount => " + reCount);
            }
            else {

                reCount = 1;
#if UNITY_ANDROID
                AndroidReceiptCheckResult(www.text);
#endif
            }
        }

        GetListForceDone();
    }

    private void CrossPromotionInfoResult(string text)
    {
        if (text.Length > 0)
        {
            json_Info = JSON.Parse(text);
            code = json_Info["code"].Value;
            package_name = json_Info["package_name"].Value;
            image_url = json_Info["image"].Value;
            cross_Download_url = json_Info["url"].Value;

            StartCoroutine(LoadImage(image_url));
        }
    }

    public void FollowUsBtn()
    {
        if (GetInternetCheck())
        {
            SetSkipPass(true);
            Application.OpenURL(followUs_url);
        }
        else
        {
            AlertPopupPrograssON();
            AlertPopupSwitch(1, text_Internet_Disconnect);
        }
    }

    private void ServerControlInfoResult()
    {
        SendNanooEvent();
        SendNanooNoti();

        if (GameManager.Instance.B_server_info_service && GetInternetCheck())
        {
            obj_Btn_Coupon.SetActive(true);
            obj_Btn_Coupon_Follow.SetActive(false);
        }
        else if (!GameManager.Instance.B_server_info_service || !GetInternetCheck())
        {
            obj_Btn_Coupon.SetActive(false);
            obj_Btn_Coupon_Follow.SetActive(true);
        }
    }

    private IEnumerator LoadImage(string Url)
    {
        WWW www = new WWW(Url);
        yield return www;

        for (int i = 0; i < GameManager.Instance.SaveData.SaveData_CrossPromotion_Count.Length; i++)
        {
            if (GameManager.Instance.SaveData.SaveData_CrossPromotion_Count[i] != null)
            {
                if (GameManager.Instance.SaveData.SaveData_CrossPromotion_Count[i].Equals(code, StringComparison.Ordinal))
                {
                    b_CanPopupCrossPromotion = false;
                    break;
                }
            }
        }
        if (www.texture != null && t_nGameState == GAME_STATE_SELECT_STAGE_START && b_CanPopupCrossPromotion == true)
        {
            Time.timeScale = 0.0f;
            Sprite sprite = new Sprite();
            sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), Vector2.zero);
            img_CrossPromotion.GetComponent<Image>().sprite = sprite;

            g_GameMangerScript.SetGameState(GAME_STATE_POPUP_ON_CROSSPROMOTION);
            obj_Stage_Fail.SetActive(false);
            obj_Btn_PurchaseKey.SetActive(false);
            obj_Btn_Normal_PurchaseKey.SetActive(true);
            obj_Btn_Renrevia_Community.SetActive(false);
            obj_Intro_Btns_UI.SetActive(false);
            obj_Btn_Remove_AD.SetActive(false);
            obj_Btn_Free_Key.SetActive(false);
            obj_Intro_Key_Set.SetActive(false);

            obj_CrossPromotion_UI.SetActive(true);
            g_CameraManagerScript.SetBlurEffect(true, f_BlurSize, n_BlurIterations);
            g_CameraManagerScript.SetUICameraActive(false);
            b_OnPopupUI = true;
            b_CanPopupCrossPromotion = false;
        }
    }

    private IEnumerator LoadEventImage(string Url)
    {
        WWW www = new WWW(Url);
        yield return www;
        Sprite sprite = new Sprite();
        sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), Vector2.zero);
        img_RenreviaEvent.GetComponent<Image>().sprite = sprite;
    }

    public void DownloadCrossPromotion()
    {
        bool b_cpdw = true;
        int n_cpdw = 0;
        for (int i = 0; i < GameManager.Instance.SaveData.SaveData_CrossPromotion_Count.Length; i++)
        {
            if (GameManager.Instance.SaveData.SaveData_CrossPromotion_Count[i] != null)
            {
                if (GameManager.Instance.SaveData.SaveData_CrossPromotion_Count[i].Equals(code, StringComparison.Ordinal))
                {
                    b_cpdw = false;
                    break;
                }
                else if (n_cpdw == i)
                {
                    n_cpdw++;
                }
            }
        }
        if (b_cpdw == true)
        {
            if (n_cpdw < GameManager.Instance.SaveData.SaveData_CrossPromotion_Count.Length)
                GameManager.Instance.SaveData.SaveData_CrossPromotion_Count[n_cpdw] = string.Copy(code);
            GameManager.Instance.Save();
            SetSkipPass(true);
            Application.OpenURL(cross_Download_url);
            CloseCrossPromotionUI();
        }
    }

    public void CloseCrossPromotionUI()
    {
        Time.timeScale = 1.0f;
        obj_CrossPromotion_UI.SetActive(false);
        obj_Btn_PurchaseKey.SetActive(true);
        obj_Btn_Normal_PurchaseKey.SetActive(false);
        obj_Btn_Renrevia_Community.SetActive(true);
        obj_Intro_Btns_UI.SetActive(true);
        obj_Intro_UI.SetActive(true);
        obj_Btn_Remove_AD.SetActive(true);
        obj_Btn_Free_Key.SetActive(true);
        obj_Intro_Key_Set.SetActive(true);
        BlurDisappear(1.0f, f_BlurSize);
        g_CameraManagerScript.SetUICameraActive(true);
        g_MinionManagerScript.AllRemoveGameObjMinion();
        g_MinionManagerScript.PreviewPlayerCharacter();
        b_OnPopupUI = false;
        b_CanPopupCrossPromotion = true;
        g_GameMangerScript.SetGameState(GAME_STATE_SELECT_STAGE_START);
    }
    #endregion

    #region Internet Connect
    public void CloseInternetConnectPopup()
    {
        b_InternetPopupOpen = false;
    }
    #endregion

    public void SetGamePause(bool active)
    {
        if (active == true)
        {
            if (t_nGameState != GAME_STATE_PAUSE)
            {
                g_GameMangerScript.SetGameState(GAME_STATE_PAUSE);
                obj_Game_Pause_UI.SetActive(true);
                g_AudioManagerScript.ToPaused();
                SetOnPauseBGMSoundEffectIcon();

                g_CameraManagerScript.SetBlurEffect(true, f_BlurSize, n_BlurIterations);
            }
            else if (t_nGameState == GAME_STATE_PAUSE)
            {
                g_GameMangerScript.SetGameState(GAME_STATE_PLAY);
                obj_Game_Pause_UI.SetActive(false);
                g_AudioManagerScript.ToGamePlaying(1.0f);
                BlurDisappear(1.0f, f_BlurSize);
            }
        }
        else
        {
            g_GameMangerScript.SetGameState(GAME_STATE_PLAY);
            obj_Game_Pause_UI.SetActive(false);
            g_AudioManagerScript.ToGamePlaying(1.0f);
            BlurDisappear(1.0f, f_BlurSize);
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (t_nGameState == GAME_STATE_PLAY || t_nGameState == GAME_STATE_PAUSE || t_nGameState == GAME_STATE_INTRO_WAIT)
        {
            if (pauseStatus == true)
            {
                if (b_SkipPause)
                {
                    SetSkipPass(false);
                }
                else
                {
                    t_nPrevState = t_nGameState;
                    obj_Home_Pause_UI.SetActive(true);
                    Time.timeScale = 0.0f;
                    g_GameMangerScript.SetGameState(GAME_STATE_HOME_PAUSE);

                }
            }
        }
    }
}
