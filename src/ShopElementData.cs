using System;

/// <summary>
/// What a shop lot is: its locations and wardrobe category, and for a location lot the building and skin it
/// puts in the garden.
/// </summary>
[Serializable]
public class ShopElementData
{
    public LocationOptions LocationOptions;
    public string Category;
    public string Building;
    public string Skin;
}
