using System;

/// <summary>
/// The lots of one shop category, in the order shown.
/// </summary>
[Serializable]
public class CategoryData
{
    public UIShopElementData[] data = new UIShopElementData[0];
}
