// Stand-in for Unity's engine: Light (written from its callers in src/).
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
    }
}
