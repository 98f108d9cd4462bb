// Stand-in for the Tapjoy SDK (TapjoyUnity): connects, placements request and show content (dismissed two frames later), and a virtual-currency balance kept here.
using Services;

#pragma warning disable 0067 // events the game subscribes that this stand-in never raises

namespace TapjoyUnity
{
	public class Tapjoy
	{
		public delegate void OnConnectSuccessHandler();
		public delegate void OnConnectFailureHandler();
		public delegate void OnAwardCurrencyResponseHandler(string currencyName, int balance);
		public delegate void OnAwardCurrencyResponseFailureHandler(string error);
		public delegate void OnSpendCurrencyResponseHandler(string currencyName, int balance);
		public delegate void OnSpendCurrencyResponseFailureHandler(string error);
		public delegate void OnGetCurrencyBalanceResponseHandler(string currencyName, int balance);
		public delegate void OnGetCurrencyBalanceResponseFailureHandler(string error);
		public delegate void OnEarnedCurrencyHandler(string currencyName, int amount);
		public delegate void OnVideoStartHandler();
		public delegate void OnVideoErrorHandler(string status);
		public delegate void OnVideoCompleteHandler();

		public static event OnConnectSuccessHandler OnConnectSuccess;
		public static event OnConnectFailureHandler OnConnectFailure;
		public static event OnAwardCurrencyResponseHandler OnAwardCurrencyResponse;
		public static event OnAwardCurrencyResponseFailureHandler OnAwardCurrencyResponseFailure;
		public static event OnSpendCurrencyResponseHandler OnSpendCurrencyResponse;
		public static event OnSpendCurrencyResponseFailureHandler OnSpendCurrencyResponseFailure;
		public static event OnGetCurrencyBalanceResponseHandler OnGetCurrencyBalanceResponse;
		public static event OnGetCurrencyBalanceResponseFailureHandler OnGetCurrencyBalanceResponseFailure;
		public static event OnEarnedCurrencyHandler OnEarnedCurrency;
		public static event OnVideoStartHandler OnVideoStart;
		public static event OnVideoErrorHandler OnVideoError;
		public static event OnVideoCompleteHandler OnVideoComplete;

		const string Currency = "Keys";

		// The user's currency on the Tapjoy server; a host or test sets it as if offers had been completed.
		public static int Host_Balance;

		public static bool IsConnected { get; private set; }

		internal static bool Online { get { return UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable; } }

		public static void Connect()
		{
			bool ok = Online;
			ServiceLog.Write("[Tapjoy] Connect -> " + (ok ? "connected" : "failed (no network)"));
			Later.Frames(1, () =>
			{
				IsConnected = ok;
				if (ok) { if (OnConnectSuccess != null) OnConnectSuccess(); }
				else { if (OnConnectFailure != null) OnConnectFailure(); }
			});
		}

		public static void GetCurrencyBalance()
		{
			bool ok = IsConnected && Online;
			int balance = Host_Balance;
			ServiceLog.Write("[Tapjoy] GetCurrencyBalance -> " + (ok ? balance + " " + Currency : "failed"));
			Later.Frames(1, () =>
			{
				if (ok) { if (OnGetCurrencyBalanceResponse != null) OnGetCurrencyBalanceResponse(Currency, balance); }
				else { if (OnGetCurrencyBalanceResponseFailure != null) OnGetCurrencyBalanceResponseFailure("not connected"); }
			});
		}

		/// <summary>
		/// The balance is checked and changed only in Host_Balance; with the SDK, Tapjoy's server
		/// holds the balance and decides the spend.
		/// </summary>
		public static void SpendCurrency(int amount)
		{
			string fail = !IsConnected || !Online ? "not connected" : amount < 0 || amount > Host_Balance ? "balance too low" : null;
			if (fail == null)
			{
				Host_Balance -= amount;
			}
			int balance = Host_Balance;
			ServiceLog.Write("[Tapjoy] SpendCurrency " + amount + " -> " + (fail ?? "balance " + balance));
			Later.Frames(1, () =>
			{
				if (fail == null) { if (OnSpendCurrencyResponse != null) OnSpendCurrencyResponse(Currency, balance); }
				else { if (OnSpendCurrencyResponseFailure != null) OnSpendCurrencyResponseFailure(fail); }
			});
		}

		/// <summary>
		/// Only logs; the SDK shows the user an alert about the earned currency.
		/// </summary>
		public static void ShowDefaultEarnedCurrencyAlert()
		{
			ServiceLog.Write("[Tapjoy] ShowDefaultEarnedCurrencyAlert");
		}
	}

	public class TJActionRequest
	{
		/// <summary>
		/// Only logs; with the SDK, Completed tells Tapjoy that the requested action was done.
		/// </summary>
		public void Completed()
		{
			ServiceLog.Write("[Tapjoy] ActionRequest completed");
		}
	}

	public class TJPlacement
	{
		public delegate void OnRequestSuccessHandler(TJPlacement placement);
		public delegate void OnRequestFailureHandler(TJPlacement placement, string error);
		public delegate void OnContentReadyHandler(TJPlacement placement);
		public delegate void OnContentShowHandler(TJPlacement placement);
		public delegate void OnContentDismissHandler(TJPlacement placement);
		public delegate void OnPurchaseRequestHandler(TJPlacement placement, TJActionRequest request, string productId);
		public delegate void OnRewardRequestHandler(TJPlacement placement, TJActionRequest request, string itemId, int quantity);

		public static event OnRequestSuccessHandler OnRequestSuccess;
		public static event OnRequestFailureHandler OnRequestFailure;
		public static event OnContentReadyHandler OnContentReady;
		public static event OnContentShowHandler OnContentShow;
		public static event OnContentDismissHandler OnContentDismiss;
		public static event OnPurchaseRequestHandler OnPurchaseRequest;
		public static event OnRewardRequestHandler OnRewardRequest;

		readonly string name;
		bool contentAvailable;

		TJPlacement(string name)
		{
			this.name = name;
		}

		public static TJPlacement CreatePlacement(string placementName)
		{
			return new TJPlacement(placementName);
		}

		public string GetName()
		{
			return name;
		}

		public bool IsContentAvailable()
		{
			return contentAvailable;
		}

		public void RequestContent()
		{
			bool ok = Tapjoy.IsConnected && Tapjoy.Online;
			ServiceLog.Write("[Tapjoy] RequestContent " + name + " -> " + (ok ? "content available" : "failed (not connected)"));
			Later.Frames(1, () =>
			{
				if (ok)
				{
					contentAvailable = true;
					if (OnRequestSuccess != null) OnRequestSuccess(this);
					if (OnContentReady != null) OnContentReady(this);
				}
				else
				{
					if (OnRequestFailure != null) OnRequestFailure(this, "not connected");
				}
			});
		}

		/// <summary>
		/// Content is dismissed on its own two frames after it shows, with no player action; in the
		/// SDK it is dismissed when the player closes it.
		/// </summary>
		public void ShowContent()
		{
			if (!contentAvailable)
			{
				ServiceLog.Write("[Tapjoy] ShowContent " + name + " -> no content");
				return;
			}
			contentAvailable = false;
			ServiceLog.Write("[Tapjoy] ShowContent " + name + " (dismissed after 2 frames)");
			if (OnContentShow != null) OnContentShow(this);
			Later.Frames(2, () =>
			{
				if (OnContentDismiss != null) OnContentDismiss(this);
			});
		}
	}
}
