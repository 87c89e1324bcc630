using UnityEngine;
using UnityEngine.Purchasing;
using System;
using System.Collections.Generic;


/// <summary>
/// Unity IAP listener. The controller and extension provider are static, so initialization done by
/// one instance is seen by any later one.
/// </summary>
public class InAppPurchaseManager : MonoBehaviour, IStoreListener
{

	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;

	[Header ("** Enter your InApps Here **")]
	public List<InAppHandler> currentInApps = new List<InAppHandler> ();

	private InAppHandler  inAppHandler;


	[Serializable]
	public class InAppHandler
	{
		[Header ("** Name your In-App Description **")]
		[Tooltip ("Place your In-App Description here do not place your In-App Id here.")]
		public string
			inAppName;

		[Header ("** Your In-App Id **")]
		[Tooltip ("Place only your In-App Id here.")]
		public string
			inAppID;

		[Header ("** Select your In-App Id type **")]
		[Tooltip ("Consumable = Pay everytime i.e. Buying Coins or Coin Packs\n" +
		"NonConsumable = Pay once i.e. Remove Ads or Unlock Everything")]
		public InAppTypes
			inAppTypes;

		public enum InAppTypes
		{
			Consumable,
			NonConsumable
		}
	}

	public delegate void onPurchaseSucessFull ();

	public static event
	onPurchaseSucessFull
		PurchaseSucessFull;


	string
		buyingID;

	public static InAppPurchaseManager
		inAppManager;

	void Awake ()
	{
		if (inAppManager == null) {
			inAppManager = this;	
		} else {
			Destroy (this.gameObject);
		}
		DontDestroyOnLoad (this.gameObject);
	}

	// Use this for initialization
	void Start ()
	{
	
		if (m_StoreController == null) {
			// Begin to configure our connection to Purchasing
			InitializePurchasing ();
		}

	}

	public void InitializePurchasing ()
	{
		if (IsInitialized ()) {
			return;
		}


		var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());

		// Each entry registers its store ID with the product type chosen in the inspector.
		for (int i = 0; i < currentInApps.Count; i++) {
			
			// Based on In-App Types by Consumable or NonConsumable.
			if (currentInApps [i].inAppTypes == InAppHandler.InAppTypes.Consumable) {
				builder.AddProduct (currentInApps [i].inAppID, ProductType.Consumable);
			} else if (currentInApps [i].inAppTypes == InAppHandler.InAppTypes.NonConsumable) {
				builder.AddProduct (currentInApps [i].inAppID, ProductType.NonConsumable);
			}
		}


		// Asynchronous. OnInitialized or OnInitializeFailed follows, and until OnInitialized runs,
		// buying and restoring are refused.
		UnityPurchasing.Initialize (this, builder);
	}

	private bool IsInitialized ()
	{
		// Both are assigned together in OnInitialized.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyProduct (string id)
	{
		BuyProductID (id);
	}

	void BuyProductID (string productId)
	{
		if (IsInitialized ()) {
			Product product = m_StoreController.products.WithID (productId);

			// Unknown IDs and products not available for purchase are logged and not bought.
			if (product != null && product.availableToPurchase) {
				Debug.Log (string.Format ("Purchasing product asychronously: '{0}'", product.definition.id));
				// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
				m_StoreController.InitiatePurchase (product);
			} else {
				Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		} else {
			// ... report the unavailability of purchases.
			Debug.Log ("BuyProductID FAIL. Not initialized.");
		}
	}

	/// <summary>
	/// Restoring is requested only on Apple platforms. Restored products arrive through
	/// ProcessPurchase and raise PurchaseSucessFull just like new purchases.
	/// </summary>
	public void RestorePurchases ()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized ()) {
			// ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
			Debug.Log ("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
		    Application.platform == RuntimePlatform.OSXPlayer) {
			// ... begin restoring purchases
			Debug.Log ("RestorePurchases started ...");

			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions> ();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions ((result) => {
				// The first phase of restoration. If no more responses are received on ProcessPurchase then 
				// no purchases are available to be restored.
				Debug.Log ("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		} else {
			// We are not running on an Apple device. No work is necessary to restore purchases.
			Debug.Log ("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	// ************* IStoreListener Methods *************
	public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect the Store-specific Purchasing 
		// subsystems.
		Debug.Log ("OnInitialized: PASS");

		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;
	}

	public void OnInitializeFailed (InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing 
		// this reason with the user.
		Debug.Log ("OnInitializeFailed InitializationFailureReason:" + error);
	}

	/// <summary>
	/// Every processed product, restored ones included, records its ID and raises
	/// PurchaseSucessFull, and subscribers call getBuyingId to learn which one it was. Returning
	/// Complete tells the store the purchase is finished, so it is not delivered again.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args)
	{
		setBuyingId (args.purchasedProduct.definition.id);


		PurchaseSucessFull ();

		return PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// Holds only the most recently processed ID.
	/// </summary>
	public string getBuyingId ()
	{
		return buyingID;
	}

	void setBuyingId (string temp)
	{
		buyingID = temp;
	}

	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user.
		Debug.Log (string.Format ("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}

}
