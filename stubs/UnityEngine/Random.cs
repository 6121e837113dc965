// Stand-in for the Unity engine's Random: a seeded System.Random.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random _random = new System.Random();

        /// <summary>An int from min inclusive to max exclusive; min when the range is empty.</summary>
        public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }
    }
}
