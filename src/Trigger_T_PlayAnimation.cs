/*
 * Finds a scene object by the name in Params[0] and plays the Animator state named in Params[1].
 * Each failed check (a blank parameter, a missing object or a missing Animator) logs and returns
 * without the callback or the base call.
 */
using System;
using UnityEngine;

public class Trigger_T_PlayAnimation : NewTriggerBase
{
    private string Name = "播放动画";
    public Trigger_T_PlayAnimation()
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
        // GameObject.Find returns only active objects, and returns a single match when a name is
        // shared.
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

        animator.Play(Params[1]);
        base.Executed(target, callback);
    }
}
