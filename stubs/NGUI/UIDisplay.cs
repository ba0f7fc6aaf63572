// Stand-in for the screen that shows NGUI's widgets, for a host: the active objects under a path from their root,
// with each label's text, each input's value, each toggle's state and which objects take clicks.
using System;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class UIDisplay
{
    // The active object at the path from its root, as Show prints it; null if there is none.
    public static GameObject Find(string path)
    {
        return string.IsNullOrEmpty(path) ? null : GameObject.Find("/" + path);
    }

    // One line an active object, depth first: its path, a label's text, an input's value, a toggle's [on]/[off], [click] where a tap reaches a handler,
    // [not drawn] on a widget that is off.
    public static string Show(string path)
    {
        GameObject go = Find(path);
        if (go == null)
        {
            return "no active object " + path + "\n";
        }
        var sb = new StringBuilder();
        Show(go.transform, path, sb);
        return sb.ToString();
    }

    static void Show(Transform t, string path, StringBuilder sb)
    {
        sb.Append(path);
        UILabel label = t.GetComponent<UILabel>();
        if (label != null)
        {
            sb.Append("  label \"").Append(label.text.Replace("\n", "\\n")).Append('"');
        }
        UIInput input = t.GetComponent<UIInput>();
        if (input != null)
        {
            sb.Append("  input \"").Append(input.value).Append('"');
        }
        UIToggle toggle = t.GetComponent<UIToggle>();
        if (toggle != null)
        {
            sb.Append(toggle.value ? "  [on]" : "  [off]");
        }
        if (TakesClicks(t.gameObject))
        {
            sb.Append("  [click]");
        }
        UIWidget widget = t.GetComponent<UIWidget>();
        if (widget != null && !widget.enabled)
        {
            sb.Append("  [not drawn]");
        }
        sb.Append('\n');
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (child.gameObject.activeInHierarchy)
            {
                Show(child, path + "/" + child.name, sb);
            }
        }
    }

    // A script with OnClick; a listener only with onClick or onPress set; a button only while enabled (its collider on).
    static bool TakesClicks(GameObject go)
    {
        foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
        {
            if (b is UIEventListener l ? l.onClick != null || l.onPress != null : b is UIButton button ? button.isEnabled : HasOnClick(b.GetType()))
            {
                return true;
            }
        }
        return false;
    }

    static bool HasOnClick(Type type)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            if (t.GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null)
            {
                return true;
            }
        }
        return false;
    }
}
