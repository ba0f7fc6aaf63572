// Stand-in for Unity's engine: Random (written from its callers in src/).
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        // 0 to 1, both ends included.
        public static float value => rng.Next(0x1000001) / 16777216f;

        // min included, max excluded; min when the two are equal.
        public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min == max ? min : max + 1 + rng.Next(min - max);

        // Both ends included.
        public static float Range(float min, float max) => min + (max - min) * value;

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f)
                    {
                        return v;
                    }
                }
            }
        }
    }
}
