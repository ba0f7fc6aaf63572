// Stand-in for Unity's engine: CapsuleCollider (written from its callers in src/), upright along y.
using System;

namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => new Vector3(2f * radius, Math.Max(height, 2f * radius), 2f * radius);
    }
}
