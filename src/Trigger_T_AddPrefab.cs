/*
 * Loads a prefab from Resources at the path in Params[1] and instantiates it under the object
 * named in Params[0], or at the scene root. It then sets the new object's world position from
 * Params[2] and reports true, or false when the prefab cannot be loaded.
 */
using System;
using UnityEngine;
using LitJson;

public class Trigger_T_AddPrefab : NewTriggerBase
{
    private string Name = "激活预制体";
    public override string GetName()
    {
        return Name;
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        GameObject root = null;
        if (!string.IsNullOrEmpty(Params[0]))
        {
            root = GameObject.Find(Params[0]);
        }

        GameObject goto_instantiate = Resources.Load<GameObject>(Params[1]);
        if (goto_instantiate != null)
        {
            GameObject go = null;
            // A non-empty Params[0] that matches no active object falls back to a root-level
            // instance instead of failing.
            if (root != null)
            {
                go = NGUITools.AddChild(root, goto_instantiate);
            }
            else
            {
                go = GameObject.Instantiate(goto_instantiate);

            }
            go.transform.position = HKTranslateTools.StringToVector3(Params[2]);
            callback(true);
        }
        else
        {
            callback(false);
        }
    }
}
