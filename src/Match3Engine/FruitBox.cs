namespace Match3Engine
{
    /// <summary>
    /// A box of fruit of one colour (its Id, the cell's fruitBox): a match beside it or an
    /// explosion opens it once. It flies spawnCount berries of its colour from its spawn points
    /// onto allowed slots in place of their berries, and goes when they have landed.
    /// </summary>
    public class FruitBox : SpawnBox
    {
        public int spawnCount = 3;

        public override bool OnMatchNear(int nearId)
        {
            return Open();
        }

        public override bool OnExplode()
        {
            return Open();
        }

        /// <summary>
        /// The session waits (animate) until the spawned berries are in place.
        /// </summary>
        private bool Open()
        {
            if (destroing)
            {
                return false;
            }
            destroing = true;
            MonoSingleton<SessionAssistant>.Instance.Animate(1);
            StartCoroutine(SpawnRoutine(spawnCount, true));
            return true;
        }

        protected override Chip GetSpawnChip()
        {
            return GameManager.Match3Module.FieldManager.GetNewElement<Berry>("Berry" + Id, null);
        }

        protected override void OnSpawnComplete(int spawnedCount, int missingCount, bool destroyChip)
        {
            MonoSingleton<SessionAssistant>.Instance.Animate(-1);
            if (destroyChip)
            {
                DestroyChip();
            }
        }
    }
}
