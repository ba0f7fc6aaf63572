/*
 * Plays a spinning effect on the owner for 3.5 s and damages every enemy near the owner every 0.2
 * s while it lasts. During the spin, SpellUpdate lets the joystick steer and move the owner.
 * SpellStart starts two independent timers. One ends the spin after the full duration by firing
 * the animator trigger and destroying the effect. The other repeats CalHurt a fixed number of
 * times. Nothing in the class cancels either timer.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 萩庭落叶
/// </summary>
public class HKSpell_2011 : HKSpellDataL
{
    private GameObject effectGameObject;

    /// <summary>
    /// 持续时间
    /// </summary>
    private float duraction = 3.5f;

    /// <summary>
    /// 伤害时间
    /// </summary>
    private float intervalHurt = 0.2f;

    public HKSpell_2011(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_2011(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();

        HKEffectDataBase effectDataBase = new HKEffectDataBase()
        {
            path = "FX/CH/CH_H002_Woman/CH_H002_Woman_Skill_Yingwu",
            effectBindPosType = EffectBindPosType.None
        };

        if (null != owner.HKAnimator)
        {
            // Resets the stop flag so the spin state can run until the end timer fires.
            owner.HKAnimator.SetBool("xuanfeng_stop", false);
        }

        this.effectGameObject = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectDataBase, owner.gameObject);

        // These null checks matter because the owner or its animator may be gone by the time the
        // 3.5 s delay elapses.
        vp_Timer.In(duraction, () =>
        {
            if (null != owner && null != owner.HKTransform && null != owner.HKAnimator)
            {
                owner.HKAnimator.SetTrigger("xuanfeng_stop");
            }

            if (null != effectGameObject)
            {
                Object.Destroy(effectGameObject);
            }
        });

        // Repeat count is (int)(3.5 / 0.2), which truncates 17.5 to 17 ticks. The first tick fires
        // at once, so the last one lands at about 3.2 s.
        vp_Timer.In(0f, a =>
        {
            HKDebug.Log("计算伤害", "g", "HKDEBUG");
            CalHurt();
        }, null, (int)(duraction / intervalHurt), intervalHurt);
    }

    /// <summary>
    /// 帧更新
    /// </summary>
    public override void SpellUpdate()
    {
        base.SpellUpdate();
        // Same steering as a held stick elsewhere: camera rotation plus stick angle, then a push
        // forward with the value 5.
        if (HKJoystickListener.joystickAngle != 0f)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Rotate(HKJoystickListener.joystickAngle + HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().myRotation);
            HKToolsUtil.MoveControl(owner.gameObject, 5f, owner.HKTransform.forward);
        }
    }

    public void CalHurt()
    {
        // Skips the whole tick if the owner's transform is gone, because the search below is
        // anchored on it.
        if (null == this.owner.HKTransform)
        {
            return;
        }

        // Looks for enemies around the owner with the values 0, 5 and 180. Every enemy found is
        // hit, unlike the single-target spells.
        List<HKSpriteL> list = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().
           FindSpritesByTransform(owner.HKTransform, 0f, 5f, 180f, owner, HKSpriteDefine.HKSpritePower.Enemy);

        if (null != list && list.Count > 0)
        {
            foreach (HKSpriteL item in list)
            {
                if (null == item)
                {
                    continue;
                }

                HKAttackParams myAttackParams = PackageAttackParams(owner, item);

                myAttackParams.hitBackDuration = 0.2f;
                myAttackParams.hitBackSpeed = 2f;
                // Knocks each target back against its own facing, whichever way the owner is
                // standing.
                myAttackParams.hitDirection = -item.HKTransform.forward;
                myAttackParams.shakeScreenParams = new Vector4(0.1f, 0.1f, 0.1f, 0.05f);

                CallInjuredFunction(myAttackParams);
            }
        }
    }
}
