using System;

/// <summary>
/// A lot of the magic box shop: locked until bought, available once its quest is complete.
/// </summary>
[Serializable]
public class ShopElement : BaseLockedObject
{
    public int SaveId;

    /// <summary>
    /// Quest that makes the lot available; none means available from the start.
    /// </summary>
    public string UnlockQuest;

    public bool Available;

    /// <summary>
    /// The lot's price and the currency it is paid in; other currencies read a price of 0.
    /// </summary>
    public int Price;
    public SoftCurrencyType Currency;

    /// <summary>
    /// Set once the lot's skin is on the thing it dresses (a pet the player owns).
    /// </summary>
    public bool skinApplied;

    public ShopElementData Data = new ShopElementData();

    /// <summary>
    /// The skin a location lot puts on its building; none for a lot without one.
    /// </summary>
    public ShopCustomization CreateCustomization()
    {
        return string.IsNullOrEmpty(Data.Building) ? null : new ShopCustomization(Data.Building, Data.Skin);
    }

    public int GetPrice(SoftCurrencyType currency)
    {
        return currency == Currency ? Price : 0;
    }

    public bool IsPurchased()
    {
        return !Locked;
    }

    /// <summary>
    /// A lot not bought yet whose price in that currency the amount covers.
    /// </summary>
    public bool CanPurchase(SoftCurrencyType currency, int amount)
    {
        return !IsPurchased() && Currency == currency && amount >= Price;
    }
}
