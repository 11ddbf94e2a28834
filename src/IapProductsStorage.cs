using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The store's products, read from Resources/IapProducts.
/// </summary>
public class IapProductsStorage : ScriptableObject
{
    public List<IAPMobileProduct> products = new List<IAPMobileProduct>();

    /// <summary>
    /// Null when no product has the key (an empty key included).
    /// </summary>
    public IIapProduct GetItemByProductKey(string productKey)
    {
        return products.Find(x => x.productKey == productKey);
    }
}
