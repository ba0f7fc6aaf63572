/*
 * Abstract ScriptableObject base for config tables whose model list is supplied by the subclass
 * through GetDatas. Lookup, add, traversal, clear and conversion all work on that same list
 * instance, so changes made here change the asset's list. Models are found by PRIMARY_KEY,
 * optionally together with ASSIST_KEY.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 414

// 过程化对象的基类 (配置表都用此方法生成)
// 在编辑器界面上可以查看
public abstract class HKScriptableObject<T> : ScriptableObject, HKDataListInterface<T>
    where T : HKDataModelInterface, new()
{
    protected abstract List<T> GetDatas();

    /// <summary>
    /// Default field names for the primary and assist keys; subclasses may override them.
    /// </summary>
    public virtual string GetPrimaryNameByServer()
    {
        return "id";
    }

    public virtual string GetAssistNameByServer()
    {
        return "level";
    }

    /// <summary>
    /// 通过列表寻找指定的数据模型
    /// </summary>
    /// <param name="_primaryKey">指定的主键</param>
    /// <param name="_assistKey">指定的辅助键</param>
    /// <returns></returns>
    public virtual T GetDataModelByList(int _primaryKey, int _assistKey = -1)
    {
        List<T> datas = GetDatas();
        if (datas == null || datas.Count <= 0)
        {
            return default(T);
        }

        T resultModel = default(T);

        foreach (T model in datas)
        {
            // An assist key of -1 means the assist key is not compared.
            if (_assistKey == -1)
            {
                if (model.PRIMARY_KEY == _primaryKey)
                {
                    // The loop does not stop at a match, so when several models match, the last
                    // one wins. E.g. entries (id 1, level 1) and (id 1, level 2) looked up with id
                    // 1 alone return the level 2 entry. No match gives default(T), which is null
                    // for class models.
                    resultModel = model;
                }
            }
            else
            {
                if (model.PRIMARY_KEY == _primaryKey && model.ASSIST_KEY == _assistKey)
                {
                    resultModel = model;
                }
            }
        }

        return resultModel;
    }

    /// <summary>
    /// 创建T类型的对象
    /// </summary>
    /// <param name="_primaryKey"></param>
    /// <param name="_assistKey"></param>
    /// <returns></returns>
    public virtual T CreateTObject(int _primaryKey, int _assistKey)
    {
        // The new() constraint makes this construction valid. The created object is not added to
        // the list; call AddData for that.
        T data = Activator.CreateInstance<T>();

        data.PRIMARY_KEY = _primaryKey;

        data.ASSIST_KEY = _assistKey;

        return data;
    }

    // 向列表里添加数据模型
    public virtual void AddData(T _dataModel)
    {
        List<T> datas = GetDatas();
        if (datas == null)
        {
            return;
        }

        if (_dataModel == null)
        {
            return;
        }

        // No check for an existing model with the same keys, so duplicates can be added.
        datas.Add(_dataModel);
        HKDebug.Log("datas count = " + datas.Count, "g", "HKDEBUG");
    }

    /// <summary>
    /// 遍历列表对指定的数据模型进行操作
    /// </summary>
    /// <param name="_action"></param>
    public virtual void Traversal(Action<int, T> _action)
    {
        List<T> datas = GetDatas();
        if (datas == null || datas.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < datas.Count; i++)
        {
            T model = datas[i];
            // Null entries are skipped, but i still counts them, so the index passed to the action
            // is the real list position.
            if (model == null)
            {
                continue;
            }

            if (_action != null)
            {
                _action(i, model);
            }
        }
    }

    /// <summary>
    /// 清除所有配置表数据
    /// </summary>
    public void ClearAllData()
    {
        List<T> datas = GetDatas();
        if (datas == null || datas.Count <= 0)
        {
            return;
        }
        // Empties the list in place, so the asset's list becomes empty.
        datas.Clear();
    }

    /// <summary>
    /// 把List数据变成List<object>
    /// </summary>
    /// <returns></returns>
    public virtual List<object> CoverToObjectList()
    {
        // Null entries are left out of the result, because Traversal skips them.
        List<object> resultObjects = new List<object>();
        this.Traversal((i, arg2) =>
        {
            resultObjects.Add(arg2);
        });

        return resultObjects;
    }
}
