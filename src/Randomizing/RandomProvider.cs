using System;
using System.Collections.Generic;

namespace Randomizing
{
    /// <summary>
    /// Seeded random streams by index: the same seed gives the same boards and shuffles.
    /// Replace Current to fix the seed.
    /// </summary>
    public class RandomProvider
    {
        public static RandomProvider Current { get; set; } = new RandomProvider(Environment.TickCount);

        private readonly int _seed;
        private readonly Dictionary<int, IRandomizer> _streams = new Dictionary<int, IRandomizer>();

        public RandomProvider(int seed)
        {
            _seed = seed;
        }

        /// <summary>
        /// The stream for index; each call with the same index continues the same stream.
        /// </summary>
        public IRandomizer GetRandom(int index)
        {
            IRandomizer randomizer;
            if (!_streams.TryGetValue(index, out randomizer))
            {
                _streams[index] = randomizer = new Randomizer(_seed + index);
            }
            return randomizer;
        }

        private class Randomizer : IRandomizer
        {
            private readonly Random _random;

            public Randomizer(int seed)
            {
                _random = new Random(seed);
            }

            public int Range(int min, int max)
            {
                return max < min ? min : _random.Next(min, max + 1);
            }
        }
    }
}
