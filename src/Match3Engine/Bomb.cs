namespace Match3Engine
{
    /// <summary>
    /// Bonus chip from a match of four: it explodes the 3x3 block around it when swapped or hit,
    /// setting off other bombs in reach.
    /// </summary>
    public class Bomb : Chip
    {
        protected override void Awake()
        {
            base.Awake();
            LockMatch = true;
        }

        public override bool OnExplode()
        {
            if (destroing)
            {
                return false;
            }
            destroing = true;
            Slot center = parentSlot;
            MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.CrushClipName);
            DestroyChip();
            for (int dx = -1; dx <= 1; dx++)
            {
                for (int dy = -1; dy <= 1; dy++)
                {
                    Slot slot = center.Field.GetSlot(center.x + dx, center.y + dy);
                    if (slot && slot != center)
                    {
                        slot.OnExplode();
                    }
                }
            }
            return true;
        }
    }
}
