using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases: initialises the store with the purchase ids of ConfigPurchase and buys
/// consumables, reporting the outcome to the caller.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    public static Purchaser instance;
    /// <summary>
    /// Null until the store has initialised; without it every purchase fails at once.
    /// </summary>
    public static IStoreController m_StoreController;

    private string idProductBuying;
    private Action<bool> callBackBuy;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (m_StoreController == null)
        {
            StartCoroutine(InitializePurchasing());
        }
    }

    /// <summary>
    /// Waits for ConfigPurchase to be loaded, then registers each distinct pay_dolla_id as a
    /// consumable.
    /// </summary>
    private IEnumerator InitializePurchasing()
    {
        yield return new WaitUntil(() => ConfigManager.configPurchase != null);
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string id in ConfigManager.configPurchase.records.Select(x => x.pay_dolla_id).Where(x => !string.IsNullOrEmpty(x)).Distinct())
        {
            builder.AddProduct(id, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Calls back false at once when there is no store or the product cannot be bought; otherwise
    /// the store's answer for this product calls back.
    /// </summary>
    public void BuyConsumable(string productId, Action<bool> callBack)
    {
        if (m_StoreController == null)
        {
            callBack(false);
            return;
        }
        Product product = m_StoreController.products.WithID(productId);
        if (product == null || !product.availableToPurchase)
        {
            callBack(false);
            return;
        }
        idProductBuying = productId;
        callBackBuy = callBack;
        m_StoreController.InitiatePurchase(product);
    }

    private void EndBuy(bool isSucceed)
    {
        Action<bool> callBack = callBackBuy;
        callBackBuy = null;
        idProductBuying = null;
        callBack(isSucceed);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Purchaser: store initialisation failed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (callBackBuy != null && e.purchasedProduct.definition.id == idProductBuying)
        {
            EndBuy(true);
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("Purchaser: purchase of " + product.definition.id + " failed: " + failureReason);
        if (callBackBuy != null && product.definition.id == idProductBuying)
        {
            EndBuy(false);
        }
    }
}
