/*
 * Finds a scene object by the name in Params[0] and sets its Animator speed to the float in
 * Params[1]. Blank parameters, a missing object or a missing Animator log and return before the
 * callback.
 */
using System;
using UnityEngine;

// 改变动画的播放速度
public class Trigger_T_SetAnimatorSpeed : NewTriggerBase
{
    private string Name = "改变动画播放速度";
    public Trigger_T_SetAnimatorSpeed()
    {
    }
    public override string GetName()
    {
        return Name;
    }
    public override void Executed(GameObject target, Action<bool> callback)
    {
        if (string.IsNullOrEmpty(Params[0]) || string.IsNullOrEmpty(Params[1]))
        {
            HKDebug.LogOrange("触发器设置错误。请赋予物体名称以及参数", "HKDEBUG");
            return;
        }
        GameObject targetObject = GameObject.Find(Params[0]);
        if (null == targetObject)
        {
            HKDebug.LogOrange("当前场景没有发现物体：" + Params[0], "HKDEBUG");
            return;
        }
        Animator animator = targetObject.GetComponent<Animator>();
        if (animator == null)
        {
            HKDebug.LogOrange("触发器错误，找不到物体身上的Animator组建", "HKDEBUG");
            return;
        }

        // float.Parse uses the current culture and throws on non-numeric text. A value of 0
        // freezes the animator and 2 doubles its rate.
        animator.speed = float.Parse(Params[1]);

        base.Executed(target, callback);
    }
}
