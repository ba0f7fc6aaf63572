/*
 * Applies the transform described by Params[2], Params[3] and Params[4] to every non-null sprite
 * of the trigger through HKTranslateTools.StringToTransform.
 */
using System;
using UnityEngine;
using LitJson;

public class Trigger_O_SetTransform : ObjectTriggerBase
{

    public override string GetName()
    {
        return "设置对象的位移信息";
    }
    public override void Executed(GameObject target, Action<bool> callback)
    {
        foreach (HKSpriteL currSpriteL in SpriteLs)
        {
            if (currSpriteL != null)
            {
                HKTranslateTools.StringToTransform(Params[2], Params[3], Params[4], currSpriteL.transform);
            }
        }
    }
}
