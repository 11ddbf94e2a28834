/*
 * Action that runs on Start and on ForceFinish, then finishes. It copies purchased state from one
 * building skin to another: when an entry's old skin is purchased, the new skin is marked
 * purchased. An unpurchased old skin leaves the new one unchanged.
 */
using Assets.Scripts.Core;
using System.Collections.Generic;

public class TransferBuildingStateAction : ScActionBase
{
    public List<BuildingData> DisableDataList = new List<BuildingData>();

    public override void Start()
    {
        base.Start();
        Transfer();
    }

    public override void ForceFinish()
    {
        base.ForceFinish();
        Transfer();
    }

    void Transfer()
    {
        for (int i = 0; i < DisableDataList.Count; i++)
        {
            var data = DisableDataList[i];
            var oldBuilding = GameController.Instance.Locations == null ? null : GameController.Instance.Locations.GetBuildingByName(data.OldBuildingName);
            var newBuilding = GameController.Instance.Locations == null ? null : GameController.Instance.Locations.GetBuildingByName(data.NewBuildingName);
            if (oldBuilding == null || newBuilding == null) continue;
            // Both skin names must exist in their buildings' SkinOptions, because they are indexed
            // without a key check.
            var purchased = oldBuilding.SkinOptions[data.OldSkinName].Purchased;
            if (purchased)
            {
                newBuilding.SkinOptions[data.NewSkinName].Purchased = true;
            }
        }
        Finish();
    }
}
