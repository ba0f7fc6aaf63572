/*
 * Switches between the main camera and a static camera under HKGuanQiaPlay's CameraList, tracking
 * the active one through the shared Static_Camera.instance. Params[0] true hides and clears the
 * current static camera and enables the main camera. False hides the current static camera, then
 * activates the child named Params[1], aims it at the hero and disables the main camera.
 */
using System;
using UnityEngine;
using LitJson;

public class Trigger_T_ActiveCamera : NewTriggerBase
{
    private string Name = "激活摄像机";
    public override string GetName()
    {
        return Name;
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        //如果不要镜头动画
        if (bool.Parse(Params[0]))
        {
            //隐藏之前摄像机
            if (Static_Camera.instance != null)
            {
                Static_Camera.instance.gameObject.SetActive(false);
                Static_Camera.instance = null;
            }
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().enabled = true;
        }
        else
        {
            //隐藏之前摄像机
            if (Static_Camera.instance != null)
            {
                // On this path, instance is not cleared. If Params[1] names no child, the old
                // camera stays hidden but still referenced, and the main camera is left as it was.
                Static_Camera.instance.gameObject.SetActive(false);
            }

            //赋值成员，然后显示摄像机
            Transform cameraTransform = HKGuanQiaPlay.Instance.CameraList.transform.FindChild(Params[1]);
            if (cameraTransform != null)
            {
                cameraTransform.GetComponent<Static_Camera>().target = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform;
                // instance is set before activation, so code reading it sees the new camera as
                // soon as it becomes active.
                Static_Camera.instance = cameraTransform.GetComponent<Static_Camera>();
                HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().enabled = false;
                cameraTransform.gameObject.SetActive(true);
            }
        }
    }
}
