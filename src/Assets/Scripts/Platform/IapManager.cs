/*
 * Wraps Unity IAP for a fixed list of consumable coin products. Awake registers the products under
 * the same ID for Google Play and the Apple App Store, creates a receipt validator, and starts
 * asynchronous initialization with this object as the store listener. After that, control arrives
 * through the IStoreListener callbacks: OnInitialized stores the controller, BuyConsumable starts
 * a purchase, and ProcessPurchase or OnPurchaseFailed receives the result. ProcessPurchase maps
 * the purchased product ID back to its index in itemList and uses that index to choose the jewel
 * amount from DEFINE.JewelAmount. It then saves the data and reports the purchase to Analytics.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ELNOVO.Global;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using ELNOVO.Manager;

namespace ELNOVO.Platform
{
public class IapManager : MonoBehaviour, IStoreListener
{
	public static IapManager Inst = null;
	/// <summary>
	/// The order matters. Each position is both the index callers pass to BuyConsumable and the
	/// index into DEFINE.JewelAmount, so buying coin3 (index 2) credits JewelAmount[2].
	/// </summary>
	static string[] itemList = {"com.valvobex.muscleking.coin1", "com.valvobex.muscleking.coin2", "com.valvobex.muscleking.coin3", "com.valvobex.muscleking.coin4", "com.valvobex.muscleking.coin5"};

	private IStoreController m_Controller;
	private IAppleExtensions m_AppleExtensions;
	private int m_SelectedItemIndex = -1; // -1 == no product
	private bool m_IsGooglePlayStoreSelected;
	
	private string m_LastTransationID;
	private string m_LastReceipt;

	private string m_CloudMoolahUserName;
	private bool m_IsLoggedIn = false;
	private bool m_PurchaseInProgress;


	
	private CrossPlatformValidator validator;
	
	public void Awake()
	{
		Inst = this;
		StandardPurchasingModule module = StandardPurchasingModule.Instance();
		module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(module);

		builder.Configure<IGooglePlayConfiguration>().SetPublicKey ("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
		// True only on Android with Google Play as the selected store. ProcessPurchase uses it to
		// decide whether to validate receipts.
		m_IsGooglePlayStoreSelected = Application.platform == RuntimePlatform.Android && module.androidStore == AndroidStore.GooglePlay;

		for (int i = 0; i < itemList.Length; i++) {
			// Consumable products can be bought again and again. Each one uses its own ID on both
			// stores.
			builder.AddProduct(itemList[i], ProductType.Consumable, new IDs {
				{itemList[i], GooglePlay.Name},
				{itemList[i], AppleAppStore.Name},
			});
		}

		// Builds the validator that ProcessPurchase uses to check receipts, tied to this app's
		// bundle identifier.
		validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

		// Initialization is asynchronous. The result arrives in OnInitialized or in
		// OnInitializeFailed.
		UnityPurchasing.Initialize (this, builder);

	}
	
	public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		m_Controller = controller;
		
		// On Apple platforms we need to handle deferred purchases caused by Apple's Ask to Buy feature.
		// On non-Apple platforms this will have no effect; OnDeferred will never be called.
		m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
		m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);
		
		m_AppleExtensions.RestoreTransactions((result) => {
			if (result) {
			}
		});
		if (m_Controller.products.all.Length > 0) {
			m_SelectedItemIndex = 0;
		}

		LogProductDefinitions();
	}
	
	/// <summary>
	/// Both fields are set only in OnInitialized, so a purchase requested before initialization
	/// finishes reaches the empty else branch and does nothing.
	/// </summary>
	private bool IsInitialized()
	{
		return m_Controller != null && m_AppleExtensions != null;
	}


	/// <summary>
	/// Records the last requested index. ProcessPurchase does not read it and works out the index
	/// from the product ID instead.
	/// </summary>
	int idx;
	public void BuyConsumable( int _idx)
	{
		idx = _idx;
		BuyProductID(itemList[idx]);
	}
	
	private void BuyProductID(string productId)
	{
		try
		{
			if (IsInitialized())
			{
				Product product = m_Controller.products.WithID(productId);
				
				// If the product is unknown to the controller or unavailable, nothing happens and
				// no callback fires.
				if (product != null && product.availableToPurchase)
				{
					Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
					// The result is delivered later, through ProcessPurchase on success or
					// OnPurchaseFailed on failure.
					m_Controller.InitiatePurchase(product);
				}
				else
				{
				}
			}
			else
			{
			}
		}
		
		catch (Exception e) {
			Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
		}
	}	
	
	
	
	
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		m_LastTransationID = e.purchasedProduct.transactionID;
		m_LastReceipt = e.purchasedProduct.receipt;
		
		m_PurchaseInProgress = false;
		
		// Receipts are validated only on Google Play and Apple platforms. On any other platform,
		// execution goes straight to crediting the product.
		if (m_IsGooglePlayStoreSelected || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.tvOS)
		{

			try {
				var result = validator.Validate(e.purchasedProduct.receipt);
				// For informational purposes, we list the receipt(s)
				Debug.Log("Receipt is valid. Contents:");
				foreach (IPurchaseReceipt productReceipt in result) {
					Debug.Log(productReceipt.productID);
					Debug.Log(productReceipt.purchaseDate);
					Debug.Log(productReceipt.transactionID);
					
					GooglePlayReceipt google = productReceipt as GooglePlayReceipt;
					if (null != google) {
						Debug.Log(google.purchaseState);
						Debug.Log(google.purchaseToken);
					}
					
					AppleInAppPurchaseReceipt apple = productReceipt as AppleInAppPurchaseReceipt;
					if (null != apple) {
						Debug.Log(apple.originalTransactionIdentifier);
						Debug.Log(apple.subscriptionExpirationDate);
						Debug.Log(apple.cancellationDate);
						Debug.Log(apple.quantity);
					}
				}
			} catch (IAPSecurityException) {
				Debug.Log("Invalid receipt, not unlocking content");
				// An invalid receipt is still answered with Complete, so the store closes the
				// transaction without the jewels being credited.
				return PurchaseProcessingResult.Complete;

			}
		}

		// IndexOf returns -1 for an ID that is not in itemList. The upper bound check keeps the
		// index inside DEFINE.JewelAmount.
		int productIdx = Array.IndexOf(itemList, e.purchasedProduct.definition.id);
		if (productIdx < 0 || productIdx >= DEFINE.JewelAmount.Length) {
			Debug.Log("Unknown product, not unlocking content: " + e.purchasedProduct.definition.id);
			return PurchaseProcessingResult.Complete;
		}

		SoundMgr.Inst.PlaySFX(SOUND.SFX_COIN);
		GLOBAL.iJewel += DEFINE.JewelAmount[productIdx];

		Prj.UI.UiMgr.Inst.SetJewel();
		DataMgr.Inst.SaveData();

		Analytics.Inst.onIapCompleted(productIdx);
		// GLOBAL.bTouch is set to true here and also in OnPurchaseFailed, so it ends up true on
		// both outcomes.
		GLOBAL.bTouch = true;

		// Returning Complete tells the store the purchase has been handled.
		return PurchaseProcessingResult.Complete;
	}
	
	public void OnPurchaseFailed (Product item, PurchaseFailureReason r )
	{
		Debug.Log("Purchase failed: " + item.definition.id);
		Debug.Log(r);
		GLOBAL.bTouch = true;
		m_PurchaseInProgress = false;
	}
	
	
	public void OnInitializeFailed (InitializationFailureReason error)
	{
		Debug.Log("Billing failed to initialize!");
		switch (error)
		{
		case InitializationFailureReason.AppNotKnown:
			Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
			break;
		case InitializationFailureReason.PurchasingUnavailable:
			// Ask the user if billing is disabled in device settings.
			Debug.Log("Billing disabled!");
			break;
		case InitializationFailureReason.NoProductsAvailable:
			// Developer configuration error; check product metadata.
			Debug.Log("No products available for purchase!");
			break;
		}
	}
	
	private void OnTransactionsRestored(bool success)
	{
		Debug.Log("Transactions restored.");
	}
	
	private void OnDeferred(Product item)
	{
		Debug.Log("Purchase deferred: " + item.definition.id);
	}
	
	/// <summary>
	/// Records in m_IsLoggedIn whether the login succeeded, and logs the state together with the
	/// error message.
	/// </summary>
	public void LoginResult(LoginResultState state, string errorMsg)
	{
		if (state == LoginResultState.LoginSucceed) {
			m_IsLoggedIn = true;
		}
		else
		{
			m_IsLoggedIn = false;
		}
		Debug.Log("LoginResult: state: " + state.ToString() + " errorMsg: " + errorMsg);
	}

	public void RegisterSucceeded(string cmUserName)
	{
		Debug.Log("RegisterSucceeded: cmUserName = " + cmUserName);
		m_CloudMoolahUserName = cmUserName;
	}
	
	public void RegisterFailed(FastRegisterError error, string errorMessage)
	{
		Debug.Log("RegisterFailed: error = " + error.ToString() + ", errorMessage = " + errorMessage);
	}

	private void LogProductDefinitions()
	{
		var products = m_Controller.products.all;
		foreach (var product in products)
		{
		}
	}	

}
}
