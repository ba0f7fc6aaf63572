/*
 * Runs two overlapping hit loops. While the attack is active, a 0.25 s repeating tick on the
 * shared handle hits enemies within 5 units of the owner, and AttackEndEvent or SpellEnd cancels
 * it. At the key frame a spin effect is attached to the owner, and four separate ticks hit enemies
 * in an 8-unit, 90-degree cone around that effect. Those four ticks are not on the handle, so
 * cancelling it does not stop them.
 */
using UnityEngine;
using System.Collections.Generic;
public class HKSpell_1302 : HKSpellDataL
{
    /// <summary>
    /// Readonly, so one handle serves every cast of this spell object and is reused by each
    /// AttackStartEvent.
    /// </summary>
    readonly vp_Timer.Handle handle = new vp_Timer.Handle();
    public HKSpell_1302(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }

    public HKSpell_1302(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {

    }
    public override void SpellStart()
    {
        base.SpellStart();
    }
    public override void SpellEnd()
    {
        base.SpellEnd();
        if (handle != null)
        {
            handle.Cancel();
        }
    }
    public override void AttackStartEvent()
    {
        base.AttackStartEvent();
        vp_Timer.In(0f, delegate(object a)
        {
            // The search is repeated on every tick, so the set of enemies hit follows the owner as
            // it moves.
            List<HKSpriteL> mTargetSpriteLs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(owner.HKTransform, 0, 5, 180, owner, HKSpriteDefine.HKSpritePower.Enemy);
            if (null != mTargetSpriteLs && mTargetSpriteLs.Count > 0)
            {
                foreach (HKSpriteL curSpirte in mTargetSpriteLs)
                {
                    HKAttackParams tmpAttackParams = PackageAttackParams(owner, curSpirte);
                    CallInjuredFunction(tmpAttackParams);
                }
            }
        }, null, -1, 0.25f, handle);
    }
    public override void AttackEndEvent()
    {
        base.AttackEndEvent();
        if (handle != null)
        {
            handle.Cancel();
        }
    }
    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();
        var tmpEffectParams = new HKEffectDataBase()
        {
            path = "FX/CH/CH_Holy_Fire/FX_CH_Holy_Fire_Skill_Xuanfengzhan_Loop",
            IsRelativelyCoordinate = true, relativelybindLocalAngle = true
        };

        GameObject effectObj = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(tmpEffectParams, owner.gameObject);
        if (null != effectObj)
        {
            // Four iterations 0.2 s apart starting at once: ticks at 0, 0.2, 0.4 and 0.6 s after
            // the key frame.
            vp_Timer.In(0f, new vp_Timer.ArgCallback((object a) =>
            {
                // Searches from the effect's transform, not the owner's, through the effectObj
                // captured when the effect was spawned.
                List<HKSpriteL> mTargetSpriteLs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(effectObj.transform, 0, 8, 90, owner, HKSpriteDefine.HKSpritePower.Enemy);
                if (null != mTargetSpriteLs && mTargetSpriteLs.Count > 0)
                {
                    foreach (HKSpriteL curSpirte in mTargetSpriteLs)
                    {
                        if (null == curSpirte)
                            continue;
                        HKAttackParams tmpAttackParams = PackageAttackParams(owner, curSpirte);
                        CallInjuredFunction(tmpAttackParams);
                    }
                }
            }), null, 4, 0.2f);
        }
    }
}
