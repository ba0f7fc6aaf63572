/*
 * Runs a pull-in combo. At the attack key frame the owner is locked, nearby enemies are hit and
 * dragged inward, a timed series of light hits follows, and a landing blow ends it. AttackKeyFrame
 * schedules AttackInterval and FlyDown on vp_Timer. FlyDown removes the two disable actions that
 * AttackKeyFrame adds, so the lock lasts from the key frame to about 1.4 s later. AttackInterval
 * and FlyDown check Owner again because they run after delays.
 */
using UnityEngine;
using System.Collections.Generic;

//沙宝龙技能1
public class HKSpell_1050 : HKSpellDataL
{

    public HKSpell_1050(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }
    public override void SpellStart()
    {
        base.SpellStart();
    }
    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();
        // Both disable actions stay on the owner until FlyDown removes them, so changing the
        // FlyDown delay changes how long the owner stays locked.
        owner.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
        owner.AddDisableAction(HKSpriteStateDisableActionDefine.disableSpell);
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.3f, 0.3f, 0.3f, 0.3f);
        // Enemies are gathered in an 8.5-unit half-circle, which is wider than the 6-unit damage
        // check below. An enemy at 7 units takes no hit here but can still be pulled in.
        List<HKSpriteL> mTargetSpriteLs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(Owner.HKTransform, 8.5f, 180f, Owner, HKSpriteDefine.HKSpritePower.Enemy);
        if (null != mTargetSpriteLs && mTargetSpriteLs.Count > 0)
        {
            foreach (HKSpriteL curSpirte in mTargetSpriteLs)
            {
                if (null == curSpirte || null == curSpirte.HKTransform || curSpirte.IsDead())
                    continue;
                float self2TargetDistance = Vector3.Distance(Owner.HKTransform.position, curSpirte.HKTransform.position);
                if (self2TargetDistance <= 6f)
                {
                    HKAttackParams tmpAttackParams = PackageAttackParams(owner, curSpirte);
                    tmpAttackParams.spellHitInfo = new HitForceInfo()
                    {
                        hitForce = 10f,
                        hitBackForce = 10f
                    };
                    // Hit-back speed is zero and per-hit screen shake is off, since the key frame
                    // already shook the camera once above.
                    tmpAttackParams.hitBackSpeed = 0;
                    tmpAttackParams.IsShakeScreen = false;
                    CallInjuredFunction(tmpAttackParams);
                }
                // Only non-static sprites graded below Elite are turned to face the
                // owner and dragged 10 units along their new forward over 0.3 seconds.
                if (!curSpirte.Data.IsStatic && curSpirte.Data.m_type < (int)HKSpriteDefine.HKMonsterTypes.Elite)
                {
                    // After LookAt the sprite's forward points at the owner, so MoveByTime along
                    // that forward drags it toward the owner.
                    curSpirte.HKTransform.LookAt(this.owner.HKTransform);
                    HKToolsUtil.MoveByTime(curSpirte.gameObject, 0.3f, 10.0f, curSpirte.HKTransform.forward, true);
                }

            }
        }
        // This schedules seven ticks 0.21 s apart starting at 0.4 s: 0.4, 0.61, 0.82, 1.03, 1.24,
        // 1.45 and 1.66 s. The last two fire after FlyDown has begun at 1.4 s.
        vp_Timer.In(0.4f, AttackInterval, 7, 0.21f);
        vp_Timer.In(1.4f, FlyDown);
    }
    /// <summary>
    /// Each tick searches the 6-unit half-circle again, so enemies that walk in or out between
    /// ticks are picked up or dropped.
    /// </summary>
    public void AttackInterval()
    {
        if (null == Owner || null == Owner.HKTransform)
            return;
        List<HKSpriteL> mTargetSpriteLs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(Owner.HKTransform, 6, 180, Owner, HKSpriteDefine.HKSpritePower.Enemy);
        if (null != mTargetSpriteLs && mTargetSpriteLs.Count > 0)
        {
            foreach (HKSpriteL curSpirte in mTargetSpriteLs)
            {
                if (null == curSpirte || null == curSpirte.HKTransform || curSpirte.IsDead())
                    continue;
                HKAttackParams tmpAttackParams = PackageAttackParams(owner, curSpirte);
                tmpAttackParams.spellHitInfo = new HitForceInfo()
                {
                    hitForce = 10f,
                    hitBackForce = 10f
                };
                tmpAttackParams.hitBackSpeed = 0;
                CallInjuredFunction(tmpAttackParams);
            }
        }
    }
    public void FlyDown()
    {
        if (null == Owner || null == Owner.HKTransform)
            return;
        // Undoes the two disable actions added in AttackKeyFrame, which ends the owner's lock.
        Owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
        Owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.disableSpell);
        HKEffectDataBase tmpEffectParams = new HKEffectDataBase() { path = "FX/CH/CH_Evil_Bolt/FX_CH_Evil_Bolt_Skill_Jiutian_End", IsRelativelyCoordinate = true, worldRotationZero = true };
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(tmpEffectParams, this.Owner.gameObject);
        Owner.HKAnimator.Play("attack_10");
        // The landing blow falls 0.4 s after FlyDown, about 1.8 s after the key frame, and covers
        // the widest area, 10 units.
        vp_Timer.In(0.4f, () => 
        {
            if (null == Owner || null == Owner.HKTransform)
                return;
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.3f, 0.3f, 0.3f, 0.3f);
            List<HKSpriteL> mTargetSpriteLs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(Owner.HKTransform, 10, 180, Owner, HKSpriteDefine.HKSpritePower.Enemy);
            if (null != mTargetSpriteLs && mTargetSpriteLs.Count > 0)
            {
                foreach (HKSpriteL curSpirte in mTargetSpriteLs)
                {
                    if (null == curSpirte || null == curSpirte.HKTransform || curSpirte.IsDead())
                        continue;
                    HKAttackParams tmpAttackParams = PackageAttackParams(owner, curSpirte);
                    tmpAttackParams.spellHitInfo = new HitForceInfo()
                    {
                        hitForce = 10f,
                        hitBackForce = 10f,
                        hitDownForce = 10f
                    };
                    tmpAttackParams.hitBackSpeed = 20;
                    tmpAttackParams.hitBackDuration = 0.3f;
                    // Knockback points straight away from the owner. With the owner at (0,0,0) and
                    // the target at (3,0,4) the direction is (0.6,0,0.8), applied at speed 20 for
                    // 0.3 s.
                    tmpAttackParams.hitDirection = (curSpirte.HKTransform.position - Owner.HKTransform.position).normalized;
                    tmpAttackParams.IsShakeScreen = false;
                    CallInjuredFunction(tmpAttackParams);
                }
            }
        });
    }

    public override void SpellEnd()
    {
        base.SpellEnd();
    }
}
