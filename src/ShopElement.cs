using System;

/// <summary>
/// A lot of the magic box shop: locked until bought, available once its quest is complete.
/// </summary>
[Serializable]
public class ShopElement
{
    public string Id;

    public int SaveId;

    /// <summary>
    /// Quest that makes the lot available; none means available from the start.
    /// </summary>
    public string UnlockQuest;

    public bool Available;

    public bool Locked = true;

    /// <summary>
    /// Set once the lot's skin is on the thing it dresses (a pet the player owns).
    /// </summary>
    public bool skinApplied;

    /// <summary>
    /// The lot's price, in one currency.
    /// </summary>
    public int Price;
    public SoftCurrencyType Currency;

    /// <summary>
    /// 0 in any other currency than the lot's.
    /// </summary>
    public int GetPrice(SoftCurrencyType currency)
    {
        return currency == Currency ? Price : 0;
    }
}
