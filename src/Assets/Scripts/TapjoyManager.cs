/*
 * Runs an offerwall flow for the game scene. ShowOfferwall finds the UI and game-state components,
 * records the current game state, and starts a coroutine. The coroutine shows a progress alert and
 * requests the "offerwall_unit" placement, then polls each frame until b_AlertPrograssDone is set
 * by a request callback or by an 8-second timer. After the offerwall is dismissed, the currency
 * balance is fetched; a positive balance in the free-ad state is spent in full and shown as keys.
 * Placement and currency handlers are attached in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System.Collections;
using TapjoyUnity;
using UnityEngine.UI;
using DG.Tweening;

public class TapjoyManager : _ConstData
{ 

	//=== script

	private UIManagerGameScene		g_UIManagerScript;
	/// <summary>
	/// Its game state is copied into t_nGameState, which HandleGetCurrencyBalanceResponse compares
	/// with GAME_STATE_FREE_AD.
	/// </summary>
	private GameStateManager		g_GameMangerScript;

	//=== State

	public int t_nGameState;

	//=== Tapjoy

	public TJPlacement appStart;
	public TJPlacement directPlayPlacement;
	/// <summary>
	/// Created on the first OfferwallStart call and reused by later calls.
	/// </summary>
	public TJPlacement offerwallPlacement;
	public TJPlacement samplePlacement;

	public bool shouldPreload = false;
	/// <summary>
	/// Set when the request for the placement named samplePlacementName returns content, and
	/// cleared on any content dismiss.
	/// </summary>
	public bool contentIsReadyForPlacement = false;

	//---------------------------------------------------//

	public string samplePlacementName = "iap1";

	//=====
	private bool				b_AlertPrograssDone;
	/// <summary>
	/// Set by HandlePlacementRequestSuccess when offerwall content is available; the coroutine
	/// resets it before exiting.
	/// </summary>
	private bool				b_CanViewOfferwall;
	//=====

	private int					n_GetRewardKey;

	//==========================================================//

	//Start ---------------------------------------------------
	void Start ()
	{
		//=== ConnectSDK

		if (!Tapjoy.IsConnected)
		{
			Tapjoy.Connect();

			// Both handlers are empty, and they are attached only when the SDK was not already
			// connected.
			Tapjoy.OnConnectSuccess += HandleConnectSuccess;
			Tapjoy.OnConnectFailure += HandleConnectFailure;
		}
	}

	//ShowOfferwall -------------------------------------------
	public void ShowOfferwall()
	{
		//=======

		if(g_UIManagerScript == null)
		{
			// Find runs only while the reference is null, so later calls reuse the cached
			// component.
			if(GameObject.Find("UI_Manager_Script") != null)
			{
				g_UIManagerScript = GameObject.Find("UI_Manager_Script").GetComponent<UIManagerGameScene>();
			}
		}

		if(g_GameMangerScript == null)
		{
			g_GameMangerScript = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
		}

		// The state is captured when the offerwall opens, not when the balance arrives, so the
		// spend decision follows the state at opening time.
		t_nGameState = g_GameMangerScript.GetGameState();	

		//=======

		StartCoroutine(OfferwallStart());
	}

	private IEnumerator OfferwallStart()
	{
		//==

		g_UIManagerScript.AlertPopupPrograssON();

		//==

		b_AlertPrograssDone = false;
		b_CanViewOfferwall = false;

		// Removes a pending timer from an earlier call so it cannot end this wait early. After 8
		// seconds, ForceAlertPrograssDone ends the loop even if no placement callback arrives.
		CancelInvoke("ForceAlertPrograssDone");
		Invoke("ForceAlertPrograssDone", 8.0f);

		//====

		if(offerwallPlacement == null)
		{
			offerwallPlacement = TJPlacement.CreatePlacement("offerwall_unit");
		}

		if(offerwallPlacement != null)
		{
			// The result arrives later through HandlePlacementRequestSuccess or
			// HandlePlacementRequestFailure, which set the flags this loop watches.
			offerwallPlacement.RequestContent();
		}

		//======

		while(true)
		{
			// Refreshes the processing alert on every frame while waiting.
			g_UIManagerScript.AlertPopupProcessing();

			if(b_AlertPrograssDone)
			{
				//=== 통신에서 처리 알럿을 켰다 꺼줌

				if(!b_CanViewOfferwall)
				{
					g_UIManagerScript.AlertPopupOFFByUIBtn();
				}

				//==== 통신에서 처리 알럿을 켰다 뒤에 나오는 알럿을
				//뒤에 나오는 몇초간의 알럿과 구분하기 위해 꺼준다.

				else
				{
					g_UIManagerScript.AlertPopupOFFByUIBtn();
				}

				b_CanViewOfferwall = false;
				b_AlertPrograssDone = false;

				break;
			}

			// Waits one frame so the callbacks or the Invoke timer can set the flag.
			yield return null;
		}
	}

	/// <summary>
	/// Invoked by name from OfferwallStart, so the string there must match this method name.
	/// </summary>
	private void ForceAlertPrograssDone()
	{
		b_AlertPrograssDone = true;
	}

	//=============

	public void HandleConnectSuccess()
	{
	}

	public void HandleConnectFailure()
	{
	}

	//=========================================================================================
	//=========================================================================================
	//=========================================================================================

	void OnEnable ()
	{
		TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
		TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;

		TJPlacement.OnContentReady += HandlePlacementContentReady;

		TJPlacement.OnContentShow += HandlePlacementContentShow;
		TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;

		TJPlacement.OnPurchaseRequest += HandleOnPurchaseRequest;

		TJPlacement.OnRewardRequest += HandleOnRewardRequest;

		Tapjoy.OnAwardCurrencyResponse += HandleAwardCurrencyResponse;
		Tapjoy.OnAwardCurrencyResponseFailure += HandleAwardCurrencyResponseFailure;

		Tapjoy.OnSpendCurrencyResponse += HandleSpendCurrencyResponse;
		Tapjoy.OnSpendCurrencyResponseFailure += HandleSpendCurrencyResponseFailure;

		Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
		Tapjoy.OnGetCurrencyBalanceResponseFailure += HandleGetCurrencyBalanceResponseFailure;

		Tapjoy.OnEarnedCurrency += HandleEarnedCurrency;

		Tapjoy.OnVideoStart += HandleVideoStart;
		Tapjoy.OnVideoError += HandleVideoError;
		Tapjoy.OnVideoComplete += HandleVideoComplete;
	}

	//=========================================================================================

	void OnDisable ()
	{
		Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
		Tapjoy.OnConnectFailure -= HandleConnectFailure;

		TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
		TJPlacement.OnRequestFailure -= HandlePlacementRequestFailure;

		TJPlacement.OnContentReady -= HandlePlacementContentReady;

		TJPlacement.OnContentShow -= HandlePlacementContentShow;
		TJPlacement.OnContentDismiss -= HandlePlacementContentDismiss;

		TJPlacement.OnPurchaseRequest -= HandleOnPurchaseRequest;

		TJPlacement.OnRewardRequest -= HandleOnRewardRequest;

		Tapjoy.OnAwardCurrencyResponse -= HandleAwardCurrencyResponse;
		Tapjoy.OnAwardCurrencyResponseFailure -= HandleAwardCurrencyResponseFailure;

		Tapjoy.OnSpendCurrencyResponse -= HandleSpendCurrencyResponse;
		Tapjoy.OnSpendCurrencyResponseFailure -= HandleSpendCurrencyResponseFailure;

		Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
		Tapjoy.OnGetCurrencyBalanceResponseFailure -= HandleGetCurrencyBalanceResponseFailure;

		Tapjoy.OnEarnedCurrency -= HandleEarnedCurrency;

		Tapjoy.OnVideoStart -= HandleVideoStart;
		Tapjoy.OnVideoError -= HandleVideoError;
		Tapjoy.OnVideoComplete -= HandleVideoComplete;
	}

	//=====================================

	// --- TJPlacement Handler ---

	public void HandlePlacementRequestSuccess (TJPlacement placement)
	{
		if (placement.IsContentAvailable())
		{
			// The placement name routes the result. The sample placement only marks content ready,
			// while the offerwall placement ends the wait and shows at once.
			if(placement.GetName() == samplePlacementName)
			{
				contentIsReadyForPlacement = true;
			}

			//=====

			else if(placement.GetName() == "offerwall_unit")
			{
				// Setting both flags lets the coroutine close the progress alert on its next frame
				// while the offerwall is shown.
				b_CanViewOfferwall = true;
				b_AlertPrograssDone = true;
				placement.ShowContent();
			}
		}

		//==== Remaining

		else
		{
			// With no content to show, only the background music is resumed.
			g_UIManagerScript.PlayBgmInGame();
		}
	}

	public void HandlePlacementRequestFailure (TJPlacement placement, string error)
	{
		// A failure also ends the coroutine's wait, so the alert closes without waiting for the
		// timer.
		b_AlertPrograssDone = true;
		g_UIManagerScript.PlayBgmInGame();
	}

	public void HandlePlacementContentReady (TJPlacement placement)
	{
		if (placement.IsContentAvailable())
		{
		}
	}

	public void HandlePlacementContentShow (TJPlacement placement)
	{
	}

	public void HandlePlacementContentDismiss (TJPlacement placement)
	{
		// The balance is requested after every dismiss. The reply goes to
		// HandleGetCurrencyBalanceResponse, which decides whether to spend it.
		Tapjoy.GetCurrencyBalance();
		contentIsReadyForPlacement = false;

		//=====

		g_UIManagerScript.PlayBgmInGame();
	}

	//=====================================

	// --- TJPlacement Purchase / Reward Handlers ---

	private void HandleOnPurchaseRequest (TJPlacement placement, TJActionRequest request, string productId)
	{
		// Purchase requests are marked completed at once, with no in-game handling.
		request.Completed();
	}

	private void HandleOnRewardRequest (TJPlacement placement, TJActionRequest request, string itemId, int quantity)
	{
		// Reward requests are also marked completed at once; itemId and quantity are not used.
		request.Completed();
	}

	// --- Tapjoy Special Currency API Handlers ---

	public void HandleAwardCurrencyResponse (string currencyName, int balance)
	{
	}

	public void HandleAwardCurrencyResponseFailure (string error)
	{
	}

	public void HandleGetCurrencyBalanceResponse (string currencyName, int balance)
	{
		// For example, a balance of 5 while t_nGameState equals GAME_STATE_FREE_AD stores 5 and
		// spends all 5. A balance of 0, or any other state, only resumes the music.
		if(balance > 0 && t_nGameState == GAME_STATE_FREE_AD)
		{
			// The amount is kept because the spend response reports the balance remaining after
			// spending, not the amount spent.
			n_GetRewardKey = balance;
			Tapjoy.SpendCurrency (balance);
		}

		else
		{
			g_UIManagerScript.PlayBgmInGame();
		}
	}

	public void HandleGetCurrencyBalanceResponseFailure (string error)
	{
	}

	public void HandleSpendCurrencyResponse (string currencyName, int balance)
	{
		// This balance is the one left after the spend, so after spending the full amount it is
		// normally 0.
		g_UIManagerScript.ConsoleAppend("" + currencyName + " Balance: " + balance);

		g_UIManagerScript.PlayBgmInGame();

		// Shows the amount stored before spending and then clears it, so a later spend response
		// without a new balance shows 0.
		g_UIManagerScript.KeyPopupON(n_GetRewardKey);

		n_GetRewardKey = 0;
	}

	public void HandleSpendCurrencyResponseFailure (string error)
	{
	}

	public void HandleEarnedCurrency (string currencyName, int amount)
	{
		// Uses the SDK's default alert; the amount is not applied in game here.
		Tapjoy.ShowDefaultEarnedCurrencyAlert();
	}

	// This handler is called when the video starts playing.
	public void HandleVideoStart ()
	{
	}

	// This handler is called when there was a problem streaming or playing the video.
	public void HandleVideoError (string status)
	{
	}

	// This handler is called when the video playback completes.
	public void HandleVideoComplete ()
	{
	}
}
