/*
 * Loads effect prefabs by path, caches each one once, and hands out pooled instances that are
 * placed against a bind object and later returned to a shared pool root. Start finds or loads that
 * root. CheckEffectRes loads a prefab, stores it in effectResDic and creates its pool.
 * GetEffectInstantiateByPool only takes from pools whose prefab is already cached, so
 * HKExecuteEffect calls CheckEffectRes first. A taken instance has its animator child poses
 * restored and its self-activation children re-timed, and is recovered after its HKSelfDestroy
 * time. Placement either parents it to a bind node or sets a world position offset along the bind
 * object's forward axis.
 */
using UnityEngine;


using System.Collections.Generic;

using RadicalFramework;



/// <summary>
/// 游戏特效管理器（1 Pool,2 ResDic,3 DespawnPos) 
/// </summary>
public class HKEffectManager : HKSingletonMonoBehaviour<HKEffectManager>
{
    private const string EffectResPathByResourceFolder = "";

    /// <summary>
    /// Set in Start from an existing scene object named HKEffectPool, or from the loaded pool
    /// prefab when none exists.
    /// </summary>
    private Transform effectPool;

    /// <summary>
    /// Keyed by the full effect path as passed in, such as "FX/Skill/Fire". An entry exists only
    /// after a successful load, and GetEffectInstantiateByPool needs that entry before it will take
    /// from a pool. ClearAllEffectPool empties it.
    /// </summary>
    private readonly Dictionary<string, Object> effectResDic = new Dictionary<string, Object>();

    //特效生成节点存储，比如monoster/data，那么存储data
    private Dictionary<string, List<Vector3>> animatorModelLocalInfo = new DefaultDictionary<string, List<Vector3>>();

    void Start()
    {
        // Reusing an existing scene object by name avoids a second pool root. If neither the find
        // nor the load yields an object, effectPool stays null, and later CreatePool and Recover
        // calls receive null as the parent.
        GameObject effectPoolGo = GameObject.Find("HKEffectPool");
        if (null == effectPoolGo)
        {
            effectPoolGo = HKResLoad.GetInstance().Load("HKEffectPool", true, AssetBundleType.Prefab, "HKOther", true) as GameObject;
            if (null != effectPoolGo)
            {
                // Renamed to the exact name that Find searches for.
                effectPoolGo.name = "HKEffectPool";
            }
        }
        if (null != effectPoolGo)
        {
            effectPool = effectPoolGo.transform;
        }
    }

    /// <summary>
    /// 检查特效是否为空，如果为空着首次加载特效
    /// </summary>
    /// <param name="_effectName"></param>
    /// <returns></returns>
    public Object CheckEffectRes(string _effectName, int _preloadNumber = 3)
    {
        Object effectRes;

        // Only a cache miss loads anything. A hit returns the cached asset and ignores
        // _preloadNumber, so a later call with a different count does not change the pool.
        if (!effectResDic.TryGetValue(_effectName, out effectRes))
        {
            // 加载特效
            string[] effectNameArr = _effectName.Split('/');
            // The path is split at its last '/'. For "FX/Skill/Fire" the asset name is "Fire" and
            // the bundle path is "FX/Skill". A path with no '/' makes LastIndexOf return -1, and
            // Substring then throws ArgumentOutOfRangeException.
            string resPath = _effectName.Substring(0, _effectName.LastIndexOf('/'));
            effectRes = HKResLoad.GetInstance().Load(effectNameArr[effectNameArr.Length - 1], false, AssetBundleType.Prefab, resPath, false);

            // A failed load caches nothing, so the next call for the same path tries again.
            if (null != effectRes)
            {
                effectResDic.Add(_effectName, effectRes);


                HKDebug.Log("创建了effect name 内存镜像 = " + _effectName);

                // 如果是GameObject类型的，首次加载预加载特效
                if (null != (effectRes as GameObject))
                {

                    var effectObject = (GameObject)effectRes;

                    // A pool is created only for GameObject assets. It uses the caller's preload
                    // count (3 by default) with 10 as the further size argument. Marking it
                    // PoolEnv.Effect lets ClearAllEffectPool remove it by that environment.
                    HKGameObjectPool go = HKPoolsManager.GetInstance().CreatePool(effectObject, effectPool, _preloadNumber, 10);
                    if (go != null)
                        go.Env = PoolEnv.Effect;
                }

            }

        }

        //返回特效资源
        return effectRes;
    }

    /// <summary>
    /// 预加载列表中的特效（列表中存在重复也没有完美）
    /// </summary>
    /// <param name="_effectPathItem"></param>
    public void PreloadEffect(Dictionary<string, int> _effectPathItem)
    {
        // A null or empty map does nothing.
        if (_effectPathItem == null || _effectPathItem.Count <= 0)
        {
            return;
        }

        // Each path loads only on its first appearance. The count stored with it is used only
        // then, because CheckEffectRes skips paths that are already cached.
        foreach (var item in _effectPathItem)
        {
            if (string.IsNullOrEmpty(item.Key))
            {
                continue;
            }
            CheckEffectRes(item.Key, item.Value);
        }
    }

    //在客户端触发播放特效
    public GameObject HKExecuteEffect(HKEffectDataBase _effectDataBase, GameObject _bindGameobject)
    {
        if (_effectDataBase == null)
        {
            HKDebug.Log("特效数据为空，无法进行播放");
            return null;
        }
        //读取特效路径
        string effectPath = _effectDataBase.path;
        if (string.IsNullOrEmpty(effectPath))
        {
            return null;
        }

        // 获取到特效的镜像资源(是预设资源)
        Object effectResObject = CheckEffectRes(effectPath);

        if (null == effectResObject)
        {
            HKDebug.Log("无法获取到特效的镜像数据 = " + effectPath);
            return null;
        }

        GameObject effectGameObject = null;

        // 如果延迟播放，并且使用对象池
        if (_effectDataBase.delayTime > 0.0F)
        {
            // With a positive delay the instance is taken inside the vp_Timer callback after this
            // method has returned. The local is assigned only then, so this branch returns null to
            // the caller even when the effect later plays.
            vp_Timer.In(_effectDataBase.delayTime, () =>
            {
                // 获取从池中播放的特效
                effectGameObject = GetEffectInstantiateByPool(effectPath, _effectDataBase.dealyDestroyTimeK);
                // Inside the callback, a failed take skips the effect without logging.
                if (null == effectGameObject)
                {
                    return;
                }

                //特效告诉对象播放特效 由于他走的特效镜像池 是不会主动隐藏的
                if (_effectDataBase.billboard)
                {
                    ExecuteBillboardEffect(effectGameObject);
                }

                //启动绑定行为
                if (!_effectDataBase.IsRelativelyCoordinate) //非相对坐标
                {
                    ExecuteEffectByBind(_effectDataBase, effectGameObject, _bindGameobject);
                }
                else
                {
                    ExecuteEffectByRelatively(_effectDataBase, effectGameObject, _bindGameobject);
                }
            });
        }
        else
        {
            // 获取从池中播放的特效
            effectGameObject = GetEffectInstantiateByPool(effectPath, _effectDataBase.dealyDestroyTimeK);

            // Null here means the path has no cached GameObject prefab or the pool returned
            // nothing.
            if (null == effectGameObject)
            {
                return null;
            }

            //特效告诉对象播放特效 由于他走的特效镜像池 是不会主动隐藏的
            if (_effectDataBase.billboard)
            {
                ExecuteBillboardEffect(effectGameObject);
            }

            //启动绑定行为
            if (!_effectDataBase.IsRelativelyCoordinate) //非相对坐标
            {
                ExecuteEffectByBind(_effectDataBase, effectGameObject, _bindGameobject);
            }
            else
            {
                ExecuteEffectByRelatively(_effectDataBase, effectGameObject, _bindGameobject);
            }

        }

        return effectGameObject;
    }
    /// <summary>
    /// 首次获取特效流程是这样的(默认播放的特效是在镜像池中的)
    /// </summary>
    /// <param name="_effectPath">特效路径</param>
    /// <param name="_dealyDestroyTimeK">延迟销毁系数</param>
    /// <returns></returns>
    public GameObject GetEffectInstantiateByPool(string _effectPath, float _dealyDestroyTimeK)
    {
        if (string.IsNullOrEmpty(_effectPath))
        {
            return null;
        }
        // Returns null unless the path is already in effectResDic with a GameObject asset. Calling
        // this for a path that never went through CheckEffectRes therefore yields null.
        GameObject result = null;
        Object effectResObject = null;
        //判断这个特效对象有没有缓存好
        if (effectResDic.TryGetValue(_effectPath, out effectResObject) && null != (effectResObject as GameObject))
        {
            result = HKPoolsManager.GetInstance().Take((GameObject)effectResObject, null, 3, 5);

            if (null != result)
            {

                // Detaches the instance from the pool root. It sits at the scene root until a bind
                // step reparents it, and the relative placement relies on this, because its
                // localPosition then equals its world position.
                result.transform.parent = null;

                //遍历动画状态机 设置节点的位置
                SetAnimatorFXTransform(result);

                //取出这个model被销毁的销毁时间
                var animator = result.GetComponent<Assets.HKBaseRes.HKArtScripts.HKSelfDestroy>();

                if (null != animator)
                {
                    // The factor can only stretch the lifetime. With destroyTime 2 and factor 0.5
                    // the effect lives 4 seconds. A factor of 0, 1 or 1.5 falls outside the open
                    // range (0,1) and keeps the 2 seconds.
                    float targetGoDeadTime = animator.destroyTime;

                    if (_dealyDestroyTimeK < 1.0F && _dealyDestroyTimeK > 0.0F)
                    {
                        targetGoDeadTime = animator.destroyTime / _dealyDestroyTimeK;
                    }

                    // Runs only when HKSelfDestroy is present. An instance without it skips
                    // activation hiding and gets no timed recovery, so it stays out until
                    // SafeDespawnEffect or a pool clear.
                    FirstInstantiate(result);

                    // The null checks use Unity's destroyed-object comparison, so an instance
                    // destroyed in the meantime is not recovered.
                    vp_Timer.In(targetGoDeadTime, () => {

                        // 首先确认那些组件存在  必要的时候回收对象到对象池中
                        if (null != result && null != result.transform)
                        {
                            HKPoolsManager.GetInstance().Recover(result, effectPool);
                        }
                    });
                }
            }
        }

        return result;
    }

    public void SafeDespawnEffect(GameObject _go)
    {
        if (null == _go)
            return;

        // Returns the object to its pool under the pool root. A null argument is ignored.
        HKPoolsManager.GetInstance().Recover(_go, effectPool);
    }

    /// <summary>
    /// The first time an effect with a given name is taken, records each Animator child's local
    /// position and euler angles. On later takes it restores those values, so a pose left by
    /// animation in an earlier use starts from the recorded one.
    /// </summary>
    private void SetAnimatorFXTransform(GameObject _go)
    {
        if (null == _go)
        {
            return;
        }

        if (_go.name.Contains("FX_EVN_C1S4_Jiguan_Dici"))
        {
            HKDebug.Log("Break");
        }

        var goAni = _go.GetComponentsInChildren<Animator>();

        foreach (var ani in goAni)
        {
            if (null == ani)
            {
                continue;
            }

            // The key is effect name, '_' and child name; effect "Fire" with child "Body" gives
            // "Fire_Body". Two Animator children with the same name share one entry.
            List<Vector3> nodeLocalPosition = null;
            //如果这个模型之前计算过，直接复用记录下来的节点坐标
            if (animatorModelLocalInfo.TryGetValue(_go.name + "_" + ani.gameObject.name, out nodeLocalPosition))
            {
                //设置节点的进空间坐标
                if (nodeLocalPosition.Count >= 2)
                {
                    // Index 0 holds the local position and index 1 the euler angles. A list with
                    // fewer than two entries leaves the transform unchanged.
                    var localPosition = nodeLocalPosition[0];
                    var localEulerAngles = nodeLocalPosition[1];

                    ani.gameObject.transform.localPosition = localPosition;
                    ani.gameObject.transform.localEulerAngles = localEulerAngles;
                }
            }
            else
            {
                var localPosition = ani.gameObject.transform.localPosition;
                var localEulerAngles = ani.gameObject.transform.localEulerAngles;
                animatorModelLocalInfo.Add(_go.name + "_" + ani.gameObject.name, new List<Vector3>() { localPosition, localEulerAngles });
            }
        }

    }

    /// <summary>
    /// 第一次拿到的时候，让特效的初始状态是隐藏的
    /// </summary>
    private void FirstInstantiate(GameObject _gameObject)
    {
        if (null == _gameObject)
        {
            return;
        }

        // Every HKSelfActivation in the hierarchy is hidden at once and shown again after its own
        // delay. The copy in activation gives each scheduled callback its own reference.
        var hkSelf = _gameObject.GetComponentsInChildren<HKSelfActivation>();

        foreach (var item in hkSelf)
        {
            if (null == item)
            {
                continue;
            }

            item.HideGameobject();

            var activation = item;
            vp_Timer.In(item.delay, () =>
            {
                activation.ShowGameObject();
            });

        }
    }

    /// <summary>
    /// Clears the cache before removing the effect pools. The next CheckEffectRes for any path then
    /// reloads the prefab and creates a new pool.
    /// </summary>
    public void ClearAllEffectPool()
    {
        //释放缓存资源镜像
        effectResDic.Clear();
        //资源通过对象池默认的节点设置，清楚这一大块的坐标体系
        HKPoolsManager.GetInstance().ClearPoolByEnv(PoolEnv.Effect);
    }
    //根据绑点 执行特效
    private GameObject ExecuteEffectByBind(HKEffectDataBase _effectDataBase, GameObject _effectGameObject, GameObject _bindGameObject)
    {
        if (null == _bindGameObject)
        {
            HKDebug.Log("绑点对象为空");
            return null;
        }

        // With EffectBindPosType.None the effect is parented straight to the bind object.
        GameObject actorGameObject = _bindGameObject;

        // 绑定的节点 不是self 从actor身上找
        if (_effectDataBase.effectBindPosType != EffectBindPosType.None)
        {
            // BindName uses the configured bindName. Any other type uses the enum member's own
            // name as the child node to search for.
            string bindNodeName = null;
            //说明保定的节点是特殊的节点 注意事项 如果绑点从配置表中读取 那么必须跟HKPlayerBindPosType枚举的节点一致 不然不行
            if (_effectDataBase.effectBindPosType == EffectBindPosType.BindName)
            {
                bindNodeName = _effectDataBase.bindName;
            }
            else
            {
                bindNodeName = _effectDataBase.effectBindPosType.ToString();
            }


            //读取绑定的名字
            if (!string.IsNullOrEmpty(bindNodeName))
            {
                // If the node is not found, an error is logged and null is returned. The effect is
                // left at the scene root where the take placed it, and its timed recovery still
                // runs.
                Transform bindTransform = HKFindTools.GetControlInChildren(_bindGameObject.transform, bindNodeName);

                if (bindTransform == null)
                {
                    HKDebug.Error("没有找到绑定" + _effectDataBase.path + "==" + bindNodeName);
                    return null;
                }

                var bind_go = bindTransform.gameObject;

                if (null != bind_go)
                {
                    actorGameObject = bind_go;
                }
            }

        }

        //如果不旋转的话
        if (_effectDataBase.worldRotationZero)
        {
            if (null != _effectGameObject)
            {
                // The component is added at most once per instance.
                if (null == _effectGameObject.GetComponent<HKWorldRotationZero>())
                {
                    _effectGameObject.AddComponent<HKWorldRotationZero>();
                }
            }

        }

        //把控制器加到绑定节点上 GameObject actorGameObject
        if (null != _effectGameObject)
        {
            // Parents the effect to the resolved node, places it at bindOffset in that node's
            // space and resets its scale to 1. Local rotation is zeroed only when
            // worldRotationZero is off; otherwise HKWorldRotationZero governs rotation.
            _effectGameObject.transform.parent = actorGameObject.transform;
            _effectGameObject.transform.localPosition = _effectDataBase.bindOffset;
            _effectGameObject.transform.localScale = Vector3.one;
            if (!_effectDataBase.worldRotationZero)
            {
                _effectGameObject.transform.localEulerAngles = Vector3.zero;
            }

            PigeonCoopToolkit.AllTheTags.Tags.AddTag(_effectGameObject, HKTags.TAG_FX_NORMAL_BIND);

            // Non-UI effects move every transform in their hierarchy, including inactive ones, to
            // the "HKIgnoreShader" layer.
            if (!_effectDataBase.isUIEffect)
            {
                var trans = _effectGameObject.GetComponentsInChildren<Transform>();
                foreach (var t in trans)
                {
                    if (null == t)
                    {
                        continue;
                    }

                    string name = "HKIgnoreShader";
                    t.gameObject.layer = LayerMask.NameToLayer(name);
                }
            }
        }

        return _effectGameObject;
    }

    /// <summary>
    /// billboard特效的处理方法
    /// </summary>
    /// <param name="_effectGameObject"></param>
    private void ExecuteBillboardEffect(GameObject _effectGameObject)
    {
        if (null != _effectGameObject)
        {
            //2 把billboard数组都包装到一起
            HKModelLookAtCamera[] billboards = _effectGameObject.GetComponentsInChildren<HKModelLookAtCamera>();

            // The camera is fetched once. If it is null, no billboard is given a camera.
            Camera inCamera = HKCameraManager.GetInstance().GetMainCamera();
            //判断一下是否为空
            foreach (var billboard in billboards)
            {
                if (null != billboard && null != inCamera)
                {
                    billboard.targetCamera = inCamera;
                }
            }

        }
    }

    /// <summary>
    /// Places the effect without parenting it. Only the z of relativelyCoordinateOffset is used,
    /// along the bind object's forward axis. For a bind at (0,0,0) facing +X with offset z 2, the
    /// effect goes to (2,0,0); the offset's x and y are ignored.
    /// </summary>
    private GameObject ExecuteEffectByRelatively(HKEffectDataBase _effectDataBase, GameObject _effectGameObject, GameObject _bindGameObject)
    {
        if (null == _bindGameObject)
        {
            HKDebug.Log("绑点对象为空");
            return null;
        }

        Vector3 bindPosition = _bindGameObject.transform.position;
        Vector3 bindProjectionVector = _bindGameObject.transform.forward;

        Vector3 effectOffset = bindProjectionVector * _effectDataBase.relativelyCoordinateOffset.z;

        _effectGameObject.transform.localPosition = (bindPosition + effectOffset);

        //赋值角度
        if (_effectDataBase.relativelybindLocalAngle)
        {
            // Rotation is copied in world space, while scale is copied from the bind object's
            // local scale.
            _effectGameObject.transform.eulerAngles = _bindGameObject.transform.eulerAngles;
        }

        //赋值缩放
        if (_effectDataBase.relativelybindLocalScale)
        {
            _effectGameObject.transform.localScale = _bindGameObject.transform.localScale;
        }

        return _effectGameObject;
    }
}
