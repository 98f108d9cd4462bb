/*
 * Runs the game scene's purchase and restore flow, key balance, tutorial hints and stage
 * transitions, as one part of a larger UI manager class. Purchases and restores are coroutines
 * that show a progress popup and poll shared flags every frame: b_AlertPrograssDone plus a success
 * flag. Response handlers or a timeout set those flags, and b_CanInputBtn blocks repeated taps in
 * the meantime. Receipts are parsed from JSON and posted to a receipt server chosen by store. The
 * tutorial is a numbered step machine in n_Tutorial_Step, advanced partly by Tutorial() itself and
 * partly by delayed Invoke calls, with repeating hand tweens started and cancelled by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using DG.Tweening;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public partial class UIManagerGameScene : _ConstData {

	//====================================================//
	// Get Button Command

	public void PushHomeBtnAndroid(bool pushHomeBtn){
		// Only a false argument acts: it sets the time scale back to 1, hides the pause overlay
		// and returns the game to the state saved in t_nPrevState. A true argument does nothing
		// here.
		if(pushHomeBtn == false){
			Time.timeScale = 1f;
			obj_Home_Pause_UI.SetActive(false);
			
			g_GameMangerScript.SetGameState(t_nPrevState);
		}
	}

	public void SetGamePlay(){
		g_GameMangerScript.SetGameState(GAME_STATE_PLAY);
	}

	//====================================//
	// Victim Count Control

	public void SetDefaultVictimCount(){
		n_VictimCount = GameManager.Instance.N_VictimCount;
	}
	public void DiscountVictim(){
		n_VictimCount--;

		// Because the test is <= rather than ==, every call after the count is spent replays the
		// door sound and reopens the exit. For example, a count of 2 opens the door on the second
		// call and again on a third.
		if(n_VictimCount <= 0){
			g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_OPEN_DOOR);
			g_ArrayManagerScript.ExitDoorOpen();
		}
	}

	public void RestorePurchases(){
		// When offline, the popup switches straight to the disconnect message and no coroutine
		// starts.
		if(GetInternetCheck()){
			StartCoroutine(RestorePurchaseProcessing());	
		}
		else{
			AlertPopupPrograssON();
			AlertPopupSwitch(1, text_Internet_Disconnect);
		}
	}
	private IEnumerator RestorePurchaseProcessing(){
		// Both flags are cleared before the request because the polling loop below exits as soon
		// as the done flag is true. RestoreResult sets them for success and ForceRestoreResultFail
		// for failure.
		b_AlertPrograssDone = false;
		b_RestoreRequestSuccess = false;

		AlertPopupPrograssON();

		// Acts as a 10-second timeout: if no result arrives, the loop is released with a failure
		// result. It is cancelled only on the success path.
		Invoke("ForceRestoreResultFail", 10f);

		// Connectivity is checked again because it can change between the button press and this
		// point.
		if(GetInternetCheck() == true){
			g_PurchaserManagerScript.RestorePurchases();

			// Polls once per frame, refreshing the progress popup, until a result handler sets the
			// done flag.
			while(true){
				AlertPopupProcessing();

				if(b_AlertPrograssDone == true){
					break;
				}
				yield return null;
			}
		}
		else{
			b_AlertPrograssDone = true;
			b_RestoreRequestSuccess = false;
			AlertPopupSwitch(1, text_Internet_Disconnect);
		}

		// Every path leaves the done flag true, so the success flag alone decides which message
		// replaces the progress popup.
		if(b_AlertPrograssDone == true && b_RestoreRequestSuccess == true){
			CancelInvoke("ForceRestoreResultFail");

			AlertPopupSwitch(1, text_Success_Restore_Item);
		}
		else{
			AlertPopupSwitch(1, text_Fail_Restore_Item);
		}

	}
	/// <summary>
	/// Success callback for the restore. It only sets flags, and the waiting coroutine shows the
	/// message on its next frame.
	/// </summary>
	public void RestoreResult(){
		b_AlertPrograssDone = true;
		b_RestoreRequestSuccess = true;
	}

	private void ForceRestoreResultFail(){
		b_AlertPrograssDone = true;
		b_RestoreRequestSuccess = false;
	}
	//====================================//
	// Player State
	public void PlusPlayerKey(int keyCount){
		// Adds the keys, refreshes the on-screen balance and copies the total into save data
		// before saving, so the label, the save data and N_keyCount hold the same value.
		g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_GET_COIN);

		GameManager.Instance.N_keyCount = GameManager.Instance.N_keyCount + keyCount;

		t_PlayerKey.text = "" + GameManager.Instance.N_keyCount;

		GameManager.Instance.SaveData.SaveData_Key_Count = GameManager.Instance.N_keyCount;
		GameManager.Instance.Save();
	}

	//====================================//
	// Shop
	public void PurchaseItem(int itemNum){
		// The input lock stops a second tap from starting a parallel purchase. It is released on
		// the offline path here, or when the coroutine finishes.
		if(b_CanInputBtn == true){
			b_CanInputBtn = false;

			if(GetInternetCheck()){
				SetSkipPass(true);
				StartCoroutine(PurchaseCertificateProcessing(itemNum));
			}
			else{
				AlertPopupPrograssON();
				AlertPopupSwitch(1, text_Internet_Disconnect);
				
				b_CanInputBtn = true;
			}	
		}

	}
	private IEnumerator PurchaseCertificateProcessing(int itemNum){
		// Two-phase wait: first for the server's response to the purchase request, then for the
		// store purchase result. Both phases share the same done and success flags.
		b_AlertPrograssDone = false;
		b_PrucahseRequestSuccess = false;

		AlertPopupPrograssON();

		if(GetInternetCheck() == true){
			// Posts the request. Its response handlers, such as PurchaseCertificateFail, set the
			// flags polled below.
			SendPurchaseRequestInfo(itemNum);

			while(true){
				AlertPopupProcessing();

				if(b_AlertPrograssDone){
					break;
				}
				yield return null;
			}

			// Only a confirmed request resets the flags and starts the store purchase. Otherwise
			// the done flag stays true and the second loop exits on its first pass.
			if(b_AlertPrograssDone == true && b_PrucahseRequestSuccess){
				b_AlertPrograssDone = false;
				b_PrucahseRequestSuccess = false;

				g_PurchaserManagerScript.PurchaseCashItem(itemNum);
			}

			// Waits for the store purchase to report through the same done flag, then re-enables
			// button input.
			while(true){
				AlertPopupProcessing();

				if(b_AlertPrograssDone == true){
					b_CanInputBtn = true;
					break;
				}
				yield return null;
			}
		}
		else{
			// Offline inside the coroutine: the flags are left in the finished-failure state and
			// input is re-enabled at once.
			b_AlertPrograssDone = true;
			b_PrucahseRequestSuccess = false;

			b_PrucahseRequestSuccess = false;
			b_AlertPrograssDone = true;
			AlertPopupSwitch(1, text_Internet_Disconnect);

			b_CanInputBtn = true;
		}
	}

	private void PurchaseReceiptCheck(){
	}
	//====================================//
	// Receive the response from the purchasing

	public void PurchaseCertificateFail(){
		// Ends the current wait phase with failure and replaces the progress popup with the cancel
		// message.
		b_AlertPrograssDone = true;
		b_PrucahseRequestSuccess = false;
		AlertPopupSwitch(1, text_Cancel_Purchase);
	}
	
	//====================================//
	// Receipt Check

	public void HoldReceiptCheck(string text){
		// Keeps the raw receipt in temp_receipt and sends it for checking straight away.
		temp_receipt = text;
		RecepitCheck();
	}
	private void RecepitCheck(){
		WWWHelper www = WWWHelper.Instance;
		
		try{
			// The receipt is JSON whose Store field selects the format. A store other than the two
			// handled below posts nothing.
			JSONNode temp = JSON.Parse(temp_receipt);
			string Store = temp["Store"].Value;
			string Transaction = temp["TransactionID"].Value;
			string payloadString = temp["Payload"].Value;			

			if(Store.ToString().ToLower().Equals("googleplay")){
				// Google Play receipts nest JSON twice: Payload is a JSON string, and its json
				// field is itself a JSON string holding the package name, product id and purchase
				// token.
				JSONNode nodes = JSON.Parse(payloadString.ToString());
				
				JSONNode innerJSON = JSON.Parse(nodes["json"].Value);

				purchase_packageName = innerJSON["packageName"].Value;
				purchase_productID = innerJSON["productId"].Value;
				purchase_purchaseToken = innerJSON["purchaseToken"].Value;

				Dictionary<string, string> postData = new Dictionary<string, string>();

				postData.Add("client_id", client_id);								
				postData.Add("unique_id", unique_id);	
				postData.Add("purchase_token", purchase_purchaseToken);				
				postData.Add("package_name", purchase_packageName);
				postData.Add("product_id", purchase_productID);

				www.post(http_id_purchase_send_receipt, android_receipt_server_release_url, postData);
			}
			else if(Store.ToString().ToLower().Equals("appleappstore")){
				// App Store receipts are posted with the Payload string unchanged.
				Dictionary<string, string> postData = new Dictionary<string, string>();

				postData.Add("client_id", client_id);								
				postData.Add("unique_id", unique_id);	
				postData.Add("receipt", payloadString);				
				
				www.post(http_id_purchase_send_receipt, iOS_receipt_server_release_url, postData);
			}

		}catch(System.Exception e){
			// Any parse or lookup error is only logged, so no receipt is sent and no result is
			// reported from here.
			ConsoleAppend("fail : " + e.Message);
		}
	}


	//====================================//
	// Purchase Information

	private void SendPurchaseRequestInfo(int itemNum){
		WWWHelper www = WWWHelper.Instance;

		// When the platform user is not signed in, the literal text null is posted as the account
		// id and name.
		if(Social.localUser.authenticated){
			account_id = Social.localUser.id;
			account_name = Social.localUser.userName;
		}
		else{
			account_id = "null";
			account_name = "null";
		}

		// Items below 5 keep their own number. Item 5 and above are renumbered 5 to 15 from the
		// premium character targeted for purchase. A type not in this chain leaves
		// purchase_item_num at its previous value.
		if(itemNum < 5){
			purchase_item_num = itemNum;
		}
		else{	
			int prucahseCharcterType = g_PurchaserManagerScript.GetTargetPreminumCharacter();

			if(prucahseCharcterType == MINION_TYPE_NURSE){
				purchase_item_num = 5;
			}
			else if(prucahseCharcterType == MINION_TYPE_BASEBALL){
				purchase_item_num = 6;
			}
			else if(prucahseCharcterType == MINION_TYPE_ROADMAN){
				purchase_item_num = 7;
			}
			else if(prucahseCharcterType == MINION_TYPE_CHEF){
				purchase_item_num = 8;
			}
			else if(prucahseCharcterType == MINION_TYPE_MAN_OF_SKIN){
				purchase_item_num = 9;
			}
			else if(prucahseCharcterType == MINION_TYPE_ASTRONAUT){
				purchase_item_num = 10;
			}
			else if(prucahseCharcterType == MINION_TYPE_SUPERROBOT){
				purchase_item_num = 11;
			}
			else if(prucahseCharcterType == MINION_TYPE_SWAT){
				purchase_item_num = 12;
			}
			else if(prucahseCharcterType == MINION_TYPE_TIMBERMAN){
				purchase_item_num = 13;
			}
			else if(prucahseCharcterType == MINION_TYPE_COLONEL){
				purchase_item_num = 14;
			}
			else if(prucahseCharcterType == MINION_TYPE_POLICEMAN){
				purchase_item_num = 15;
			}
		}

		purchase_item_currency = "US";	

		Dictionary<string, string> postData = new Dictionary<string, string>();

		postData.Add("client_id", client_id);								
		postData.Add("account_id", account_id);					
		postData.Add("account_name", account_name);					
		// The name and price come from row itemNum of IAPList, columns 0 and 1, not from the
		// renumbered purchase_item_num.
		postData.Add("item_name", GameManager.Instance.IAPList[itemNum, 0]);					
		postData.Add("item_price", GameManager.Instance.IAPList[itemNum, 1]);					
		postData.Add("item_currency", purchase_item_currency);					
		postData.Add("platform", platform);

		// Logs each posted key and value to the in-game console.
		foreach(KeyValuePair<string, string> arg in postData){
			ConsoleAppend("request arg.Key : " + arg.Key + " // Value : " + arg.Value);	
		}
						
		ConsoleAppend(get_url);

		www.post(http_id_purchase_send_request, purchase_server_release_url, postData);
	}
	//====================================//
	// In Game Play

	public bool MinusPlayerKey(int keyCount){
		// Spends keys only when the balance covers the cost. With 5 keys, a cost of 3 leaves 2,
		// saves and returns true. A cost of 6 changes nothing and returns false.
		if(keyCount <= GameManager.Instance.N_keyCount){
			GameManager.Instance.N_keyCount = GameManager.Instance.N_keyCount - keyCount;
			t_PlayerKey.text = "" + GameManager.Instance.N_keyCount;

			GameManager.Instance.SaveData.SaveData_Key_Count = GameManager.Instance.N_keyCount;
			GameManager.Instance.Save();

			return true;
		}
		else{
			return false;
		}

	}
	
	public bool GachaMinusPlayerKey(int keyCount){
		// Same spend rule as MinusPlayerKey, but it also counts the gacha play, saves, then
		// reports the new count to achievements and the leaderboard.
		if(keyCount <= GameManager.Instance.N_keyCount){
			GameManager.Instance.N_keyCount = GameManager.Instance.N_keyCount - keyCount;
			t_PlayerKey.text = "" + GameManager.Instance.N_keyCount;

			GameManager.Instance.SaveData.SaveData_Key_Count = GameManager.Instance.N_keyCount;
			GameManager.Instance.SaveData.SaveData_Play_Gacha_Count++;
			GameManager.Instance.Save();
			g_AchievementManagerScript.Achievement_Gacha_Count(GameManager.Instance.SaveData.SaveData_Play_Gacha_Count);
			g_AchievementManagerScript.LeaderBoard_rank_times_gatcha(GameManager.Instance.SaveData.SaveData_Play_Gacha_Count);
			return true;
		}
		else{
			return false;
		}
	}

	//==============================================//
	// 게임 데이터 클리어를 위한 함수
	public void GameDataClear(){
		GameManager.Instance.GameDataClear();
	}
	//==============================================//
	// 튜토리얼을 위한 함수들
	public void SetTutorialStep(int step, float duration){
		// Sets the step, resumes play and advances one step after duration seconds. For example,
		// SetTutorialStep(3, 2f) makes Tutorial() hide the overlay at step 3; two seconds later
		// step 4 shows the next hint.
		n_Tutorial_Step = step;

		g_GameMangerScript.SetGameState(GAME_STATE_PLAY);
		Invoke("SetForceTutorialStep", duration);
	}

	public void SetForceTutorialStep(){
		n_Tutorial_Step++;
	}

	/// <summary>
	/// Like SetTutorialStep, but the step advances after a fixed 0.5 seconds, together with a
	/// switch to the tutorial game state.
	/// </summary>
	public void BoostTutorialStep(int step){
		n_Tutorial_Step = step;

		Invoke("ForceBoostTutorialStep", 0.5f);
	}

	public void ForceBoostTutorialStep(){
		g_GameMangerScript.SetGameState(GAME_STATE_TUTORIAL);
		n_Tutorial_Step++;
	}

	public int GetTutorialStep(){
		return n_Tutorial_Step;
	}
	/// <summary>
	/// Called at waiting step 14, this moves the tutorial to step 15, which shows the first boost
	/// hint.
	/// </summary>
	public void CloseBoostPopup(){
		obj_Tutorial_Boost.SetActive(false);

		obj_Tutor_Circle_Boost.SetActive(false);

		n_Tutorial_Step++;

	}

	private void Tutorial(){
		// Setup steps 1, 4, 7, 10, 13, 15 and 18 show hint objects, may start a repeating hand
		// tween, and jump to the following waiting step. A waiting step does nothing until outside
		// calls advance it. Steps 3, 6, 9, 12, 17 and 20 hide the overlay, most of them also
		// cancelling a tween by name, and step 21 finishes the tutorial.
		if(n_Tutorial_Step == 1){
			PauseBtnAppearState(false);

			obj_Tutorial_UI.SetActive(true);

			obj_Tutor_Hand_Up_Right_01.SetActive(true);
			obj_Tutor_Hand_Up_Right_02.SetActive(false);
			obj_Tutor_Hand_Down_Left_01.SetActive(false);
			obj_Tutor_Circle_Boost.SetActive(false);
			obj_Tutor_Boost_X1.SetActive(false);
			obj_Tutor_Boost_X2.SetActive(false);			

			// Start point at 0.315 of screen height (0.09 x 3.5). TutorHandMoveUp tweens from
			// there to 0.585, which is about 605 to 1123 pixels on a 1920-pixel-high screen.
			obj_Tutor_Hand_Up_Right_01.transform.position = new Vector2(Screen.width * 0.5f, Screen.height * 0.09f * 3.5f);

			// Repeats every second: each call resets the hand if it has reached the end, then
			// tweens it over 0.5 s, so each move is followed by a half-second pause.
			InvokeRepeating("TutorHandMoveUp", 0f, 1f);
			n_Tutorial_Step = 2;
		}
		else if(n_Tutorial_Step == 2){

		}
		else if(n_Tutorial_Step == 3){
			CancelInvoke("TutorHandMoveUp");
			obj_Tutor_Hand_Up_Right_01.transform.DOLocalRotate(new Vector3(0, 0, 0), 0f);

			obj_Tutorial_UI.SetActive(false);
		}
		else if(n_Tutorial_Step == 4){
			obj_Tutorial_UI.SetActive(true);
			obj_Tutor_Hand_Up_Right_01.transform.position = new Vector2(Screen.width * (0.16f * 2), Screen.height * 0.5f);
			
			InvokeRepeating("TutorHandMoveRight", 0f, 1f);
			n_Tutorial_Step = 5;
		}
		else if(n_Tutorial_Step == 5){

		}
		else if(n_Tutorial_Step == 6){
			CancelInvoke("TutorHandMoveRight");

			// The rotation is applied instantly (zero duration) before step 7 shows this hand, and
			// step 9 resets it to zero.
			obj_Tutor_Hand_Down_Left_01.transform.DOLocalRotate(new Vector3(0, 0, 90), 0f);
			obj_Tutorial_UI.SetActive(false);
		}
		else if(n_Tutorial_Step == 7){
			obj_Tutorial_UI.SetActive(true);

			obj_Tutor_Hand_Up_Right_01.SetActive(false);
			obj_Tutor_Hand_Down_Left_01.SetActive(true);
			obj_Tutor_Hand_Down_Left_01.transform.position = new Vector2(Screen.width * 0.5f, Screen.height * 0.09f * 6.5f);

			InvokeRepeating("TutorHandMoveDown", 0f, 1f);
			n_Tutorial_Step = 8;
		}
		else if(n_Tutorial_Step == 8){
			
		}
		else if(n_Tutorial_Step == 9){
			CancelInvoke("TutorHandMoveDown");
			
			obj_Tutor_Hand_Down_Left_01.transform.DOLocalRotate(new Vector3(0, 0, 0), 0f);

			obj_Tutorial_UI.SetActive(false);
		}
		else if(n_Tutorial_Step == 10){
			obj_Tutorial_UI.SetActive(true);

			obj_Tutor_Hand_Down_Left_01.transform.position = new Vector2(Screen.width * (0.16f * 4.5f), Screen.height * 0.5f);

			InvokeRepeating("TutorHandMoveLeft", 0f, 1f);
			n_Tutorial_Step = 11;
		}
		else if(n_Tutorial_Step == 11){
			
		}
		else if(n_Tutorial_Step == 12){
			CancelInvoke("TutorHandMoveLeft");

			obj_Tutorial_UI.SetActive(false);
		}
		else if(n_Tutorial_Step == 13){
			obj_Tutorial_Boost.SetActive(true);

			obj_Tutor_Circle_Boost.SetActive(true);

			n_Tutorial_Step = 14;
		}
		else if(n_Tutorial_Step == 14){

		}
		else if(n_Tutorial_Step == 15){
			obj_Tutorial_UI.SetActive(true);

			obj_Tutor_Hand_Up_Right_01.SetActive(true);
			obj_Tutor_Hand_Down_Left_01.SetActive(false);
			obj_Tutor_Boost_X1.SetActive(true);
			obj_Tutor_Boost_X2.SetActive(false);

			// The x1 marker sits at the horizontal centre, 0.18 of screen height up (0.09 x 2).
			obj_Tutor_Boost_X1.transform.position = new Vector2(Screen.width * 0.5f, Screen.height * 0.09f * 2);

			obj_Tutor_Hand_Up_Right_01.transform.position = new Vector2(Screen.width * (0.16f * 2), Screen.height * 0.5f);

			InvokeRepeating("TutorHandMoveRight", 0f, 1f);

			n_Tutorial_Step = 16;
		}
		else if(n_Tutorial_Step == 16){
			
		}
		else if(n_Tutorial_Step == 17){
			CancelInvoke("TutorHandMoveRight");
			obj_Tutor_Hand_Up_Right_01.transform.position = new Vector2(Screen.width * (0.16f * 2), Screen.height * 0.5f);
			
			obj_Tutorial_UI.SetActive(false);
		}
		else if(n_Tutorial_Step == 18){
			obj_Tutorial_UI.SetActive(true);

			obj_Tutor_Boost_X1.SetActive(false);
			obj_Tutor_Boost_X2.SetActive(true);

			obj_Tutor_Boost_X2.transform.position = new Vector2(Screen.width * 0.5f, Screen.height * 0.09f * 2);

			obj_Tutor_Hand_Up_Right_01.SetActive(true);			
			obj_Tutor_Hand_Up_Right_01.transform.position = new Vector2(Screen.width * (0.16f * 2), Screen.height * 0.5f);

			InvokeRepeating("TutorHandMoveRight", 0f, 1f);
			
			n_Tutorial_Step = 19;
		}
		else if(n_Tutorial_Step == 19){

		}
		else if(n_Tutorial_Step == 20){
			obj_Tutor_Circle_Boost.SetActive(false);

			obj_Tutorial_UI.SetActive(false);
		}
		else if(n_Tutorial_Step == 21){
			// Final step: starts the timer that GameStartFadeInOut skips on floor 1, tells the
			// minion manager the tutorial is done and brings the pause button back.
			CancelInvoke("TutorHandMoveRight");
			SetTime();
			g_MinionManagerScript.SetTutorialDone();
			PauseBtnAppearState(true);
		}
	}

	private void TutorHandMoveUp(){
		// The 1-pixel margin treats a hand that has just finished its tween as being at the end,
		// so it snaps back to the start.
		if(obj_Tutor_Hand_Up_Right_01.transform.position.y > Screen.height * 0.09f * 6.5f - 1){
			obj_Tutor_Hand_Up_Right_01.transform.position = new Vector2(Screen.width * 0.5f, Screen.height * 0.09f * 3.5f);
		}
		obj_Tutor_Hand_Up_Right_01.transform.DOMoveY(Screen.height * 0.09f * 6.5f, 0.5f);
	}
	private void TutorHandMoveRight(){
		// Same pattern along x, from 0.32 to 0.72 of screen width, e.g. about 346 to 778 pixels on
		// a 1080-wide screen.
		if(obj_Tutor_Hand_Up_Right_01.transform.position.x > Screen.width * 0.16f * 4.5f - 1){
			obj_Tutor_Hand_Up_Right_01.transform.position = new Vector2(Screen.width * (0.16f * 2), Screen.height * 0.5f);
		}
		obj_Tutor_Hand_Up_Right_01.transform.DOMoveX(Screen.width * 0.16f * 4.5f, 0.5f);
	}
	private void TutorHandMoveDown(){
		// Mirror of TutorHandMoveUp for the down-left hand: it resets to 0.585 of height once near
		// 0.315, then tweens down.
		if(obj_Tutor_Hand_Down_Left_01.transform.position.y < Screen.height * 0.09f * 3.5f + 1){
			obj_Tutor_Hand_Down_Left_01.transform.position = new Vector2(Screen.width * 0.5f, Screen.height * 0.09f * 6.5f);
		}
		obj_Tutor_Hand_Down_Left_01.transform.DOMoveY(Screen.height * 0.09f * 3.5f, 0.5f);
	}
	private void TutorHandMoveLeft(){
		// Resets the hand to 0.72 of screen width whenever it is left of that point plus one
		// pixel, then tweens it to 0.32 over 0.5 s.
		if(obj_Tutor_Hand_Down_Left_01.transform.position.x < Screen.width * 0.16f * (4.5f) + 1){
			obj_Tutor_Hand_Down_Left_01.transform.position = new Vector2(Screen.width * ((0.16f * 4.5f)), Screen.height * 0.5f);
		}
		obj_Tutor_Hand_Down_Left_01.transform.DOMoveX(Screen.width * (0.16f * 2), 0.5f);
	}

	private void TutorHandMoveBoost01(){
		// Hand 01 moves from 0.16 to 0.40 of screen width.
		if(obj_Tutor_Hand_Up_Right_01.transform.position.x > Screen.width * (0.16f*2.5f) - 1){
			obj_Tutor_Hand_Up_Right_01.transform.position = new Vector2(Screen.width * (0.16f*1), Screen.height * 0.5f);
		}
		obj_Tutor_Hand_Up_Right_01.transform.DOMoveX(Screen.width * (0.16f * (2.5f)), 0.5f);
		
	}
	private void TutorHandMoveBoost02(){
		// Hand 02 moves from 0.56 to 0.80 of screen width.
		if(obj_Tutor_Hand_Up_Right_02.transform.position.x > Screen.width * (0.16f*5f) - 1){
			obj_Tutor_Hand_Up_Right_02.transform.position = new Vector2(Screen.width * (0.16f*3.5f), Screen.height * 0.5f);
		}
			obj_Tutor_Hand_Up_Right_02.transform.DOMoveX(Screen.width * 0.16f * (5f), 0.5f);

	}
	//==============================================//

	private void SetStageRedDotActive(int activeCount){
		// Dots at index 0 through activeCount are shown, so activeCount + 1 dots light up. A value
		// of 2 lights indices 0, 1 and 2, and -1 lights none.
		for(int i = 0; i < a_Stage_RedDot.Length; i++){
			if(i <= activeCount){
				a_Stage_RedDot[i].SetActive(true);
			}
			else{
				a_Stage_RedDot[i].SetActive(false);
			}
		}
	}

	//==============================================//

	private IEnumerator GameStartFadeInOut(){
		// Stage entry sequence: save progress, play the elevator scene, optionally offer a premium
		// character, fade to black, rebuild the floor behind the black screen, fade back and count
		// READY and GO. b_GamePlaying stays true for the whole sequence.
		g_StageManagerScript.TurnOnElevatorLight(false);
		g_StageManagerScript.FloorRankPanelActive(false);

		b_GamePlaying = true;
		g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON);

		// Progress is saved before any animation, so leaving mid-sequence keeps the unlocked and
		// cleared floors.
		GameManager.Instance.SaveData.SaveData_Unlocked_Floor = GameManager.Instance.N_UnLockedFloorNum;
		GameManager.Instance.SaveData.SaveData_Clear_Floor = GameManager.Instance.N_ClearedFloorNum;
		GameManager.Instance.Save();

		SetAdFreeKeyBtnOut();
		g_StageManagerScript.KeyInputAcceptState(false);

		g_MinionManagerScript.AllRemoveGameObjMinion();
		g_MinionManagerScript.ElevatorPlayerCharacter();

		g_StageManagerScript.BackPanelMoveOut();
		
		g_CameraManagerScript.ChangeCameraOrthoSize(3.5f, 4f);
		g_CameraManagerScript.LookAtStageSelecterViewPoint();
		g_StageManagerScript.MoveInElevator();

		yield return new WaitForSeconds(0.4f);

		// If the offer popup opens, the flag it sets holds the sequence in this loop until the
		// flag is false again.
		SuggestPreminumCharacter();
		while(true){
			if(b_suggetPurchasePreminumCharacter == false){
				break;
			}
			yield return null;
		}

		yield return new WaitForSeconds(0.4f);

		g_StageManagerScript.TurnOnElevatorLight(true);
		g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_ELEVATOR_BELL);

		yield return new WaitForSeconds(1.2f);

		g_StageManagerScript.OpenElevatorDoor();

		yield return new WaitForSeconds(1f);

		g_MinionManagerScript.ElevatorPlayerCharacterMoveSequence();

		yield return new WaitForSeconds(1.5f);
		
		// BeginFade returns the fade duration. The wait below uses it so the scene is rebuilt only
		// once the screen is fully covered.
		float fadeTime = g_FadingScript.BeginFade(1);
		g_FadingScript.SetFadeState(true);

		g_StageManagerScript.TurnOnElevatorLight(false);

		yield return new WaitForSeconds (fadeTime);


		g_CameraManagerScript.SetBlurEffect(true, f_BlurSize, n_BlurIterations);

		g_StageManagerScript.UnactiveFloorSelectObject();
		g_MinionManagerScript.AllRemoveGameObjMinion();

		g_MinionManagerScript.FirstNewAddMinions (0, 1);
		g_MinionManagerScript.HeadMinionSetDefaultState();

		obj_Intro_UI.SetActive(false);

		g_GameMangerScript.SetGameState(GAME_STATE_SELECT_STAGE_ING);

		UnactiveIntroImg();

		g_ArrayManagerScript.AllClearMapTile();
		g_ArrayManagerScript.SetFloorStageData(GameManager.Instance.N_Selected_Floor);
		
		g_MinionManagerScript.SetPlayerSight(true);

		g_StageManagerScript.ElevatorInsideVisible(false);

		
		yield return new WaitForSeconds(0.1f);

		g_GameMangerScript.SetGameState(GAME_STATE_INTRO_WAIT);

		g_CameraManagerScript.ChangeCameraOrthoSize(4.5f, 2f);

		yield return new WaitForSeconds(1f);

		// Direction -1 fades back in. The following steps run while that fade is in progress.
		fadeTime = g_FadingScript.BeginFade(-1);

		g_StageManagerScript.TurnOnElevatorLight(false);
		g_StageManagerScript.KeyInputAcceptState(true);
		
		// The minion type chosen before the start is fixed here for the stage.
		n_FinalChooseMinionType = n_ChooseMinionType;
		g_MinionManagerScript.SetChangeMinionType(n_FinalChooseMinionType);
		SetStageRedDotActive(GameManager.Instance.N_Floor_Stage_Count);
		g_StageManagerScript.SetChaindUnlockDisappear();

		yield return new WaitForSeconds(1f);

		obj_Ready.gameObject.SetActive(true);
		t_Floor.text = "" + GameManager.Instance.N_Selected_Floor + "F";
		t_Ready.text = "READY";

		yield return new WaitForSeconds(1f);

		t_Ready.text = "GO";

		yield return new WaitForSeconds(1f);
		
		BlurDisappear(1f, f_BlurSize);		
		
		obj_Ready.SetActive(false);
		obj_Btn_Gacha_Sub.SetActive(false);

		GameReady(); //Play -> Ready;

		// On floor 1, before the UI tutorial is done, the timer is not started here; step 21 of
		// Tutorial() calls SetTime instead.
		if(b_IsUITutorialDone || GameManager.Instance.N_Selected_Floor != 1)
			SetTime();

		b_GamePlaying = false;
	}


	private void SuggestPreminumCharacter(){
		// Rolls RandomRange(0, 100) and opens the offer popup when all of these hold: the roll is
		// below N_SeasonCharacterPercent, a premium character other than the samurai is still
		// locked, and the floor is above 1. With a percent of 30, a roll of 12 shows the popup and
		// 45 does not.
		bool preminumSuggest = false;

		int nSuggestRandomValue = g_MinionManagerScript.RandomRange(0, 100);

		for(int i = 0; i < GameManager.Instance.g_Character_Data.Length; i++){
			if(GameManager.Instance.g_Character_Data[i].n_Preminum == 1
			&& GameManager.Instance.g_Character_Data[i].n_unLocked == 0
			&& GameManager.Instance.g_Character_Data[i].n_TypeNum != MINION_TYPE_SAMURAI){
				preminumSuggest = true;
				break;
			}
		}

		if(nSuggestRandomValue < GameManager.Instance.N_SeasonCharacterPercent && preminumSuggest == true
		&& GameManager.Instance.N_Selected_Floor > 1){
			obj_Btn_Preminum_Purchase.SetActive(true);
			obj_Btn_RemoveCharacter_Prucahse.SetActive(false);

			SetGamePopupUI(true, 3);

			// This flag holds GameStartFadeInOut in its wait loop.
			b_suggetPurchasePreminumCharacter = true;
		}
	}

	public void StageClearBtn(int btnNum){
		// Button 0 goes to the next floor. If that floor is not yet unlocked (unlocked 3, selected
		// 3, since 3 < 4), the key cost is charged first and an ad coroutine runs alongside; too
		// few keys plays the alert sound. If floor 4 is already unlocked, the move is free.
		// Buttons 1 to 3 take the input lock.
		if(btnNum == 0){
			if(GameManager.Instance.N_UnLockedFloorNum < GameManager.Instance.N_Selected_Floor + 1){
				if(MinusPlayerKey(GameManager.Instance.N_Next_Floor_Need_Key_Count)){
					StartCoroutine(ShowAds("play"));
					StartCoroutine(NextStageStartFadeInOut());
				}
				else{
					g_AudioManagerScript.Audio_Play_Effect(AUDIO_EFFECT_BUTTON_ALERT);
				}
			}
			else{
				StartCoroutine(NextStageStartFadeInOut());
			}
		}
		else if(btnNum == 1){
			if(b_CanInputBtn == true){
				b_CanInputBtn = false;
				StartCoroutine(SameStageRestartFadeInOut());
			}
		}
		else if(btnNum == 2){
			if(b_CanInputBtn == true){
				b_CanInputBtn = false;
				StartCoroutine(BackToHomeFadeInOut());
			}
		}
		else if(btnNum == 3){
			if(b_CanInputBtn == true){
				b_CanInputBtn = false;
				StartCoroutine(SubStartGachaCharacter());
			}
		}
		else if(btnNum == 4){
			StartCoroutine(SubStartSeasonCharacter());
		}
	}

	public void StageFailBtn(int btnNum){
		if(btnNum == 0){
			StartCoroutine(SameStageRestartFadeInOut());
		}
		else if(btnNum == 1){
			StartCoroutine(BackToHomeFadeInOut());
		}
		else if(btnNum == 2){
			// Button 2 shows a rewarded video on the highest unlocked floor. On a lower floor, it
			// starts the next stage directly.
			b_NowStateInGame = true;

			if(GameManager.Instance.N_UnLockedFloorNum == GameManager.Instance.N_Selected_Floor){
				if(b_UnityAdsIsReadyVideo == true && b_AdcolonyIsReadyVideo == true){
					SetSkipPass(true);

					// With both networks ready, a roll below N_server_info_unityads_percent picks
					// Unity Ads, and any other roll picks AdColony. With only one network ready,
					// that one is used; with neither, nothing happens.
					int nRandomValue = g_MinionManagerScript.RandomRange(0, 100);
					if(nRandomValue < GameManager.Instance.N_server_info_unityads_percent){
						g_UnityAdManagerScript.PlayUnityAdVideo(2);
					}
					else{
						g_AdColonySupportMgrScript.ShowVideoAdcolony(2);
					}
				}
				else if(b_UnityAdsIsReadyVideo == true && b_AdcolonyIsReadyVideo == false){
					g_UnityAdManagerScript.PlayUnityAdVideo(2);
				}
				else if(b_UnityAdsIsReadyVideo == false && b_AdcolonyIsReadyVideo == true){
					g_AdColonySupportMgrScript.ShowVideoAdcolony(2);
				}

			}
			else{
				StartCoroutine(NextStageStartByAdFadeInOut());
			}
		}
	}
}
