/*
 * A channelled spin skill that deals damage in repeated ticks, steers the owner every frame while
 * it lasts, and ends itself after a fixed time. SpellStart schedules two vp_Timer jobs. One fires
 * after duraction to trigger the stop animation and call StopEvent. The other calls CalHurt right
 * away and then every intervalHurt seconds. SpellStart also stores one nearby enemy in
 * netPkSearchTarget, which SpellUpdate chases in the mode CommonTools.IsInMorePVP reports;
 * otherwise SpellUpdate follows the joystick.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKSpell_1504 : HKSpellDataL
{
    /// <summary>
    /// Seconds from SpellStart until the stop trigger and StopEvent run. It is also divided by
    /// intervalHurt to get the number of damage ticks.
    /// </summary>
    public float duraction = 3f;

    /// <summary>
    /// Seconds between damage ticks; with the defaults 3 and 0.2 the repeating timer is given
    /// (int)(3 / 0.2) iterations.
    /// </summary>
    public float intervalHurt = 0.2f;

    /// <summary>
    /// Speed handed to HKToolsUtil.MoveControl on each SpellUpdate while the owner is being
    /// steered.
    /// </summary>
    public float skillDurationMoveSpeed = 5f;

    public HKSpell_1504(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }
    public HKSpell_1504(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {
    }


    public override void SpellStart()
    {
        base.SpellStart();
        owner.HKAnimator.SetBool("xuanfeng_stop", false);
        // The HKTransform check guards only the animator trigger, so StopEvent and SpellEnd still
        // run when the owner's transform is gone.
        vp_Timer.In(duraction, delegate
        {
            if (null != this.owner.HKTransform)
            {
                this.owner.HKAnimator.SetTrigger("xuanfeng_stop");
            }
            StopEvent();
        });
        vp_Timer.In(0f, delegate(object a)
        {
            HKDebug.Log("计算伤害", "g", "HKDEBUG");
            CalHurt();
        }, null, (int)(duraction / intervalHurt), intervalHurt);
        // If no enemy is found within defaultAutoFindDistance, this method leaves
        // netPkSearchTarget as it was.
        HKSpriteL hksL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByTransformWithOne(this.owner.HKTransform, this.localData.defaultAutoFindDistance, 180f, this.owner, HKSpriteDefine.HKSpritePower.Enemy);
        if (null != hksL)
        {
            netPkSearchTarget = hksL;
        }
    }
    public override void SpellUpdate()
    {
        base.SpellUpdate();
        // Chasing needs an owner, a stored target and the IsInMorePVP mode. Otherwise a nonzero
        // joystick angle steers the owner, and with neither the owner is not moved here.
        if (null != this.owner && null != netPkSearchTarget && CommonTools.IsInMorePVP())
        {

            HKToolsUtil.HKLookAtIgnoreY(this.owner.HKTransform, netPkSearchTarget.HKTransform);
            HKToolsUtil.MoveControl(this.owner.gameObject, skillDurationMoveSpeed, this.owner.HKTransform.forward);
        }
        else if (0 != HKJoystickListener.joystickAngle)
        {
            // The rotation applied is the joystick angle plus the follow camera's myRotation, and
            // it is applied to the manager's Hero. The move that follows uses the owner's own
            // forward.
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Rotate(HKJoystickListener.joystickAngle + HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().myRotation);
            HKToolsUtil.MoveControl(this.owner.gameObject, skillDurationMoveSpeed, this.owner.HKTransform.forward);
        }
    }
    


    public void CalHurt()
    {
        if (null == this.owner.HKTransform)
        {
            return;
        }
        // Each tick searches 0 to 5 units around the owner in a 180 arc and hits every enemy found
        // once.
        List<HKSpriteL> targets = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(this.owner.HKTransform, 0f, 5f, 180f, this.owner, HKSpriteDefine.HKSpritePower.Enemy);
        if (null != targets && targets.Count > 0)
        {
            foreach (HKSpriteL target in targets)
            {
                if (null == target)
                {
                    continue;
                }
                HKAttackParams attackParams = this.PackageAttackParams(owner, target);
                attackParams.hitBackDuration = 0.2f;
                attackParams.hitBackSpeed = 2.0f;
                // The hit pushes each target backwards relative to its own facing, whichever way
                // the owner stands.
                attackParams.hitDirection = -target.HKTransform.forward;
                attackParams.shakeScreenParams = new Vector4(0.1f, 0.1f, 0.1f, 0.05f);
                this.CallInjuredFunction(attackParams);
            }
        }
    }



    private void StopEvent()
    {
        // In the IsInMorePVP mode the hero's skill movement is stopped before SpellEnd runs.
        if (CommonTools.IsInMorePVP())
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.moveControl.stopMoveForSkill();
        }
        this.SpellEnd();
    }
}
