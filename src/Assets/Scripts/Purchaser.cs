/*
 * Connects the game UI to Unity IAP. On first Awake it registers products with per-store IDs and
 * starts initialization. OnInitialized stores the controller and extension provider in static
 * fields and sends each product's title and price to the UI. UI buttons call PurchaseCashItem with
 * a numeric code that selects a product and starts a purchase. The store replies through
 * ProcessPurchase, which passes the receipt of recognized products to the UI manager's receipt
 * check, or through OnPurchaseFailed, which shows a failure.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;
using EZ_Pooling;

public class Purchaser : _ConstData, IStoreListener{

	public UIManagerGameScene g_UIManagerScript;

	/// <summary>
	/// This is the next UI price row. OnInitialized increments it once per product and never resets
	/// it.
	/// </summary>
	private int n_IndexNum;
	/// <summary>
	/// ForceAlertPrograssDone sets this after a five-second Invoke, which ends the loop in
	/// PurchasePrograssStart.
	/// </summary>
	private bool b_AlertPrograssDone;

	private int n_TargetPremiumCharacter;

	/// <summary>
	/// This is true while an Apple restore is running and is reset to false whenever
	/// PurchaseCashItem starts a purchase.
	/// </summary>
	private bool b_IsRestoreProcessing;

	/// <summary>
	/// Because these are static, the store connection is shared by every Purchaser instance, and
	/// Awake skips initialization once it is set.
	/// </summary>
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;

	//Consumable cash
	private static string kProductIDConsumableKey50 = "consumable_key_50";
	private static string  kProductIDConsumableKey100 = "consumable_key_100";
	private static string  kProductIDConsumableKey300 = "consumable_key_300";

	//non-consumable cash
	private static string  kProductIDNonConsumableAllCharacter = "nonconsumable_AllCharacter";
	private static string  kProductIDNonConsumableAdFree = "nonconsumable_AdFree";
	private static string  kProductIDNonConsumableNurse = "nonconsumable_Nurse";
	private static string  kProductIDNonConsumableBaseBall = "nonconsumable_BaseBall";
	private static string  kProductIDNonConsumableRoadMan = "nonconsumable_RoadMan";
	private static string  kProductIDNonConsumableChef = "nonconsumable_Chef";
	private static string  kProductIDNonConsumableManOfSkin = "nonconsumable_ManOfSkin";
	private static string  kProductIDNonConsumableAstronut = "nonconsumable_Astronut";
	private static string  kProductIDNonConsumableRobot = "nonconsumable_Robot";
	private static string  kProductIDNonConsumableSWAT = "nonconsumable_SWAT";
	private static string  kProductIDNonConsumableTimberman = "nonconsumable_Timberman";
	private static string  kProductIDNonConsumableKFC = "nonconsumable_KFC";
	private static string  kProductIDNonConsumableCop = "nonconsumable_Cop";

	private static string kProductIDConsumableAdRemove = "consumable_Ad_Remove";
	private static string kProductIDConsumableAllCharacter = "consumable_AllCharacter";
	private static string kProductIDConsumablePreminumCharacter = "consumable_PreminumCharacter";

	// 애플 버전의 아이템 넘버
	private static string kProductNameAppleConsumableKey50 = "com.renrevia.exithero.key50";
	private static string kProductNameAppleConsumableKey100 = "com.renrevia.exithero.key100";
	private static string kProductNameAppleConsumableKey300 = "com.renrevia.exithero.key300";
	private static string kProductNameAppleNonConsumableAdFree = "com.renrevia.exithero.AdFreeSave";
	private static string kProductNameAppleNonConsumableAllCharacter = "unlock_all";

	private static string  kProductNameAppleNonConsumableNurse = "pr_chracter_01";
	private static string  kProductNameAppleNonConsumableBaseBall = "pr_chracter_02";
	private static string  kProductNameAppleNonConsumableRoadMan = "pr_chracter_03";
	private static string  kProductNameAppleNonConsumableChef = "pr_chracter_04";
	private static string  kProductNameAppleNonConsumableManOfSkin = "pr_chracter_05";
	private static string  kProductNameAppleNonConsumableAstronut = "pr_chracter_06";
	private static string  kProductNameAppleNonConsumableRobot = "pr_chracter_07";
	private static string  kProductNameAppleNonConsumableSWAT = "pr_chracter_08";
	private static string  kProductNameAppleNonConsumableTimberman = "pr_chracter_09";
	private static string  kProductNameAppleNonConsumableKFC = "pr_chracter_10";
	private static string  kProductNameAppleNonConsumableCop = "pr_chracter_11";

	//구글 플레이 버전의 아이템 이름
	private static string kProductNameGooglePlayConsumableKey50 = "key_50_pack";
	private static string kProductNameGooglePlayConsumableKey100 = "key_100_pack";
	private static string kProductNameGooglePlayConsumableKey300 = "key_300_pack";
	private static string kProductNameGooglePlayConsumableAdRemove = "remove_ad_save";
	private static string kProductNameGooglePlayConsumableAllCharacter = "unlock_all";
	private static string kProductNameGooglePlayConsumablePreminumCharacter = "special_character";

	void Awake(){
		b_IsRestoreProcessing = false;
		if(m_StoreController == null){
			InitializePurchasing();
		}
	}

	public void InitializePurchasing(){
		if(IsInitialized()){
			return;
		}

		// The three key packs get both Apple and Google Play IDs. The other three products
		// registered here have only a Google Play ID.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(kProductIDConsumableKey50, ProductType.Consumable, new IDs(){{kProductNameAppleConsumableKey50, AppleAppStore.Name}, {kProductNameGooglePlayConsumableKey50, GooglePlay.Name}});
		builder.AddProduct(kProductIDConsumableKey100, ProductType.Consumable, new IDs(){{kProductNameAppleConsumableKey100, AppleAppStore.Name}, {kProductNameGooglePlayConsumableKey100, GooglePlay.Name}});
		builder.AddProduct(kProductIDConsumableKey300, ProductType.Consumable, new IDs(){{kProductNameAppleConsumableKey300, AppleAppStore.Name}, {kProductNameGooglePlayConsumableKey300, GooglePlay.Name}});

		//Consumable
		//Except Apple
		builder.AddProduct(kProductIDConsumableAllCharacter, ProductType.Consumable, new IDs(){{ kProductNameGooglePlayConsumableAllCharacter, GooglePlay.Name}});
		builder.AddProduct(kProductIDConsumableAdRemove, ProductType.Consumable, new IDs(){{ kProductNameGooglePlayConsumableAdRemove, GooglePlay.Name}});
		builder.AddProduct(kProductIDConsumablePreminumCharacter, ProductType.Consumable, new IDs(){{ kProductNameGooglePlayConsumablePreminumCharacter, GooglePlay.Name}});

		// Initialization runs asynchronously and reports back through OnInitialized or
		// OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized(){
		// Both references must be set, so a half-finished setup counts as not initialized.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}


	public void SetTargetPremiumCharacter(int num){

		n_TargetPremiumCharacter = num;
	}

	public int GetTargetPreminumCharacter(){
		return n_TargetPremiumCharacter;
	}

	//call UI interface function
	public void PurchaseCashItem(int num){  // 숫자로 인앱아이템 구매 실행
		// Codes 0 to 2 buy the 50, 100 and 300 key packs, 3 buys all characters, 4 buys ad removal
		// and 5 buys the premium character. Any other number does nothing.
		b_IsRestoreProcessing = false;

		if(num == 0){
			BuyProductID(kProductIDConsumableKey50);
		}else if(num == 1){
			BuyProductID(kProductIDConsumableKey100);
		}else if(num == 2){
			BuyProductID(kProductIDConsumableKey300);
		}else if(num == 3){
			BuyProductID(kProductIDConsumableAllCharacter);
		}else if(num == 4){
			BuyProductID(kProductIDConsumableAdRemove);
		}else if(num == 5){
			BuyProductID(kProductIDConsumablePreminumCharacter);
		}

	}

	/// <summary>
	/// If the store is not initialized, the UI is told the purchase failed. If it is initialized
	/// but the product is missing or not purchasable, nothing happens. Exceptions are caught and
	/// dropped.
	/// </summary>
	private void BuyProductID(string productId){

		try{
			if (IsInitialized()){
				Product product = m_StoreController.products.WithID(productId);
				if (product != null && product.availableToPurchase){
					m_StoreController.InitiatePurchase(product);

				}else{
				}
			}else{
				if(m_StoreController == null && m_StoreExtensionProvider != null){
				}else if(m_StoreExtensionProvider == null && m_StoreController != null){
				}
				g_UIManagerScript.PurchaseCertificateFail();
			}
		}catch(System.Exception){
		}
	}

	/// <summary>
	/// This does nothing before initialization or on platforms other than iOS and macOS. The
	/// restore callback ignores its result.
	/// </summary>
	public void RestorePurchases(){  // Confirm previously purchased content iOS
		if(!IsInitialized()){
			return;
		}
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer){

			b_IsRestoreProcessing = true;

			var appleExtensions = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			appleExtensions.RestoreTransactions((bool result) => {

			});
		}else{
		}
	}

	//화면에 업데이트해주는 명령
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions){

		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;

		// Rows follow the order of products.all, each taking the next consecutive index.
		foreach (var item in m_StoreController.products.all){
			g_UIManagerScript.SetInappPriceText(n_IndexNum, item.metadata.localizedTitle, item.metadata.localizedPriceString);
			n_IndexNum++;
		}
	}

	public void OnInitializeFailed(InitializationFailureReason error){
	}

	/// <summary>
	/// Only the six registered IDs are matched, and each sends its receipt to HoldReceiptCheck.
	/// Complete is returned for every purchase, matched or not, which tells Unity IAP the
	/// transaction is finished and will not be delivered again.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args){

		if(string.Equals(args.purchasedProduct.definition.id, kProductIDConsumableKey50, StringComparison.Ordinal)){
			g_UIManagerScript.HoldReceiptCheck(args.purchasedProduct.receipt);  // Determine whether the purchase is valid
		}else if(string.Equals(args.purchasedProduct.definition.id, kProductIDConsumableKey100, StringComparison.Ordinal)){
			g_UIManagerScript.HoldReceiptCheck(args.purchasedProduct.receipt);

		}else if(string.Equals(args.purchasedProduct.definition.id, kProductIDConsumableKey300, StringComparison.Ordinal)){
			g_UIManagerScript.ConsoleAppend ("kProductIDConsumableKey300 has receipt :" + args.purchasedProduct.hasReceipt);
			//ID에서 돈을 필요에 의해 받을때 여기서 함수호출
			g_UIManagerScript.HoldReceiptCheck(args.purchasedProduct.receipt);
		}else  if(string.Equals(args.purchasedProduct.definition.id, kProductIDConsumableAdRemove, StringComparison.Ordinal)){
			//ID에서 돈을 필요에 의해 받을때 여기서 함수호출
			g_UIManagerScript.HoldReceiptCheck(args.purchasedProduct.receipt);
		}else  if(string.Equals(args.purchasedProduct.definition.id, kProductIDConsumableAllCharacter, StringComparison.Ordinal)){
			//ID에서 돈을 필요에 의해 받을때 여기서 함수호출
			g_UIManagerScript.HoldReceiptCheck(args.purchasedProduct.receipt);
		}else  if(string.Equals(args.purchasedProduct.definition.id, kProductIDConsumablePreminumCharacter, StringComparison.Ordinal)){
			//ID에서 돈을 필요에 의해 받을때 여기서 함수호출
			g_UIManagerScript.HoldReceiptCheck(args.purchasedProduct.receipt);
		}
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason){
		// Cancelling the pending timeout stops ForceAlertPrograssDone from setting the flag later.
		CancelInvoke("ForceAlertPrograssDone");

		g_UIManagerScript.PurchaseCertificateFail();
	}

	private void OnTransactionsRestored(bool success){
	}

	private void OnDeferred(Product item){
	}


	/// <summary>
	/// The popup is updated every frame until the timeout sets the flag. The only code that sets it
	/// is ForceAlertPrograssDone, so the loop always ends with the failure message.
	/// </summary>
	IEnumerator PurchasePrograssStart(){

		// The UI manager is looked up by name when the inspector reference is missing.
		if(g_UIManagerScript == null && GameObject.Find("UI_Manager_Script") != null){
			g_UIManagerScript = GameObject.Find("UI_Manager_Script").GetComponent<UIManagerGameScene>();
		}

		g_UIManagerScript.AlertPopupPrograssON();

		b_AlertPrograssDone = false;

		// Invoke finds the method by its string name, so renaming ForceAlertPrograssDone would
		// silently break the timeout and the CancelInvoke in OnPurchaseFailed.
		Invoke("ForceAlertPrograssDone", 5.0f);

		while(true){

			if(!b_AlertPrograssDone){
				g_UIManagerScript.AlertPopupProcessing();
			}else{
				g_UIManagerScript.AlertPopupSwitch(1, "Fail to Product. Try again later.");
				break;
			}
			yield return null;
		}

	}

	void ForceAlertPrograssDone(){

		b_AlertPrograssDone = true;
	}
}
