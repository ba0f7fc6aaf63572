using UnityEngine;

/// <summary>
/// Keeps this object facing the target each frame; nothing happens while target is null.
/// </summary>
public class Static_Camera : MonoBehaviour
{

    [HideInInspector]
    public static Static_Camera instance;

    [HideInInspector]
    public Transform target;

    // Update is called once per frame
    void Update()
    {
        if (target != null)
            transform.LookAt(target);
    }
}
