// Stand-in for Unity's engine: Touch (written from its callers in src/).
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }
}
