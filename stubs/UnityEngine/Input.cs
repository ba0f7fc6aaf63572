// Stand-in for Unity's engine: Input (written from its callers in src/). There is no input device: nothing is touched or pressed.
namespace UnityEngine
{
    public static class Input
    {
        private static readonly Touch[] _touches = new Touch[0];

        public static int touchCount
        {
            get { return _touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= _touches.Length) throw new System.ArgumentException("Index out of bounds.");
            return _touches[index];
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
