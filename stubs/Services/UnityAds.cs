// Stand-in for Unity Ads (UnityEngine.Advertisements): initialises, is ready while online, and a shown video reports Finished on the next frame.
using System;
using Services;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }

		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = !string.IsNullOrEmpty(gameId);
			ServiceLog.Write("[UnityAds] Initialize " + gameId + (testMode ? " (test mode)" : "") + (isInitialized ? "" : " -> no game id"));
		}

		public static bool IsReady()
		{
			return isInitialized && Application.internetReachability != NetworkReachability.NotReachable;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			// No ad plays here; the result is Finished whenever the service is ready and Failed
			// otherwise, so Skipped never comes back, unlike Unity Ads, where the player can skip.
			ShowResult result = IsReady() ? ShowResult.Finished : ShowResult.Failed;
			ServiceLog.Write("[UnityAds] Show " + (placementId ?? "(default placement)") + " -> " + result);
			if (options != null && options.resultCallback != null)
			{
				Action<ShowResult> callback = options.resultCallback;
				Later.Frames(1, () => callback(result));
			}
		}
	}
}
