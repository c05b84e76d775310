using System;
using UnityEngine;
using UnityEngine.Purchasing;
 
/// <summary>
/// Wraps Unity IAP for four non-consumable products and routes each purchase to GameStats.
/// </summary>
public class InAppPurchases : MonoBehaviour, IStoreListener {
    /// <summary>
    /// These ids must match the store product ids exactly. ProcessPurchase compares them ordinally,
    /// so case matters.
    /// </summary>
    public static string SKU_PURCHASE_ALL_DECORATION   = "com.rallenor.high.school.secret.admirer.alldecorationsunlock";
    public static string SKU_PURCHASE_ALL_LEVELS     = "com.rallenor.high.school.secret.admirer.alllevelsunlock";
    public static string SKU_PURCHASE_FULL_VERSION = "com.rallenor.high.school.secret.admirer.everythingunlock";
    public static string SKU_PURCHASE_REMOVEADS    = "com.rallenor.high.school.secret.admirer.removeads";

    private static InAppPurchases instance;
    /// <summary>
    /// Static, so the store connection outlives this component. Start only initializes while the
    /// controller is still null.
    /// </summary>
    static IStoreController m_StoreController;          // The Unity Purchasing system.
    static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    static Action<bool> cw;
    /// <summary>
    /// Lazily finds the scene instance. Returns null when none exists.
    /// </summary>
    public static InAppPurchases Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType(typeof(InAppPurchases)) as InAppPurchases;
            }
            return instance;
        }
    }
    // Use this for initialization
    void Start() {
        if (m_StoreController == null) {
            InitializePurchasing();
        }
    }
    public void InitializePurchasing() {
        if (IsInitialized()) {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
 
        //PURCHASING SECTION
        builder.AddProduct(SKU_PURCHASE_ALL_DECORATION, ProductType.NonConsumable);
        builder.AddProduct(SKU_PURCHASE_ALL_LEVELS, ProductType.NonConsumable);
        builder.AddProduct(SKU_PURCHASE_FULL_VERSION, ProductType.NonConsumable);
        builder.AddProduct(SKU_PURCHASE_REMOVEADS, ProductType.NonConsumable);

        // Initialization is asynchronous. The result arrives in OnInitialized or
        // OnInitializeFailed, and until then IsInitialized stays false.
        UnityPurchasing.Initialize(this, builder);
    }
    private bool IsInitialized() {
        // Both references are set together in OnInitialized, so checking both guards every later
        // store call.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    //Purchasing initialize
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }
    //On all purchases successfull
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
        //Retrieve the purchased product
        if (String.Equals(args.purchasedProduct.definition.id, SKU_PURCHASE_ALL_DECORATION, StringComparison.Ordinal)) {
            // Each unlock only writes fixed values. A product delivered again, for example through
            // RestorePurchases, leaves the same state. This needs GameManager.Instance and its
            // gameStats to exist when the callback runs.
            GameManager.Instance.gameStats.UnlockAllDecorations();          
            Debug.Log(SKU_PURCHASE_ALL_DECORATION + " Purchased Successfully.");
        }
        // Separate ifs are fine, since the ids are distinct and an id matches at most one branch.
        // An unknown id changes nothing but is still completed.
        if (String.Equals(args.purchasedProduct.definition.id, SKU_PURCHASE_ALL_LEVELS, StringComparison.Ordinal)) {
            GameManager.Instance.gameStats.UnlockAllLevels();
            Debug.Log(SKU_PURCHASE_ALL_LEVELS + " Purchased Successfully.");
        }
        if (String.Equals(args.purchasedProduct.definition.id, SKU_PURCHASE_FULL_VERSION, StringComparison.Ordinal)) {
            GameManager.Instance.gameStats.UnlockEverything();
            Debug.Log(SKU_PURCHASE_FULL_VERSION + " Purchased Successfully.");
        }
        if (String.Equals(args.purchasedProduct.definition.id, SKU_PURCHASE_REMOVEADS, StringComparison.Ordinal)) {
            GameManager.Instance.gameStats.AdsRemoved = "True";
            Debug.Log(SKU_PURCHASE_REMOVEADS + " Purchased Successfully.");
        }
        
        // Complete tells Unity IAP the purchase is finished and should not be delivered again. The
        // unlocks above have already run by this point.
        return PurchaseProcessingResult.Complete;
    }
    //Payment failure
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user.
        Debug.Log(String.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
    //Initialize failure
    public void OnInitializeFailed(InitializationFailureReason error) {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    //In app purchase methods
    void BuyProductID(string productId) {
        if (IsInitialized()) {           
            // WithID gives null for an id not registered in InitializePurchasing, which the check
            // below handles.
            Product product = m_StoreController.products.WithID(productId);
           
            if (product != null && product.availableToPurchase) {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // Returns at once. The outcome comes later through ProcessPurchase or
                // OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product);
            } else {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
 
   
    public void purchaseAllDecoration() {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(SKU_PURCHASE_ALL_DECORATION);
    }
 
    public void purchaseAllLevels() {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(SKU_PURCHASE_ALL_LEVELS);
    }

    public void purchaseFullVersion() {
        BuyProductID(SKU_PURCHASE_FULL_VERSION);
    }

    public void purchaseRemoveAds() {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(SKU_PURCHASE_REMOVEADS);
    }

 
    // Restore purchases
    // Notifies the user's platform store to log in if the user is not already logged in. This will present a native OS OAuth dialog.
    /// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google.
    /// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases() {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized()) {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            // Restoring without a controller does nothing. The caller must retry after
            // initialization succeeds.
            return;
        }
 
        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer) {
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
        else {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
 
}
