using System;

/// <summary>
/// A location lot's skin put on its building.
/// </summary>
public class ShopCustomization
{
    private readonly string _building;
    private readonly string _skin;

    public ShopCustomization(string building, string skin)
    {
        _building = building;
        _skin = skin;
    }

    /// <summary>
    /// Shows the skin on its building (when the location has it), then calls onDone.
    /// </summary>
    public void ReceiveReward(Action onDone)
    {
        Building building = GameController.Instance.Locations.GetBuildingByName(_building);
        if (building != null)
        {
            building.StepProgress(_skin);
        }
        onDone();
    }
}
