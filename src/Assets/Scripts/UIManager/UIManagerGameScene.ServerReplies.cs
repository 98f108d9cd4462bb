/*
 * Runs the game scene's ad and server-reply side. ShowAds rolls whether an interstitial plays
 * after a floor. SendCouponNumber posts a coupon through WWWHelper, and the *Result methods parse
 * SimpleJSON replies into fields of this partial class (coupon_message, purchase_message,
 * unique_id, notice and event URLs), which then drive popups and buttons. On the purchase side,
 * PurchaseSendRequestResult stores the request's unique_id. AndroidReceiptCheckResult then grants
 * the item picked by purchase_item_num, so that field must already be set when the receipt reply
 * arrives.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using SimpleJSON;

public partial class UIManagerGameScene : _ConstData
{
    #region Ads
    // Interstitial between levels: "play" (next floor) or "gameover"; none before _ADUnlockStage or once ads are removed
    private IEnumerator ShowAds(string placement)
    {
        // Nothing is shown at all if ad removal was bought or the selected floor is at or below
        // _ADUnlockStage; with a limit of 3, floors 1 to 3 never get an ad.
        if (GameManager.Instance.SaveData.SaveData_Purchased_AD_Remove || GameManager.Instance.N_Selected_Floor <= _ADUnlockStage)
        {
            yield break;
        }

        // The game-over chance is the default, so any placement string other than "play" uses it.
        int showPercent = _ADShowGameOverPercent;
        if (placement == "play")
        {
            showPercent = _ADShowPlayPercent;
        }

        // Because && short-circuits, no random roll is drawn while offline. A showPercent of 0
        // never shows an ad, and larger values show one more often.
        if (GetInternetCheck() && g_MinionManagerScript.RandomRange(0, 100) < showPercent && Advertisement.IsReady())
        {
            // The skip-pass flag is raised only when an ad is actually shown; otherwise it keeps
            // its earlier value.
            SetSkipPass(true);
            Advertisement.Show(placement, null);
        }
        // On both paths the coroutine waits one frame and then ends.
        yield return null;
    }
    #endregion

    #region Coupon
    private void SendCouponNumber()
    {
        // When offline, the popup opens in mode 1 with the disconnect text and no request is sent.
        if (!GetInternetCheck())
        {
            AlertPopupPrograssON();
            AlertPopupSwitch(1, text_Internet_Disconnect);
            return;
        }

        WWWHelper w = WWWHelper.Instance;
        Dictionary<string, string> postData = new Dictionary<string, string>();

        postData.Add("client_id", client_id);
        postData.Add("uuid", GameManager.Instance.SaveData.SaveData_uuid);
        // The code goes out exactly as entered, along with the client id and the saved uuid.
        postData.Add("coupon", coupon_Number);

        AlertPopupPrograssON();
        // The popup is switched to mode 2 with no text before posting, so it is already showing
        // while the request is pending.
        AlertPopupSwitch(2, string.Empty);

        w.post(http_id_coupon_info, coupon_server_release_url, postData);
    }

    // {"status":"success"|"fail","coupon":..,"reward_key":n,"message":..}
    private void CouponInfoResult(string text)
    {
        JSONNode result = JSON.Parse(text);

        // Success needs both status "success" and a positive reward_key; a "success" reply with
        // reward_key 0 takes the failure branch.
        if (result != null && result["status"].Value == "success" && result["reward_key"].AsInt > 0)
        {
            coupon_message = result["message"].Value;
            // The coupon window is closed before the key popup opens with the reward count.
            // LoadingPrograssDone(0) marks success here, and 1 marks failure below.
            CloseCoupon();
            KeyPopupON(result["reward_key"].AsInt);
            LoadingPrograssDone(0);
        }
        else
        {
            // If the text did not parse, coupon_message keeps whatever it held before.
            if (result != null)
            {
                coupon_message = result["message"].Value;
            }
            LoadingPrograssDone(1);
        }
    }
    #endregion

    #region Event / Notice
    // [{"seq":n,"title":..,"url":..,"image":..,"date":..}], newest first
    private void EventInfoResult(string text)
    {
        JSONNode result = JSON.Parse(text);

        // Only the first entry is used. A null parse or an empty array hides the event button.
        if (result != null && result[0] != null)
        {
            renrevia_event_info[0] = result[0]["title"].Value;
            renrevia_event_info[1] = result[0]["url"].Value;
            url_Event = result[0]["url"].Value;
            obj_Btn_Event.SetActive(true);

            // The image is fetched only when the image string is non-empty; otherwise the button
            // shows without one.
            if (result[0]["image"].Value.Length > 0)
            {
                StartCoroutine(LoadEventImage(result[0]["image"].Value));
            }
        }
        else
        {
            obj_Btn_Event.SetActive(false);
        }
    }

    // [{"seq":n,"title":..,"url":..,"image":..,"date":..}], up to three, newest first
    private void NotiInfoResult(string text)
    {
        JSONNode result = JSON.Parse(text);
        // Index i ties each slot's text, button and URL together.
        Text[] notiTexts = { t_Noti_01, t_Noti_02, t_Noti_03 };
        GameObject[] notiBtns = { obj_Btn_Noti_01, obj_Btn_Noti_02, obj_Btn_Noti_03 };
        string[] notiUrls = new string[3];

        for (int i = 0; i < 3; i++)
        {
            // Slots past the number of entries are hidden. For example, two entries show buttons 1
            // and 2, hide button 3, and leave url_Noti_03 null.
            if (result != null && result[i] != null)
            {
                notiUrls[i] = result[i]["url"].Value;
                notiTexts[i].text = result[i]["title"].Value;
                notiBtns[i].SetActive(true);
            }
            else
            {
                notiBtns[i].SetActive(false);
            }
        }

        // All three URLs are overwritten on every call, so a hidden slot's old URL is cleared.
        url_Noti_01 = notiUrls[0];
        url_Noti_02 = notiUrls[1];
        url_Noti_03 = notiUrls[2];

        // renrevia_noti_info changes only when a first entry exists; otherwise it keeps its
        // previous values.
        if (result != null && result[0] != null)
        {
            renrevia_noti_info[0] = result[0]["title"].Value;
            renrevia_noti_info[1] = result[0]["url"].Value;
        }
    }
    #endregion

    #region Purchase
    // {"status":"success"|"fail","unique_id":..,"item_name":..,"item_price":..,"message":..}
    private void PurchaseSendRequestResult(string text)
    {
        JSONNode result = JSON.Parse(text);

        // A "success" status with an empty unique_id still counts as failure.
        if (result != null && result["status"].Value == "success" && result["unique_id"].Value.Length > 0)
        {
            unique_id = result["unique_id"].Value;
            purchase_item_name = result["item_name"].Value;
            purchase_item_price = result["item_price"].Value;
            purchase_message = result["message"].Value;

            b_PrucahseRequestSuccess = true;
            // b_AlertPrograssDone is set on both branches; b_PrucahseRequestSuccess alone carries
            // the outcome.
            b_AlertPrograssDone = true;
        }
        else
        {
            // On failure, unique_id and the item fields keep their earlier values.
            b_PrucahseRequestSuccess = false;
            b_AlertPrograssDone = true;
            AlertPopupSwitch(1, text_Fail_Purchase_Item);
        }
    }

    // {"status":"success"|"fail","unique_id":..,"product_id":..,"order_id":..,"message":..}
    private void AndroidReceiptCheckResult(string text)
    {
        JSONNode result = JSON.Parse(text);

        if (result != null && result["status"].Value == "success")
        {
            // purchase_item_num follows the same order as SetInappPriceText: 0 to 2 give 50, 100
            // and 300 keys, 3 unlocks all characters, and 4 removes ads. Any other value, negative
            // ones included, falls through to the premium character.
            if (purchase_item_num == 0)
            {
                PlusPlayerKey(50);
            }
            else if (purchase_item_num == 1)
            {
                PlusPlayerKey(100);
            }
            else if (purchase_item_num == 2)
            {
                PlusPlayerKey(300);
            }
            else if (purchase_item_num == 3)
            {
                CharacterAllUnlock();
            }
            else if (purchase_item_num == 4)
            {
                PurchasedAdRemove();
            }
            else
            {
                PurchasedPreminumCharacter();
            }

            b_PrucahseRequestSuccess = true;
            b_AlertPrograssDone = true;
            AlertPopupSwitch(1, text_Success_Purchase_Item);
        }
        else
        {
            // purchase_message is updated only on failure; the success path leaves it as it was.
            if (result != null)
            {
                purchase_message = result["message"].Value;
            }
            b_PrucahseRequestSuccess = false;
            b_AlertPrograssDone = true;
            AlertPopupSwitch(1, text_Fail_Purchase_Item);
        }
    }

    // Called by Purchaser.OnInitialized in the order the products are registered: key50, key100, key300, AllCharacter, AdRemove, PreminumCharacter
    public void SetInappPriceText(int productIndex, string localizedTitle, string localizedPriceString)
    {
        // Only the localized price string is shown; localizedTitle is ignored, and any index
        // outside 0 to 5 changes nothing.
        if (productIndex == 0)
        {
            t_Price_Key_50.text = localizedPriceString;
        }
        else if (productIndex == 1)
        {
            t_Price_Key_100.text = localizedPriceString;
        }
        else if (productIndex == 2)
        {
            t_Price_Key_300.text = localizedPriceString;
        }
        else if (productIndex == 3)
        {
            t_Price_Unlock_All_Characters.text = localizedPriceString;
        }
        else if (productIndex == 4)
        {
            t_Price_Ad_Remove.text = localizedPriceString;
        }
        else if (productIndex == 5)
        {
            t_Price_Preminum_Character.text = localizedPriceString;
        }
    }
    #endregion
}
