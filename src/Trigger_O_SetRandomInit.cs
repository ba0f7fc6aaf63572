/*
 * Rolls a separate random number for each object in All and deactivates the object when the roll
 * exceeds the probability in Params[2].
 */
using System;
using UnityEngine;
using LitJson;

public class Trigger_O_SetRandomInit : ObjectTriggerBase
{

    public override string GetName()
    {
        return "根据几率设置一个对象是否出现";
    }

    //目标 , 触发器
    public override void Executed(GameObject target, Action<bool> callback)
    {
        foreach (var item in All)
        {
            // Example: with Params[2] = 0.3, a roll of 0.5 hides the object and a roll of 0.2
            // keeps it, so about 30% stay visible.
            float roll = UnityEngine.Random.Range(0f, 1.0f);
            if(roll > float.Parse(Params[2]) )
            {
                item.gameObject.SetActive(false);
            }
        }
        base.Executed(target, callback);
    }
}
