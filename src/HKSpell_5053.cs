/*
 * Implements a ram attack. From the attack-start event, a timer polls every 0.15 s for enemies
 * within 1.5 units of the owner. Each enemy found becomes targetSpriteL, sets moveController, and
 * takes collision damage. Polling stops on the next SpellUpdate once a target exists, and also at
 * the key frame and at SpellEnd. At the key frame the last target takes a second hit and is
 * stunned for 3 s, and moveController is cleared.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSpell_5053: HKSpellDataL {
    private bool selfAttackMark = false;
    private HKSpriteL targetSpriteL;
    public bool moveController  = false;
    readonly private vp_Timer.Handle timeHandle = new vp_Timer.Handle();

    public HKSpell_5053(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }

    public override void SpellStart() {
        base.SpellStart();
        targetSpriteL = null;
        selfAttackMark = false;
    }

    public override void AttackStartEvent() {
        base.AttackStartEvent();
        HKDebug.Log("5053 Attack Start .... ");
        vp_Timer.In(0.0f, () => {
            if (owner == null) {
                return;
            }
            List<HKSpriteL> target = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(owner.transform, 0, 1.5f, 180, owner, HKSpriteDefine.HKSpritePower.Enemy);
            // If one poll finds several enemies, each takes collision damage, but only the last
            // one stays as the target for the key-frame hit.
            foreach (HKSpriteL ts in target) {
                HKDebug.Log("撞到人了.... " + ts.name);
                moveController = true;
                targetSpriteL = ts;
                CollideHitDam();
            }
        }, -1, 0.15f, timeHandle);
    }

    public override void SpellUpdate() {
        base.SpellUpdate();
        // Polling is cancelled on the first update after contact, so at most a poll or two run
        // after the first hit.
        if (null != targetSpriteL) {
            timeHandle.Cancel();
        }
    }

    public override void SpellEnd() {
        base.SpellEnd();
        timeHandle.Cancel();
    }

    public override void AttackEndEvent() {
        base.AttackEndEvent();
        // This handler only logs, once per cast, and only after the base class has marked an
        // attack start.
        if (!isAttackStartMark) return;
        if (selfAttackMark) return;
        selfAttackMark = true;
        HKDebug.Log("5032 Attack End .... ");
    }

    public override void AttackKeyFrame() {
        base.AttackKeyFrame();
        HKDebug.Log("5032 Attack Key Frame .... ");
        // The poll is cancelled before the key-frame damage, so a new contact cannot replace the
        // target during the stun.
        timeHandle.Cancel();
        KeyFrameDam();
        moveController = false;
    }

    private void CollideHitDam() {
        if (null != targetSpriteL) {
            HKAttackParams hkAttackParams = PackageAttackParams(owner, targetSpriteL);
            CallInjuredFunction(hkAttackParams);
        }
    }

    public void KeyFrameDam() {
        if (null != targetSpriteL) {
            HKAttackParams hkAttackParams = PackageAttackParams(owner, targetSpriteL);
            CallInjuredFunction(hkAttackParams);
            if (null != targetSpriteL) {
                // The timer captures this local copy, so StunEnd reaches the stunned sprite even
                // if targetSpriteL changes during the 3 s.
                HKSpriteL stunnedSprite = targetSpriteL;
                stunnedSprite.Stun();
                vp_Timer.In(3, () => {
                    if (null != stunnedSprite) stunnedSprite.StunEnd();
                });
            }
        }
    }
}
