/*
 * Sets the active state of the scene object named in Params[0] to the bool in Params[1], finding
 * the object even when it is inactive. An empty name or a missing object logs a message and
 * returns.
 */
using System;
using UnityEngine;
using LitJson;

public class Trigger_T_ActiveObject : NewTriggerBase
{
    private string Name = "激活/隐藏物体";
    public override string GetName()
    {
        return Name;
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        if (string.IsNullOrEmpty(Params[0]))
        {
            HKDebug.LogOrange("空间触发器设置错误。请赋予物体名称。");
            return;
        }
        // GameObject.Find only finds active objects, so inactive objects under an active root are
        // looked up separately.
        GameObject go = GameObject.Find(Params[0]);
        if (null == go) go = FindInactive(Params[0]);
        if (null == go)
        {
            HKDebug.LogOrange("当前场景没有发现物体：" + Params[0]);
            return;
        }
        // bool.Parse accepts True or False in any letter case and throws on any other text.
        go.SetActive(bool.Parse(Params[1]));
        base.Executed(target, callback);
    }

    private static GameObject FindInactive(string name)
    {
        // Only parentless transforms are used as starting points. The first root whose hierarchy
        // yields a match wins, so duplicate names resolve in the order FindObjectsOfType returns
        // them.
        foreach (Transform root in GameObject.FindObjectsOfType(typeof(Transform)))
        {
            if (null != root.parent) continue;
            Transform t = HKFindTools.GetControlInChildren(root, name);
            if (null != t)
                return t.gameObject;
        }
        return null;
    }
}
