/*
 * Runs a sustained area attack. SpellStart sets an animator flag, starts a looping sound and
 * schedules 24 hits on a 0.3 second interval. Each hit strikes every living enemy the search finds
 * around the owner. The 24th tick calls SpellEnd, which restores the flag, stops the sound, resets
 * the counter and cancels the timer through the shared handle.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 左眼
/// </summary>
public class HKSpell_6017 : HKSpellDataL
{

    /// <summary>
    /// Ticks done in this cast. SpellEnd sets it back to 0, so the next cast counts from 1 again.
    /// </summary>
    int attackCount = 0;
    AudioObject loopAudio;
    /// <summary>
    /// Kept across casts, so SpellEnd can cancel the repeating timer early, for example when the
    /// spell is cut off before tick 24.
    /// </summary>
    vp_Timer.Handle handle = new vp_Timer.Handle();

    public HKSpell_6017(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }


    public override void SpellStart()
    {
        base.SpellStart();

        Owner.HKAnimator.SetBool("attack_04", false);
        loopAudio = HKAudio.Play("Sound_at_Spell_6017");

        if(null!=loopAudio && loopAudio.audioItem!=null)
        { loopAudio.audioItem.Loop = AudioItem.LoopMode.LoopSequence; }

        // The first tick comes at 0.15 seconds, then every 0.3 seconds. The 24th tick lands at
        // 0.15 + 23 × 0.3 = 7.05 seconds.
        vp_Timer.In(0.3f / 2, () =>
        {
            attackCount++;
            List<HKSpriteL> sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(Owner.HKTransform, 10, 180, Owner, HKSpriteDefine.HKSpritePower.Enemy);

            foreach (HKSpriteL s in sprites)
            {
                if (null == s || null == s.HKTransform || s.IsDead())
                {

                    continue;
                }
                HKAttackParams attack_ = PackageAttackParams(owner, s);
                attack_.spellHitInfo = new HitForceInfo();
                attack_.spellHitInfo.hitForce = 10;
                attack_.spellHitInfo.hitBackForce = 10;
                attack_.spellHitInfo.hitDownForce = 9;
                attack_.hitBackSpeed = 3;
                attack_.hitBackDuration = 0.3f;
                // The push points from the owner toward each target, with a small hit-back speed
                // of 3 for 0.3 seconds.
                attack_.hitDirection = (s.HKTransform.position - Owner.HKTransform.position).normalized;
                CallInjuredFunction(attack_);
            }

            if (attackCount >= 24)
            {
                SpellEnd();
            }

        }, 24, 0.3f, handle);






    }

    public override void SpellEnd()
    {
        base.SpellEnd();
        Owner.HKAnimator.SetBool("attack_04", true);
        // The sound is stopped by name through AudioController, not through the loopAudio
        // reference.
        AudioController.Stop("Sound_at_Spell_6017");
        attackCount = 0;
        handle.Cancel();
    }
}
