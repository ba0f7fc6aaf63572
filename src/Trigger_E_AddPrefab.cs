/*
 * Loads a prefab from Resources by the path in Params[0] and places it using the position,
 * rotation and scale text in Params[1] to Params[3]. The "(Clone)" suffix is removed so the
 * instance keeps the prefab's name. Empty params call back with false; an empty path does nothing,
 * and the successful path does not call the callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 激活预制体
/// </summary>
public class Trigger_E_AddPrefab : NewTriggerBase
{
    /// <summary>
    /// 名称
    /// </summary>
    string Name = "激活预制体";

    public Trigger_E_AddPrefab()
        : base()
    {
    }

    public override string GetName()
    {
        return Name;
    }

    /// <summary>
    /// 路径，位置，旋转，大小
    /// </summary>
    public override void Executed(GameObject target, Action<bool> callback)
    {
        if (Params.Count == 0)
        {
            callback(false);
            return;
        }

        if (!string.IsNullOrEmpty(Params[0]))
        {
            GameObject prefab = Resources.Load<GameObject>(Params[0]);
            GameObject instance = GameObject.Instantiate(prefab);
            instance.name = instance.name.Replace("(Clone)", string.Empty);
            // The last three params are parsed by HKTranslateTools, so a non-empty path needs all
            // four entries.
            instance.transform.position = HKTranslateTools.StringToVector3(Params[1]);
            instance.transform.rotation = HKTranslateTools.StringToQuaternion(Params[2]);
            instance.transform.localScale = HKTranslateTools.StringToVector3(Params[3]);
        }
    }
}
