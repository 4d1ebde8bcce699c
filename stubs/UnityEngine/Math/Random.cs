// Stand-in for the Unity engine (UnityEngine): Random, a seedable pseudo-random source.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Random = new System.Random();

        public static void InitState(int seed)
        {
            s_Random = new System.Random(seed);
        }

        /// <summary>Between 0 and 1, both included.</summary>
        public static float value
        {
            get { return (float)(s_Random.Next() / (double)(int.MaxValue - 1)); }
        }

        /// <summary>Between min and max, both included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        /// <summary>From min included to max excluded; min when they are equal.</summary>
        public static int Range(int min, int max)
        {
            if (min < max)
            {
                return s_Random.Next(min, max);
            }
            if (min > max)
            {
                return min - s_Random.Next(0, min - max);
            }
            return min;
        }
    }
}
