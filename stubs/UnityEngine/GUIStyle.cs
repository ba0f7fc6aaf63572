// Stand-in for Unity's engine: GUIStyle (written from its callers in src/).
namespace UnityEngine
{
    [System.Serializable]
    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
    }
}
