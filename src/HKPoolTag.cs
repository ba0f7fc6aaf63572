/*
 * Component whose poolId records the prefab instance ID an object was pooled under.
 * HKPoolsManager.Recover uses it to find the pool.
 */
using UnityEngine;

public class HKPoolTag : MonoBehaviour
{
    public int poolId;
}
