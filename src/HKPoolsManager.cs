/*
 * Owns every GameObject pool, one per source prefab, keyed by that prefab's instance ID.
 * CreatePool and Take create pools on first use and reuse them afterwards. Recover sends an object
 * back to the right pool by reading the HKPoolTag that PrefabFactory put on it. The clear methods
 * empty pools and remove them, either one at a time, by environment or all at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// LGameObject 对象池管理
/// </summary>
public class HKPoolsManager : HKSingletonMonoBehaviour<HKPoolsManager>
{


    /// <summary>
    /// The key is the raw prefab's GetInstanceID, the same value PrefabFactory writes into
    /// HKPoolTag.poolId.
    /// </summary>
    readonly Dictionary<int, HKGameObjectPool> pools = new Dictionary<int, HKGameObjectPool>();
    public HKPoolsManager()
    {

    }

    /// <summary>
    /// Returns null for an empty name or path without trying to load. A failed load also ends in
    /// null through the GameObject overload.
    /// </summary>
    public HKGameObjectPool CreatePool(string _name, string _path, Transform _parentTransform, int _preLoadNumber = 3, int _maxNumber = 5)
    {
        if (string.IsNullOrEmpty(_name) || string.IsNullOrEmpty(_path))
        {
            return null;
        }

        UnityEngine.Object objTemp = HKResLoad.GetInstance().Load(_name, false, AssetBundleType.Prefab, _path);
        GameObject _rawGameobject = objTemp as GameObject;
        return CreatePool(_rawGameobject, _parentTransform, _preLoadNumber, _maxNumber);
    }

    public HKGameObjectPool CreatePool(GameObject _rawGameobject, Transform _parentTransform, int _preLoadNumber = 3, int _maxNumber = 5)
    {
        if (null == _rawGameobject)
        {
            return null;
        }

        // The same prefab object always maps to the same pool, however it was loaded.
        int poolId = _rawGameobject.GetInstanceID();
        HKGameObjectPool _pool = null;
        // The parent, preload and cap values apply only when the pool is first created. Later
        // calls with other values get the existing pool unchanged.
        if (!pools.TryGetValue(poolId, out _pool))
        {
            _pool = new HKGameObjectPool(_rawGameobject, _parentTransform, _preLoadNumber, _maxNumber);
            pools.Add(poolId, _pool);
        }

        return _pool;
    }


    /// <summary>
    /// LUA 获取对象
    /// </summary>
    /// <param name="rawGameObject"></param>
    /// <returns></returns>
    public GameObject Take(GameObject _rawGameObject, Transform _parentTransform = null, int _preloadNumber = 3, int _maxNumber = 5)
    {
        // A null prefab returns null before any pool lookup.
        if (null == _rawGameObject)
        {
            return null;
        }

        // Creates the pool on first use, so the first Take also runs the preload.
        HKGameObjectPool _pool = CreatePool(_rawGameObject, _parentTransform, _preloadNumber, _maxNumber);
        if (_pool == null)
        {
            HKDebug.Error("内存池创建失败" + _rawGameObject.name, "HKDEBUG");
            return null;
        }

        return _pool.Take();
    }

    public GameObject Take(string _name, string _path, Transform _parentTransform, int _preloadNumber = 3, int _maxNumber = 5)
    {
        // Returns null and logs when the name or path is empty or the prefab fails to load.
        HKGameObjectPool _pool = CreatePool(_name, _path, _parentTransform, _preloadNumber, _maxNumber);
        if (_pool == null)
        {
			HKDebug.Log("内存池创建失败 = " +_path +"/" +_name,"g","HKDEBUG");
            return null;
        }
        return _pool.Take();
    }

    public void Recover(GameObject _gameObject, Transform _parentTransform = null)
    {
        if (null == _gameObject)
        {
            return;
        }


        // Objects that never came from a PrefabFactory have no tag and are destroyed rather than
        // pooled.
        HKPoolTag _tag = _gameObject.GetComponent<HKPoolTag>();
        if (null == _tag)
        {
            GameObject.Destroy(_gameObject);
            return;
        }

        int poolId = _tag.poolId;

        HKGameObjectPool _pool = null;
        // The tag's pool may be gone after ClearCache with _delete or after ClearPoolByEnv. In
        // that case the object is destroyed.
        if (pools.TryGetValue(poolId, out _pool))
        {
            // The object is restored to the pool before it is reparented.
            _pool.Restore(_gameObject);
            // Parent choice: an explicit _parentTransform wins, then the factory parent, otherwise
            // null. For example, with a factory parent P and no argument, the object goes under P.
            Transform targetV = null;
            if(_pool.PrefabFactory != null && null != _pool.PrefabFactory.Parent)
            {
                targetV = _pool.PrefabFactory.Parent;
            }
            if(null != _parentTransform)
            {
                targetV = _parentTransform;
            }

            _gameObject.transform.parent = targetV;
        }
        else
        {
            GameObject.Destroy(_gameObject);
        }
    }

    /// <summary>
    /// Looks up the pool by the prefab's instance ID. A null prefab does nothing.
    /// </summary>
    public void ClearCache(GameObject _rawGameObject, bool _delete = false)
    {
        if (null == _rawGameObject)
        {
            return;
        }

        int poolId = _rawGameObject.GetInstanceID();

        ClearCache(poolId, _delete);
    }

    public void ClearCache(int _poolId, bool _delete = false)
    {
        HKGameObjectPool _pool = null;
        if (pools.TryGetValue(_poolId, out _pool))
        {
            _pool.Clear();
            if (_delete)
            {
                // Without _delete the empty pool stays registered and is reused by the next
                // CreatePool or Take.
                pools.Remove(_poolId);
            }
        }
    }

    /// <summary>
    /// 通过环境清除游戏对象缓存
    /// </summary>
    /// <param name="_env"></param>
    public void ClearPoolByEnv(PoolEnv _env)
    {
        // Keys are collected first, because removing entries from a Dictionary while enumerating
        // it throws InvalidOperationException.
        List<int> keys = new List<int>();
        foreach (var kvp in pools)
        {
            if(kvp.Value == null)
            {
                continue;
            }

            if (kvp.Value.Env == _env)
            {
                keys.Add(kvp.Key);
            }

        }

        // Each matching pool is cleared before it is removed, and a later Recover of its objects
        // then destroys them.
        for (int i = 0; i < keys.Count; i++)
        {
            int _tempKey = keys[i];
            HKGameObjectPool _pool = null;
            if (pools.TryGetValue(_tempKey, out _pool))
            {
                _pool.Clear();
                pools.Remove(_tempKey);
            }
        }
    }

    public void DeleteAllPools()
    {
        // Same two-pass removal as ClearPoolByEnv, but for every pool. Entries with a null value
        // are skipped and left in the dictionary.
        List<int> keys = new List<int>();
        foreach (var kvp in pools)
        {
            if (kvp.Value == null)
            {
                continue;
            }

            keys.Add(kvp.Key);
        }

        for (int i = 0; i < keys.Count; i++)
        {
            int _tempKey = keys[i];
            HKGameObjectPool _pool = null;
            if (pools.TryGetValue(_tempKey, out _pool))
            {
                _pool.Clear();
                pools.Remove(_tempKey);
            }
        }
    }

    /// <summary>
    /// Returns a new list each call, so later changes to the pools do not change a list that was
    /// already returned.
    /// </summary>
    public List<HKGameObjectPool> GetPoolsByEnv(PoolEnv _env)
    {
        List<HKGameObjectPool> _list = new List<HKGameObjectPool>();
        foreach (var kvp in pools)
        {
            if (kvp.Value == null)
            {
                continue;
            }

            if (kvp.Value.Env == _env)
            {
                _list.Add(kvp.Value);
            }
        }
        
        return _list;
    }
}
