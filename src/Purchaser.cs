using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Unity IAP listener. It builds the catalogue, starts purchases, and credits coins or ad removal
/// when the store confirms one.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
	public static Purchaser instance;

	#region Products
	
    // Product identifiers for all products capable of being purchased.
    // Use these handles in the code to reference which product to purchase.  Also use these values when 
    // defining the Product Identifiers on the store.
    public static string kProductIDConsumablePack1  = "com.spiel.bike.pack1";
    public static string kProductIDConsumablePack2  = "com.spiel.bike.pack2";
    public static string kProductIDConsumablePack3  = "com.spiel.bike.pack3";
    public static string kProductIDConsumablePack4  = "com.spiel.bike.pack4";
    public static string kProductIDNonConsumable  	= "com.spiel.bike.noads";
    
    #endregion

    /// <summary>
    /// Static, so a connection made by an earlier instance stays. Start and InitIAP skip setup
    /// while it is set.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
	
	/// <summary>
	/// Filled in OnInitialized. Indexes 0 to 3 are read as packs 1 to 4 and index 4 as no-ads, the
	/// order used in InitializePurchasing.
	/// </summary>
	public List<Product> productsList;
    private IAppleExtensions m_AppleExtensions;
    private IGooglePlayStoreExtensions m_GooglePlayStoreExtensions;

    void Awake()
    {
        instance = this;
    }

    // ---------------------------------------------------------------------------------

    #region Start

    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    // ---------------------------------------------------------------------------------

    public void InitIAP()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
			// The popup is shown only when a new setup starts. Its 2 s timeout reports failure if
			// OnInitialized has not arrived by then.
			IapManager.instance.ShowContactingPopup();

            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    #endregion

    // --------------------------------------------------------------------------------

    #region Purchase Methods

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		
        // Add a product to sell / restore by way of its identifier.
        builder.AddProduct(kProductIDConsumablePack1, ProductType.Consumable);
        builder.AddProduct(kProductIDConsumablePack2, ProductType.Consumable);
        builder.AddProduct(kProductIDConsumablePack3, ProductType.Consumable);
        builder.AddProduct(kProductIDConsumablePack4, ProductType.Consumable);
        
        // Non-Consumable
        builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);

        // Asynchronous. The outcome arrives in OnInitialized or OnInitializeFailed, not on return.
        UnityPurchasing.Initialize(this, builder);
    }
		
    public bool IsInitialized()
    {
		// Both are assigned together in OnInitialized, so this becomes true only after a
		// successful setup.
		return m_StoreController != null && m_StoreExtensionProvider != null;
    }
	
	#endregion

	#region Buy Methods
	
    /// <summary>
    /// Each Buy method is a button handler that plays the click sound, then requests the product by
    /// ID. When not ready, it only logs.
    /// </summary>
    public void BuyConsumablePack1()
    {
    	AudioManager.instance.PlayButtonClickSound();
        BuyProductID(kProductIDConsumablePack1);
    }

    public void BuyConsumablePack2()
    {
    	AudioManager.instance.PlayButtonClickSound();
        BuyProductID(kProductIDConsumablePack2);
    }

    public void BuyConsumablePack3()
    {
    	AudioManager.instance.PlayButtonClickSound();
        BuyProductID(kProductIDConsumablePack3);
    }

    public void BuyConsumablePack4()
    {
    	AudioManager.instance.PlayButtonClickSound();
        BuyProductID(kProductIDConsumablePack4);
    }
    
    public void BuyNonConsumable()
    {
    	AudioManager.instance.PlayButtonClickSound();
        BuyProductID(kProductIDNonConsumable);
    }

    void BuyProductID(string productId)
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
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
    }
    
	#endregion
	
	
	#region Restore Purchases
    
    public void RestorePurchases()
    {
    	AudioManager.instance.PlayButtonClickSound();

        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer || 
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
    #endregion
    
    // --------------------------------------------------------------------------------

    #region Initialized Methods

    // --- IStoreListener
    
    // Initialized
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
        
        // Rebuilt on every successful setup, so it always reflects the latest catalogue.
        productsList = new List<Product>();
        
        // Coin amounts are the leading characters of each description: 4 for packs 1 and 2, 5 for
        // packs 3 and 4. A description starting "1000 coins" shows "1000". Every description must
        // be at least that long.
        foreach(Product m in m_StoreController.products.all)
		{
			productsList.Add(m);
		}
        
        // Call Iap manager and pass the price
        IapManager.instance.OnInitIAP(productsList[0].metadata.localizedDescription.Substring(0, 4),
                                        productsList[1].metadata.localizedDescription.Substring(0, 4),
                                        productsList[2].metadata.localizedDescription.Substring(0, 5),
                                        productsList[3].metadata.localizedDescription.Substring(0, 5),
                                        productsList[0].metadata.localizedPriceString, 
                                        productsList[1].metadata.localizedPriceString, 
                                        productsList[2].metadata.localizedPriceString, 
                                        productsList[3].metadata.localizedPriceString,
                                        productsList[4].metadata.localizedPriceString);
    }
	
	// Failed
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }
	
	#endregion
	
	#region Process Purchased

    // Purchase processing is initiated via BuyProductID. You will eventually see either:
    // – ProcessPurchase with the purchased product inside the PurchaseEventArgs parameter.
    // – OnPurchaseFailed with information regarding why the purchase failed.
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Called for new purchases and, on Apple platforms, for transactions replayed by
        // RestorePurchases.
        Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        
        // Here you can check productID to unlock different features in the game
        
        if(String.Equals(args.purchasedProduct.definition.id, kProductIDConsumablePack1, StringComparison.Ordinal))
        {
        	// Credits the same slice the shop displays, so the granted amount matches the label.
        	// The slice must parse as an int, so "1000" adds 1000 coins.
        	SaveManager.Instance.state.coins += int.Parse(productsList[0].metadata.localizedDescription.Substring(0, 4));
        	// UpdateState writes the save and reloads it before Complete is returned below.
        	SaveManager.Instance.UpdateState();
        }
        else if(String.Equals(args.purchasedProduct.definition.id, kProductIDConsumablePack2, StringComparison.Ordinal))
        {
        	SaveManager.Instance.state.coins += int.Parse(productsList[1].metadata.localizedDescription.Substring(0, 4));
            SaveManager.Instance.UpdateState();
        }
        else if(String.Equals(args.purchasedProduct.definition.id, kProductIDConsumablePack3, StringComparison.Ordinal))
        {
        	// Packs 3 and 4 use five characters, matching their display in OnInitialized.
        	SaveManager.Instance.state.coins += int.Parse(productsList[2].metadata.localizedDescription.Substring(0, 5));
            SaveManager.Instance.UpdateState();
        }
        else if(String.Equals(args.purchasedProduct.definition.id, kProductIDConsumablePack4, StringComparison.Ordinal))
        {
        	SaveManager.Instance.state.coins += int.Parse(productsList[3].metadata.localizedDescription.Substring(0, 5));
            SaveManager.Instance.UpdateState();
        }
        else if(String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {
        	// A flag rather than a count, so a restored or repeated purchase leaves the same
        	// result.
        	SaveManager.Instance.state.removeAds = true;
        	SaveManager.Instance.UpdateState();
        }
        else 
        {
            // Unrecognised IDs still fall through to Complete, so the store treats them as
            // handled.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }
	#endregion
    
    #region On Purchase Failed
    // Failed
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    #endregion
}
