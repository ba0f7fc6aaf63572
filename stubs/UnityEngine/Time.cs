// Stand-in for Unity's engine: Time, the frame clock advanced by the player loop (written from its callers in src/).
namespace UnityEngine
{
    public static class Time
    {
        private static float s_deltaTime;
        internal static bool s_inFixed;

        // Seconds of scaled time since the start.
        public static float time { get; private set; }

        // The frame's scaled seconds (the fixed step inside FixedUpdate).
        public static float deltaTime { get { return s_inFixed ? fixedDeltaTime : s_deltaTime; } }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Advance(float unscaled)
        {
            s_deltaTime = unscaled * timeScale;
            time += s_deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            time = s_deltaTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
