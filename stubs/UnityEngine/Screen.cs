// Stand-in for Unity's engine: Screen (written from its callers in src/). A window of 1280x720 on a display of the same size, as settings.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static Resolution currentResolution
        {
            get { return new Resolution { width = 1280, height = 720 }; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
