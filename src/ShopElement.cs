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

    public ShopElementData Data = new ShopElementData();

    /// <summary>
    /// The skin a location lot puts on its building; none for a lot without one.
    /// </summary>
    public ShopCustomization CreateCustomization()
    {
        return string.IsNullOrEmpty(Data.Building) ? null : new ShopCustomization(Data.Building, Data.Skin);
    }
}
