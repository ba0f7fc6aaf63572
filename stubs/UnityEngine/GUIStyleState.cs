// Stand-in for Unity's engine: GUIStyleState (written from its callers in src/).
namespace UnityEngine
{
    [System.Serializable]
    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }
}
