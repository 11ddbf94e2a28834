using System;
using System.Collections.Generic;
using Randomizing;

namespace Match3Engine
{
    /// <summary>
    /// The weighted colour chances: levelsProbability seeds the starting board, chipsProbability
    /// feeds the generators during play.
    /// </summary>
    public static class ChipSet
    {
        [Serializable]
        public class Probability
        {
            public int id;
            public int probability;
        }

        public static List<Probability> chipsProbability = new List<Probability>();
        public static List<Probability> levelsProbability = new List<Probability>();

        public static void Clear()
        {
            chipsProbability.Clear();
            levelsProbability.Clear();
        }

        public static void AddChip(int id, int probability)
        {
            chipsProbability.Add(new Probability {id = id, probability = probability});
        }

        public static void AddLevelChip(int id, int probability)
        {
            levelsProbability.Add(new Probability {id = id, probability = probability});
        }

        /// <summary>
        /// A weighted pick among the allowed ids; when none is allowed, among all of them. An
        /// empty set gives 0.
        /// </summary>
        public static int GetRandomId(List<Probability> set, IRandomizer randomizer, Func<int, bool> allowed)
        {
            if (Weight(set, allowed) <= 0)
            {
                allowed = id => true;
            }
            int roll = randomizer.Range(0, Weight(set, allowed) - 1);
            foreach (Probability p in set)
            {
                if (allowed(p.id) && p.probability > 0 && (roll -= p.probability) < 0)
                {
                    return p.id;
                }
            }
            return set.Count > 0 ? set[0].id : 0;
        }

        /// <summary>
        /// A colour the generators may drop now, by its chance.
        /// </summary>
        public static int GetRandomLizardId()
        {
            return GetRandomId(chipsProbability, RandomProvider.Current.GetRandom(1), id => true);
        }

        private static int Weight(List<Probability> set, Func<int, bool> allowed)
        {
            int total = 0;
            foreach (Probability p in set)
            {
                total += allowed(p.id) && p.probability > 0 ? p.probability : 0;
            }
            return total;
        }
    }
}
