// Stand-in for NGUI's SpinWithMouse: turns its object about the up axis when it is dragged (written from its callers in src/).
using UnityEngine;

public class SpinWithMouse : MonoBehaviour
{
    public float speed = 1f;

    void OnDrag(Vector2 delta)
    {
        transform.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * transform.localRotation;
    }
}
