// Stands in for the Unity engine: UnityEngine.Random (seeded, so that runs repeat).
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random(12345);

        public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
        public static float Range(float min, float max) => min + (max - min) * (float)(rng.Next() / (double)(int.MaxValue - 1));
        public static float RandomRange(float min, float max) => Range(min, max);
    }
}
