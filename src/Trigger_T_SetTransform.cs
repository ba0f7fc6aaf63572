/*
 * Finds a scene object by the name in Params[0] and passes Params[1] to Params[3], together with
 * its transform, to the string-to-transform helper. A blank name or a missing object logs and
 * returns.
 */
using System;
using UnityEngine;

// 设置物体的Transform 用于转身之类的机关
public class Trigger_T_SetTransform : NewTriggerBase
{
    private string Name = "设置场景物体的位置";
    public Trigger_T_SetTransform()
    {
    }
    public override string GetName()
    {
        return Name;
    }
    public override void Executed(GameObject target, Action<bool> callback)
    {
        if (string.IsNullOrEmpty(Params[0]))
        {
            HKDebug.LogOrange("空间触发器设置错误。请赋予物体名称。", "HKDEBUG");
            return;
        }
        GameObject targetObject = GameObject.Find(Params[0]);
        if (null == targetObject)
        {
            HKDebug.LogOrange("当前场景没有发现物体：" + Params[0], "HKDEBUG");
            return;
        }

        // Params[1] to Params[3] must all exist, so the list needs at least four entries.
        HKTranslateTools.StringToTransform(Params[1], Params[2], Params[3], targetObject.transform);
    }
}
