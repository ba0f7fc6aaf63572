using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timed trigger config: SpacingTime is the check interval and Type with TriggerIndex selects the
/// event.
/// </summary>
[Serializable]
public class TimeTirgger
{
        /// <summary>
    /// ID
    /// </summary>
    public int ID;

    /// <summary>
    /// 名称
    /// </summary>
    public string Name;

    /// <summary>
    /// 检测间隔时间
    /// </summary>
    public double SpacingTime;

    /// <summary>
    /// 条件参数
    /// </summary>
    public List<string>  Params = new List<string>();

    /// <summary>
    /// 事件类型
    /// </summary>
    public HKTriggerEventDefine.TriggerTypes Type;

    /// <summary>
    /// 事件索引
    /// </summary>
    public int TriggerIndex;
}
