/*
 * Loads one of two traps according to the RangeTrap on the target: the id in Params[0] when
 * isEnter is true, otherwise the id in Params[1]. A target without a RangeTrap logs errors and
 * returns without calling base.Executed.
 */
using System;
using UnityEngine;
using LitJson;

public class Trigger_R_RangeEvent : NewTriggerBase
{
    private string Name = "范围机关";
    public override string GetName()
    {
        return Name;
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        RangeTrap triggerBase = target.GetComponent<RangeTrap>();
        if (triggerBase == null)
        {
            HKDebug.Error("触发范围事件的并不是范围机关，请检查一下，瞬间爆自己个菊花。1");
            HKDebug.Error("触发范围事件的并不是范围机关，请检查一下，瞬间爆自己个菊花。2");
            HKDebug.Error("触发范围事件的并不是范围机关，请检查一下，瞬间爆自己个菊花。3");
            HKDebug.Error("触发范围事件的并不是范围机关，请检查一下，瞬间爆自己个菊花。4");
            HKDebug.Error("触发范围事件的并不是范围机关，请检查一下，瞬间爆自己个菊花。5");
            return;
        }

        // isEnter is read when the trigger runs, so it reflects the RangeTrap's state at that
        // moment.
        if (triggerBase.isEnter)
        {
            HKGuanQiaPlay.LordTrap(int.Parse(Params[0]));
        }
        else
        {
            HKGuanQiaPlay.LordTrap(int.Parse(Params[1]));
        }
        base.Executed(target, callback);
    }
}
