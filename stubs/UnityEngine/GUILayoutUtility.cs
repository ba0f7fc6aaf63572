// Stand-in for Unity's engine: GUILayoutUtility (written from its callers in src/). Nothing is laid out, so the last rect is empty.
namespace UnityEngine
{
    public static class GUILayoutUtility
    {
        public static Rect GetLastRect()
        {
            return new Rect(0f, 0f, 0f, 0f);
        }
    }
}
