/*
 * Keeps a single Purchaser alive across scenes and sells the ad removal. Start registers the
 * product and initializes IAP with this object as the listener. OnInitialized stores the
 * controller that BuyRemoveAds needs. ProcessPurchase saves RemoveAds = 1, which PlayingUI checks
 * before showing an interstitial, and removes the banner.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Persists across scenes as a single instance and sells the non-consumable ad removal.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    const string removeAdsProductId = "remove_ads";
    public static Purchaser instance;
    IStoreController storeController;

    void Start()
    {
        // A copy made by a later load of the main menu destroys itself, so the first instance
        // stays the only listener.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(removeAdsProductId, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyRemoveAds()
    {
        // storeController stays null until OnInitialized has run; a purchase before then throws.
        storeController.InitiatePurchase(removeAdsProductId);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("store initialization failed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (args.purchasedProduct.definition.id == removeAdsProductId)
        {
            PlayerPrefs.SetInt("RemoveAds", 1);
            GameObject.Find("AdManager").GetComponent<AdManager>().DestroyBanner();
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("purchase of " + product.definition.id + " failed: " + reason);
    }
}
