using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Unity IAP listener for a non-consumable remove-ads product and a consumable tips product.
/// </summary>
public class IAP : MonoBehaviour, IStoreListener
{
    public static IAP instance { get; private set; }

    private IStoreController m_StoreController; //  The Unity Purchasing system.
    private IExtensionProvider m_StoreExtensionProvider; //  The store-specific Purchasing subsystems.

    /// <summary>
    /// Both ids are added with no store-specific ids, so they must match the ids set up in each
    /// store.
    /// </summary>
    private const string kProductIDRemoveAD = "com.zenbetix.logicsudoku.removeads";     //SKU
    private const string kProductIDTipsItem = "com.zenbetix.logicsudoku.tips";

    //For restore button display
    public Button removeADButton;
    public Button restoreButton;

    BuyComplete buyCompleteCallBack;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        if (AdsManager.instance.ad_removed)
        {
            if (removeADButton != null)
            {
                removeADButton.gameObject.SetActive(false);
            }
            if (restoreButton != null)
            {
                restoreButton.gameObject.SetActive(false);
            }
        }

        if (m_StoreController == null)
        {
            Debug.Log("--start InitializePurchasing");
            //Begin to configure our connection to Purchasing
            InitializePurchasing();
        }

        // The callback runs here only if SetBuyComplete was called before Start.
        if(AdsManager.instance.ad_removed)
        {
            if(buyCompleteCallBack != null)
            {
                buyCompleteCallBack();
            }
        }
    }

    //=======public call to buy item -- START
    public void BuyTipsItem()
    {
        BuyProductID(kProductIDTipsItem);
    }


    /// <summary>
    /// Replaces any earlier callback. It runs after a remove-ads purchase, and at Start when ads
    /// are already removed.
    /// </summary>
    public void SetBuyComplete(BuyComplete callback)
    {
        buyCompleteCallBack = callback;
    }


    public void Remove_Ads()
    {
        BuyProductID(kProductIDRemoveAD);
    }
    //=======public call to buy item -- END

    private void remove_ads_success_cb()
    {
        BuyUICallback.instance.LoadingInactive();

        // Must come before SaveAdRemove, since RemoveADBanner returns early once ad_removed is
        // true and the banner would stay on screen.
        AdsManager.instance.RemoveADBanner();
        AdsManager.instance.SaveAdRemove();
        if (Common.instance.isChineseLanguage() == 0)
        {
            BuyUICallback.instance.PopTip("success");
        }
        else
        {
            BuyUICallback.instance.PopTip("成功");
        }

        if(buyCompleteCallBack != null)
        {
            buyCompleteCallBack();
        }

        if (removeADButton != null)
        {
            Debug.Log("IAP remove button ");
            removeADButton.gameObject.SetActive(false);
        }
        if (restoreButton != null)
        {
            restoreButton.gameObject.SetActive(false);
        }
    }

    private void buy_fail_cb()
    {
        Debug.Log("IAP fail ");
        if (Common.instance.isChineseLanguage() == 0)
        {
            BuyUICallback.instance.PopTip("fail");
        }
        else
        {
            BuyUICallback.instance.PopTip("失败");
        }

        BuyUICallback.instance.LoadingInactive();
    }


    /// <summary>
    /// Returns at once when already initialized. Otherwise setup runs asynchronously and ends in
    /// OnInitialized or OnInitializeFailed.
    /// </summary>
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        //Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        //Add a product to sell / restore by way of its identifier, associating the general identifier
        //with its store-specific identifiers.
        builder.AddProduct(kProductIDRemoveAD, ProductType.NonConsumable);
        builder.AddProduct(kProductIDTipsItem, ProductType.Consumable);

        print("builder.products.Count is: " + builder.products.Count);

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    private void BuyProductID(string productId)
    {
        Debug.LogFormat("-productId {0}",productId);
        // The loading view stays up until a callback hides it. Both failure paths here hide it
        // through buy_fail_cb.
        BuyUICallback.instance.LoadingActive();
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            Debug.LogFormat("-BuyProductID {0}", product != null ? product.definition.id : "null");
            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                buy_fail_cb();
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
            buy_fail_cb();
        }
    }

    /// <summary>
    /// Works only on Apple platforms. A restored remove-ads purchase arrives through
    /// ProcessPurchase like a new purchase.
    /// </summary>
    public void Restore_IAP()
    {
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
            apple.RestoreTransactions((result) =>
            {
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

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Hides the loading view that a buy may have shown before setup finished.
        BuyUICallback.instance.LoadingInactive();
        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Every branch returns Complete, so the store does not deliver the purchase again. Granting
    /// must finish inside this call.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {

        if (String.Equals(args.purchasedProduct.definition.id, kProductIDRemoveAD, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            remove_ads_success_cb();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDTipsItem, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            ButtonManager.instance.PurchaseCallBack();
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            buy_fail_cb();
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;

    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

        // A duplicate transaction on remove-ads means it is already owned, so it is granted unless
        // ads are already removed.
        if (product.definition.storeSpecificId.Equals(kProductIDRemoveAD) && failureReason.ToString().Equals("DuplicateTransaction"))
        {
            if (!AdsManager.instance.ad_removed)
            {
                remove_ads_success_cb();
            }
            return;
        }
        buy_fail_cb();
    }

}
