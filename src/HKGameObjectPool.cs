/*
 * Binds one prefab to a generic object pool. The constructor builds a PrefabFactory and a
 * BaseObjectPool capped at _maxNumber, then preloads _preloadNumber objects. Take, Restore and the
 * counters are passed straight to that base pool. Env tags the pool so that HKPoolsManager can
 * clear pools in groups.
 */
using Com.Zallatia.Pool;
using Com.Zallatia.Pool.U3D;
using UnityEngine;

public class HKGameObjectPool : IObjectPool<GameObject>
{
    private readonly BaseObjectPool<GameObject> basePool;
    private readonly PrefabFactory prefabFactory;

    /// <summary>
    /// Every pool starts in the Common environment. HKPoolsManager.ClearPoolByEnv(Common) therefore
    /// removes any pool whose Env was never changed.
    /// </summary>
    private PoolEnv env = PoolEnv.Common;

    /// <summary>
    /// 构造
    /// </summary> 
    /// <param name="prefab"></param>
    public HKGameObjectPool(GameObject _rawGameobject, Transform _parentTransform, int _preloadNumber = 3, int _maxNumber = 5)
    {
        // With a null prefab the factory stays null and is still handed to the base pool.
        if (null != _rawGameobject)
        {
            this.prefabFactory = new PrefabFactory(_rawGameobject, _parentTransform);
        }

        this.basePool = new BaseObjectPool<GameObject>(prefabFactory, _maxNumber);
        // With the defaults, 3 objects are created up front, under a cap of 5. A value of zero or
        // less skips the preload.
        if (_preloadNumber > 0)
        {
            for (int i = 0; i < _preloadNumber; i++)
            {
                AddObject();
            }
        }
    }

    public PrefabFactory PrefabFactory
    {
        get { return prefabFactory; }
    }

    /// <summary>
    /// 环境 默认 副本
    /// </summary>
    public PoolEnv Env
    {
        get { return env; }
        set { env = value; }
    }

    public GameObject Take()
    {
        return basePool.Take();          
    }

    public void Restore( GameObject t)
    {
        basePool.Restore(t);           
    }

    public GameObject AddObject()
    {
        return basePool.AddObject();
    }

    public int IdleNum()
    {
        return basePool.IdleNum(); 
    }

    public int ActiveNum()
    {
        return basePool.ActiveNum(); 
    }

    /// <summary>
    /// 清缓存
    /// </summary>
    public void Clear()
    {
        // Empties the cached objects in the base pool. The factory and the Env setting stay as
        // they are.
        basePool.Clear();
    }
}
