using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 人物触发器 人物，机关，怪物通用
/// </summary>
[Serializable]
public class TriggerConfigBase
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
    /// 循环检测
    /// </summary>
    public bool isLoop;

    /// <summary>
    /// 检测间隔时间
    /// </summary>
    public double ExcuteSpin;

    /// <summary>
    /// 执行权重
    /// </summary>
    public int Priority;

    /// <summary>
    /// 执行次数
    /// </summary>
    public int ExcuteTimes = 1;

    /// <summary>
    /// 怪物群条件
    /// </summary>
    public HKTriggerEventDefine.MonsterQunCondition Condition;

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
