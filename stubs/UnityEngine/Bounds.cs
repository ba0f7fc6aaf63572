// Stand-in for Unity's engine: Bounds (written from its callers in src/).
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        public Vector3 size => extents * 2f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;

        public override string ToString() => string.Format("Center: {0}, Extents: {1}", center, extents);
    }
}
