/*
 * A dodge roll. For the whole spell the hero and sprite physics layers stop colliding, a roll
 * effect plays on the owner, and a repeating 0.1 s timer damages door monsters within 3 units. The
 * key frame pushes the owner forward. SpellEnd turns collision back on and cancels the timer.
 * AutoFindTarget only turns the owner by joystick outside the IsInMorePVP mode and never returns a
 * target.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKSpell_1703 : HKSpellDataL
{
    private const string heroLayer = "HKHeroLayer";

    private const string spriteLayer = "HKSpriteLayer";

    /// <summary>
    /// Ties the repeating door-damage timer to SpellEnd, which cancels it.
    /// </summary>
    private vp_Timer.Handle timeHandle = new vp_Timer.Handle();

    public HKSpell_1703(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ModifyHeightDamping(4f);
        // Collision between these layers is turned back on only in SpellEnd, so each SpellStart
        // relies on a matching SpellEnd.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("HKHeroLayer"), LayerMask.NameToLayer("HKSpriteLayer"));
        HKEffectDataBase hkeffectDataBase = new HKEffectDataBase
        {
            path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_Man_Roll",
            IsRelativelyCoordinate = true
        };
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(hkeffectDataBase, this.owner.gameObject);
        vp_Timer.In(0f, delegate(object a)
        {
            if (null == this.Owner || null == this.Owner.HKTransform)
            {
                return;
            }
            List<HKSpriteL> list = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(this.owner.HKTransform, 0f, 3f, 180f, this.owner, HKSpriteDefine.HKSpritePower.Enemy);
            using (List<HKSpriteL>.Enumerator enumerator = list.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    HKSpriteL sprite = enumerator.Current;
                    // Only door monsters take damage; the owner rolls through other enemies
                    // without hitting them.
                    if (sprite as HKMonster_Door != null)
                    {
                        HKAttackParams attackParams = base.PackageAttackParams(this.owner, sprite);
                        this.CallInjuredFunction(attackParams);
                    }
                }
            }
        }, null, -1, 0.1f, this.timeHandle);
    }

    public override void AttackKeyFrame()
    {
        // The roll's displacement comes from moving along the owner's facing at the key frame, not
        // from root motion.
        HKToolsUtil.MoveByTime(this.owner.gameObject, 0.2f, 6f, this.owner.HKTransform.forward, true, null);
    }

    public override void AttackEndEvent()
    {
        // Sets the stage to A3 directly and does not call the base AttackEndEvent.
        this.AttackStage = HKSpellDefine.SpellPlayStage.A3;
    }

    public override void SpellEnd()
    {
        base.SpellEnd();
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("HKHeroLayer"), LayerMask.NameToLayer("HKSpriteLayer"), false);
        if (this.timeHandle != null)
        {
            this.timeHandle.Cancel();
        }
        HKDebug.Log("翻滚结束。。。。", "g", "HKDEBUG");
    }

    public override void UpdateSpellActionSpeedCurve()
    {
        base.UpdateSpellActionSpeedCurve();
    }

    public override HKSpriteL AutoFindTarget()
    {
        if (HKJoystickListener.joystickAngle != 0f && !CommonTools.IsInMorePVP())
        {
            this.owner.Rotate(HKJoystickListener.joystickAngle + HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().myRotation, false);
        }
        // Returning null means the roll never locks onto an enemy; its direction comes only from
        // the joystick turn above.
        return null;
    }
}
