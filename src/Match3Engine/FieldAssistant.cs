using System;
using System.Collections.Generic;
using System.Linq;
using Match3Level;
using Randomizing;
using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// Runs the live board between matches: gravity, the generators and the chips' movement.
    /// While anything falls or is born, it holds the session's Gravity counter at one.
    /// </summary>
    public class FieldAssistant : MonoSingleton<FieldAssistant>
    {
        public FieldDataSO fieldData;

        private Match3Field _field;
        private readonly List<SlotGravity> _gravity = new List<SlotGravity>();
        private readonly List<SlotGenerator> _generators = new List<SlotGenerator>();
        private bool _active;
        private bool _spawned;

        /// <summary>
        /// Takes over a built board; gravity is solved from the slots deepest along their
        /// gravity side upwards.
        /// </summary>
        public void PrepareField(FieldDataSO fd, Match3Field field)
        {
            fieldData = fd;
            _field = field;
            _gravity.Clear();
            _generators.Clear();
            foreach (Slot slot in field.allSlots)
            {
                _gravity.Add(slot.GetComponent<SlotGravity>());
                SlotGenerator generator = slot.GetComponent<SlotGenerator>();
                if (generator != null)
                {
                    _generators.Add(generator);
                }
            }
            _gravity.Sort((a, b) => Depth(b.Slot).CompareTo(Depth(a.Slot)));
        }

        /// <summary>
        /// Fills list with the slots that pass the predicate, in the order given.
        /// </summary>
        public void GetSlotlist(List<Slot> slots, Func<Slot, bool> predicate, ref List<Slot> list)
        {
            list.Clear();
            list.AddRange(slots.Where(predicate));
        }

        private static int Depth(Slot slot)
        {
            int[] d = Utils.DirMap[(int)slot.gravitySide];
            return slot.x * d[0] + slot.y * d[1];
        }

        public void RemoveField()
        {
            SetGravityActive(false);
            GameManager.Match3Module.FieldManager.DestroyField();
            _field = null;
            fieldData = null;
            _gravity.Clear();
            _generators.Clear();
        }

        /// <summary>
        /// Something left the board: gravity counts as running until the board has settled.
        /// </summary>
        public void WakeGravity()
        {
            SetGravityActive(true);
        }

        /// <summary>
        /// One gravity pass: collectable items that are ready leave (one that drops out only where
        /// it has nowhere to fall), then each empty slot takes a chip from the slot feeding it. The
        /// board is settled once a pass moves nothing, nothing was born and no chip is still sliding.
        /// </summary>
        public void GravityUpdate()
        {
            if (_field == null || !SessionAssistant.Instance.CanISolveGravity())
            {
                return;
            }
            bool active = _spawned;
            _spawned = false;
            foreach (ICollectableItem item in _field.allChips.Where(c => !(c is IDropOutTargetAnalyzer) || DropsOut(c.parentSlot)).OfType<ICollectableItem>())
            {
                item.Collect();
            }
            foreach (SlotGravity gravity in _gravity)
            {
                active |= gravity.Step();
            }
            foreach (Chip chip in _field.allChips)
            {
                active |= chip.falling;
            }
            SetGravityActive(active);
        }

        /// <summary>
        /// True when a chip on the slot has nowhere to fall: no slot on its gravity side and no
        /// portal it enters.
        /// </summary>
        private static bool DropsOut(Slot slot)
        {
            Portal portal = slot.GetSubstrate<Portal>();
            return slot[slot.gravitySide] == null && (portal == null || portal.Connected == null || portal.portald < 0);
        }

        public void SpawnerUpdate()
        {
            if (_field == null || !SessionAssistant.Instance.CanISolveGravity())
            {
                return;
            }
            foreach (SlotGenerator generator in _generators)
            {
                _spawned |= generator.Generate();
            }
        }

        public void FieldUpdate(float deltaTime)
        {
            if (_field == null)
            {
                return;
            }
            foreach (Chip chip in _field.allChips)
            {
                chip.OnUpdate(deltaTime);
            }
        }

        /// <summary>
        /// Puts a new element on the slot in place of its chip (one hidden there is dropped).
        /// </summary>
        public T GetNewElement<T>(string itemName, Slot slot) where T : Chip
        {
            Chip old = slot.GetChildFromList<Chip>();
            if (old != null)
            {
                slot.Remove(old);
                old.transform.SetParent(null, true);
                Destroy(old.gameObject);
            }
            return GameManager.Match3Module.FieldManager.GetNewElement<T>(itemName, slot);
        }

        public BombRocket ReplaceRandomChipToBombRocket(Predicate<Slot> condition, int power)
        {
            BombRocket rocket = ReplaceRandomChip<BombRocket>("Bomb_Rocket", condition);
            if (rocket != null)
            {
                rocket.Initialize(power);
            }
            return rocket;
        }

        /// <summary>
        /// A bomb of that power ("Bomb_R" + power); with flash it flashes until the next board
        /// event, showing where it landed.
        /// </summary>
        public Bomb ReplaceRandomChipToPowerup(int power, Predicate<Slot> condition, bool flash)
        {
            Bomb bomb = ReplaceRandomChip<Bomb>("Bomb_R" + power, condition);
            if (bomb != null && flash)
            {
                bomb.Flashing(SessionAssistant.Instance.EventCount);
            }
            return bomb;
        }

        public Rainbow ReplaceRandomChipToRainbow(Predicate<Slot> condition)
        {
            return ReplaceRandomChip<Rainbow>("Rainbow", condition);
        }

        /// <summary>
        /// Replaces the chip of a random slot that passes the condition; null when none does.
        /// </summary>
        private T ReplaceRandomChip<T>(string itemName, Predicate<Slot> condition) where T : Chip
        {
            List<Slot> slots = _field != null ? _field.allSlots.FindAll(condition) : new List<Slot>();
            return slots.Count > 0 ? GetNewElement<T>(itemName, slots[RandomProvider.Current.GetRandom(2).Range(0, slots.Count - 1)]) : null;
        }

        private void SetGravityActive(bool value)
        {
            if (_active != value)
            {
                _active = value;
                SessionAssistant.Instance.Gravity(value ? 1 : -1);
            }
        }
    }
}
