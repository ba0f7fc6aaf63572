/*
 * Instantiates a camera-path prefab loaded from Resources by the name in Params[0] and plays every
 * CameraPathAnimator in it. Each animator with no animation object gets the main camera's
 * transform to drive. An unknown path leaves bossShow null, and the call fails when it reads its
 * transform.
 */
using UnityEngine;
using System;

public class Trigger_T_CameraPath : NewTriggerBase
{
    private string Name = "给预制体播放摄像机";

    private HKDalroDexTransform LastPotin;

    public override string GetName()
    {
        return Name;
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKDebug.LogOrange("打开摄像机路径预制体:" + Params[0]);
        string BossShowResName = Params[0];
        GameObject bossShow = Resources.Load<GameObject>(BossShowResName);
        // The instance keeps the prefab's own position and rotation rather than being placed
        // relative to the trigger target.
        GameObject cameraBoss = GameObject.Instantiate(bossShow, bossShow.transform.position, bossShow.transform.rotation) as GameObject;
        CameraPathAnimator[] pathList = cameraBoss.GetComponentsInChildren<CameraPathAnimator>();
        foreach (var item in pathList)
        {
            // Animators that already have an animation object keep it; only the empty ones are
            // pointed at the main camera.
            if (item.animationObject == null)
            {
                item.animationObject = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCameraGameObject().transform;
            }
            item.Play();
        }
        

    }

    private void cameraControl_AnimationFinishedEvent()
    {
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCameraGameObject().GetComponent<HKSmoothFollow>().enabled = true;
    }


}
