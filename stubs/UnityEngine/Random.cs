// Stand-in for UnityEngine.Random (Unity engine): random numbers from one System.Random that InitState reseeds.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Random = new System.Random();

        public static void InitState(int seed) { s_Random = new System.Random(seed); }

        /// <summary>An int in [minInclusive, maxExclusive); minInclusive when both are equal.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
                return minInclusive;
            if (minInclusive < maxExclusive)
                return s_Random.Next(minInclusive, maxExclusive);
            // Reversed bounds: Unity then returns a value in (maxExclusive, minInclusive].
            return s_Random.Next(maxExclusive + 1, minInclusive + 1);
        }

        /// <summary>A float between minInclusive and maxInclusive.</summary>
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)s_Random.NextDouble() * (maxInclusive - minInclusive);
    }
}
