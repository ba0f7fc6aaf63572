/*
 * Adds an overhead button to the single trap whose id is in Params[2]. When Params[0] is true,
 * pressing the button loads the trap in Params[1] and then stops the button; when false, the
 * button is stopped right away. Each configuration problem logs an error and returns before
 * base.Executed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class Trigger_P_EventButtonWindow : NewTriggerBase
{
    private string Name = "打开玩家触发机关";
    public override string GetName()
    {
        return Name;
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        // A list of exactly two entries has no trap id at index 2 and is rejected here.
        if(Params.Count == 2)
        {
            HKDebug.Error("机关:" + target.name + "的按钮事件需要重新配置下");
            return;
        }
        if (int.Parse(Params[2]) == -1)
        {
            HKDebug.Error("机关:" + target.name + "少配置一个参数");
            return;
        }

        List<HKTrapBase> triggerBaseList = HKGuanQiaPlay.GetTrap(int.Parse(Params[2]));

        if (triggerBaseList.Count == 0)
        {
            HKDebug.Error("机关：" + target.name + "找不到机关id:" + Params[2]);
            return;
        }
        // A button is only allowed when the id resolves to exactly one trap instance.
        if (triggerBaseList.Count != 1)
        {
            HKDebug.Error("不可以给同时出现很多个的机关添加头顶按钮");
            return;
        }

        HKTrapBase trapForNow = triggerBaseList[0];

        // The scene UI is created and initialised only once per trap; later triggers work on the
        // existing hub.
        HKSceneItemUI sUI = trapForNow.GetComponent<HKSceneItemUI>();
        if (sUI == null)
        {
            sUI = HKSceneItemUI.AddSceneItemUI(trapForNow.gameObject);
            sUI.Hub.Init(trapForNow.gameObject, "UI_Icon_TrapButton");
        }
        if (bool.Parse(Params[0]))
        {
            sUI.Hub.AddEvent(() =>
                {
                    HKGuanQiaPlay.LordTrap(int.Parse(Params[1]));
                    sUI.Hub.Stop();
                });
        }
        else
        {
            sUI.Hub.Stop();
        }



        base.Executed(target, callback);
    }
}
