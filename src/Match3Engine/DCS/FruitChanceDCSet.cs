using System;
using Assets.Scripts.Core;

namespace Match3Engine.DCS
{
    /// <summary>
    /// After minLosingStreak lost main levels in a row, the listed fruits get bonus added to
    /// their chance.
    /// </summary>
    [Serializable]
    public class FruitChanceDCSet
    {
        public int minLosingStreak;
        public int[] fruits = new int[0];
        public int bonus;

        public bool CanUse()
        {
            return fruits.Length > 0 && bonus != 0
                && StorageController.Instance.SavesData.Match3Block.DefaultLevelLosingStreak >= minLosingStreak;
        }

        public void ProcessFruitsChance(Match3Level.FieldDataSO fd)
        {
            foreach (Match3Level.FieldDataSO.Fruit fruit in fd.fruits)
            {
                if (Array.IndexOf(fruits, fruit.num) >= 0)
                {
                    fruit.probability += bonus;
                }
            }
        }
    }
}
