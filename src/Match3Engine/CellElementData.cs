using Match3Engine.Core;
using Match3Level;
using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// A fruit of the cell's colour (fruit 0-5 or 10).
    /// </summary>
    public class BerryElementData : BaseElementData
    {
        public int color;

        public override void SetData(CellData cell)
        {
            color = cell.fruit;
        }

        public override MonoBehaviour GenerateNewElement(Element parentElement)
        {
            return GameManager.Match3Module.FieldManager.GetNewElement<Berry>("Berry" + color, parentElement);
        }

        public override int GetChipGenerationId()
        {
            return color + 1;
        }
    }

    /// <summary>
    /// Data of an element that stands in for the chip: the cell gets no chip of its own.
    /// </summary>
    public abstract class ChipElementData : BaseElementData
    {
        public override int GetChipGenerationId()
        {
            return -1;
        }
    }

    /// <summary>
    /// A bomb placed on the cell; it stands in for the chip.
    /// </summary>
    public class BombElementData : ChipElementData
    {
        public int power;

        public override void SetData(CellData cell)
        {
            power = cell.bombPower;
        }

        public override MonoBehaviour GenerateNewElement(Element parentElement)
        {
            return GameManager.Match3Module.FieldManager.GetNewElement<Bomb>("Bomb", parentElement);
        }
    }

    /// <summary>
    /// Walls on the cell's bordered sides; they stand on the slot itself, beside its chip.
    /// </summary>
    public class WallElementData : BaseElementData
    {
        public bool left, right, top, bottom;

        public override void SetData(CellData cell)
        {
            left = cell.borderLeft;
            right = cell.borderRight;
            top = cell.borderUp;
            bottom = cell.borderDown;
        }

        public override MonoBehaviour GenerateNewElement(Element parentElement)
        {
            Wall wall = GameManager.Match3Module.ContentManager.GetItem<Wall>("Wall");
            wall.left = left;
            wall.right = right;
            wall.top = top;
            wall.bottom = bottom;
            parentElement.Insert(wall, int.MaxValue);
            return wall;
        }
    }

    /// <summary>
    /// Water over the slot: no chip is placed there.
    /// </summary>
    public class WaterElementData : BaseElementData
    {
        public override MonoBehaviour GenerateNewElement(Element parentElement)
        {
            Water water = GameManager.Match3Module.ContentManager.GetItem<Water>("Water");
            parentElement.Insert(water, int.MaxValue);
            return water;
        }

        public override int GetChipGenerationId()
        {
            return -1;
        }
    }

    /// <summary>
    /// One end of a portal; ends pair by opposite ids (rabbitHole 3 and -3).
    /// </summary>
    public class PortalElementData : BaseElementData
    {
        public int portald;

        public override void SetData(CellData cell)
        {
            portald = cell.rabbitHole;
        }

        public override MonoBehaviour GenerateNewElement(Element parentElement)
        {
            Portal portal = GameManager.Match3Module.FieldManager.GetNewSubstrate<Portal>("Portal", (Slot)parentElement);
            portal.portald = portald;
            return portal;
        }
    }

    /// <summary>
    /// An alarm clock wound to the cell's start level (0-4); it stands in for the chip.
    /// </summary>
    public class AlarmClockElementData : ChipElementData
    {
        public int level;

        public override void SetData(CellData cell)
        {
            level = cell.alarmClock;
        }

        public override MonoBehaviour GenerateNewElement(Element parentElement)
        {
            AlarmClock clock = GameManager.Match3Module.FieldManager.GetNewElement<AlarmClock>("AlarmClock", parentElement);
            clock.Initialize(level);
            return clock;
        }
    }

    /// <summary>
    /// An umbrella of the cell's power (levels) and colour; it stands in for the chip.
    /// </summary>
    public class UmbrellaElementData : ChipElementData
    {
        public int power;
        public int color;

        public override void SetData(CellData cell)
        {
            power = cell.umbrella;
            color = cell.umbrellaColor;
        }

        public override MonoBehaviour GenerateNewElement(Element parentElement)
        {
            Umbrella umbrella = GameManager.Match3Module.FieldManager.GetNewElement<Umbrella>("Umbrella", parentElement);
            umbrella.Initialize(power, color);
            return umbrella;
        }
    }

    /// <summary>
    /// A toaster; it stands in for the chip.
    /// </summary>
    public class ToasterElementData : ChipElementData
    {
        public override MonoBehaviour GenerateNewElement(Element parentElement)
        {
            return GameManager.Match3Module.FieldManager.GetNewElement<Toaster>("Toaster", parentElement);
        }
    }

    /// <summary>
    /// A turtle heading right or left with its shell colours ("1,3,4"; empty or -1 for the
    /// level's fruits at random); it stands in for the chip.
    /// </summary>
    public class TurtleElementData : ChipElementData
    {
        public bool moveRight;
        public string colors;

        public override MonoBehaviour GenerateNewElement(Element parentElement)
        {
            Turtle turtle = GameManager.Match3Module.FieldManager.GetNewElement<Turtle>("Turtle", parentElement);
            turtle.Initialize(moveRight, colors);
            return turtle;
        }
    }

    /// <summary>
    /// One piece of octopus id with its power (level, 1-based, as the editor's OctopusChip sets
    /// them); it stands in for the chip.
    /// </summary>
    public class OctopusElementData : ChipElementData
    {
        public int id;
        public int level;

        public override MonoBehaviour GenerateNewElement(Element parentElement)
        {
            Octopus octopus = GameManager.Match3Module.FieldManager.GetNewElement<Octopus>("Octopus", parentElement);
            octopus.Initialize(id, level);
            return octopus;
        }
    }

    /// <summary>
    /// A fruit box of the cell's colour (fruitBox); it stands in for the chip.
    /// </summary>
    public class FruitBoxElementData : ChipElementData
    {
        public int color;

        public override void SetData(CellData cell)
        {
            color = cell.fruitBox;
        }

        public override MonoBehaviour GenerateNewElement(Element parentElement)
        {
            FruitBox box = GameManager.Match3Module.FieldManager.GetNewElement<FruitBox>("FruitBox", parentElement);
            box.Id = color;
            return box;
        }
    }

    /// <summary>
    /// A rope lock (the cell's locks) on the slot, beside its chip; the slot takes no swap while
    /// it holds.
    /// </summary>
    public class RopeElementData : BaseElementData
    {
        public override MonoBehaviour GenerateNewElement(Element parentElement)
        {
            LockAbility lockAbility = GameManager.Match3Module.ContentManager.GetItem<LockAbility>("LockAbility");
            parentElement.Insert(lockAbility, int.MaxValue);
            ((Slot)parentElement).LockSwap = true;
            return lockAbility;
        }
    }

    /// <summary>
    /// Data of a mechanic whose element is not in this build: it is recognised in a level (goals,
    /// mini logics, analytics) and keeps its cell, but nothing is placed for it.
    /// </summary>
    public abstract class MechanicElementData : BaseElementData
    {
        public CellData cell;

        public override void SetData(CellData cell)
        {
            this.cell = cell;
        }

        public override MonoBehaviour GenerateNewElement(Element parentElement)
        {
            Debug.LogWarning(GetType().Name + ": the mechanic is not in this build, nothing placed at " + parentElement.X + "," + parentElement.Y);
            return null;
        }
    }

    public class GrassElementData : MechanicElementData { }
    public class AnimalRoadElementData : MechanicElementData { }
    public class LizardHoleElementData : MechanicElementData { }
    public class CollectorElementData : MechanicElementData { }
    public class TransporterElementData : MechanicElementData { }
    public class BerryWSElementData : MechanicElementData { }
    public class CraigsChestElementData : MechanicElementData { }
    public class PopcornBagElementData : MechanicElementData { }
    public class PopcornElementData : MechanicElementData { }
    public class ColorBlockElementData : MechanicElementData { }
    public class GardenBoxElementData : MechanicElementData { }
    public class AddMoveElementData : MechanicElementData { }
    public class CellphoneElementData : MechanicElementData { }
    public class GroundElementData : MechanicElementData { }
    public class AnimalTargetElementData : MechanicElementData { }
    public class AnimalElementData : MechanicElementData { }
    public class BottleElementData : MechanicElementData { }
    public class JamElementData : MechanicElementData { }
    public class NutElementData : MechanicElementData { }
    public class EmptyChipElementData : MechanicElementData { }
    public class ColorBottleElementData : MechanicElementData { }
    public class LizardElementData : MechanicElementData { }
    public class IcebergElementData : MechanicElementData { }
    public class CandleElementData : MechanicElementData { }
    public class CoffeeTrayElementData : MechanicElementData { }
    public class BoatElementData : MechanicElementData { }
    public class MossElementData : MechanicElementData { }
    public class GrassSpawnerElementData : MechanicElementData { }
    public class RocketBoxElementData : MechanicElementData { }
    public class SoilElementData : MechanicElementData { }
    public class IceElementData : MechanicElementData { }
    public class YogurtElementData : MechanicElementData { }
    public class StoneElementData : MechanicElementData { }
    public class LifebuoyElementData : MechanicElementData { }
    public class BlockElementData : MechanicElementData { }
    public class SnailElementData : MechanicElementData { }
    public class ButterflyElementData : MechanicElementData { }
    public class StatueElementData : MechanicElementData { }
}
