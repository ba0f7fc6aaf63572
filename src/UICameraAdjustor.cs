/*
 * On Awake, widens the camera's view for screens narrower than 1920:1080. orthographicSize becomes
 * that reference ratio divided by the screen's aspect ratio, and wider screens keep their existing
 * size.
 */
using UnityEngine;

[RequireComponent(typeof (UICamera))]
public class UICameraAdjustor : MonoBehaviour
{
    private float device_height;
    private float device_width;
    private readonly float standard_height = 1080.0f;
    private readonly float standard_width = 1920f;

    private void Awake()
    {
        this.device_width = (float) Screen.width;
        this.device_height = (float) Screen.height;
        SetCameraSize();
    }

    private void SetCameraSize()
    {
        float cameraSize = 0;
        var beishu = standard_width / standard_height;
        var shijibeishu = device_width / device_height;
        if (shijibeishu < beishu)
        {
            // For example, a 4:3 screen gives 1.778 / 1.333 = 1.333.
            cameraSize = beishu / shijibeishu;
            camera.orthographicSize = cameraSize;
        }
    }
}
