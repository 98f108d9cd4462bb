/*
 * Holds the game scene's UI state and, on Awake, prepares it in three fixed steps. InitState finds
 * the scene's manager objects by name and caches their components. InitUI sets which panels start
 * visible: the intro screen is shown and the other gameplay, popup, alert and tutorial panels are
 * hidden. InitThisData resets the timer, boost and popup flags, subscribes to the shared HTTP
 * helper's responses, and ends by calling ServerControlInfoResult. The remaining fields hold
 * button and text references, server endpoints, request identifiers, rank buffers and fixed
 * message strings that the class's methods share.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using SimpleJSON;

public partial class UIManagerGameScene : _ConstData
{
	public ScrollingTextArea console;

	public int t_nGameState;

	private int t_nPrevState;

	/// <summary>
	/// Starts at 7; nothing in this method set reassigns it.
	/// </summary>
	private int n_GachaConsumeKeyCount = 7;

	private GameStateManager g_GameMangerScript;

	private MinionArrayManager g_MinionManagerScript;

	private CapsuleManager g_CapsuleManagerScript;

	private AudioManager g_AudioManagerScript;

	private CameraManagerGameScene g_CameraManagerScript;

	private ArrayManager g_ArrayManagerScript;

	private Fading g_FadingScript;

	private MonsterArrayManager g_MonsterArrayManagerScript;

	private StageManager g_StageManagerScript;

	private ParticleManager g_ParticleManagerScript;

	private ItemManager g_ItemManagerScript;

	private GeneralSharing g_ShareScreenManagerScript;

	private Purchaser g_PurchaserManagerScript;

	private AchievementManager g_AchievementManagerScript;

	private iOSGameCenterManager g_iOSGameCenterManagerScript;

	private NotificationAndroid g_NotificationAndroidScript;

	private GooglePlayController g_GooglePlayControllerScript;

	private HeyZapAdManager g_HeyZapAdManagerScript;

	private UnityAdManager g_UnityAdManagerScript;

	private AdColonySupportMgr g_AdColonySupportMgrScript;

	private TapjoyManager g_TapjoyManagerScript;

	private GoogleAdsManager g_GoogleAdsManagerScript;

	public Image Img_TimeBar;

	private float f_Ratio;

	private bool b_CanInputBtn;


	public GameObject obj_Floor_Clear_Rank;

	public GameObject obj_Stage_Fail;

	public GameObject obj_GamePlay_UI;

	public GameObject obj_Tutorial_UI;

	public GameObject obj_Intro_UI;

	public GameObject obj_Intro_Btns_UI;

	public GameObject obj_Setting_UI;

	public GameObject obj_Purchase_Key_UI;

	public GameObject obj_Btn_AllCharacter;

	public GameObject obj_Btn_VIP;

	public GameObject obj_Intro_Key_Set;

	public GameObject obj_InputField_UI;

	public GameObject obj_CrossPromotion_UI;

	public GameObject obj_Credits_UI;

	public GameObject obj_FreeAd_UI;

	public GameObject obj_Alert_UI;

	public GameObject obj_Home_Pause_UI;

	public GameObject obj_NotConnect_Internet_UI;

	public GameObject obj_Tutorial_Boost;

	public Text t_Price_Key_50;

	public Text t_Price_Key_100;

	public Text t_Price_Key_300;

	public Text t_Price_Unlock_All_Characters;

	public Text t_Price_Ad_Remove;

	public Text t_Price_Preminum_Character;

	public Text t_Floor;

	public Text t_Ready;

	public Text t_PlayerKey;

	public Text t_RewardKey;

	public Text t_Time;

	public Text t_AlertMessage;

	private Vector2 obj_MovingTextDefaultPos = new Vector2(0f, 0f);

	private int n_VictimCount;

	private int n_RewardKeyCount;

	public Image Img_CoolBoost;

	private float f_LeftBoostTime;

	private float f_CoolBoostTime;

	private float f_SwatBoostGage;

	private bool b_IsBoosting;

	private int n_BoostCount;

	private int n_SwatShotgunShotCount;

	private int n_CurCharacterIndex;

	public GameObject[] a_Stage_RedDot;

	private int n_ChooseMinionType;

	private int n_FinalChooseMinionType;

	private int n_CurHeartCount;

	private int n_GachaType;

	public GameObject obj_Rank_Panle;

	public GameObject obj_ClearBtn;

	public GameObject obj_Clear_Btn_Present;

	public GameObject obj_NextKeySet;

	public GameObject obj_WhiteBg_NextKeySet;


	private float f_CurTime;

	private float f_PlayTermTime;

	private float f_StageLimitTime;

	public bool b_TimeZero;

	public bool b_TimePause;

	public bool b_TimeAlertAudioPlay;

	public bool b_TimeAlertAlready;


	public GameObject obj_Btn_Normal_PurchaseKey;

	public GameObject obj_Btn_PurchaseKey;

	public GameObject obj_Btn_Renrevia_Community;

	public GameObject obj_Btn_Remove_AD;

	public GameObject obj_Btn_Free_Key;

	public GameObject obj_Btn_Pause;

	public GameObject obj_MainTitleImg;

	public GameObject obj_Btn_Play;

	public GameObject obj_Btn_Rec;

	public GameObject obj_Btn_Back;

	public GameObject obj_Btn_LeaderBoard;

	public GameObject obj_Btn_Achievement;

	public GameObject obj_Btn_Gacha_Main;

	public GameObject obj_Btn_Setting;

	public GameObject obj_Btn_Gacha_Sub;

	public GameObject obj_Btn_Gacha_Play;

	public GameObject obj_Btn_Select;

	public GameObject obj_Btn_TryAgain;

	public GameObject obj_Btn_Coupon_Follow;

	public GameObject obj_Btn_Rank_Again;

	public GameObject obj_Btn_Rank_Gacha;

	public GameObject obj_Btn_Rank_Next;

	public GameObject obj_Btn_Rank_Home;

	public GameObject obj_Btn_StageFail_Home;

	public GameObject obj_Btn_StageFail_AD;

	public GameObject obj_Btn_StageFail_Next;

	public GameObject obj_Btn_StageFail_Replay;

	public GameObject obj_Btn_Cross_Close;

	public GameObject obj_Btn_Coupon;

	public GameObject obj_Btn_Preminum_Purchase;

	public GameObject obj_Btn_RemoveCharacter_Prucahse;

	public GameObject obj_Btn_Event;

	public GameObject obj_Btn_Noti_01;

	public GameObject obj_Btn_Noti_02;

	public GameObject obj_Btn_Noti_03;

	public GameObject obj_Btn_Setting_BGM;

	public GameObject obj_Btn_Setting_Effect;

	public GameObject obj_Btn_Setting_Restore;

	public GameObject obj_Game_Pause_UI;

	public GameObject obj_Game_Popup_UI;

	public GameObject obj_Gacha_Popup_UI;

	public GameObject obj_Game_KeyPopup_UI;


	public GameObject obj_Tutor_Hand_Up_Right_01;

	public GameObject obj_Tutor_Hand_Up_Right_02;

	public GameObject obj_Tutor_Hand_Down_Left_01;

	public GameObject obj_Tutor_Circle_Boost;

	public GameObject obj_Tutor_Boost_X1;

	public GameObject obj_Tutor_Boost_X2;

	public GameObject obj_Internet_Block;

	public GameObject obj_Ready;

	public GameObject obj_TabToStart;

	public GameObject obj_StageCounter;

	public GameObject obj_BGM_ON_ICON;

	public GameObject obj_BGM_OFF_ICON;

	public GameObject obj_SOUNDEFFECT_ON_ICON;

	public GameObject obj_SOUNDEFFECT_OFF_ICON;

	public GameObject obj_BGM_SETTING_ON_ICON;

	public GameObject obj_BGM_SETTING_OFF_ICON;

	public GameObject obj_SOUNDEFFECT_SETTING_ON_ICON;

	public GameObject obj_SOUNDEFFECT_SETTING_OFF_ICON;

	public GameObject obj_Gacha_New_01;

	public GameObject obj_Gacha_New_02;

	public GameObject obj_Setting_New;

	public GameObject obj_Preminum_Star;

	public GameObject obj_Season_text;


	public GameObject obj_Rank_Me_Icon;

	public GameObject obj_TimeBar;

	public GameObject obj_TimeKeyCheck_Start_Pos;

	public GameObject obj_TimeKeyCheck_End_Pos;

	public GameObject obj_TimeKeyCheck_01;

	public GameObject obj_TimeKeyCheck_02;

	public GameObject obj_TimeKeyCheck_03;

	public Button btn_Cross_Down;


	/// <summary>
	/// Three percentage slots, one for each obj_TimeKeyCheck_0N marker declared above.
	/// </summary>
	private float f_TimeCheck_Percent_01;

	private float f_TimeCheck_Percent_02;

	private float f_TimeCheck_Percent_03;


	// Alert
	public GameObject obj_Alert_Text;

	public GameObject obj_Alert_Btn;

	public GameObject obj_Alert_Prograss;

	public int n_Tutorial_Step;

	private bool b_IsUITutorialDone;

	private bool b_TimeCount;

	public Text t_playerSpeed;

	public Text t_Next_Need_Key_Count;

	private float f_Prevtime;

	private float f_curTime;

	public Text t_WorldTop1_ID;

	public Text t_WorldTop1_Record;

	public Text t_WorldTop2_ID;

	public Text t_WorldTop2_Record;

	public Text t_WorldTop3_ID;

	public Text t_WorldTop3_Record;

	public Text t_WorldTop4_ID;

	public Text t_WorldTop4_Record;

	public Text t_WorldTop5_ID;

	public Text t_WorldTop5_Record;

	public Text t_MyBestRecord_Time;

	public Text t_MyCurRecord_Time;


	public Text t_Cur_Floor;

	public Text t_Character_Name;

	public Text t_New_Character;

	public Text t_Popup;

	public Text t_Gacha_Popup;

	public Text t_MyNickName;

	public Text t_Season_Character;

	public Text t_Special_Thanks;

	public Text t_Noti_01;

	public Text t_Noti_02;

	public Text t_Noti_03;

	public InputField iField_Nickname;

	public InputField iField_CouponNum;

	public GameObject obj_iField_Nickname;

	public GameObject obj_iField_CouponNum;

	/// <summary>
	/// Assigned in InitThisData: 2 iterations and a size of 5f. The initializers leave both at zero
	/// until then.
	/// </summary>
	private int n_BlurIterations;

	private float f_BlurSize;


	private float f_Btn_Bottom_In_Pos;

	private float f_Btn_Bottom_Out_Pos;

	private float f_Btn_Top_In_Pos;

	private float f_Btn_Top_Out_Pos;

	private float f_Btn_Left_In_Pos;

	private float f_Btn_Left_Out_Pos;

	private float f_Btn_Right_In_Pos;


	private float f_Center_Pos;

	private float f_Center_Pos_Y;

	private float f_RankPanle_In_Pos;

	private float f_RankPanle_Out_Pos;


	/// <summary>
	/// The flags from here down start at default false and are written again in InitThisData, so
	/// their state after Awake does not depend on these declarations.
	/// </summary>
	private bool b_OnPopupUI;

	private bool b_GamePlaying;

	private bool b_NickName;

	private bool b_InternetPopupOpen;

	private int n_SameFloorDeadCount;

	private string url_RenreviaCommunity = "https://community.example/exithero";

	private string url_GoogleMoreGame = "https://play.google.com/store/apps/dev?id=0000000000000000000";

	private string url_iOSMoreGame = "https://itunes.apple.com/developer/example-developer/id0000000000";

	private bool b_TitleImgIn;

	private bool b_SeasonCharaterBtnAppear;

	private bool b_UnityAdsIsReadyVideo;

	private bool b_AdcolonyIsReadyVideo;

	private bool b_NowStateInGame;

	private bool b_TouchAchievementOnNotGoogleLogin;

	private bool b_TouchLeaderboadOnNotGoogleLogin;

	private string url_Event;

	private string url_Noti_01;

	private string url_Noti_02;

	private string url_Noti_03;

	private UniWebView _webView;

	/// <summary>
	/// Request identifiers numbered 1 to 8, one per kind of request: cross promotion, rank record,
	/// rank info, coupon, event, notice, purchase request and purchase receipt. Each value is
	/// distinct.
	/// </summary>
	private int http_id_cross = 1;

	private int http_id_rank_record = 2;

	private int http_id_rank_info = 3;

	private int http_id_coupon_info = 4;

	private int http_id_event = 5;

	private int http_id_notice = 6;

	private int http_id_purchase_send_request = 7;

	private int http_id_purchase_send_receipt = 8;

	private string followUs_url = "https://www.facebook.com/ExampleDeveloper";

	private string get_url = string.Empty;

	/// <summary>
	/// Promotion, rank and coupon each have a release and a dev endpoint. Event, purchase, both
	/// receipt validators and control have only a release endpoint.
	/// </summary>
	private string promotion_server_release_url = "https://game-api.example/v4/promotion/request";

	private string promotion_server_dev_url = "https://dev-game-api.example/v4/promotion/request";

	/// <summary>
	/// Empty here; InitThisData assigns the platform string during Awake.
	/// </summary>
	private string platform = string.Empty;

	private string orientation = "HORIZONTAL";

	private string language = "NN";

	private string rank_Get_url = string.Empty;

	private string rank_server_release_url = "https://game-api.example/v4/rank/nomember_record";

	private string rank_server_dev_url = "https://dev-game-api.example/v4/rank/nomember_record";

	private string rank_server_info_url = "https://game-api.example/v4/rank/nomember_info";

	private string rank_hash = string.Empty;

	private string rank_message = string.Empty;

	private string rank_order_asc = "ASC";

	/// <summary>
	/// The limit of 5 matches the first dimension of rank_top_info and the five WorldTop ID and
	/// Record text pairs. If it is raised, those must grow with it.
	/// </summary>
	private int rank_limit = 5;

	/// <summary>
	/// Four slots, filled by code outside this method set; my_rank, my_nickname, my_country and
	/// my_score are four separate fields alongside it.
	/// </summary>
	private string[] rank_my_info = new string[4];

	/// <summary>
	/// A 5 by 5 grid of strings. The first index is sized to rank_limit.
	/// </summary>
	private string[,] rank_top_info = new string[5, 5];

	private string[] renrevia_noti_info = new string[2];

	private string[] renrevia_event_info = new string[2];

	private string coupon_server_release_url = "https://game-api.example/v3/coupon/check";

	private string coupon_server_dev_url = "https://dev-game-api.example/v3/coupon/check";

	private string coupon_message = string.Empty;

	private string event_server_release_url = "https://api.example/v2/content";

	private string purchase_server_release_url = "https://game-api.example/v3/purchase/request";

	private string android_receipt_server_release_url = "https://game-api.example/v3/purchase/androidReceiptValidator";

	private string iOS_receipt_server_release_url = "https://game-api.example/v3/purchase/itunesReceiptValidator";

	private string control_server_release_url = "https://game-api.example/v4/control";

	public string client_id;

	private string code;

	private string package_name;

	private string image_url;

	private JSONNode json_Info;

	private string text_Coupon_Wrong = "Invalid coupon code. \nPlease try again.";

	private string cross_Download_url;

	public Image img_CrossPromotion;

	public Image img_bg_line_CrossPromotion;

	public Image img_Alert_Black_BG;

	public Image img_RenreviaEvent;

	private bool b_CanPopupCrossPromotion;

	public string rank_secret;

	public string rank_key;

	private string my_rank;

	private string my_nickname;

	private string my_country;

	private string my_score;

	private string temp_receipt;

	private byte[] sendNickNameByte;

	private bool b_GetRankListDone;

	public GameObject rank_Center_Line;

	public GameObject[] rankNumObj;

	private float me_Icon_x_pos;

	private string text_Quit = "Are you sure you want to quit?";

	private string text_Remove_AD = "Purchasing special character \n\"Sashimi Maker\" removes ads between levels.";

	private string coupon_Number;

	private string account_id;

	private string account_name;

	private string eventAndNoti_code;

	private string event_order;

	private string event_limit;

	private int purchase_item_num;

	private string purchase_message;

	private string purchase_item_name;

	private string purchase_item_price;

	private string purchase_item_currency;

	private string unique_id;

	private string purchase_packageName;

	private string purchase_productID;

	private string purchase_purchaseToken;

	/// <summary>
	/// Fixed English strings for purchase, restore, network and video outcomes. Any localisation
	/// would have to replace these literals.
	/// </summary>
	private string text_Fail_Purchase_Item = "Failed to purchase item. \nPlease try again later.";

	private string text_Success_Purchase_Item = "Item successfully purchased.";

	private string text_Internet_Disconnect = "Network connection error.";

	private string text_Video_Not_Available = "Video is not available.\nPlease try again later.";

	private string text_Preminum_Character = "Purchase premium character.";

	private string text_Cancel_Purchase_Item = "Cancel purchase item.";

	private string text_Success_Restore_Item = "Character(s) restored successfully";

	private string text_Fail_Restore_Item = "Character(s) restore failed. \nPlease try again later";

	private string text_Fail_Play_Video = "The video is not available yet. Try again later";

	private string text_Cancel_Purchase = "Cancel purchase item.";
	private string text_Cancel_GoogleLogin = "You have canceled logging in.";

	private bool b_PrucahseRequestSuccess;

	private bool b_RestoreRequestSuccess;

	private bool b_suggetPurchasePreminumCharacter;

	private int n_RandomPreminumCharacter;

	private int n_AlertPrograssResult;

	private bool b_AlertPopupOn;

	private bool b_AlertPrograssDone;

	private bool b_PurchasedPreminumCharacter;

	/// <summary>
	/// Plain integer settings (3, 7 and 10) that nothing in Awake changes.
	/// </summary>
	private int _ADUnlockStage = 3;

	private int _ADShowPlayPercent = 7;

	private int _ADShowGameOverPercent = 10;

	private int reCount = 1;

	private float f_prograssAngle;

	private bool b_SkipPause;

	/// <summary>
	/// Runs when Unity loads the object, before any Start method. The three steps run in this order
	/// so that the cached manager references already exist when the UI and data setup run.
	/// </summary>
	private void Awake()
	{
		InitState();
		InitUI();
		InitThisData();
	}

	private void InitState()
	{
		// These two lookups are unguarded. The scene must contain objects named GameStateManager
		// and MinionArrayManager with those components, or Awake stops with a
		// NullReferenceException on the null result of GameObject.Find.
		g_GameMangerScript = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
		g_MinionManagerScript = GameObject.Find("MinionArrayManager").GetComponent<MinionArrayManager>();
		// Optional managers: each is looked up only if an object of that exact name exists, so an
		// absent one leaves its field null. Code that uses these fields has to allow for null.
		if (GameObject.Find("AudioManager") != null)
		{
			g_AudioManagerScript = GameObject.Find("AudioManager").GetComponent<AudioManager>();
		}
		if (GameObject.Find("CameraManager") != null)
		{
			g_CameraManagerScript = GameObject.Find("CameraManager").GetComponent<CameraManagerGameScene>();
		}
		if (GameObject.Find("ArrayManager") != null)
		{
			g_ArrayManagerScript = GameObject.Find("ArrayManager").GetComponent<ArrayManager>();
		}
		if (GameObject.Find("MonsterArrayManager") != null)
		{
			g_MonsterArrayManagerScript = GameObject.Find("MonsterArrayManager").GetComponent<MonsterArrayManager>();
		}
		if (GameObject.Find("StageManager") != null)
		{
			g_StageManagerScript = GameObject.Find("StageManager").GetComponent<StageManager>();
		}
		if (GameObject.Find("ParticleManager") != null)
		{
			g_ParticleManagerScript = GameObject.Find("ParticleManager").GetComponent<ParticleManager>();
		}
		if (GameObject.Find("ItemManager") != null)
		{
			g_ItemManagerScript = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		}
		// The search string is matched exactly against the object name in the scene, so it must
		// stay spelled as ShereScreenManager even though the field says Share.
		if (GameObject.Find("ShereScreenManager") != null)
		{
			g_ShareScreenManagerScript = GameObject.Find("ShereScreenManager").GetComponent<GeneralSharing>();
		}
		if (GameObject.Find("PurchaserManager") != null)
		{
			g_PurchaserManagerScript = GameObject.Find("PurchaserManager").GetComponent<Purchaser>();
		}
		// The object named GameManager carries several components: iOSGameCenterManager here, then
		// UnityAdManager, AdColonySupportMgr and TapjoyManager below, plus Fading. GetComponent
		// yields null for any of them not attached, without throwing.
		if (GameObject.Find("GameManager") != null)
		{
			g_iOSGameCenterManagerScript = GameObject.Find("GameManager").GetComponent<iOSGameCenterManager>();
		}
		if (GameObject.Find("AchievementManager") != null)
		{
			g_AchievementManagerScript = GameObject.Find("AchievementManager").GetComponent<AchievementManager>();
		}
		if (GameObject.Find("NotificationAndroid") != null)
		{
			g_NotificationAndroidScript = GameObject.Find("NotificationAndroid").GetComponent<NotificationAndroid>();
		}
		if (GameObject.Find("GooglePlayController") != null)
		{
			g_GooglePlayControllerScript = GameObject.Find("GooglePlayController").GetComponent<GooglePlayController>();
		}
		if (GameObject.Find("HeyZapAdManager") != null)
		{
			g_HeyZapAdManagerScript = GameObject.Find("HeyZapAdManager").GetComponent<HeyZapAdManager>();
		}
		if (GameObject.Find("GameManager") != null)
		{
			g_UnityAdManagerScript = GameObject.Find("GameManager").GetComponent<UnityAdManager>();
		}
		if (GameObject.Find("GameManager") != null)
		{
			g_AdColonySupportMgrScript = GameObject.Find("GameManager").GetComponent<AdColonySupportMgr>();
		}
		if (GameObject.Find("GameManager") != null)
		{
			g_TapjoyManagerScript = GameObject.Find("GameManager").GetComponent<TapjoyManager>();
		}
		if (GameObject.Find("GoogleAdsManager") != null)
		{
			g_GoogleAdsManagerScript = GameObject.Find("GoogleAdsManager").GetComponent<GoogleAdsManager>();
		}

		// Unlike the guarded GameManager lookups above, these two lines assume GameManager and
		// CapsuleManager exist. A scene without either object fails here.
		g_FadingScript = GameObject.Find("GameManager").GetComponent<Fading>();
		g_CapsuleManagerScript = GameObject.Find("CapsuleManager").GetComponent<CapsuleManager>();
	}

	private void InitUI()
	{
		// Hides the gameplay, tutorial and result panels first so that only the intro panels,
		// activated below, are showing when the scene starts.
		obj_GamePlay_UI.SetActive(false);
		obj_Tutorial_UI.SetActive(false);
		obj_Floor_Clear_Rank.SetActive(false);
		// A zero-duration DOTween scale sets the fail panel's Y scale to 0 before it is
		// deactivated, so it starts collapsed when later activated.
		obj_Stage_Fail.transform.DOScaleY(0f, 0f);
		obj_Stage_Fail.SetActive(false);
		obj_Ready.SetActive(false);
		obj_Intro_UI.SetActive(true);
		obj_Intro_Btns_UI.SetActive(true);
		// Of the two key-purchase buttons, only obj_Btn_PurchaseKey starts active.
		obj_Btn_PurchaseKey.SetActive(true);
		obj_Btn_Normal_PurchaseKey.SetActive(false);
		obj_Btn_Renrevia_Community.SetActive(true);
		obj_Btn_Gacha_Play.SetActive(false);
		obj_Btn_Gacha_Sub.SetActive(false);
		obj_Game_Pause_UI.SetActive(false);
		obj_Setting_UI.SetActive(false);
		obj_Credits_UI.SetActive(false);
		obj_FreeAd_UI.SetActive(false);
		obj_Purchase_Key_UI.SetActive(false);
		obj_Intro_Key_Set.SetActive(false);
		obj_Btn_Renrevia_Community.SetActive(false);
		obj_Game_Popup_UI.SetActive(false);
		obj_Gacha_Popup_UI.SetActive(false);
		obj_Game_KeyPopup_UI.SetActive(false);
		obj_InputField_UI.SetActive(false);
		obj_iField_Nickname.SetActive(false);
		obj_iField_CouponNum.SetActive(false);
		obj_Alert_UI.SetActive(false);
		obj_Home_Pause_UI.SetActive(false);
		obj_NotConnect_Internet_UI.SetActive(false);
		obj_Tutorial_Boost.SetActive(false);
		obj_Preminum_Star.SetActive(false);
		obj_CrossPromotion_UI.SetActive(false);
		// These calls come after every SetActive above, so they start from the intro layout set
		// here.
		TextNew(false, string.Empty, string.Empty);
		GachaRedNewIconActive();
		SettingNewIconActive(false);
	}

	private void InitThisData()
	{
		// Button input is enabled from the start of the scene.
		b_CanInputBtn = true;
		WWWHelper helper = WWWHelper.Instance;
		// Hooks OnHttpRequest to the WWWHelper singleton's event. Responses to requests made
		// through that helper are delivered there, so this must happen before
		// ServerControlInfoResult at the end of the method.
		helper.OnHttpRequest += new WWWHelper.HttpRequestDelegate(OnHttpRequest);
		// Overwrites the empty initial value. The platform string is fixed here, not detected at
		// runtime.
		platform = "ANDROID";
		SetIntroBtnsActive(true);
		// Timer and boost state is reset: no elapsed play time, no active boost, a boost count of
		// 0, and all four time-alert flags cleared.
		f_PlayTermTime = 0f;
		b_IsBoosting = false;
		n_BoostCount = 0;
		b_TimeZero = false;
		b_TimePause = false;
		b_TimeAlertAudioPlay = false;
		b_TimeAlertAlready = false;
		n_BlurIterations = 2;
		f_BlurSize = 5f;
		// Counter reset to 0 at scene start.
		n_SameFloorDeadCount = 0;
		
		b_OnPopupUI = false;
		b_GamePlaying = false;
		b_NickName = false;
		// Cross promotion is allowed to pop up from the start, while the nickname and popup flags
		// begin false.
		b_CanPopupCrossPromotion = true;
		SeasonCharacterBtnAppear(false);
		b_suggetPurchasePreminumCharacter = false;
		b_AlertPopupOn = false;
		b_PurchasedPreminumCharacter = false;
		// Starts true, like b_CanInputBtn and b_CanPopupCrossPromotion, while b_AlertPopupOn
		// starts false.
		b_AlertPrograssDone = true;
		b_InternetPopupOpen = false;
		b_TouchAchievementOnNotGoogleLogin = false;
		b_TouchLeaderboadOnNotGoogleLogin = false;
		// b_SkipPause starts false through the setter below.
		SetSkipPass(false);
		// Sets the boost gauge value through its setter, to 1f.
		SetSwatBoostGage(1f);

		// Called last, once the HTTP subscription and every flag above are in place.
		ServerControlInfoResult();
	}

	/// <summary>
	/// Writes b_SkipPause directly; InitThisData calls it with false during Awake.
	/// </summary>
	public void SetSkipPass(bool state)
	{
		b_SkipPause = state;
	}

	/// <summary>
	/// Returns GameManager.Instance.B_Internet_Connect and does no connectivity check of its own,
	/// so the answer is only as current as that property.
	/// </summary>
	public bool GetInternetCheck()
	{
		return GameManager.Instance.B_Internet_Connect;
	}
}
