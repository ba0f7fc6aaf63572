/*
 * Switches the main camera between a duel view of two roles and normal following, with Params[6]
 * choosing the mode. In duel mode, Params[0] and Params[1] name the roles, Params[2] and Params[3]
 * are vector strings, and Params[4] and Params[5] are floats, all passed to HKBossFollow.SetParam.
 * Leaving duel mode destroys HKBossFollow and re-enables HKSmoothFollow with myRotation 30.
 * Entering it disables HKSmoothFollow and sets myRotation to 0 before adding or reusing
 * HKBossFollow.
 */
using System;
using UnityEngine;

public class Trigger_O_SetBossCamera : ObjectTriggerBase
{
    public override string GetName()
    {
        return "BOSS战的镜头";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {

        //true 镜头在两个人物之间移动
        //false 镜头跟在角色后面，从镜头在两个人物之间移动恢复正常
        if (!bool.Parse(Params[6]))
        {
            HKBossFollow m_CameraDuelHelper = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().GetComponent<HKBossFollow>();
            if (m_CameraDuelHelper != null)
            {
                // Destroy takes effect at the end of the frame, so the component still exists for
                // the rest of this call.
                GameObject.Destroy(m_CameraDuelHelper);
            }
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().myRotation = 30;
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().enabled = true;
        }
        else
        {
            HKSpriteL A_role = GetHkSpriteL(Params[0]);
            HKSpriteL B_role = GetHkSpriteL(Params[1]);
            // Both roles are checked before any camera setting changes, so a missing role leaves
            // the current camera mode as it was.
            if (A_role == null || A_role.gameObject == null)
            {
                HKDebug.Error("没有找到" + Params[0]);
                return;

            }
            else if (B_role == null || B_role.gameObject == null)
            {
                HKDebug.Error("没有找到" + Params[1]);
                return;
            }
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().enabled = false;
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().myRotation = 0;
            HKBossFollow m_CameraDuelHelper = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().GetComponent<HKBossFollow>();
            // Reusing an existing component keeps a single HKBossFollow on the camera when duel
            // mode is triggered again. SetParam is called on whichever instance is present.
            if (m_CameraDuelHelper == null)
            {
                m_CameraDuelHelper = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().gameObject.AddComponent<HKBossFollow>();
            }
            m_CameraDuelHelper.SetParam(A_role.gameObject, B_role, HKTranslateTools.StringToVector3(Params[2]), HKTranslateTools.StringToVector3(Params[3]), float.Parse(Params[4]), float.Parse(Params[5]));

            // Only the duel branch reaches base.Executed; the restore branch ends without it.
            base.Executed(target, callback);
        }
    }
}
