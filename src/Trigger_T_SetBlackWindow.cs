/*
 * Logs the target and shows the black window using the float in Params[0]. The fade-out flag
 * defaults to true and is read from Params[1] only when exactly two parameters exist.
 */
using System;
using UnityEngine;

public class Trigger_T_SetBlackWindow : NewTriggerBase
{
    public Trigger_T_SetBlackWindow()
    {
    }
    public override string GetName()
    {
        return "设置黑色背景";
    }
    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKGuanQiaPlay.Log(target.name + "触发了黑屏");
        bool fadeOut = true;
        if (Params.Count == 2)
        {
            fadeOut = bool.Parse(Params[1]);
        }
        HKUIBlackWindow.SetBlackWindow(float.Parse(Params[0]), fadeOut, false);
    }
}
