// Stand-in for Unity's engine: GUISkin (written from its callers in src/).
namespace UnityEngine
{
    public class GUISkin : ScriptableObject
    {
        public GUIStyle label { get; set; } = new GUIStyle();
        public GUIStyle button { get; set; } = new GUIStyle();
    }
}
