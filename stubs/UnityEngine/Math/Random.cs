// Stand-in for UnityEngine.Random (Unity engine): random numbers with Unity's ranges, backed by System.Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static int s_Seed = Environment.TickCount;
        private static System.Random s_Rng = new System.Random(s_Seed);

        public static void InitState(int seed)
        {
            s_Seed = seed;
            s_Rng = new System.Random(seed);
        }

        // Float in [0, 1], both ends inclusive as in Unity.
        public static float value
        {
            get { return (float)(s_Rng.Next(0, 0x1000001) / (double)0x1000000); }
        }

        // Float in [min, max], both ends inclusive.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        // Int in [min, max): max exclusive; min when equal; if max < min the range is (max, min].
        public static int Range(int min, int max)
        {
            if (min < max) return s_Rng.Next(min, max);
            if (min == max) return min;
            return min - s_Rng.Next(0, min - max);
        }
    }
}
