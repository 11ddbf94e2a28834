using System;
using System.Collections.Generic;
using Match3Engine.Core;
using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// One cell of the board. It holds at most one chip (directly, or linked from a chip that
    /// covers several cells) plus other elements such as walls, and substrates under them.
    /// </summary>
    public class Slot : Element
    {
        public int x;
        public int y;
        public int Id;
        public Side gravitySide = Side.Bottom;
        public bool hasBirthPoint;
        public bool locked;
        public bool LockSwap;
        public bool LockReplace;
        /// <summary>
        /// Set while a chip is on its way into the slot (a spawn or a move): the slot is taken and
        /// gravity leaves it alone.
        /// </summary>
        public bool waitChip;

        private Match3Field _field;
        private Chip _linked;
        private readonly List<Substrate> _substrates = new List<Substrate>();

        public Match3Field Field
        {
            get { return _field; }
        }

        public override int X
        {
            get { return x; }
        }

        public override int Y
        {
            get { return y; }
        }

        /// <summary>
        /// The neighbour on that side, or null at the edge or a hole.
        /// </summary>
        public Slot this[Side side]
        {
            get
            {
                if (side == Side.Null)
                {
                    return null;
                }
                int[] d = Utils.DirMap[(int)side];
                return _field.GetSlot(x + d[0], y + d[1]);
            }
        }

        /// <summary>
        /// Binds the slot to the field it was placed in; every slot carries a SlotGravity.
        /// </summary>
        public void Initialize()
        {
            _field = GetComponentInParent<Match3Field>();
            if (GetComponent<SlotGravity>() == null)
            {
                gameObject.AddComponent<SlotGravity>();
            }
        }

        /// <summary>
        /// True when a wall on this slot, or on the neighbour facing it, closes that side.
        /// </summary>
        public bool GetWall(Side side)
        {
            Wall wall = GetChildFromList<Wall>();
            if (wall && wall.Blocks(side))
            {
                return true;
            }
            Slot next = this[side];
            if (!next)
            {
                return false;
            }
            wall = next.GetChildFromList<Wall>();
            return wall && wall.Blocks(Utils.Opposite(side));
        }

        /// <summary>
        /// A chip linked from a multi-cell chip comes first; otherwise the own children are
        /// searched.
        /// </summary>
        public override T GetChild<T>(bool last = false)
        {
            T linked = _linked != null ? _linked as T : null;
            return linked != null ? linked : base.GetChild<T>(last);
        }

        /// <summary>
        /// Searches only the slot's own children, ignoring a linked chip.
        /// </summary>
        public T GetChildFromList<T>() where T : Element
        {
            return base.GetChild<T>(false);
        }

        public void LinkChip(Chip chip)
        {
            _linked = chip;
        }

        public void UnLinkChip(Chip chip)
        {
            if (_linked == chip)
            {
                _linked = null;
            }
        }

        public void AddSubstrate(Substrate substrate)
        {
            _substrates.Add(substrate);
        }

        public T GetSubstrate<T>() where T : Substrate
        {
            for (int i = 0; i < _substrates.Count; i++)
            {
                T item = _substrates[i] as T;
                if (item != null)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Bits (1 &lt;&lt; index in Utils.Straight) of the straight sides that pass the test, given
        /// the side and its neighbour (null at the edge or a hole).
        /// </summary>
        public int SideMask(Func<Side, Slot, bool> test)
        {
            int mask = 0;
            for (int i = 0; i < Utils.Straight.Length; i++)
            {
                mask |= test(Utils.Straight[i], this[Utils.Straight[i]]) ? 1 << i : 0;
            }
            return mask;
        }

        /// <summary>
        /// A match or an explosion hits the slot's ability (a lock) if it has one, as a clear
        /// does, and leaves the chip; else it goes to the chip.
        /// </summary>
        public void OnMatch()
        {
            Ability ability = GetChildFromList<Ability>();
            Chip chip = GetChild<Chip>();
            if (ability != null)
            {
                ability.OnInteract();
            }
            else if (chip)
            {
                chip.OnMatch();
            }
        }

        public void OnExplode()
        {
            Ability ability = GetChildFromList<Ability>();
            Chip chip = GetChild<Chip>();
            if (ability != null)
            {
                ability.OnInteract();
            }
            else if (chip)
            {
                chip.OnExplode();
            }
        }

        /// <summary>
        /// Clears the slot's ability (a lock) if it has one, else its chip (a linked chip first).
        /// </summary>
        public override bool OnClear()
        {
            Ability ability = GetChildFromList<Ability>();
            if (ability != null)
            {
                return ability.OnClear();
            }
            Chip chip = GetChild<Chip>();
            return chip && chip.OnClear();
        }

        /// <summary>
        /// The line match centred on this slot: runs of the same colour in the four directions,
        /// stopped by walls and by chips that cannot match. Null when no run of three exists.
        /// Waiting is set when a chip of the match is still falling.
        /// </summary>
        public SessionAssistant.Solution MatchAnaliz(Match3Field field)
        {
            Chip chip = GetChild<Chip>();
            if (!CanMatch(chip))
            {
                return null;
            }
            int id = chip.Id;
            bool waiting = chip.falling;
            SessionAssistant.Solution s = new SessionAssistant.Solution
            {
                x = x,
                y = y,
                rH = Run(Side.Right, id, ref waiting),
                lH = Run(Side.Left, id, ref waiting),
                tV = Run(Side.Top, id, ref waiting),
                bV = Run(Side.Bottom, id, ref waiting),
                diagTR = Same(Side.TopRight, id),
                diagTL = Same(Side.TopLeft, id),
                diagBR = Same(Side.BottomRight, id),
                diagBL = Same(Side.BottomLeft, id)
            };
            s.h = s.rH + s.lH >= 2;
            s.v = s.tV + s.bV >= 2;
            if (!s.h && !s.v)
            {
                return null;
            }
            if (s.h)
            {
                for (int i = -s.lH; i <= s.rH; i++)
                {
                    if (i != 0)
                    {
                        s.slots.Add(new Vector2Int(x + i, y));
                    }
                }
            }
            if (s.v)
            {
                for (int i = -s.bV; i <= s.tV; i++)
                {
                    if (i != 0)
                    {
                        s.slots.Add(new Vector2Int(x, y + i));
                    }
                }
            }
            s.potencial = s.slots.Count + 1;
            s.waiting = waiting;
            return s;
        }

        private static bool CanMatch(Chip chip)
        {
            return chip != null && !chip.LockMatch && !chip.destroing && chip.gameObject.activeSelf;
        }

        private int Run(Side side, int id, ref bool waiting)
        {
            int count = 0;
            for (Slot cur = this; !cur.GetWall(side); count++)
            {
                cur = cur[side];
                Chip chip = cur ? cur.GetChild<Chip>() : null;
                if (!CanMatch(chip) || chip.Id != id)
                {
                    break;
                }
                waiting |= chip.falling;
            }
            return count;
        }

        private int Same(Side side, int id)
        {
            Slot slot = this[side];
            Chip chip = slot ? slot.GetChild<Chip>() : null;
            return CanMatch(chip) && chip.Id == id ? 1 : 0;
        }
    }
}
