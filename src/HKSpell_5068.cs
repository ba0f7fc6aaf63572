/*
 * Deals damage in repeated pulses while the attack lasts. AttackStartEvent starts a timer calling
 * CalHurt every 0.2 s with no end of its own; the shared handle lets AttackEndEvent, SpellEnd or
 * the pulse itself stop it. CalHurt hits enemies 0 to 3 units away within a 180 angle of the
 * owner, with fixed knockback values and no screen shake.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 捍摩橙击
/// </summary>
public class HKSpell_5068 : HKSpellDataL
{
    /// <summary>
    /// Every cancel point goes through this one handle, which is also the one passed to
    /// vp_Timer.In, so each of them stops the same timer.
    /// </summary>
    vp_Timer.Handle handle = new vp_Timer.Handle();
    public HKSpell_5068(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {


    }
    public override void SpellStart()
    {
        base.SpellStart();
    }

    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();
    }

    public override void AttackStartEvent()
    {
        vp_Timer.In(0, (arg1) =>
        {
            // The pulse cancels itself once the owner is gone or dead, so damage stops even if no
            // end event arrives.
            if (null == owner || null == owner.HKTransform || Owner.IsDead())
            {
                handle.Cancel();
                return;
            }
            CalHurt();
        }, null, -1, 0.2f, handle);
    }
    public override void AttackEndEvent()
    {
        base.AttackEndEvent();
        handle.Cancel();
    }


    public override void SpellEnd()
    {
        base.SpellEnd();
        handle.Cancel();
    }

    public void CalHurt()
    {
        if (null == owner || null == owner.HKTransform)
        {
            return;
        }
        List<HKSpriteL> sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(owner.HKTransform, 0f,3f, 180, owner, HKSpriteDefine.HKSpritePower.Enemy);
        if (sprites!=null&&sprites.Count>0)
        {
            foreach (var item in sprites)
            {
                if (null==item)
                {
                    continue;
                }
                HKAttackParams p = PackageAttackParams(owner, item);
                p.spellHitInfo = new HitForceInfo() { hitForce = 10f, hitBackForce = 10f, hitDownForce = 7f };
                p.hitBackSpeed = 10f;
                p.hitBackDuration = 0.2f;
                p.hitDirection = Owner.HKTransform.forward;
                p.IsShakeScreen = false;
                CallInjuredFunction(p);
            }
        }   
    }
}
