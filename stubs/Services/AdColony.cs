// Stand-in for the AdColony SDK: configure with zones; a zone's video is available while online, and a shown video reports finished on the next frame.
using System.Collections.Generic;
using Services;
using UnityEngine;

public static class AdColony
{
	public delegate void VideoFinishedDelegate(bool adWasShown);

	public static VideoFinishedDelegate OnVideoFinished;

	static readonly List<string> zones = new List<string>();

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		zones.Clear();
		zones.AddRange(zoneIds);
		ServiceLog.Write("[AdColony] Configure " + appId + " zones " + string.Join(",", zoneIds));
	}

	public static bool IsVideoAvailable(string zoneId)
	{
		return zones.Contains(zoneId) && Application.internetReachability != NetworkReachability.NotReachable;
	}

	public static bool ShowVideoAd(string zoneId)
	{
		bool shown = IsVideoAvailable(zoneId);
		ServiceLog.Write("[AdColony] ShowVideoAd " + zoneId + " -> " + (shown ? "finished" : "not available"));
		// Unlike the SDK, no video plays; the finish callback simply follows one frame later.
		Later.Frames(1, () =>
		{
			if (OnVideoFinished != null) OnVideoFinished(shown);
		});
		return shown;
	}
}
