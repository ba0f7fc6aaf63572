// Stand-in for Unity's engine: Handheld (written from its callers in src/). No device: nothing vibrates and no movie plays.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate()
        {
        }

        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            return false;
        }
    }
}
