// Stand-in for Unity's engine: Collider (written from its callers in src/). Its world box is what Physics tests rays against.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal static readonly List<Collider> s_all = new List<Collider>();

        public Collider()
        {
            s_all.Add(this);
        }

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // The box in the object's own space; a shape without a size of its own is a unit box.
        internal virtual Vector3 LocalCenter => Vector3.zero;
        internal virtual Vector3 LocalSize => Vector3.one;

        // The world-aligned box around the shape's eight corners.
        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            Vector3 c = LocalCenter, h = LocalSize * 0.5f;
            for (int i = 0; i < 8; i++)
            {
                Vector3 p = transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
        }
    }
}
