using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// The live board: a width x height grid of slots (null cells are holes) and the colour-id
    /// grid that generation fills and the move search reads (UpdateChips brings it in step).
    /// </summary>
    public class Match3Field : MonoBehaviour
    {
        [NonSerialized] public int width;
        [NonSerialized] public int height;
        [NonSerialized] public int[,] chips;
        [NonSerialized] public List<Slot> allSlots = new List<Slot>();

        private Slot[,] _slots;

        /// <summary>
        /// Chips a mechanic keeps track of (umbrellas), added while they live.
        /// </summary>
        [NonSerialized] public readonly List<Chip> cachedItems = new List<Chip>();

        /// <summary>
        /// The chips now on the board; hidden and removed chips are left out.
        /// </summary>
        public List<Chip> allChips
        {
            get { return GetItems<Chip>(); }
        }

        public void Init(int w, int h)
        {
            width = w;
            height = h;
            chips = new int[w, h];
            _slots = new Slot[w, h];
            allSlots.Clear();
        }

        public Slot GetSlot(int x, int y)
        {
            if (x < 0 || y < 0 || x >= width || y >= height)
            {
                return null;
            }
            return _slots[x, y];
        }

        public void CacheItem(Chip item)
        {
            cachedItems.Add(item);
        }

        public void RemoveCachedItem(Chip item)
        {
            cachedItems.Remove(item);
        }

        public void SetSlot(int x, int y, Slot slot)
        {
            _slots[x, y] = slot;
        }

        public bool ContainsSlot(int x, int y)
        {
            return GetSlot(x, y) != null;
        }

        /// <summary>
        /// A colour id from the level's fruit chances that does not complete a line of three with
        /// the chips already left of or below the cell (the generation order), returned one-based.
        /// </summary>
        public int GetNewRandomChipId(int x, int y, Randomizing.IRandomizer randomizer)
        {
            int id = ChipSet.GetRandomId(ChipSet.levelsProbability, randomizer,
                c => !(IdAt(x - 1, y) == c && IdAt(x - 2, y) == c) && !(IdAt(x, y - 1) == c && IdAt(x, y - 2) == c));
            return id + 1;
        }

        private int IdAt(int x, int y)
        {
            Slot slot = GetSlot(x, y);
            Chip chip = slot ? slot.GetChild<Chip>() : null;
            return chip ? chip.Id : -1;
        }

        /// <summary>
        /// Writes the board's colour ids into the grid: each chip's id, -1 for an empty slot or a hole.
        /// </summary>
        public void UpdateChips()
        {
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    chips[x, y] = IdAt(x, y);
                }
            }
        }

        public List<T> GetChips<T>() where T : Chip
        {
            return GetItems<T>();
        }

        public List<T> GetSubstrates<T>() where T : Substrate
        {
            return GetItems<T>();
        }

        /// <summary>
        /// Every active component of type T on the board.
        /// </summary>
        public List<T> GetItems<T>() where T : Component
        {
            return new List<T>(GetComponentsInChildren<T>());
        }
    }
}
