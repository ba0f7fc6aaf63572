/*
 * Saves or restores the world positions of the trigger's sprites under the name in Params[2];
 * Params[3] true saves and false moves. The dictionary is static, so a position saved by one
 * trigger can be read back by a later one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class Trigger_O_PosSetting : ObjectTriggerBase
{
    /// <summary>
    /// Shared by all instances for the life of the process; saving under an existing name
    /// overwrites the old position.
    /// </summary>
    public static Dictionary<string, Vector3> PosDict = new Dictionary<string, Vector3>();

    public override string GetName()
    {
        return "保存/读取目标坐标";
    }

    //目标 , 触发器
    public override void Executed(GameObject target, Action<bool> callback)
    {
        // When several sprites save under one name, each save overwrites the same key, so the last
        // non-null sprite's position is the one kept.
        foreach (var item in SpriteLs)
        {
            if (item != null)
            {
                //保存/读取坐标
                if (bool.Parse(Params[3]))
                {
                    //参数[2] 是坐标名
                    if (PosDict.ContainsKey(Params[2]))
                        PosDict[Params[2]] = item.transform.position;
                    else
                        PosDict.Add(Params[2],item.transform.position);
                }
                else   //移动对象
                {
                    if (PosDict.ContainsKey(Params[2]))
                    {
                        item.transform.position = PosDict[Params[2]];
                    }
                    else
                    {
                        HKDebug.Log(item.Data.m_name_i18n + "想要移动到坐标：" + Params[2] + ",但是没有存过这个坐标");
                    }
                }
            }
        }
    }
}
