using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pairs a monster AI condition with an event; EventIndex -1 is the default when none is set.
/// </summary>
[Serializable]
public class MonsterTriggerConfig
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
    /// 锁定行为
    /// </summary>
    public HKTriggerEventDefine.MonsterAiCondition Condition;

    /// <summary>
    /// 条件参数
    /// </summary>
    public List<string> ConditionParams = new List<string>();

    /// <summary>
    /// 事件类型
    /// </summary>
    public HKTriggerEventDefine.TriggerTypes EventType;

    /// <summary>
    /// 事件索引
    /// </summary>
    public int EventIndex = -1;

    /// <summary>
    /// 事件参数
    /// </summary>
    public List<string> EventParams = new List<string>();

}
