/*
 * Maps each data model type to a manager that knows a resource path and can load and look up
 * models of that type. Init registers the bindings, LoadAllData asks every bound manager to load,
 * and GetData finds the manager by model type and casts its result. Calls must come in that order:
 * GetData before Init finds no binding, and GetData before LoadAllData finds no data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 数据管理器
/// </summary>
public class HKGlobleDataManager : HKSingletonMonoBehaviour<HKGlobleDataManager>
{
    /// <summary>
    /// Keyed by the model type T, not by the manager type.
    /// </summary>
    public Dictionary<Type, HKDataManagerInterface> GlobleDatas = new Dictionary<Type, HKDataManagerInterface>();

    public void Init()
    {
        this.RegisterData();
    }

    /// <summary>
    /// Calling this twice throws, because BindData uses Dictionary.Add and the same type is already
    /// bound.
    /// </summary>
    public void RegisterData()
    {
        // 数据可以在此注册
        this.BindData<UTest_SpriteData, UTest_SpriteDataManager>("UTestSpriteDataList");
    }


    /// <summary>
    /// 绑定数据与管理者
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="V"></typeparam>
    /// <param name="_dataPath"></param>
    public void BindData<T, V>(string _dataPath) where V : HKDataManagerInterface, new()
    {
        // An empty path binds nothing and only logs.
        if (!string.IsNullOrEmpty(_dataPath))
        {
            // Add a new data"model + manager" into GlobleData
            V tempManager = new V
            {
                Path = _dataPath
            };

            // T model
            GlobleDatas.Add(typeof (T), tempManager);
            HKDebug.Log("Bind Data = ["
                       + typeof (T) + "] to ["
                       + typeof (V) + "]", "g", "HKDEBUG");
        }
        else
        {
            HKDebug.Log("=> 绑定路径为空", "g", "HKDEBUG");
        }
    }

    /// <summary>
    /// 启动协程加载所有数据
    /// </summary>
    /// <returns></returns>
    public IEnumerator LoadAllData()
    {
        // All managers load one after another within a single frame. The coroutine then yields
        // once and ends.
        foreach (var element in GlobleDatas)
        {
            if (element.Value != null)
            {
                element.Value.LoadData();
            }
        }

        yield return null;
    }

    /// <summary>
    /// 获取指定的数据模型
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="_id"></param>
    /// <returns></returns>
    public T GetData<T>(int _id, int _level = -1) where T : class, HKDataModelInterface
    {
        Type modelType = typeof (T);
        // The indexer throws KeyNotFoundException when T was never bound, e.g. before Init.
        HKDataManagerInterface modelManager = GlobleDatas[modelType];

        if (modelManager != null)
        {
            HKDataModelInterface model = null;
            model = modelManager.GetData<T>(_id, _level);

            // Returns null when the manager has no model for the keys, or when the model is not a
            // T.
            if (model as T != null)
            {
                return (T) model;
            }
        }
        return null;
    }
}
