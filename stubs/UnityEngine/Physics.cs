// Stand-in for Unity's engine: Physics (written from its callers in src/). Rays are tested against the world boxes of the
// enabled colliders on active objects.
using System;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        private static readonly bool[,] s_ignored = new bool[32, 32];

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (layer1 >= 0 && layer1 < 32 && layer2 >= 0 && layer2 < 32)
            {
                s_ignored[layer1, layer2] = s_ignored[layer2, layer1] = ignore;
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, direction, out hitInfo, maxDistance, layerMask, null);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Cast(origin, direction, out hit, maxDistance, layerMask, null);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, null);
        }

        // The nearest box the ray enters from outside; with a collider to skip (a character looking for its ground)
        // triggers and layers set to ignore the skipped one's are passed over too.
        internal static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, Collider skip)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool found = false;
            float[] o = { origin.x, origin.y, origin.z }, v = { d.x, d.y, d.z };
            Collider.s_all.RemoveAll(c => c == null);
            foreach (Collider c in Collider.s_all.ToArray())
            {
                if (c == skip || !c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0
                    || (skip != null && (c.isTrigger || s_ignored[skip.gameObject.layer & 31, c.gameObject.layer & 31])))
                {
                    continue;
                }
                Vector3 min, max;
                c.WorldBox(out min, out max);
                float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(v[i]) < 1e-9f)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) near = float.PositiveInfinity;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / v[i], t2 = (hi[i] - o[i]) / v[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near >= 0f && near <= far && near <= best)
                {
                    best = near;
                    found = true;
                    // Only point and collider are filled in. Distance, normal and the other hit
                    // fields keep their defaults, while Unity sets them for every hit.
                    hitInfo = new RaycastHit { point = origin + d * near, collider = c };
                }
            }
            return found;
        }
    }
}
