/*
 * Takes a JSON array of strings in Params[0], where each string is itself a JSON array of time
 * triggers, and schedules every group on the target. Within a group, each trigger's event instance
 * receives its parameters and fires after the running sum of spacing times. Groups do not add to
 * each other, so all of them count from the moment of execution. Failures are only logged, and the
 * base call runs at once rather than after the scheduled events.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class Trigger_T_TimeNodePlay : NewTriggerBase
{
#region 事件入口
	private string Name = "时间节点播放";

    public Trigger_T_TimeNodePlay()
    {
    } 
    public override string GetName()
    {
        return Name;
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        // A blank first parameter returns without the callback or the base call.
        if (string.IsNullOrEmpty(Params[0]))
        {
            return;
        }

        List<string> TriggerList = LitJson.JsonMapper.ToObject<List<string>>(Params[0]);

        foreach (string item in TriggerList)
        {
            List<TimeTirgger> Triggers = JsonMapper.ToObject<List<TimeTirgger>>(item);
            Play(target, Triggers);
        }

        base.Executed(target, callback);
    }

    private static void Play( GameObject target, List<TimeTirgger> Triggers )
    {
        double TotalTime = 0;
        foreach ( var trigger in Triggers )
        {
            NewTriggerBase _event = NewTriggerManage.GetEventInstance(trigger.Type, trigger.TriggerIndex);
            _event.Params = trigger.Params;	

            // For example, spacings 0, 1.5 and 1.5 fire at 0, 1.5 and 3 seconds.
            TotalTime += trigger.SpacingTime;

            // The delegate captures this iteration's _event and trigger, because both are scoped
            // to the loop body.
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute((float)TotalTime, delegate()
            {
                _event.Executed(target, delegate(bool result)
                {
                    if (result)
                    {
                        
                    }
                    else
                    {
                        HKDebug.LogOrange(trigger.Name+"事件执行失败。","HKDEBUG");
                    }
                });
            });
        }
    }
#endregion
}
