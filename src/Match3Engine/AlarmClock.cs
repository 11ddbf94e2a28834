/*
 * Models a field chip that charges over hits and, once charged, can be collected as a goal item.
 * Matches nearby, explosions and hammer taps all go through OnInteract, which advances the level.
 * On reaching MAX_LEVEL it sets canCollect and releases gravity and swapping. Collect and OnClear
 * pass the chip to SessionAssistant.logic through CollectItem and destroy it. GetSlotForBRocket
 * and CheckBottomSlot choose where a bomb rocket should aim, looking below the clock along gravity
 * and then diagonally.
 */
using Core.InputModule.GameHandlers;
using UnityEngine;

namespace Match3Engine
{
    public class AlarmClock : Chip, ICollectableItem, IDropOutTargetAnalyzer, ITargetAnalyzer
    {
        public override string MechSetName
        {
            get
            {
                return "AlarmClock";
            }
        }

        /// <summary>
        /// Returns false only when the clock is already charged, so a charged clock ignores further
        /// hits. From level 3 a hit gives level 4, plays "MoveArrow4" and charges the clock. A
        /// clock started with Initialize(0) needs four hits.
        /// </summary>
        public bool OnInteract()
        {
            if (this._level >= MAX_LEVEL)
            {
                return false;
            }
            this._level++;
            this.PlayAnimation("MoveArrow" + this._level, false);
            MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.MatchClipName, 0f);
            if (this.IsCharged)
            {
                this.canCollect = true;
                // The idle call comes before LockSwap is cleared because PlayAnimation passes
                // calls through only while LockSwap is set. Reversing the order would drop the
                // bell animation.
                this.PlayIdleAnimation(true);
                MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.MoveClipName, 0.5f);
                this.LockGravity = false;
                this.LockSwap = false;
            }
            return true;
        }

        public void Collect()
        {
            if (!this.canCollect)
            {
                return;
            }
            if (!base.CanInteract())
            {
                return;
            }
            // The chip must rest exactly at its slot's position, so a clock still moving between
            // slots is not collected.
            if (base.transform.position != this.parentSlot.transform.position)
            {
                return;
            }
            this.destroing = true;
            this.CollectItem();
        }

        public void Initialize(int level)
        {
            this._level = level;
            this.PlayAnimation("MoveArrow" + this._level, false);
            this.canCollect = false;
        }

        public override bool OnMatchNear(int nearId)
        {
            return this.OnInteract();
        }

        public override bool OnExplode()
        {
            return this.OnInteract();
        }

        /// <summary>
        /// Clearing collects the clock at any level, unlike the hit path, which needs a full
        /// charge.
        /// </summary>
        public override bool OnClear()
        {
            base.OnClear();
            this.CollectItem();
            return true;
        }

        /// <summary>
        /// Calls take effect only while LockSwap is set, so once a charged clock unlocks, later
        /// animation requests through this override are ignored.
        /// </summary>
        public override void PlayAnimation(string name, bool queued = false)
        {
            if (this.LockSwap)
            {
                base.PlayAnimation(name, queued);
            }
        }

        public override void PlayIdleAnimation(bool queued = false)
        {
            if (this.IsCharged)
            {
                this.PlayAnimation("BellClock", queued);
            }
        }

        public override void StopAnimation()
        {
            if (this.LockSwap)
            {
                base.StopAnimation();
            }
        }

        public void CollectItem()
        {
            MonoSingleton<AudioAssistant>.Instance.Shot(this.AudioFXData.CrushClipName, 0f);
            SessionAssistant.logic.Collect(new CollectItemData
            {
                id = (int)ChipType.AlarmClock,
                mechSettingsName = this.MechSetName,
                item = base.transform,
                bornPos = base.transform.position
            });
            base.DestroyChip();
        }

        public Slot GetSlotForBRocket()
        {
            // A clock holding a child, or one not yet collectable, is itself the target.
            if (base.GetChild(false) || !this.canCollect)
            {
                return this.parentSlot;
            }
            Slot slot = this.parentSlot[this.parentSlot.gravitySide];
            // With no neighbour in the gravity direction, a portal on this slot supplies its
            // connected slot instead.
            if (!slot && this.parentSlot.GetSubstrate<Portal>())
            {
                slot = this.parentSlot.GetSubstrate<Portal>().Connected.slot;
            }
            // CheckBottomSlot can return true with slot set to null, and that null is returned
            // here without trying the diagonals.
            if (slot && this.CheckBottomSlot(ref slot))
            {
                return slot;
            }
            int rand;
            // Random.Range with int bounds never returns the upper bound, so rand is 0 or 1 and
            // either diagonal may be tried first.
            rand = UnityEngine.Random.Range(0, 2);
            slot = this.parentSlot[this.GetSlideGravitySide(this.parentSlot.gravitySide, rand)];
            if (slot && this.CheckBottomSlot(ref slot))
            {
                return slot;
            }
            // The second try passes the opposite rand value. For gravity Bottom and rand 0 the
            // order is BottomRight, then BottomLeft.
            slot = this.parentSlot[this.GetSlideGravitySide(this.parentSlot.gravitySide, (rand <= 0) ? 1 : 0)];
            if (slot && this.CheckBottomSlot(ref slot))
            {
                return slot;
            }
            return null;
        }

        /// <summary>
        /// Rewrites slot by reference and reports whether it now holds the answer. Under water it
        /// gives null and false. Under an animal it gives the clock's own slot if that slot is an
        /// animal road, or null otherwise. Another target analyzer's choice is passed through. An
        /// empty slot is kept only when GetChild(true) finds something.
        /// </summary>
        public bool CheckBottomSlot(ref Slot slot)
        {
            if (slot.GetChild<Water>(true))
            {
                slot = null;
                return false;
            }
            Chip child = slot.GetChild<Chip>(false);
            if (child != null)
            {
                if (child is Animal)
                {
                    slot = this.parentSlot;
                    if (!this.parentSlot.GetSubstrate<AnimalRoad>())
                    {
                        slot = null;
                    }
                    return true;
                }
                if (child is ITargetAnalyzer)
                {
                    slot = (child as ITargetAnalyzer).GetSlotForBRocket();
                    return true;
                }
                Slot nextFreeSlot = slot;
                // Walks along gravity past slots already claimed in
                // BombRocket.unavailableTargetSlots. Running off the field leaves slot null with a
                // true result.
                while (nextFreeSlot != null && BombRocket.unavailableTargetSlots.Contains(nextFreeSlot))
                {
                    nextFreeSlot = nextFreeSlot[nextFreeSlot.gravitySide];
                }
                slot = nextFreeSlot;
                if (nextFreeSlot == null)
                {
                    return true;
                }
                child = slot.GetChild<Chip>(false);
                if (child is ITargetAnalyzer)
                {
                    slot = (child as ITargetAnalyzer).GetSlotForBRocket();
                    return true;
                }
                return true;
            }
            else
            {
                if (slot.GetChild(true))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// For gravity Bottom, rand 1 gives BottomLeft and 0 gives BottomRight. Any side other than
        /// the four listed maps to Side.Null.
        /// </summary>
        public Match3Engine.Side GetSlideGravitySide(Match3Engine.Side mainSide, int rand)
        {
            switch (mainSide)
            {
                case Match3Engine.Side.Bottom:
                    return (rand > 0) ? Match3Engine.Side.BottomLeft : Match3Engine.Side.BottomRight;
                case Match3Engine.Side.Top:
                    return (rand > 0) ? Match3Engine.Side.TopLeft : Match3Engine.Side.TopRight;
                case Match3Engine.Side.Right:
                    return (rand > 0) ? Match3Engine.Side.TopRight : Match3Engine.Side.BottomRight;
                case Match3Engine.Side.Left:
                    return (rand > 0) ? Match3Engine.Side.BottomLeft : Match3Engine.Side.TopLeft;
                default:
                    return Match3Engine.Side.Null;
            }
        }

        public override void OnHammerClick(HammerHandlerVisitor visitor)
        {
            visitor.ApplyHammer(this, this.OnInteract);
        }

        /// <summary>
        /// A plain tap only plays the click sound and reports that no action happened.
        /// </summary>
        public override bool OnDefaultClick(Slot selected)
        {
            MonoSingleton<AudioAssistant>.Instance.Shot(this.AudioFXData.ClickClipName, 0f);
            return false;
        }

        private bool IsCharged
        {
            get
            {
                return this._level >= MAX_LEVEL;
            }
        }

        private const int MAX_LEVEL = 4;

        public bool canCollect;

        private int _level;
    }
}
