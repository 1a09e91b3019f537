// Stands in for part of the Unity engine: Random. Setting seed starts the sequence again: the same
// seed gives the same numbers.
namespace UnityEngine
{
    public static class Random
    {
        static int currentSeed = System.Environment.TickCount;
        static System.Random generator = new System.Random(currentSeed);

        public static int seed
        {
            get { return currentSeed; }
            set
            {
                currentSeed = value;
                // The numbers come from System.Random, so a given seed yields a different sequence
                // here than in Unity, which uses its own generator.
                generator = new System.Random(value);
            }
        }

        // A number in [0, 1].
        public static float value
        {
            get { return (float)(generator.Next(0x1000001) / (double)0x1000000); }
        }

        // A number in [min, max): max is never returned unless min == max.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return (int)(min + generator.NextInt64((long)max - min));
            return (int)(min - generator.NextInt64((long)min - max));
        }

        // A number in [min, max].
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
