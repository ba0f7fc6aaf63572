// Stand-in for the EZ Pooling plugin: EZ_PoolManager, keeps despawned copies of a prefab to spawn again (written from its callers in src/).
using System.Collections.Generic;
using UnityEngine;

namespace EZ_Pooling
{
    public static class EZ_PoolManager
    {
        static readonly Dictionary<Transform, Stack<Transform>> pools = new Dictionary<Transform, Stack<Transform>>();
        static readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

        public static Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
        {
            Stack<Transform> pool;
            Transform spawned = null;
            if (pools.TryGetValue(prefab, out pool))
            {
                while (pool.Count > 0 && spawned == null)
                {
                    spawned = pool.Pop();
                }
            }
            if (spawned == null)
            {
                spawned = Object.Instantiate(prefab.gameObject).transform;
                prefabOf[spawned] = prefab;
            }
            spawned.position = position;
            spawned.rotation = rotation;
            spawned.gameObject.SetActive(true);
            return spawned;
        }

        /// <summary>Hides the copy and keeps it for the next Spawn of its prefab; one not spawned here is destroyed.</summary>
        public static void Despawn(Transform instance)
        {
            Transform prefab;
            if (!prefabOf.TryGetValue(instance, out prefab))
            {
                Object.Destroy(instance.gameObject);
                return;
            }
            instance.gameObject.SetActive(false);
            if (!pools.ContainsKey(prefab))
            {
                pools[prefab] = new Stack<Transform>();
            }
            if (!pools[prefab].Contains(instance))
            {
                pools[prefab].Push(instance);
            }
        }
    }
}
