// Stand-in for the MouseOrbit for RTS camera script: MouseOrbit_ForRTS_CSharp, pans and zooms an RTS camera within limits (written from its callers in src/;
// no mouse or touch input comes, so it only keeps the object and the camera's field of view inside the limits).
using UnityEngine;

public class MouseOrbit_ForRTS_CSharp : MonoBehaviour
{
    public Camera camera3d;
    public bool lockRange;
    public float range_left_x, range_right_x, range_down_z, range_up_z;
    public float fov_min = 20, fov_max = 60;

    void LateUpdate()
    {
        if (lockRange)
        {
            Vector3 position = transform.position;
            position.x = Mathf.Clamp(position.x, Mathf.Min(range_left_x, range_right_x), Mathf.Max(range_left_x, range_right_x));
            position.z = Mathf.Clamp(position.z, range_down_z, range_up_z);
            transform.position = position;
        }
        if (camera3d != null)
        {
            camera3d.fieldOfView = Mathf.Clamp(camera3d.fieldOfView, fov_min, fov_max);
        }
    }
}
