// Stand-in for UnityEngine.Random (Unity engine): global pseudo-random numbers.
namespace UnityEngine
{
    public static partial class Random
    {
        static readonly System.Random rng = new System.Random();
        public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);
        public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}
