using System;
using Obravel.Logger;

using UnityEngine;
using UnityEngine.Purchasing;

	// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
	public class Purchaser : MonoBehaviour, IStoreListener
	{
		private static IStoreController m_StoreController;          // The Unity Purchasing system.
		private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

		public static string kProductIDConsumable =    "consumable";   // General handle for the consumable product.
		public static string kProductIDNonConsumable =    "nonconsumable";   // General handle for the non-consumable product.
		public static string kProductIDSubscription =  "subscription"; // General handle for the subscription product.

		public void InitializePurchasing(string[] consumableIds, string[] nonConsumableIds)
		{
			// If Purchasing has already been set up, do nothing
			if (IsInitialized())
			{
				return;
			}

			// Create a builder, first passing in a suite of Unity provided stores.
			var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

			// Specify the platform-specific stores to be supported.
			builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");

			// Add a product to sell / restore by way of its identifier, associating the general identifier
			// with its store-specific identifiers.

			foreach (var productIdForConsumableItemType in consumableIds)
			{
				builder.AddProduct(productIdForConsumableItemType, ProductType.Consumable);
			}

			// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration
			// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
			UnityPurchasing.Initialize(this, builder);
		}


		private bool IsInitialized()
		{
			// Only say we are initialized if both the Purchasing references are set.
			return m_StoreController != null && m_StoreExtensionProvider != null;
		}

		public Product ProductById(string productId)
		{
			if (IsInitialized())
			{
				return m_StoreController.products.WithID(productId);
			}
			return null;
		}

		public void BuyProductID(string productId)
		{
			// If Purchasing has been initialized ...
			if (IsInitialized())
			{
				// ... look up the Product reference with the general product identifier and the Purchasing 
				// system's products collection.
				Product product = m_StoreController.products.WithID(productId);

				// If the look up found a product for this device's store and that product is ready to be sold ... 
				if (product != null && product.availableToPurchase)
				{
					Obravel.Logger.Log.i("[Purchaser] Purchasing product asychronously: '{0}'", product.definition.id);
					// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
					// asynchronously.

					m_StoreController.InitiatePurchase(product);
				}
				// Otherwise ...
				else
				{
					// ... report the product look-up failure situation  
					Obravel.Logger.Log.e("[Purchaser] BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			}
			// Otherwise ...
			else
			{
				// ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
				// retrying initiailization.
				Obravel.Logger.Log.e("[Purchaser]BuyProductID FAIL. Not initialized.");
			}
		}


		// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
		// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
		public void RestorePurchases()
		{
			// If Purchasing has not yet been set up ...
			if (!IsInitialized())
			{
				// ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
				Obravel.Logger.Log.e("[Purchaser] RestorePurchases FAIL. Not initialized.");
				return;
			}

			// If we are running on an Apple device ... 
			if (Application.platform == RuntimePlatform.IPhonePlayer ||
			    Application.platform == RuntimePlatform.OSXPlayer)
			{
				// ... begin restoring purchases
				Obravel.Logger.Log.i("[Purchaser] RestorePurchases started ...");

				// Fetch the Apple store-specific subsystem.
				var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
				// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
				// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			    apple.RestoreTransactions((result) =>
			    {
			        Obravel.Logger.Log.i("[Purchaser] RestorePurchases continuing: {0}. If no further messages, no purchases available to restore.", result);
			    });
			}
			// Otherwise ...
			else
			{
				// We are not running on an Apple device. No work is necessary to restore purchases.
				Obravel.Logger.Log.e("[Purchaser] RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
			}
		}


		//  
		// --- IStoreListener
		//

		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			// Purchasing has succeeded initializing. Collect our Purchasing references.
			Obravel.Logger.Log.i("[Purchaser] OnInitialized: PASS");


			// Overall Purchasing system, configured with products for this application.
			m_StoreController = controller;
			// Store specific subsystem, for accessing device-specific store features.
			m_StoreExtensionProvider = extensions;
		}


		public void OnInitializeFailed(InitializationFailureReason error)
		{
			// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
			Obravel.Logger.Log.i("[Purchaser] OnInitializeFailed InitializationFailureReason:{0}", error);
		}

		public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
		{
			// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
			// this reason with the user to guide their troubleshooting actions.
			Obravel.Logger.Log.i("[Purchaser] {0}\n{1}\n{2}\n{3}\n{4}", product.availableToPurchase, product.definition.type, product.hasReceipt, product.metadata, product.transactionID);
			Obravel.Logger.Log.i("[Purchaser] OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason);
			Singleton<PurchasesTool>.Instance.OnPurchaseFail(product.definition.storeSpecificId);
		}

		public void ConfirmPendingPurchase(Product product)
		{
			if (!IsInitialized())
			{
				Obravel.Logger.Log.i("[Purchaser] RestorePurchases FAIL. Not initialized.");
			}
		}

		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
		{
			// A consumable product has been purchased by this user.
            var product = args.purchasedProduct;

            Obravel.Logger.Log.i("[Purchaser] {0}\n{1}\n{2}\n{3}\n{4}", product.availableToPurchase, product.definition.type, product.hasReceipt, product.metadata, product.transactionID);
            Obravel.Logger.Log.i("[Purchaser] ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id);
            
            Singleton<PurchasesTool>.Instance.OnPurchaseCompelete(args.purchasedProduct);
            // Return a flag indicating whether this product has completely been received, or if the application needs 
            // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
            // saving purchased products to the cloud, and when that save is delayed. 
            return PurchaseProcessingResult.Complete;
		}
   }
