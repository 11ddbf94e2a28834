/*
 * Action that runs on Start and on ForceFinish, then finishes. It removes listed customization
 * options that have not been purchased from their buildings and hides the matching skin objects.
 */
using Assets.Scripts.Core;
using System.Collections.Generic;
using System.Linq;

public class DisableCustomizationAction : ScActionBase
{
    public List<DisableData> DisableDataList = new List<DisableData>();

    public override void Start()
    {
        base.Start();
        Disable();
    }

    public override void ForceFinish()
    {
        base.ForceFinish();
        Disable();
    }

    void Disable()
    {
        for (int i = 0; i < DisableDataList.Count; i++)
        {
            var data = DisableDataList[i];
            var building = GameController.Instance.Locations == null ? null : GameController.Instance.Locations.GetBuildingByName(data.BuildingName);
            // Entries with a missing building, no skin options or no such option are skipped;
            // purchased options are kept.
            if (building == null || building.SkinOptions == null || !building.SkinOptions.ContainsKey(data.CustomizationName)) continue;
            var name = building.GetCurrentBuildingSkin().Name;
            var purchased = building.SkinOptions[data.CustomizationName].Purchased;
            if (!purchased)
            {
                if (name != data.CustomizationName)
                {
                    DisableCustomization(building, data.CustomizationName);
                }
                else
                {
                    // When the unpurchased option is the skin currently on the building,
                    // MakeCustomizeable runs before the option is removed.
                    building.MakeCustomizeable();
                    DisableCustomization(building, data.CustomizationName);
                }
            }
        }
        Finish();
    }

    void DisableCustomization(Building building, string customizationName)
    {
        if (building == null) return;

        // The skin object is matched by GameObject name. Removing the option and hiding the object
        // are independent steps, so either can happen without the other.
        var customization = building.Object.buildingSkins.FirstOrDefault(x => x.name == customizationName);
        if (building.SkinOptions.ContainsKey(customizationName))
            building.SkinOptions.Remove(customizationName);
        if (customization != null)
            customization.SetActive(false);
    }
}
