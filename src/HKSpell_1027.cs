/*
 * Channelled spell lasting duraction seconds: SpellStart clears the animator's liufeng_stop flag,
 * triggers it when the time runs out, and starts a repeating timer that calls CalHurt. CalHurt
 * hits near enemies and drags farther ordinary ones inward. Meanwhile SpellUpdate lets the
 * joystick steer and move the caster.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections.Generic;
using Assets.HKBaseRes.HKArtScripts;

/// <summary>
/// 毕卡索 柔风祷歌
/// </summary>
public class HKSpell_1027 : HKSpellDataL
{

    public float duraction = 4.3f;
    public float intervalHurt = 0.3f;

    public HKSpell_1027(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }
    public HKSpell_1027(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
        owner.HKAnimator.SetBool("liufeng_stop", false);

        vp_Timer.In(duraction, () =>
        {
            // 在技能过程中，玩家被杀死了
            if (null != owner.HKTransform)
            {
                owner.HKAnimator.SetTrigger("liufeng_stop");
            }

        });

        // With the defaults this is (int)(4.3 / 0.3) = 14 calls, spaced 0.3 seconds apart.
        vp_Timer.In(0, (obj) => 
        {
         
            HKDebug.Log("计算伤害");
            CalHurt();

        }, null, (int)(duraction / intervalHurt) , intervalHurt);
    }

    public void CalHurt()
    {
        if (null == this.owner.HKTransform)
            return;

        // The search reaches 6 units, but only enemies within 4 take damage; those between 4 and 6
        // are pulled instead.
        List<HKSpriteL> findSpriteLs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(this.owner.HKTransform, 0, 6, 180, this.owner, HKSpriteDefine.HKSpritePower.Enemy);

        if (findSpriteLs != null && findSpriteLs.Count > 0)
        {
            foreach (HKSpriteL spriteL in findSpriteLs)
            {
                if (null == spriteL)
                {
                    continue;
                }

                float distance = Vector3.Distance(this.Owner.HKTransform.position, spriteL.HKTransform.position);

                // Example: an enemy 3 units away is hit with a 0.3-second hit-back at speed 1,
                // away from the owner. One at 5 units is turned to face the owner and moved along
                // that facing by MoveByTime.
                if (distance <= 4f)
                {
                                    HKAttackParams _attackParams = PackageAttackParams(owner, spriteL);

                _attackParams.hitBackDuration = 0.3f;
                _attackParams.hitBackSpeed = 1;
                _attackParams.hitDirection = (spriteL.HKTransform.position - Owner.HKTransform.position).normalized;
                _attackParams.IsShakeScreen = false;
                CallInjuredFunction(_attackParams);
                }
                else if (!spriteL.Data.IsStatic && spriteL.Data.m_type < (int)HKSpriteDefine.HKMonsterTypes.Elite)
                {
                    spriteL.HKTransform.LookAt(this.Owner.HKTransform);

                    HKToolsUtil.MoveByTime(spriteL.gameObject, 0.3f, 4f, spriteL.HKTransform.forward, true, null);
                }
                
            }
        }
    }
    public override void SpellUpdate()
    {
        base.SpellUpdate();        
        // A joystick angle of exactly 0 counts as no input. Otherwise the hero turns to the
        // joystick angle offset by the camera's rotation, and the owner moves forward at 2.6.
        if (HKJoystickListener.joystickAngle != 0)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Rotate(HKJoystickListener.joystickAngle + HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().myRotation, true);
            HKToolsUtil.MoveControl(owner.gameObject, 2.6f, owner.HKTransform.forward, true);
        }
    }
}
