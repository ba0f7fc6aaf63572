/*
 * Spell that attaches a looping effect to its owner at spell start, then on the attack key frame
 * walks that effect's child Animators one per timer tick and hits enemies around each one.
 * SpellStart must run before AttackKeyFrame, because the key frame reads the children of effectGo.
 * Each tick passes its index to CalHurt, so later ticks push targets down harder.
 */
using System.Collections.Generic;
using UnityEngine;

// CH_Evil_Du_5  漫天飞舞  1032
public class HKSpell_1032 : HKSpellDataL
{
    /// <summary>
    /// Set by SpellStart and read by AttackKeyFrame. It holds the looping effect spawned on the
    /// owner.
    /// </summary>
    GameObject effectGo;
    
    public HKSpell_1032(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_1032(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();

        HKEffectDataBase effectData = new HKEffectDataBase()
        {
            path = "FX/CH/CH_Evil_Du/FX_CH_Evil_Du_Skill_Juchui_Loop",
            IsRelativelyCoordinate = true,
            relativelybindLocalAngle = true,
        };
        effectGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectData, owner.gameObject);
    }

    public override void AttackStartEvent()
    {
        base.AttackStartEvent();
    }

    public override void AttackEndEvent()
    {
        base.AttackEndEvent();
    }

    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();

        Animator[] animators = effectGo.GetComponentsInChildren<Animator>();
        // Captured by the timer closure and shared across ticks, so each tick reads the next
        // Animator: over three ticks, animators 0, 1 and 2 are used in order.
        int count = 0;
        // Per the vp_Timer API this fires with no delay, runs 3 times in all, and waits 0.15 s
        // between runs.
        vp_Timer.In(0, delegate()
        {
            // When the Animator at this index is gone, the tick returns before count++, so the
            // next tick checks the same index again.
            if (null == animators[count] || null == animators[count].gameObject)
            {
                return;
            }

            List<HKSpriteL> sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance()
                .FindSpritesByTransform(animators[count].transform, 3f, 180,
                    owner,
                    HKSpriteDefine.HKSpritePower.Enemy);
            foreach (HKSpriteL findSprite in sprites)
            {
                CalHurt(findSprite, count);
            }

            count++;
        }, 3, 0.15f);
    }

    public void CalHurt(HKSpriteL findSprite, int hurtCount)
    {
        findSprite.AddBuff(1014, 1);
        HKAttackParams attackParams = PackageAttackParams(owner, findSprite);
        // hitDownForce grows with the tick index: tick 0 gives 8, tick 1 gives 9 and tick 2 gives
        // 10.
        attackParams.spellHitInfo = new HitForceInfo() {hitForce = 10, hitBackForce = 10, hitDownForce = 8 + hurtCount};
        attackParams.hitBackSpeed = 10f;
        attackParams.hitBackDuration = 0.2f;
        attackParams.hitDirection = owner.HKTransform.forward;
        attackParams.IsShakeScreen = false;
        CallInjuredFunction(attackParams);
    }
}
