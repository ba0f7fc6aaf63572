// Stand-in for Unity's engine: TextMesh (written from its callers in src/).
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }
}
