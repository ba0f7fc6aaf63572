/*
 * Scene hook that, on the camera callback, runs the empty base hook and then places the camera
 * manager's main camera object at a fixed position, turned to a yaw of 130 degrees.
 */
using UnityEngine;

public class HKInstance_C4S4 : HKInstance_Base
{
    public HKInstance_C4S4(string _sceneName)
        : base(_sceneName)
    { 
    }

    public override void MainCameraExecute(Camera _mainCamera)
    {
        base.MainCameraExecute(_mainCamera);
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCameraGameObject().transform.position = new Vector3(-187.5604f, 30.39832f, 497.9279f);
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCameraGameObject().transform.localEulerAngles = new Vector3(30.96373f, 130f, 0f);
    }

}
