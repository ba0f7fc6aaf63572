/*
 * Copies ten string parameters onto the main camera's HKSmoothFollow component and reports the
 * outcome through the callback. Entries 0 to 5 are parsed as floats, 6 to 8 as bools, and entry 9
 * names the object to follow. The callback gets true once the fields are set, and false when the
 * main camera has no HKSmoothFollow.
 */
using System;
using UnityEngine;
using LitJson;

namespace Assets.CymeRix.HKTest.test_Dalrodex.test_Trigger
{
    public class Trigger_T_ChangeMainCameraParam : NewTriggerBase
    {
        private string Name = "改变主摄像机参数";
        public override string GetName()
        {
            return Name;
        }

        public override void Executed(GameObject target, Action<bool> callback)
        {
            HKSmoothFollow CameraParam = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCameraGameObject().GetComponent<HKSmoothFollow>();
            if (CameraParam != null)
            {
                // Fields are written one at a time, so a malformed entry throws after the earlier
                // fields have already changed, and the callback is then never called.
                CameraParam.distance = float.Parse(Params[0]);
                CameraParam.height = float.Parse(Params[1]);
                CameraParam.heightDamping = float.Parse(Params[2]);
                CameraParam.rotationDamping = float.Parse(Params[3]);
                CameraParam.myRotation = float.Parse(Params[4]);
                CameraParam.centerOffsetX = float.Parse(Params[5]);
                CameraParam.isLockCamera = bool.Parse(Params[6]);
                CameraParam.isLockCameraPostion = bool.Parse(Params[7]);
                CameraParam.isEnable = bool.Parse(Params[8]);
                // An empty name falls back to the camera manager's follow target for the hero. A
                // name that matches no active object keeps the previous target.
                if (!string.IsNullOrEmpty(Params[9]))
                {
                    GameObject targetObject = GameObject.Find(Params[9]);
                    if (targetObject != null)
                    {
                        CameraParam.target = targetObject.transform;
                    }
                }
                else
                {
                    CameraParam.target = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraFloowTarget(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.gameObject);
                }
                HKCommondSetting.CameraDistanceOffset = HKCommondSetting.CameraDistanceOffset;
                callback(true);
                return;
            }
            callback(false);

        }
    }
}
