// Stand-in for NGUI's UICamera: the camera that sends UI events, and the state of the last event (written from its callers in src/), and a host's tap.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> list = new List<UICamera>();

    // Where the last touch hit in world space, and whether the pointer is over a UI object.
    public static Vector3 lastWorldPosition;
    public static bool isOverUI;

    // The Camera of the first enabled event camera.
    public static Camera mainCamera
    {
        get { return list.Count > 0 ? list[0].GetComponent<Camera>() : null; }
    }

    // A tap on the object that the touch hit: press, release, then the click.
    public static void Tap(GameObject go)
    {
        Notify(go, "OnPress", true);
        Notify(go, "OnPress", false);
        Notify(go, "OnClick", null);
    }

    // The event to the scripts of an active object.
    static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }

    protected virtual void OnEnable()
    {
        list.Add(this);
    }

    protected virtual void OnDisable()
    {
        list.Remove(this);
    }
}
