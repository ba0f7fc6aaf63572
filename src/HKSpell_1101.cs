/*
 * Deals repeated line hits while the attack is active, pushing targets forward until the key frame
 * and backward after it. AttackStartEvent starts a 0.1 s repeating tick on the shared handle.
 * AttackKeyFrame flips the stored push direction that each tick reads, and AttackEndEvent and
 * SpellEnd cancel the tick.
 */
using UnityEngine;
using System.Collections.Generic;

//牛头技能1
public class HKSpell_1101 : HKSpellDataL
{
    vp_Timer.Handle handle = new vp_Timer.Handle();
    /// <summary>
    /// Set only in AttackStartEvent, so AttackEndEvent cancels nothing if the start event never
    /// fired during this cast.
    /// </summary>
    bool isAttackStartMask = false;
    Vector3? attackBackDir;
    public HKSpell_1101(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }

    public HKSpell_1101(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {

    }
    public override void SpellStart()
    {
        base.SpellStart();
        if(handle == null){
            handle = new vp_Timer.Handle();
        }
        attackBackDir = null;
        isAttackStartMask = false;
    }
    public override void AttackStartEvent()
    {
        isAttackStartMask = true;
        // Captured at start. Each tick reads the field, so a later change by AttackKeyFrame
        // applies to the ticks that follow it.
        attackBackDir = owner.HKTransform.forward;
        vp_Timer.In(0f, delegate(object a)
        {
            List<HKSpriteL> mTargetSpriteLs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(owner.HKTransform, HKSpellDefine.AttackRangeType.Line, new float[] { 3.5f, 7 }, owner, HKSpriteDefine.HKSpritePower.Enemy);
            if (null == mTargetSpriteLs || mTargetSpriteLs.Count <= 0)
                return;
            for (int i = 0; i < mTargetSpriteLs.Count; ++i)
            {
                HKSpriteL curSpirte = mTargetSpriteLs[i];
                if (null == curSpirte)
                    continue;

                HKAttackParams tmpAttackParams = PackageAttackParams(owner, curSpirte);
                // The field is null after SpellStart or SpellEnd, and in that case the direction
                // from PackageAttackParams is kept.
                if (attackBackDir != null) 
                {
                    tmpAttackParams.hitDirection = (Vector3)attackBackDir;
                }
                CallInjuredFunction(tmpAttackParams);
            }
        }, null, -1, 0.1f, handle);
    }
    public override void AttackKeyFrame()
    {
        attackBackDir = -owner.HKTransform.forward;
    } 
    public override void AttackEndEvent()
    {
        if (!isAttackStartMask)
            return;
        if (handle != null)
        {
            handle.Cancel();
        }
    }
    public override void SpellEnd()
    {
        base.SpellEnd();
        if (handle != null)
        {
            handle.Cancel();
        }
        attackBackDir = null;
    }
}
