// Stand-in for Unity's engine: GUI (written from its callers in src/). Immediate-mode GUI with no screen or pointer: nothing is
// drawn and no button is ever clicked.
namespace UnityEngine
{
    public static class GUI
    {
        private static GUISkin _skin;

        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }

        public static GUISkin skin
        {
            get { return _skin ?? (_skin = ScriptableObject.CreateInstance<GUISkin>()); }
            set { _skin = value; }
        }

        public static bool Button(Rect position, string text)
        {
            return false;
        }

        public static void Label(Rect position, string text)
        {
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
        }

        public static void Box(Rect position, string text)
        {
        }

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }
}
