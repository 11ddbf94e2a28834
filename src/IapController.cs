/// <summary>
/// In-app purchases through the platform's payment system: Facebook payments in the web build (the
/// Facebook canvas), the mobile store elsewhere.
/// </summary>
public class IapController : MonoSingleton<IapController>
{
    public object PaymentSystem { get; set; }

    protected override void Init()
    {
        base.Init();
        DontDestroyOnLoad(gameObject);
#if UNITY_WEBGL
        PaymentSystem = new FBPaymentSystem();
#else
        PaymentSystem = new MobileStorePaymentSystem();
#endif
    }
}
