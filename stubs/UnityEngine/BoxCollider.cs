// Stand-in for Unity's engine: BoxCollider (written from its callers in src/).
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => size;
    }
}
