/*
 * Turns one level cell into the engine element data it describes. SetElementDataFromCellData tests
 * the cell's fields in a fixed order and, for each test that passes, builds an element data object
 * and hands it to setAction, so one cell can yield many elements in that order.
 * CreateElementDataInstance fills a fresh ScriptableObject from the cell, then lets the
 * ElementsData asset return a shared instance in its place. GetElementsData loads that asset from
 * the asset bundle on first use and caches it in a static field for later calls.
 */
using UnityEngine;

public static class ElementDataTools
{
    /// <summary>
    /// Cached asset; it stays null until a load through the AssetBundlesLoader singleton succeeds,
    /// so a failed lookup is tried again on the next call.
    /// </summary>
    private static ElementsData _elementsData;

    /// <summary>
    /// Needs GetElementsData to return a loaded asset, so the loader singleton must exist before
    /// the first call. The caller gets whatever GetElementData returns for the probe, which may be
    /// an existing shared object rather than the new one.
    /// </summary>
    public static T CreateElementDataInstance<T>(Match3Level.CellData cell, Match3Level.FieldDataSO fd, int x, int y) where T : Match3Engine.BaseElementData
    {
        T elementData = ScriptableObject.CreateInstance<T>();
        // The probe is filled before the lookup so ElementsData can compare its data against
        // stored entries.
        elementData.SetData(cell);

        T originalElementData = GetElementsData().GetElementData<T>(elementData);
        // The probe is destroyed unless ElementsData kept it as the shared entry.
        if (originalElementData != elementData)
        {
            Object.DestroyImmediate(elementData);
        }
        elementData = null;

        return originalElementData;
    }

    public static void SetElementDataFromCellData(Match3Level.CellData cell, Match3Level.FieldDataSO fd, int x, int y, System.Action<Match3Engine.BaseElementData> setAction)
    {
        // Add wall element, all cells don't have it
        if (cell.borderRight || cell.borderLeft || cell.borderUp || cell.borderDown)
        {
            // A wall element is added when any one of the four border flags is set.
            setAction(CreateElementDataInstance<Match3Engine.WallElementData>(cell, fd, x, y));
        }

        // Add grass/leaf element
        if (cell.leaf > 0)
        {
            setAction(CreateElementDataInstance<Match3Engine.GrassElementData>(cell, fd, x, y));
        }

        // Add winter road element
        if (cell.subId == 305)
        {
            setAction(CreateElementDataInstance<Match3Engine.AnimalRoadElementData>(cell, fd, x, y));
        }

        // Add lizard hole spawner element
        if (cell.lizardBirth || cell.lizardExtBirth)
        {
            // Either birth flag adds the hole; only the plain flag without the extended one also
            // adds the lizard chip further down.
            setAction(CreateElementDataInstance<Match3Engine.LizardHoleElementData>(cell, fd, x, y));
        }

        // Add collector element
        if (cell.isColletor)
        {
            setAction(CreateElementDataInstance<Match3Engine.CollectorElementData>(cell, fd, x, y));
        }

        // Add transporter element chip
        if (cell.streamCel && cell.streamNum > 0)
        {
            setAction(CreateElementDataInstance<Match3Engine.TransporterElementData>(cell, fd, x, y));
        }

        // Add element portal
        if (cell.rabbitHole != 0)
        {
            setAction(CreateElementDataInstance<Match3Engine.PortalElementData>(cell, fd, x, y));
        }

        // Add chip berry
        if (cell.fruit >= 0)
        {
            // The fruit-keyed branches test values that do not overlap (0 to 5, 10, 303, 60, 59,
            // 55, 8, 6, 32), so a cell gets at most one fruit-driven element; the star flag then
            // picks between the two berry types, e.g. fruit 3 with star gives BerryWSElementData.
            if (cell.fruit <= 5 || cell.fruit == 10)
            {
                if (!cell.star)
                {
                    setAction(CreateElementDataInstance<Match3Engine.BerryElementData>(cell, fd, x, y));
                }
                else
                {
                    setAction(CreateElementDataInstance<Match3Engine.BerryWSElementData>(cell, fd, x, y));
                }
            }
        }

        // Add chip craig chest
        if (cell.fruit == 303)
        {
            setAction(CreateElementDataInstance<Match3Engine.CraigsChestElementData>(cell, fd, x, y));
        }

        // Add chip popcorn bag
        if (cell.fruit == 60)
        {
            setAction(CreateElementDataInstance<Match3Engine.PopcornBagElementData>(cell, fd, x, y));
        }

        // Add chip popcorn
        if (cell.fruit == 59)
        {
            setAction(CreateElementDataInstance<Match3Engine.PopcornElementData>(cell, fd, x, y));
        }

        // Add color block
        if (cell.block > 0 && cell.colorBoxColorId >= 0)
        {
            // Taken only when colorBoxColorId is 0 or more; the generic block below needs it
            // negative, so a cell with block > 0 gets exactly one of the two.
            setAction(CreateElementDataInstance<Match3Engine.ColorBlockElementData>(cell, fd, x, y));
        }

        if (cell.gardenBox > 0)
        {
            setAction(CreateElementDataInstance<Match3Engine.GardenBoxElementData>(cell, fd, x, y));
        }

        // Add fruit box element
        if (cell.fruitBox >= 0)
        {
            // Fields checked with >= 0 treat zero as present and only negative values as absent,
            // unlike the > 0 checks elsewhere.
            setAction(CreateElementDataInstance<Match3Engine.FruitBoxElementData>(cell, fd, x, y));
        }

        // Add move box element
        if (cell.countFreeMoves > 0)
        {
            setAction(CreateElementDataInstance<Match3Engine.AddMoveElementData>(cell, fd, x, y));
        }

        // Add umbrella box element
        if (cell.umbrella > 0)
        {
            setAction(CreateElementDataInstance<Match3Engine.UmbrellaElementData>(cell, fd, x, y));
        }

        // Add celphone box element
        if (cell.cellphoneLevel > 0)
        {
            setAction(CreateElementDataInstance<Match3Engine.CellphoneElementData>(cell, fd, x, y));
        }

        // Add bomb box element
        if (cell.bombPower > 0)
        {
            setAction(CreateElementDataInstance<Match3Engine.BombElementData>(cell, fd, x, y));
        }

        // Add ground element
        if (cell.mud > 0 && cell.rock < 1)
        {
            // Mud is skipped when the cell also has rock, so mud 2 with rock 1 produces a stone
            // element and no ground element.
            setAction(CreateElementDataInstance<Match3Engine.GroundElementData>(cell, fd, x, y));
        }

        // Add animal chip
        if (cell.fruit == 55)
        {
            if (cell.animalTarget)
            {
                setAction(CreateElementDataInstance<Match3Engine.AnimalTargetElementData>(cell, fd, x, y));
            }
            else
            {
                setAction(CreateElementDataInstance<Match3Engine.AnimalElementData>(cell, fd, x, y));
            }
        }

        // Add alarm clock chip
        if (cell.alarmClock >= 0)
        {
            // An alarm clock value of 0 still adds the element, because the test is >= 0.
            setAction(CreateElementDataInstance<Match3Engine.AlarmClockElementData>(cell, fd, x, y));
        }

        // Add lady bug chip
        if (cell.ladyBug > 0)
        {
            setAction(CreateElementDataInstance<Match3Engine.BottleElementData>(cell, fd, x, y));
        }

        // Add jam chip
        if (cell.fruit == 8)
        {
            setAction(CreateElementDataInstance<Match3Engine.JamElementData>(cell, fd, x, y));
        }

        // Add nut chip
        if (cell.fruit == 6)
        {
            setAction(CreateElementDataInstance<Match3Engine.NutElementData>(cell, fd, x, y));
        }

        // Add empty wild chip
        if (cell.fruit == 32)
        {
            setAction(CreateElementDataInstance<Match3Engine.EmptyChipElementData>(cell, fd, x, y));
        }
        // Add color bottle chip
        if (!string.IsNullOrEmpty(cell.cbColorId) && cell.cBCapacity > 0)
        {
            // Both a non-empty color id and a positive capacity are required; either alone adds
            // nothing.
            setAction(CreateElementDataInstance<Match3Engine.ColorBottleElementData>(cell, fd, x, y));
        }

        // Add lizard chip
        if (cell.lizardBirth && !cell.lizardExtBirth)
        {
            setAction(CreateElementDataInstance<Match3Engine.LizardElementData>(cell, fd, x, y));
        }

        // Add iceberg chip
        if (cell.iceberg)
        {
            setAction(CreateElementDataInstance<Match3Engine.IcebergElementData>(cell, fd, x, y));
        }

        // Add candle chip
        if (cell.candle)
        {
            setAction(CreateElementDataInstance<Match3Engine.CandleElementData>(cell, fd, x, y));
        }

        // Add toaster chip
        if (cell.toaster)
        {
            setAction(CreateElementDataInstance<Match3Engine.ToasterElementData>(cell, fd, x, y));
        }

        // Add coffee tray element
        if (cell.coffeeTray)
        {
            setAction(CreateElementDataInstance<Match3Engine.CoffeeTrayElementData>(cell, fd, x, y));
        }

        // Add boat chip
        if (cell.boatColorId >= 0 && cell.boatColorId <= 6)
        {
            // Only boat color ids 0 through 6 inclusive add a boat; any other value, such as 7 or
            // -1, adds none.
            setAction(CreateElementDataInstance<Match3Engine.BoatElementData>(cell, fd, x, y));
        }

        // Add moss chip
        if (cell.moss)
        {
            setAction(CreateElementDataInstance<Match3Engine.MossElementData>(cell, fd, x, y));
        }

        // Add grass spawner element to the grid tile if needed
        if (cell.grassSpawner > 0)
        {
            setAction(CreateElementDataInstance<Match3Engine.GrassSpawnerElementData>(cell, fd, x, y));
        }

        // Add rocket box element
        if (cell.rocketBox > 0)
        {
            setAction(CreateElementDataInstance<Match3Engine.RocketBoxElementData>(cell, fd, x, y));
        }

        // Add soli element
        if (cell.soil > 0)
        {
            setAction(CreateElementDataInstance<Match3Engine.SoilElementData>(cell, fd, x, y));
        }

        // Add ice element
        if (cell.ice > 0)
        {
            setAction(CreateElementDataInstance<Match3Engine.IceElementData>(cell, fd, x, y));
        }

        // Add yogurt element
        if (cell.yogurt > 0)
        {
            setAction(CreateElementDataInstance<Match3Engine.YogurtElementData>(cell, fd, x, y));
        }

        // Add rope (locks) element
        if (cell.locks > 0)
        {
            setAction(CreateElementDataInstance<Match3Engine.RopeElementData>(cell, fd, x, y));
        }

        // Add stone element
        if (cell.rock > 0)
        {
            setAction(CreateElementDataInstance<Match3Engine.StoneElementData>(cell, fd, x, y));
        }

        // Add water element
        if (cell.water)
        {
            setAction(CreateElementDataInstance<Match3Engine.WaterElementData>(cell, fd, x, y));
            // The lifebuoy is checked only inside the water branch and is added after the water
            // element, so a lifebuoy without water is ignored.
            if (cell.lifebuoy >= 0)
            {
                setAction(CreateElementDataInstance<Match3Engine.LifebuoyElementData>(cell, fd, x, y));
            }
        }

        // Add generaic block
        if (cell.colorBoxColorId < 0 && cell.block > 0)
        {
            // Complements the color block test above: a negative colorBoxColorId with block > 0
            // gives the generic block instead.
            setAction(CreateElementDataInstance<Match3Engine.BlockElementData>(cell, fd, x, y));
        }

        // Add snail chip
        if (cell.snail)
        {
            setAction(CreateElementDataInstance<Match3Engine.SnailElementData>(cell, fd, x, y));
        }

        // Add butterfly chip
        if (cell.butterfly)
        {
            setAction(CreateElementDataInstance<Match3Engine.ButterflyElementData>(cell, fd, x, y));
        }

        // Add statue element
        if (cell.statue > 0)
        {
            setAction(CreateElementDataInstance<Match3Engine.StatueElementData>(cell, fd, x, y));
        }
    }

    /// <summary>
    /// Returns null while no AssetBundlesLoader instance exists, and keeps returning the cached
    /// asset once one was loaded.
    /// </summary>
    public static ElementsData GetElementsData()
    {
        if (_elementsData == null)
        {
            if (MonoSingleton<AssetBundlesLoader>.HasInstance)
            {
                _elementsData = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<ElementsData>
                    ("match3_levels", "ElementsData", true);
            }
        }

        return _elementsData;
    }
}
