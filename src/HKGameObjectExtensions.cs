/*
 * GameObject extensions: one destroys a component of a given type if present, the other walks
 * parents up to the root to build a slash-joined path, e.g. Root/Panel/Btn.
 */
using System;
using UnityEngine;

// GameObject 扩展: go.RemoveComponent(typeof(UIPanel)) 去掉该类型的组件(没有就不做事)
// go.GetFullName() 从根节点起的完整名字 "Root/Parent/Name"
public static class HKGameObjectExtensions
{
    public static void RemoveComponent(this GameObject go, Type type)
    {
        Component component = go.GetComponent(type);
        if (component != null)
        {
            // Unity defers this destruction until the end of the frame.
            UnityEngine.Object.Destroy(component);
        }
    }

    public static string GetFullName(this GameObject go)
    {
        string fullName = go.name;
        for (Transform parent = go.transform.parent; parent != null; parent = parent.parent)
        {
            fullName = parent.name + "/" + fullName;
        }
        return fullName;
    }
}
