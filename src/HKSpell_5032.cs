/*
 * Implements a charge at one enemy. On the attack-start event it looks for an enemy within 12
 * units, faces it, and starts a 0.45 s move at speed 12. While the attack window is open,
 * SpellUpdate keeps turning toward that target. Once within 3 units, it deals one hit and stuns
 * the target for 5 s. isHitTarget limits this to one hit per cast, and SpellStart resets all three
 * state fields.
 */
using UnityEngine;

public class HKSpell_5032: HKSpellDataL {
    private bool hitStartEvent           = false;
    private const float findRange        = 12;
    private jaldatec.system.Activity activity;
    private HKSpriteL target             = null;
    private bool isHitTarget             = false;
    private float hitSpeed               = 12.0f;

    public HKSpell_5032(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }

    public override void SpellStart() {
        base.SpellStart();
        target = null;
        isHitTarget = false;
        hitStartEvent = false;
    }

    public override void AttackStartEvent() {
        base.AttackStartEvent();
        hitStartEvent = true;
        HKSpriteL spriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByTransformWithOne(owner.HKTransform, findRange, 180, owner, HKSpriteDefine.HKSpritePower.Enemy);
        if (null != spriteL) {
            target = spriteL;
            owner.HKTransform.LookAt(target.HKTransform);
        }
        // The move starts whether or not a target was found. With no target, SpellUpdate never
        // applies the hit.
        activity = HKToolsUtil.MoveByTime(owner.gameObject, 0.45f, hitSpeed, Vector3.zero, true);
    }

    public override void SpellUpdate() {
        base.SpellUpdate();
        if (hitStartEvent && null != target && null != owner && null != owner.HKTransform && !isHitTarget) {
            owner.HKTransform.LookAt(target.transform);
            float distance = Vector3.Distance(owner.HKTransform.position, target.HKTransform.position);
            // The comparison is strict: a distance of 2.9 triggers the hit, while exactly 3.0 does
            // not.
            if (distance < 3.0f) {
                // 推人造成伤害
                HKAttackParams hkAttackParams = PackageAttackParams(owner, target);
                CallInjuredFunction(hkAttackParams);
                if (null != target) {
                    // The timer closure captures this local copy, so StunEnd reaches this victim
                    // even if target is later replaced. A victim that has died by then is left
                    // alone.
                    HKSpriteL stunnedTarget = target;
                    stunnedTarget.Stun();
                    vp_Timer.In(5, () => {
                        if (null != stunnedTarget && !stunnedTarget.IsDead()) stunnedTarget.StunEnd();
                    });
                }
                isHitTarget = true;
            }
        }
    }

    public override void AttackEndEvent() {
        base.AttackEndEvent();
        // Closing the window stops the tracking in SpellUpdate, so a target not reached by now
        // escapes the hit for this cast.
        hitStartEvent = false;
    }

    public override void SpellEnd() {
        base.SpellEnd();
    }
}
