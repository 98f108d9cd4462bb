using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdManager : _ConstData
{
	//zone_id
	[SerializeField] bool enableTestMode = false;

	private string zoneId;

	//=== Id ==================================================

	private string iosGameId = "YOUR_IOS_GAME_ID";
	private string androidGameId = "YOUR_ANDROID_GAME_ID";

	//=========================================================

	private int n_Type;

	//=== Alert ===============

	private bool				b_AlertPrograssDone;

	//=== GameSc ========

	private UIManagerGameScene		g_UIManagerScript;

	void Awake() 
	{

	}

	void Start () 
	{
		//=====

		string gameId = null;
		enableTestMode = false;

		//=====

	#if !UNITY_EDITOR && UNITY_ANDROID
		gameId = androidGameId;

	#else
		gameId = null;
	#endif

		//=====

		if(string.IsNullOrEmpty(gameId)) 
		{
		}

		//=====

		else if(Advertisement.isSupported && !Advertisement.isInitialized)
		{
			Advertisement.Initialize(gameId, enableTestMode);
		}
	}

	public void PlayUnityAdVideo(int type)
	{
		n_Type = type;

		StartCoroutine(AdStart());
	}

	private IEnumerator AdStart()
	{
		//==

		if(string.IsNullOrEmpty(zoneId))
		{
			zoneId = null;
		}

		//====

		if(g_UIManagerScript == null)
		{
			if(GameObject.Find("UI_Manager_Script") != null)
			{
				g_UIManagerScript = GameObject.Find("UI_Manager_Script").GetComponent<UIManagerGameScene>();
			}
		}

		//==

		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;

		//==

		g_UIManagerScript.AlertPopupPrograssON();

		//==

		b_AlertPrograssDone = false;

		Invoke("ForceAlertPrograssDone", 5.0f);

		//====

		while(true)
		{
			if(!b_AlertPrograssDone)
			{
				g_UIManagerScript.AlertPopupProcessing();

				if (Advertisement.isInitialized && Advertisement.IsReady())
				{
					b_AlertPrograssDone = true;
					CancelInvoke("ForceAlertPrograssDone");

					g_UIManagerScript.AlertPopupOFF(GAME_STATE_FREE_AD);

					Advertisement.Show(zoneId, options);

					break;
				}

				yield return null;
			}

			else
			{
				g_UIManagerScript.AlertPopupSwitch(1, "The video is not available yet. Try again later");

				break;
			}
		}
	}

	private void ForceAlertPrograssDone()
	{
		b_AlertPrograssDone = true;
	}

	private void HandleShowResult(ShowResult result) 
	{
		switch (result)
		{
			case ShowResult.Finished:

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

			break;

			case ShowResult.Skipped:
			break;

			case ShowResult.Failed:
			break;
		}
	}


	//==== public Func


	//==== Ready To Start Video

	public bool ReadyUnityAdVideo()
	{
		if(Advertisement.isInitialized && Advertisement.IsReady())
		{
			return true;
		}

		return false;
	}

}
