/// <summary>
/// The extra reward of an event, given when its offer is complete: the first of its skins the
/// player does not own yet.
/// </summary>
public class CustomizationExtraRewardPart : EventPart
{
    public UIShopElementData[] skins = new UIShopElementData[0];

    /// <summary>
    /// Null once the player owns every skin.
    /// </summary>
    public UIShopElementData CurrentSkin
    {
        get { return System.Array.Find(skins, x => !GetShopElement(x).IsPurchased()); }
    }

    public void GiveReward()
    {
        UIShopElementData skin = CurrentSkin;
        if (skin != null)
        {
            GetShopElement(skin).Locked = false;
        }
    }

    private static ShopElement GetShopElement(UIShopElementData data)
    {
        return MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(data.id);
    }
}
