/*
 * Maps each trigger key to one handler that takes data, an optional parameter and a result
 * callback. Registration keeps the first handler for each key. CheckCondition reads a bool only if
 * the handler calls back before it returns; otherwise, or for an unknown key, it returns false.
 */
using System;
using System.Collections.Generic;


/// <summary>
///  通用触发器
/// </summary>
public class HKTriggerBase<TriggerType, DataType>
{
    Dictionary<TriggerType, Action<DataType, object, Action<object>>> Events;
    public HKTriggerBase()
    {
        Events = new Dictionary<TriggerType, Action<DataType, object, Action<object>>>();
    }


    /// <summary>
    /// Returns false and leaves the existing handler in place when the key is already registered.
    /// </summary>
    public bool Registevent(TriggerType type, Action<DataType, object, Action<object>> action)
    {
        if (!Events.ContainsKey(type))
        {
            Events.Add(type, action);
        }
        else
        {
            return false;
        }
        return true;
    }

    public bool CheckCondition(DataType data, TriggerType type, object param = null)
    {
        bool result = false;
        if (Events.ContainsKey(type))
        {
            Events[type].Invoke(data, param, delegate(object Result)
            {
                // The cast throws if the handler passes null or anything that is not a bool.
                result = (bool)Result;
            });
        }
        return result;
    }

    /// <summary>
    /// Unknown keys are ignored, and the result callback is then never called.
    /// </summary>
    public void ExcuteEvent(DataType data, TriggerType type, object param = null, Action<object> result = null)
    {
        if (Events.ContainsKey(type))
        {
            Events[type].Invoke(data, param, result);
        }
    }
}
