// Stand-in for NGUI's NGUITools: helpers that add and find children and components (written from its callers in src/).
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    // A new empty child of parent, or a copy of prefab under parent, with a reset local
    // transform and the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab = null)
    {
        GameObject go = prefab != null ? Object.Instantiate(prefab) : new GameObject();
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    // A new child holding a widget of type T, drawn above every widget under go.
    public static T AddWidget<T>(GameObject go) where T : UIWidget
    {
        int depth = -1;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
        {
            depth = Mathf.Max(depth, w.depth);
        }
        GameObject child = AddChild(go);
        child.name = typeof(T).Name;
        T widget = child.AddComponent<T>();
        widget.depth = depth + 1;
        return widget;
    }

    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
    {
        UISprite sprite = AddWidget<UISprite>(go);
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        return sprite;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
        {
            go.SetActive(state);
        }
    }

    // Every T on go and below it, inactive ones included.
    public static List<T> FindInChildren<T>(GameObject go) where T : Component
    {
        return go == null ? new List<T>() : new List<T>(go.GetComponentsInChildren<T>(true));
    }

    // The first T on go or on one of its parents.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }
}
