/*
 * Points the main camera's HKSmoothFollow at a child anchor of the sprite named in Params[0],
 * creating the anchor on first use. When Params[1] is true, it also opens the plot dialog window.
 */
using System;
using UnityEngine;
using LitJson;
using static HKUIDefine;
using DG.Tweening;

public class Trigger_O_SetCameraTarget : ObjectTriggerBase
{
    public override string GetName()
    {
        return "剧情平移摄像机";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        HKSpriteL selfThis = GetHkSpriteL(Params[0]);
        if (selfThis == null)
        {
            HKDebug.Error("事件：" + GetName() + "没有找到对象。");
            return;
        }

        // Looking the anchor up by name first lets repeated triggers reuse one child instead of
        // adding another. A new anchor sits 1.301 units above the sprite's origin.
        Transform record = selfThis.transform.FindChild("CameraAnchor");
        if (record == null)
        {
            record = new GameObject("CameraAnchor").transform;
            record.parent = selfThis.transform;
            record.localPosition = new Vector3(0, 1.301f, 0);
        }
        HKSmoothFollow cam = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow();
        cam.target = record;

        if (bool.Parse(Params[1]))
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(WindowType.PlotDialogWindow);
        }
    }
}
