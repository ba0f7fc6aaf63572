/*
 * An area skill whose attack phase runs a repeating pulse around the owner until the shared
 * vpTimeHandle is cancelled. In the mode CommonTools.IsInMorePVP reports, each 0.2 s pulse damages
 * enemies 1 to 7 units away. Otherwise each 0.15 s pulse deals no damage but drags enemies in: it
 * turns them toward the owner, plays a hit animation and moves non-static ones along their new
 * forward. The animation key frame separately delivers one heavy outward knock-back hit with
 * screen shake.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class HKSpell_1601 : HKSpellDataL
{
    /// <summary>
    /// One handle is shared by both pulse timers, so the pulse itself and AttackEndEvent can stop
    /// whichever pulse is running.
    /// </summary>
    private readonly vp_Timer.Handle vpTimeHandle = new vp_Timer.Handle();

    public HKSpell_1601(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }
    public override void AttackStartEvent()
    {
        base.AttackStartEvent();
        if (CommonTools.IsInMorePVP())
        {
            // This pulse stops only through vpTimeHandle.Cancel: inside the callback when the
            // owner is gone or dead, or in AttackEndEvent.
            vp_Timer.In(0f, () =>
            {
                // 角色没了，计时器也没了
                if (null == Owner || null == Owner.HKTransform || Owner.IsDead())
                {
                    vpTimeHandle.Cancel();
                    StopAllFX();
                    return;
                }
                List<HKSpriteL> targets = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(this.owner.HKTransform, 1f, 7f, 180f, this.owner, HKSpriteDefine.HKSpritePower.Enemy);
                if (targets.Count > 0)
                {
                    foreach (HKSpriteL target in targets)
                    {
                        if (null == target)
                        {
                            continue;
                        }
                        HKAttackParams attackParams = this.PackageAttackParams(owner, target);
                        // A zero knock-back duration makes these pulses deal damage without
                        // pushing targets.
                        attackParams.hitBackDuration = 0;
                        this.CallInjuredFunction(attackParams);
                    }
                }
            }, -1, 0.2f, vpTimeHandle);
        }
        else
        {
            vp_Timer.In(0f, () =>
            {
                // 角色没了，计时器也没了
                if (null == Owner || null == Owner.HKTransform || Owner.IsDead())
                {
                    vpTimeHandle.Cancel();
                    StopAllFX();
                    return;
                }
            
                List<HKSpriteL> targets = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(this.owner.HKTransform, 1f, 7f, 180f, this.owner, HKSpriteDefine.HKSpritePower.Enemy);
                if (targets.Count > 0)
                {
                    foreach (HKSpriteL target in targets)
                    {
                        // Door monsters are left out of the dragging pulse.
                        if (null == target || target is HKMonster_Door)
                        {
                            continue;
                        }
                        // After LookAt each target's forward points at the owner, so MoveByTime
                        // along that forward carries it toward the owner.
                        target.HKTransform.LookAt(this.owner.HKTransform);
                        if (null != target.ActionPlayAction)
                        {
                            target.ActionPlayAction.PlayActionByName("STATE_INJURED.hit_01");
                        }
                        if (!target.Data.IsStatic)
                        {
                            HKToolsUtil.MoveByTime(target.gameObject, 0.15f, 6f, target.HKTransform.forward);
                        }
                    }
                }
            }, -1, 0.15f, vpTimeHandle);
        }
    }
    public override void AttackEndEvent()
    {
        base.AttackEndEvent();
        // Ending the attack phase stops whichever pulse AttackStartEvent started.
        vpTimeHandle.Cancel();
    }
    public override void AttackKeyFrame()
    {
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.2f, 0.4f, 0.2f, 0.3f);
        // This overload gets only a radius of 4 and a 180 arc, with no inner distance, unlike the
        // pulse searches.
        List<HKSpriteL> targetObjs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(this.Owner.HKTransform, 4f, 180f, this.Owner, HKSpriteDefine.HKSpritePower.Enemy);
        foreach (HKSpriteL attackSpriteL in targetObjs)
        {
            if (null == attackSpriteL || null == attackSpriteL.HKTransform || attackSpriteL.IsDead())
            {
                continue;
            }
            HKAttackParams attackParams = this.PackageAttackParams(this.Owner, attackSpriteL);
            attackParams.spellHitInfo.hitForce = 10f;
            attackParams.spellHitInfo.hitBackForce = 10f;
            attackParams.spellHitInfo.hitDownForce = 10f;
            attackParams.hitBackSpeed = 20f;
            attackParams.hitBackDuration = 0.3f;
            // The direction runs from the owner to the target, so each target is driven straight
            // away from the owner. isRotationToSource is also set on the hit.
            attackParams.hitDirection = (attackSpriteL.HKTransform.position - this.Owner.HKTransform.position).normalized;
            attackParams.isRotationToSource = true;
            this.CallInjuredFunction(attackParams);
        }
    }

    public override void SpellEnd()
    {
        base.SpellEnd();
    }

}
