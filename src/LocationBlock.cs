/*
 * Carries building progress between the running location and a save. UpdateData sorts every
 * runtime building into one of two sub-blocks, Built or Customizeable, by its current state, and
 * ApplyData pushes those sub-blocks back into the runtime buildings. Each building is stored as a
 * save id, the index of its current skin and a bitmask of purchased skin indices. Both directions
 * reach the buildings through GameController.Instance.Locations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameDevWare.Serialization;
using UnityEngine;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<LocationBlock>))]
public class LocationBlock : ISavesData
{
    [ExtendedDataMember("s")]
    public List<LocationSubBlock> SubBlocks { get; set; }

    public void ApplyData()
    {
        if (SubBlocks == null)
            return;

        // Built is applied before Customizeable, so a save id listed under both gets
        // SetInitialState twice, ending with Customizeable.
        ApplyData(Building.State.Built);
        ApplyData(Building.State.Customizeable);
    }

    public void UpdateData()
    {
        // The two sub-blocks are created only on the first save. After that each sub-block is
        // emptied and refilled, so buildings in any other state are not stored.
        if (SubBlocks == null)
        {
            SubBlocks = new List<LocationSubBlock>()
                            {
                                new LocationSubBlock()
                                    {
                                        State = Building.State.Built,
                                        Buildings = new List<LocationSaveItem2>()
                                    },
                                new LocationSubBlock()
                                    {
                                        State = Building.State.Customizeable,
                                        Buildings = new List<LocationSaveItem2>()
                                    }                            
                            };
        }

        for (int i = 0; i < SubBlocks.Count; i++)
        {
            var sb = SubBlocks[i];
            UpdateData(sb);
        }
    }

    private void ApplyData(Building.State state)
    {
        var sb = SubBlocks.FirstOrDefault(x => x.State == state);

        if (sb == null)
            return;

        // Saved buildings with no runtime match are skipped. Skin bits only set Purchased to true
        // and never clear it; for example, BoughtSkins 5 (binary 101) marks options with Index 0
        // and 2.
        for (int i = 0; i < sb.Buildings.Count; i++)
        {
            var savedB = sb.Buildings[i];
            var runtimeB = GameController.Instance.Locations.GetBuildingBySaveID(savedB.SaveId);

            if (runtimeB == null)
                continue;
            
            if (savedB.BoughtSkins != 0)
            {
                foreach (BuildingSkinOption sOption in runtimeB.SkinOptions.Values)
                {
                    int mask = 1 << sOption.Index;
                    if ((savedB.BoughtSkins & mask) == mask)
                        sOption.Purchased = true;
                }
            }

            runtimeB.SetInitialState(state);
            runtimeB.SetInitialSkin(savedB.CurrentSkin);
        }
    }

    private void UpdateData(LocationSubBlock sb)
    {
        sb.Buildings.Clear();
        foreach (var b in GameController.Instance.Locations.GetBuildings())
        {
            Building building = b.Value;
            if (building.CurrentState == sb.State)
            {
                // A building without a current skin is logged and left out of the save entirely.
                if (building.CurrentSkin == null)
                {
                    Debug.LogErrorFormat("Building with id {0} has null skin, ignore save", building.buildingName);
                    continue;
                }

                LocationSaveItem2 item = new LocationSaveItem2();

                item.SaveId = building.saveId;
                var skin = building .GetCurrentBuildingSkin();

                item.CurrentSkin = skin.Index;
                
                foreach (BuildingSkinOption sOption in building.SkinOptions.Values)
                {
                    if (sOption.Purchased)
                    {
                        // Each purchased option sets the bit at its Index; an option with Index 3
                        // adds 8.
                        int mask = 1 << sOption.Index;
                        item.BoughtSkins |= mask;
                    }
                }

                sb.Buildings.Add(item);
            }
        }
    }
}
