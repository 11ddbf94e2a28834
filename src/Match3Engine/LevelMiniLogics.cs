using System.Collections.Generic;
using System.Linq;
using Match3Level;

namespace Match3Engine
{
    /// <summary>
    /// A mechanic that is a goal of its own: the level's goals of its ids, collected as chips of
    /// those ids.
    /// </summary>
    public abstract class GoalMiniLogic : LevelMiniLogic
    {
        protected abstract bool IsGoal(int id);

        protected override int CountNeed(FieldDataSO fd) => GoalCount(fd, IsGoal);

        protected override bool IsOwnItem(CollectItemData data) => IsGoal(data.id);
    }

    /// <summary>
    /// A mechanic placed on cells (element data T): each placed item, weighted (its layers), is
    /// collected as a chip of the mechanic (named as T without "ElementData").
    /// </summary>
    public abstract class ElementMiniLogic<T> : LevelMiniLogic where T : MechanicElementData
    {
        protected virtual int Weight(T data) => 1;

        protected override int CountNeed(FieldDataSO fd) => CellCount<T>(fd, Weight);

        protected override bool IsOwnItem(CollectItemData data) => data.mechSettingsName + "ElementData" == typeof(T).Name;
    }

    public class JuiceMiniLogic : GoalMiniLogic
    {
        protected override bool IsGoal(int id) => id == (int)ChipColor.Juice;
    }

    public class UmbrellaMiniLogic : GoalMiniLogic
    {
        protected override bool IsGoal(int id) => id == (int)ChipColor.Umbrella;
    }

    public class CellphoneMiniLogic : GoalMiniLogic
    {
        protected override bool IsGoal(int id) => id == (int)ChipColor.Phone;
    }

    public class BerryWithStarMiniLogic : GoalMiniLogic
    {
        protected override bool IsGoal(int id) => id >= (int)ChipColor.RedDollCell && id <= (int)ChipColor.VioletSoldier;
    }

    /// <summary>
    /// Snails: the snail-candy goal and every snail placed on the level.
    /// </summary>
    public class SnailMiniLogic : LevelMiniLogic
    {
        protected override int CountNeed(FieldDataSO fd) => GoalCount(fd, id => id == (int)ChipColor.SnailCandy) + CellCount<SnailElementData>(fd, d => 1);

        protected override bool IsOwnItem(CollectItemData data) => data.id == (int)ChipColor.SnailCandy || data.mechSettingsName == "Snail";
    }

    public class NutsMiniLogic : LevelMiniLogic
    {
        protected override int CountNeed(FieldDataSO fd) => fd.nutsSettings.count;

        protected override bool IsOwnItem(CollectItemData data) => data.id == (int)ChipColor.Nut;
    }

    public class LizardMiniLogic : LevelMiniLogic
    {
        protected override int CountNeed(FieldDataSO fd) => fd.lizardSettings.count;

        protected override bool IsOwnItem(CollectItemData data) => data.id == (int)ChipColor.Lizard;
    }

    public class ButterflyMiniLogic : LevelMiniLogic
    {
        protected override int CountNeed(FieldDataSO fd) => fd.butterflySettings.count;

        protected override bool IsOwnItem(CollectItemData data) => data.mechSettingsName == "Butterfly";
    }

    public class LifebuoyMiniLogic : LevelMiniLogic
    {
        protected override int CountNeed(FieldDataSO fd) => fd.lifebuoySettings.count;

        protected override bool IsOwnItem(CollectItemData data) => data.mechSettingsName == "Lifebuoy";
    }

    /// <summary>
    /// Yogurt: every layer of it.
    /// </summary>
    public class YogurtMiniLogic : ElementMiniLogic<YogurtElementData>
    {
        protected override int Weight(YogurtElementData data) => data.cell.yogurt;
    }

    public class PopcornMiniLogic : ElementMiniLogic<PopcornBagElementData> { }
    public class IcebergMiniLogic : ElementMiniLogic<IcebergElementData> { }
    public class BoatsMiniLogic : ElementMiniLogic<BoatElementData> { }
    public class MossMiniLogic : ElementMiniLogic<MossElementData> { }
    public class StatueMiniLogic : ElementMiniLogic<StatueElementData> { }

    /// <summary>
    /// Colour bottles: each fills with the collected chips of its colour up to its capacity; done
    /// once every bottle is full.
    /// </summary>
    public class ColorBottleMiniLogic : LevelMiniLogic
    {
        /// <summary>
        /// Each bottle's colour and the room left in it.
        /// </summary>
        private readonly List<int[]> _bottles = new List<int[]>();

        protected override int CountNeed(FieldDataSO fd)
        {
            foreach (SlotData slot in fd.slots)
            {
                ColorBottleElementData data = slot.GetElementData<ColorBottleElementData>();
                if (data != null)
                {
                    _bottles.Add(new[] {int.TryParse(data.cell.cbColorId, out int color) ? color : -1, data.cell.cBCapacity});
                }
            }
            return CellCount<ColorBottleElementData>(fd, d => d.cell.cBCapacity);
        }

        protected override bool IsOwnItem(CollectItemData data) => _bottles.Exists(b => b[0] == data.id && b[1] > 0);

        public override void OnElementCollected(CollectItemData data)
        {
            int[] bottle = _bottles.Find(b => b[0] == data.id && b[1] > 0);
            if (bottle != null)
            {
                bottle[1]--;
                Collected++;
            }
        }
    }

    /// <summary>
    /// Collector cells: after each move a chip that collectors take (CollectorMiniLogicSet) standing
    /// on a collector cell is collected. No goal of its own.
    /// </summary>
    public class CollectorMiniLogic : LevelMiniLogic
    {
        protected override int CountNeed(FieldDataSO fd) => 0;

        protected override bool IsOwnItem(CollectItemData data) => false;

        public override void Process()
        {
            List<int> ids = MiniLogicAssistant.Instance.GetLogicSet<CollectorMiniLogicSet>().collectIds;
            Match3Field field = GameManager.Match3Module.FieldManager.Match3Field;
            foreach (SlotData slot in fieldData.slots)
            {
                Chip chip = slot.ContainsElementData<CollectorElementData>() ? field.GetSlot(slot.x, slot.y).GetChild<Chip>() : null;
                if (chip != null && ids.Contains(chip.Id) && chip.CanInteract())
                {
                    chip.OnMatch();
                }
            }
        }
    }

    /// <summary>
    /// Conveyor loops (cells by streamNum, pieces in subId order): after each move every chip on a
    /// loop is carried to the next piece; a loop holding a chip that cannot move stands still. No
    /// goal of its own.
    /// </summary>
    public class TransporterMiniLogic : LevelMiniLogic
    {
        protected override int CountNeed(FieldDataSO fd) => 0;

        protected override bool IsOwnItem(CollectItemData data) => false;

        public override void Process()
        {
            Match3Field field = GameManager.Match3Module.FieldManager.Match3Field;
            foreach (var loop in fieldData.slots.Where(s => s.ContainsElementData<TransporterElementData>())
                .GroupBy(s => s.GetElementData<TransporterElementData>().cell.streamNum))
            {
                List<Slot> cells = loop.OrderBy(s => s.GetElementData<TransporterElementData>().cell.subId).Select(s => field.GetSlot(s.x, s.y)).ToList();
                List<Chip> chips = cells.ConvertAll(c => c.GetChildFromList<Chip>());
                if (chips.TrueForAll(c => c == null || c.CanInteract() && !c.LockSwap))
                {
                    for (int i = 0; i < cells.Count; i++)
                    {
                        if (chips[i] != null)
                        {
                            cells[(i + 1) % cells.Count].Insert(chips[i]);
                        }
                    }
                }
            }
        }
    }
}
