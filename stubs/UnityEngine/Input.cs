// Stand-in for Unity's engine: Input (written from its callers in src/). There is no input device: nothing is pressed, and
// the screen is touched only by the host (Touch: one finger, held from one point to another for some frames).
namespace UnityEngine
{
    public static class Input
    {
        private static Vector2 s_from, s_to;
        private static int s_start, s_frames;

        /// <summary>One finger on the screen from the next frame for the given frames, sliding from one point to the other.</summary>
        public static void Touch(Vector2 from, Vector2 to, int frames)
        {
            s_from = from;
            s_to = to;
            s_start = Time.frameCount + 1;
            s_frames = frames;
        }

        public static int touchCount
        {
            get { return Time.frameCount >= s_start && Time.frameCount < s_start + s_frames ? 1 : 0; }
        }

        public static Touch GetTouch(int index)
        {
            if (index != 0 || touchCount == 0) throw new System.ArgumentException("Index out of bounds.");
            int frame = Time.frameCount - s_start;
            float t = s_frames > 1 ? frame / (float)(s_frames - 1) : 1f;
            TouchPhase phase = frame == 0 ? TouchPhase.Began : frame == s_frames - 1 ? TouchPhase.Ended : TouchPhase.Moved;
            return new Touch { position = s_from + (s_to - s_from) * t, phase = phase };
        }

        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return false;
        }

        public static float GetAxis(string axisName)
        {
            return 0f;
        }

        public static string[] GetJoystickNames()
        {
            return new string[0];
        }
    }
}
