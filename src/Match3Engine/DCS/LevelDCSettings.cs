using System;

namespace Match3Engine.DCS
{
    /// <summary>
    /// The difficulty sets of a level (dynamic complexity): each set adjusts the level for players
    /// who keep losing it.
    /// </summary>
    [Serializable]
    public class LevelDCSettings
    {
        public FruitChanceDCSet fruitChance;

        public T GetDCSet<T>() where T : class
        {
            return fruitChance as T;
        }

        public bool IsAnyDcSetActive()
        {
            return fruitChance != null && fruitChance.CanUse();
        }
    }
}
