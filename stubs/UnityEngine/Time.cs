// Stand-in for Unity's engine: Time, the frame clock advanced by the player loop (written from its callers in src/).
namespace UnityEngine
{
    public sealed class Time
    {
        private static readonly System.Diagnostics.Stopwatch s_clock = System.Diagnostics.Stopwatch.StartNew();
        private static float s_deltaTime;
        internal static bool s_inFixed;

        // Seconds of scaled time since the start.
        public static float time { get; private set; }

        // The frame's scaled seconds (the fixed step inside FixedUpdate).
        public static float deltaTime { get { return s_inFixed ? fixedDeltaTime : s_deltaTime; } }
        public static int frameCount { get; private set; }

        // Real seconds since the start (read by name in src/).
        public static float realtimeSinceStartup { get { return (float)s_clock.Elapsed.TotalSeconds; } }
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
