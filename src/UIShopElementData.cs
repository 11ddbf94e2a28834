using System;

/// <summary>
/// A shop lot as a list or reward shows it: its id (ShopElement.Id), kind and picture.
/// </summary>
[Serializable]
public class UIShopElementData
{
    public string id;
    public ShopElementType shopElementType;
    public AssetBundleSprite AssetBundleSprite;
}
