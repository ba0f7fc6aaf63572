/*
 * Runs the base trigger, then reads Params[0] as JSON into MyParam and hands its mParam string to
 * HKGQBranchTaskManager.SetTask.
 */
using System;
using UnityEngine;
using LitJson;

public class Trigger_P_SetTask : NewTriggerBase
{
    public override string GetName()
    {
        return "设置目标";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        base.Executed(target, callback);
        MyParam mp = JsonMapper.ToObject<MyParam>(Params[0]);
        HKGQBranchTaskManager.SetTask(mp.mParam);
    }

    class MyParam 
    {
        public HKGQBranchTaskTriggerBase.GQBranchTaskType mType;
        public string mParam;
    }
}
