/*
 * Either hands the main camera back to HKSmoothFollow or tweens it to a fixed pose. Any
 * TweenTransform left on the camera is destroyed first, so a new move does not run alongside an
 * earlier one. Params[0] true re-enables following. Otherwise Params[1] and Params[2] give the
 * target position and Euler angles, and Params[3] the duration. Params[4] is a trap id loaded when
 * the tween finishes, or -1 for none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class Trigger_P_MoveCamera : NewTriggerBase
{
    private string Name = "移动摄像机";
    public override string GetName()
    {
        return Name;
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        Camera cam = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera();
        if (cam == null)
        {
            HKDebug.Error("错误，找不到主摄像机。");
            return;
        }
        TweenTransform tf = cam.GetComponent<TweenTransform>();
        if (tf != null)
        {
            GameObject.Destroy(tf);
        }
        //position,angle,maxTime,eventID
        if (bool.Parse(Params[0]))
        {
            cam.GetComponent<HKSmoothFollow>().enabled = true;
        }
        else
        {
            // Only this branch disables HKSmoothFollow; the other branch only enables it.
            MoveCamera(cam);
        }
    }

    void MoveCamera(Camera camera)
    {
        // The temporary object only marks the destination pose that tween.to reads, so it must
        // outlive the tween.
        GameObject tempGo = new GameObject(" Create by Trigger_P_MoveCamera.cs");
        tempGo.transform.position = HKTranslateTools.StringToVector3(Params[1]);
        tempGo.transform.eulerAngles = HKTranslateTools.StringToVector3(Params[2]);
        camera.GetComponent<HKSmoothFollow>().enabled = false;
        TweenTransform tween = camera.gameObject.AddComponent<TweenTransform>();
        tween.style = UITweener.Style.Once;
        List<Keyframe> kfl = new List<Keyframe>();
        kfl.Add(new Keyframe(0, 0));
        // The tween samples the curve over 0..1 whatever the duration in Params[3].
        kfl.Add(new Keyframe(1, 1));
        tween.animationCurve = new AnimationCurve(kfl.ToArray());
        tween.from = camera.transform;
        tween.to = tempGo.transform;
        tween.duration = float.Parse(Params[3]);
        // The finish callback is attached only for a real trap id. With -1, the temporary object
        // and the tween component are not destroyed here.
        int TrapId = int.Parse(Params[4]);
        if (TrapId != -1)
        {
            tween.SetOnFinished(() =>
            {
                HKGuanQiaPlay.LordTrap(TrapId);
                GameObject.Destroy(tempGo);
                GameObject.Destroy(tween);
            });
        }

        tween.PlayForward();

    }
}
