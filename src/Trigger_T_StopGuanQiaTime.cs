/*
 * Logs and, when a level instance exists, moves the level into the pause state before the base
 * call. It only pauses and never resumes.
 */
using System;
using UnityEngine;

public class Trigger_T_StopGuanQiaTime : NewTriggerBase
{
    public Trigger_T_StopGuanQiaTime()
    {
    }
    public override string GetName()
    {
        return "开始/停止关卡计时器";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKDebug.LogGreen("关卡计时器暂停了","HKDEBUG");
        if (null != HKGuanQiaPlay.Instance)            
            HKGuanQiaPlay.Instance.ToState(GuanQiaState.Paurse);
        base.Executed(target, callback);
    }
}
