using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 机关的触发记录
/// </summary>
[Serializable]
public class TrapTriggerConfig
{
    /// <summary>
    /// 事件类型
    /// </summary>
    public HKTriggerEventDefine.TriggerTypes TriggerType;

    /// <summary>
    /// 执行延迟
    /// </summary>
    public float DelayTime;

    /// <summary>
    /// 事件ID
    /// </summary>
    public int TriggerIndex = -1;

    /// <summary>
    /// 事件参数
    /// </summary>
    public List<string> EventParams = new List<string>();

}
