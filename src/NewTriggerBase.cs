using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 条件与事件基类
/// </summary>
[Serializable]
public class NewTriggerBase
{
    /// <summary>
    /// 执行延迟
    /// </summary>
    public float DelayTime;

    /// <summary>
    /// 参数
    /// </summary>
    public List<string> Params = new List<string>();

    /// <summary>
    /// 名称
    /// </summary>
    /// <returns></returns>
    public virtual string GetName()
    {
        return null;
    }

    /// <summary>
    /// 绘制参数
    /// </summary>
    /// <param name="param"></param>
    /// <returns></returns>
    public virtual List<string> DrawParams(List<string> param)
    {
        return param;
    }

    /// <summary>
    /// 执行
    /// </summary>
    /// <param name="target"></param>
    /// <param name="callback"></param>
    public virtual void Executed(GameObject target, Action<bool> callback)
    {
        // The default trigger reports success at once.
        callback(true);
    }

    /// <summary>
    /// 参数数量等于指定值时补充参数
    /// </summary>
    public void CheckParam(ref List<string> _params, int _size, string _param)
    {
        // Adds the default only when the list has exactly _size items, so repeated calls fill one
        // missing slot at a time.
        if (_params.Count == _size)
        {
            _params.Add(_param);
        }
    }
}
