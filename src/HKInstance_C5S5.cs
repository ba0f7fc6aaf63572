/*
 * Scene hook that logs a message on entry and adds nothing on exit. On the camera callback it
 * pushes the manager camera's far clip plane out to 2000 and sets a fixed position and rotation.
 */
using UnityEngine;

public class HKInstance_C5S5 : HKInstance_Base
{
    public HKInstance_C5S5(string _sceneName)
        : base(_sceneName)
    { 
    }

    public override void EnterInstanceEvent()
    {
        base.EnterInstanceEvent();

        HKDebug.Log(" C5S5 的逻辑加载脚本 ", "g");
    }
    public override void ExitInstanceEvent()
    {
        base.ExitInstanceEvent();
    }

    public override void MainCameraExecute(Camera _mainCamera)
    {
        base.MainCameraExecute(_mainCamera);

        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().farClipPlane = 2000f;
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCameraGameObject().transform.position = new Vector3(629.8353f, -92.85245f, 211.009f);
        // Uses world-space eulerAngles rather than local angles, so any parent rotation of the
        // camera object is overridden rather than added to.
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCameraGameObject().transform.eulerAngles = new Vector3(-18.84274f, -114.1304f, 0f);
    }

}
