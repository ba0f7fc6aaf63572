// Stand-in for Unity's engine: Collision (written from its callers in src/).
namespace UnityEngine
{
    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject != null ? gameObject.transform : null;
        public Vector3 relativeVelocity { get; internal set; }
    }
}
