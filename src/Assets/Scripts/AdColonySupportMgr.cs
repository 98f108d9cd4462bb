using UnityEngine;

//* On the scene object "GameManager": rewarded videos through AdColony, the second video network beside UnityAdManager
public class AdColonySupportMgr : _ConstData
{
	private string appVersion = "1.0";
	private string appId = "YOUR_ADCOLONY_APP_ID";
	private string zoneId = "YOUR_ADCOLONY_ZONE_ID";

	//=== 1 : free keys, 2 : next floor (as UnityAdManager.PlayUnityAdVideo)
	private int n_Type;

	private UIManagerGameScene		g_UIManagerScript;

	void Start()
	{
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.Configure(appVersion, appId, zoneId);
	}

	public bool ReadyAdcolonyAdVideo()
	{
		return AdColony.IsVideoAvailable(zoneId);
	}

	public void ShowVideoAdcolony(int type)
	{
		n_Type = type;

		if(g_UIManagerScript == null)
		{
			if(GameObject.Find("UI_Manager_Script") != null)
			{
				g_UIManagerScript = GameObject.Find("UI_Manager_Script").GetComponent<UIManagerGameScene>();
			}
		}

		if(ReadyAdcolonyAdVideo())
		{
			AdColony.ShowVideoAd(zoneId);
		}
		else
		{
			g_UIManagerScript.AlertPopupPrograssON();
			g_UIManagerScript.AlertPopupSwitch(1, "The video is not available yet. Try again later");
		}
	}

	//=== the same rewards as UnityAdManager.HandleShowResult for a finished video
	private void OnVideoFinished(bool adWasShown)
	{
		if(!adWasShown)
		{
			return;
		}

		if(n_Type == 1)
		{
			//=== free one time
			g_UIManagerScript.KeyPopupON(3);
		}

		else if(n_Type == 2)
		{
			//=== next stage
			g_UIManagerScript.NextStageStartByAd();
		}
	}
}
