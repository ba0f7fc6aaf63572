/*
 * Implements a channelled line attack. The first key frame of a cast starts a timer that every 0.2
 * s damages every enemy returned by a Line range query from the owner with parameters 3 and 16.
 * The second key frame cancels the timer, and SpellEnd cancels it as well. keyFrameIndex is reset
 * in SpellStart.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSpell_5054: HKSpellDataL {

    int keyFrameIndex = 0;
    vp_Timer.Handle handle = new vp_Timer.Handle();

    public HKSpell_5054(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }

    public override void SpellStart() {
        base.SpellStart();
        keyFrameIndex = 0;
    }

    public override void AttackKeyFrame() {
        // Frame 1 starts the timer and frame 2 stops it. A third or later key frame matches
        // neither branch and does nothing.
        keyFrameIndex++;
        if (keyFrameIndex == 1) {
            vp_Timer.In(0, () => {
                List<HKSpriteL> spriteLs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(owner.HKTransform, HKSpellDefine.AttackRangeType.Line, new float[] {
                3, 16
            }, owner, HKSpriteDefine.HKSpritePower.Enemy);
                // An empty result only skips this tick; the timer keeps running.
                if (spriteLs == null || spriteLs.Count <= 0) return;
                foreach (HKSpriteL spriteL in spriteLs) {
                    if (null == spriteL) continue;
                    HKAttackParams hkAttackParams = PackageAttackParams(owner, spriteL);
                    CallInjuredFunction(hkAttackParams);
                }
            }, -1, 0.2f, handle);
        } else if (keyFrameIndex == 2) {
            handle.Cancel();
        }
    }

    public override void SpellEnd() {
        base.SpellEnd();
        // SpellEnd cancels the timer too, so the attack stops if the cast ends before a second key
        // frame.
        if (handle != null)
            handle.Cancel();
    }
}
