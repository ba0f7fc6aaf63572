/*
 * Pairs a trigger config with a condition instance built from Condition and an event instance
 * built from EventType and EventIndex, and adds runtime state: hasTimes and LastTime. Either
 * instance may be null, and params are only assigned to the ones that were created. The same list
 * objects from the config are assigned, so changes show up on both sides.
 */
using System;
using UnityEngine;

/// <summary>
/// 怪物群触发数据
/// </summary>
public class TriggerItem
{
    //条件父类
    public TriggerConfigBase Trigger;

    /// <summary>
    /// 已经执行的次数
    /// </summary>
    public int hasTimes;

    /// <summary>
    /// 上次变化时间
    /// </summary>
    public DateTime LastTime;

    /// <summary>
    /// 条件控制
    /// </summary>
    public NewTriggerBase _Con;

    /// <summary>
    /// 事件控制
    /// </summary>
    public NewTriggerBase _Eve;

    public TriggerItem(TriggerConfigBase _trigger)
    {
        Trigger = _trigger;
        _Con = NewTriggerManage.GetConditionInstance(Trigger.Condition);
        _Eve = NewTriggerManage.GetEventInstance(Trigger.EventType, Trigger.EventIndex);
        if (_Con != null)
        {
            _Con.Params = Trigger.ConditionParams;
        }
        if (_Eve != null)
        {
            _Eve.Params = Trigger.EventParams;
        }
    }
}
