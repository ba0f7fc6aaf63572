/*
 * For each sprite of the trigger that has a Behavior, sets Behavior.targetSpriteL to the plot NPC
 * whose id is in Params[2], then runs the base trigger.
 */
using System;
using UnityEngine;
using LitJson;

public class Trigger_O_SetTarget : ObjectTriggerBase
{

    public override string GetName()
    {
        return "设置敌对目标";
    }

    //目标,触发器,剧情ID,bool是否解除目标
    public override void Executed(GameObject target, Action<bool> callback)
    {
        foreach (HKSpriteL currSpriteL in SpriteLs)
        {
            if (currSpriteL != null && currSpriteL.Behavior != null)
            {

                int spriteId = -1;
                // A non-numeric id, -1, or an id with no matching plot NPC leaves the sprite's
                // current target unchanged.
                if (int.TryParse(Params[2], out spriteId))
                {
                    if (spriteId != -1)
                    {
                        HKSpriteL targetSpriteL = HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().FindPlotNpcSpriteL(spriteId);
                        if (targetSpriteL != null)
                        {
                            currSpriteL.Behavior.targetSpriteL = targetSpriteL;
                        }
                    }
                }
            }
        }
        base.Executed(target, callback);
    }
}
