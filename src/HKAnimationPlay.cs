/*
 * Schedules a list of time triggers each time the component is enabled. Each trigger's event
 * instance receives its parameters and runs on this object after the sum of spacing times so far.
 * Failures are only logged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKAnimationPlay : HKTrapBase
{
    public List<TimeTirgger> Triggers;

    public HKAnimationPlay()
    {
        Triggers = new List<TimeTirgger>();
    }
    /// <summary>
    /// Enabling the component again schedules the whole list again, even if events from earlier
    /// runs are still pending.
    /// </summary>
    void OnEnable()
    {
        Play();
    }
    public void Play()
    {
        double TotalTime = 0;
        foreach (var trigger in Triggers)
        {
            NewTriggerBase _event = NewTriggerManage.GetEventInstance(trigger.Type, trigger.TriggerIndex);

            _event.Params = trigger.Params;

            // Spacing times accumulate. For example, spacings 1, 2 and 0.5 fire at 1, 3 and 3.5
            // seconds.
            TotalTime += trigger.SpacingTime;
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute((float)TotalTime, delegate()
            {
                _event.Executed(gameObject, delegate(bool _result)
                {
                    if (_result)
                    {
                    }
                    else
                    {
                        HKDebug.LogOrange(trigger.Name + "事件执行失败。", "HKDEBUG");
                    }
                });
            });
        }
    }
}
