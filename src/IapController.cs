using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The game's store: its products, bought through the platform's billing (here the billing
/// stand-in, which pays only when a test has set it paid). PaymentSystem is the platform's: Facebook
/// payments in the web build (the Facebook canvas), the mobile store elsewhere.
/// </summary>
public class IapController : MonoSingleton<IapController>
{
    public const string PRODUCTS_PATH = "IapProducts";

    public IapProductsStorage ProductsStorage { get; private set; }

    public object PaymentSystem { get; set; }

    protected override void Init()
    {
        base.Init();
        ProductsStorage = Resources.Load<IapProductsStorage>(PRODUCTS_PATH);
        if (ProductsStorage == null)
        {
            ProductsStorage = ScriptableObject.CreateInstance<IapProductsStorage>();
        }
#if UNITY_WEBGL
        PaymentSystem = new FBPaymentSystem();
#else
        PaymentSystem = new MobileStorePaymentSystem();
#endif
    }

    /// <summary>
    /// The callback gets SUCCESS once the store has taken the payment, FAILED otherwise; only mobile
    /// store products can be bought. A paid purchase's receipt waits in the mobile store for the game
    /// server's validation.
    /// </summary>
    public void BuyProductID(IIapProduct product, Action<IIapProduct, TXN_RESULT> callback)
    {
        IAPMobileProduct mobileProduct = product as IAPMobileProduct;
        bool paid = mobileProduct != null && Billing.Purchase(mobileProduct.MobileKey);
        MobileStorePaymentSystem store = PaymentSystem as MobileStorePaymentSystem;
        if (paid && store != null)
        {
            store.PendingReceipts.Enqueue(Billing.Receipt(mobileProduct.MobileKey));
        }
        callback(product, paid ? TXN_RESULT.SUCCESS : TXN_RESULT.FAILED);
    }
}
