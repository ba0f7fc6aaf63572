/*
 * Runs the base trigger first, then advances branch task progress through
 * HKGQBranchTaskManager.AddProc.
 */
using System;
using UnityEngine;
using LitJson;

public class Trigger_P_AddTaskProc : NewTriggerBase
{

    public override string GetName()
    {
        return "添加任务进度";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        base.Executed(target, callback);
        HKGQBranchTaskManager.AddProc();
    }
}
