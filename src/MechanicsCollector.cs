/*
 * Works out which mechanics a level uses from its FieldDataSO and turns them into a sorted list of
 * names joined by semicolons. CollectMechanics looks at the goal color ids, the lizard, butterfly
 * and nut goal settings, and the element data types in every slot. AddMechanic drops duplicates,
 * so different checks can report the same name. If a slot check reports a mistake, the level id is
 * logged as an error. The name list is never cleared, so calling CollectMechanics again on the
 * same instance adds to the earlier results.
 */
using System.Collections.Generic;
using System.Text;
using Match3Engine;
using Match3Level;
using UnityEngine;

public class MechanicsCollector
{
    /// <summary>
    /// Set by IsAnyCellData when a slot check reports a mistake. Reset at the start of each
    /// CollectMechanics call.
    /// </summary>
    private bool _hasMistake;
    private List<string> _mechanics = new List<string>();
    
    public MechanicsCollector()
    {
    }

    /// <summary>
    /// Sorts the list in place and joins it with ';' and no trailing separator. For example, [Nut,
    /// Ice, Block] gives "Block;Ice;Nut". An empty list gives an empty string.
    /// </summary>
    public string MechanicsToString()
    {
        _mechanics.Sort();
        
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < _mechanics.Count; i++)
        {
            sb.Append(_mechanics[i]);
            if (i < _mechanics.Count - 1)
            {
                sb.Append(";");
            }
        }
        
        return sb.ToString();
    }

    /// <summary>
    /// Returns the live list, not a copy. After MechanicsToString it is in sorted order.
    /// </summary>
    public List<string> GetMechanics()
    {
        return _mechanics;
    }
    
    public void CollectMechanics(FieldDataSO fieldData)
    {
        // Null field data leaves the list and the mistake flag unchanged.
        if (fieldData == null)
        {
            return;
        }

        _hasMistake = false;

        for (int i = 0; i < fieldData.goals.Length; i++)
        {
            if(fieldData.goals[i].colorId == (int)ChipType.Jam)
            {
                AddMechanic("Juice");
            }
            else if (fieldData.goals[i].colorId == (int)ChipType.Nut)
            {
                AddMechanic("Nut");
            }
            else if (fieldData.goals[i].colorId == (int)ChipType.Umbrella)
            {
                AddMechanic("Umbrella");
            }
            else if (fieldData.goals[i].colorId == (int)ChipType.PhoneCase)
            {
                AddMechanic("Cellphone");
            }
            else if (fieldData.goals[i].colorId >= (int)ChipType.BerrySimpleStar && fieldData.goals[i].colorId <= (int)ChipType.BerryBip)
            {
                AddMechanic("BerryWS");
            }
            else if (fieldData.goals[i].colorId == (int)ChipType.Snail)
            {
                AddMechanic("Snail");
            }
        }

        if (fieldData.lizardSettings != null && fieldData.lizardSettings.IsGoalActive())
        {
            AddMechanic("Lizard");
        }

        if (fieldData.butterflySettings != null && fieldData.butterflySettings.IsGoalActive())
        {
            AddMechanic("Butterfly");
        }
        
        // The same name "Nut" can come from a goal id, from the nuts settings and from cell data.
        // AddMechanic keeps only one.
        if (fieldData.nutsSettings != null && fieldData.nutsSettings.IsGoalActive())
        {
            AddMechanic("Nut");
        }

        // The order of these checks does not change the result, because MechanicsToString sorts
        // the names.
        if (IsAnyCellData<ColorBottleElementData>(fieldData))
        {
            AddMechanic("ColorBottle");
        }

        if (IsAnyCellData<JamElementData>(fieldData))
        {
            AddMechanic("Juice");
        }

        if (IsAnyCellData<BerryWSElementData>(fieldData))
        {
            AddMechanic("BerryWS");
        }

        if (IsAnyCellData<ColorBlockElementData>(fieldData))
        {
            AddMechanic("ColorBlock");
        }

        if (IsAnyCellData<BlockElementData>(fieldData))
        {
            AddMechanic("Block");
        }

        if (IsAnyCellData<IceElementData>(fieldData))
        {
            AddMechanic("Ice");
        }

        if (IsAnyCellData<NutElementData>(fieldData))
        {
            AddMechanic("Nut");
        }

        if (IsAnyCellData<RopeElementData>(fieldData))
        {
            AddMechanic("LockAbility");
        }

        if (IsAnyCellData<TransporterElementData>(fieldData))
        {
            AddMechanic("Transporter");
        }

        if (IsAnyCellData<FruitBoxElementData>(fieldData))
        {
            AddMechanic("FruitBox");
        }

        if (IsAnyCellData<WallElementData>(fieldData))
        {
            AddMechanic("Wall");
        }

        if (IsAnyCellData<AddMoveElementData>(fieldData))
        {
            AddMechanic("Cap");
        }

        if (IsAnyCellData<PortalElementData>(fieldData))
        {
            AddMechanic("Portal");
        }

        if (IsAnyCellData<GroundElementData>(fieldData))
        {
            AddMechanic("Ground");
        }

        if (IsAnyCellData<SoilElementData>(fieldData))
        {
            AddMechanic("Soil");
        }

        if (IsAnyCellData<WaterElementData>(fieldData))
        {
            AddMechanic("Water");
        }

        if (IsAnyCellData<AnimalElementData>(fieldData))
        {
            AddMechanic("Animal");
        }

        if (IsAnyCellData<UmbrellaElementData>(fieldData))
        {
            AddMechanic("Umbrella");
        }

        if (IsAnyCellData<CellphoneElementData>(fieldData))
        {
            AddMechanic("Cellphone");
        }

        if (IsAnyCellData<CraigsChestElementData>(fieldData))
        {
            AddMechanic("CraigsChest");
        }

        if (IsAnyCellData<AlarmClockElementData>(fieldData))
        {
            AddMechanic("AlarmClock");
        }

        // The reported name differs from the element type name. The string here is the name that
        // gets sent.
        if (IsAnyCellData<PopcornBagElementData>(fieldData))
        {
            AddMechanic("PopcornBox");
        }

        if (IsAnyCellData<ToasterElementData>(fieldData))
        {
            AddMechanic("Toaster");
        }

        if (IsAnyCellData<CoffeeTrayElementData>(fieldData))
        {
            AddMechanic("CoffeeTray");
        }

        if (IsAnyCellData<BoatElementData>(fieldData))
        {
            AddMechanic("Boat");
        }

        if (IsAnyCellData<CandleElementData>(fieldData))
        {
            AddMechanic("Candle");
        }

        if (IsAnyCellData<MossElementData>(fieldData))
        {
            AddMechanic("Moss");
        }

        if (IsAnyCellData<StatueElementData>(fieldData))
        {
            AddMechanic("Statue");
        }

        if (IsAnyCellData<IcebergElementData>(fieldData))
        {
            AddMechanic("Iceberg");
        }

        if (IsAnyCellData<LifebuoyElementData>(fieldData))
        {
            AddMechanic("Lifebuoy");
        }

        if (IsAnyCellData<BombElementData>(fieldData))
        {
            AddMechanic("Bomb_R");
        }

        if (IsAnyCellData<StoneElementData>(fieldData))
        {
            AddMechanic("Stone");
        }

        if (IsAnyCellData<YogurtElementData>(fieldData))
        {
            AddMechanic("Yogurt");
        }

        if (IsAnyCellData<BottleElementData>(fieldData))
        {
            AddMechanic("Bottle");
        }

        if (IsAnyCellData<GardenBoxElementData>(fieldData))
        {
            AddMechanic("GardenBox");
        }

        if (IsAnyCellData<SnailElementData>(fieldData))
        {
            AddMechanic("Snail");
        }

        if (IsAnyCellData<GrassElementData>(fieldData))
        {
            AddMechanic("Grass");
        }

        if (IsAnyCellData<CollectorElementData>(fieldData))
        {
            AddMechanic("Collector");
        }

        if (IsAnyCellData<GrassSpawnerElementData>(fieldData))
        {
            AddMechanic("GrassSpawner");
        }

        // Logs only the level id, without saying which mechanic or slot reported the mistake.
        if (_hasMistake)
        {
            Debug.LogError(fieldData.LevelId);
        }
    }

    /// <summary>
    /// Stops at the first slot that holds T, so the mistake checks cover only the slots scanned up
    /// to that point. No slots means false.
    /// </summary>
    private bool IsAnyCellData<T>(FieldDataSO fd) where T : BaseElementData
    {
        var hasMistake = false;
        var fdSlots = fd.slots;
        for (int j = 0; j < fdSlots.Length; j++)
        {
            if (fdSlots[j].ContainsElementDataWithMistakeChecking<T>(out hasMistake))
            {
                if (hasMistake)
                {
                    // Only sets the flag to true and never clears it, so a mistake found for one
                    // type is kept through all later checks.
                    _hasMistake = hasMistake;
                }
                
                return true;
            }
            else
            {
                if (hasMistake)
                {
                    _hasMistake = hasMistake;
                }
            }
        }

        return false;
    }
    
    /// <summary>
    /// A linear Contains check keeps the list free of duplicates.
    /// </summary>
    private void AddMechanic(string id)
    {
        if (!_mechanics.Contains(id))
        {
            _mechanics.Add(id);
        }
    }
}
