/*
 * Scene hook that, on the camera callback, runs the empty base hook and then puts the camera
 * manager's main camera object at a fixed position and local rotation. The passed camera is not
 * used.
 */
using UnityEngine;

public class HKInstance_C4S1 : HKInstance_Base
{
    public HKInstance_C4S1(string _sceneName)
        : base(_sceneName)
    { 
    }

    public override void MainCameraExecute(Camera _mainCamera)
    {
        base.MainCameraExecute(_mainCamera);
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCameraGameObject().transform.position = new Vector3(154.1202f, 102.2537f, 121.4969f);
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCameraGameObject().transform.localEulerAngles = new Vector3(30.96375f, -160f, 0f);
    }
}
