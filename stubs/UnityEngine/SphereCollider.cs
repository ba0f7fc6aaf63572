// Stand-in for Unity's engine: SphereCollider (written from its callers in src/ and the views that set its radius). Its
// box is the one around the sphere.
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;

        internal override Vector3 LocalSize => Vector3.one * (2f * radius);
    }
}
