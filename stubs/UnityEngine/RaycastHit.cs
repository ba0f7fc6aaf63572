// Stand-in for Unity's engine: RaycastHit (written from its callers in src/).
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }
}
