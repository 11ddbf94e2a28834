using System.Collections.Generic;
using Randomizing;

namespace Match3Engine
{
    /// <summary>
    /// A bonus chip that, set off by a swap or a hit, flies to a target and explodes there,
    /// hitting every slot within Radius of it (a square). The target is a chip wanted by an
    /// unfinished goal, else any chip; a slot another rocket has claimed (unavailableTargetSlots)
    /// is not picked while that rocket flies, so two rockets never share a target.
    /// </summary>
    public class BombRocket : Chip
    {
        public static readonly List<Slot> unavailableTargetSlots = new List<Slot>();

        public int Radius = 1;

        protected override void Awake()
        {
            base.Awake();
            LockMatch = true;
        }

        /// <summary>
        /// The radius is one less than the power.
        /// </summary>
        public void Initialize(int power)
        {
            Radius = power - 1;
        }

        public override bool OnExplode()
        {
            if (destroing)
            {
                return false;
            }
            destroing = true;
            Match3Field field = parentSlot.Field;
            Slot target = FindTarget(field);
            MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.CrushClipName);
            DestroyChip();
            if (target == null)
            {
                return true;
            }
            unavailableTargetSlots.Add(target);
            for (int dx = -Radius; dx <= Radius; dx++)
            {
                for (int dy = -Radius; dy <= Radius; dy++)
                {
                    Slot slot = field.GetSlot(target.x + dx, target.y + dy);
                    if (slot)
                    {
                        slot.OnExplode();
                    }
                }
            }
            unavailableTargetSlots.Remove(target);
            return true;
        }

        private Slot FindTarget(Match3Field field)
        {
            List<Slot> free = field.allSlots.FindAll(s => s != parentSlot && s.GetChild<Chip>() != null && !unavailableTargetSlots.Contains(s));
            List<Slot> wanted = free.FindAll(s => SessionAssistant.logic != null
                && SessionAssistant.logic.IsTileNeedForCompleteTarget(s.GetChild<Chip>().Id));
            List<Slot> from = wanted.Count > 0 ? wanted : free;
            return from.Count > 0 ? from[RandomProvider.Current.GetRandom(2).Range(0, from.Count - 1)] : null;
        }
    }
}
