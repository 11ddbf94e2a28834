using System;

/// <summary>
/// A product sold through the mobile stores: the game's key and the stores' product id.
/// </summary>
[Serializable]
public class IAPMobileProduct : IIapProduct
{
    public string productKey;

    public string mobileKey;

    public float priceUsd;

    public string MobileKey
    {
        get { return mobileKey; }
    }

    public string HistoryKey
    {
        get { return productKey; }
    }

    public float PriceUsd
    {
        get { return priceUsd; }
    }
}
