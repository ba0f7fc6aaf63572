/*
 * Produces repeated random strikes during the attack window. The first attack-start event of a
 * cast starts a shared-handle timer that every 0.1 s spawns an effect at a random offset of up to
 * 3 units in X and Z around the owner, then damages one enemy near it. Later start events in the
 * same cast do nothing. The first end event after a start cancels the timer, as does SpellEnd, and
 * SpellStart resets both flags.
 */
using UnityEngine;

public class HKSpell_5048: HKSpellDataL {
    public bool subAttackStartMark = false;
    public bool subAttackEndMark   = false;
    public vp_Timer.Handle handle = new vp_Timer.Handle();

    public HKSpell_5048(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }

    public override void SpellStart() {
        base.SpellStart();
        subAttackStartMark = false;
        subAttackEndMark = false;
    }

    public override void AttackStartEvent() {
        base.AttackStartEvent();
        if (subAttackStartMark) return;
        subAttackStartMark = true;
        // The zero delay makes the first strike fire at once. The -1 iterations and the stored
        // handle keep it repeating until handle.Cancel is called.
        vp_Timer.In(0.0f, () => {
			// If the owner is gone, the timer cancels itself instead of striking.
			if(owner == null){
				handle.Cancel();
				return;
			}
            // For example, offsets of -2.1 and 1.7 place the effect to one side of the owner and
            // raised by 0.15.
            float posOffsetX = Random.Range(-3.0f, 3.0f);
            float posOffsetY = 0.15f;
            float posOffsetZ = Random.Range(-3.0f, 3.0f);
        
            HKEffectDataBase effect = new HKEffectDataBase();
            effect.path = "FX/CH/CH_M025/FX_CH_M025_Skill_Liehun";
            effect.IsRelativelyCoordinate = true;
            effect.relativelyCoordinateOffset = new Vector3(posOffsetX, posOffsetY, posOffsetZ);
            GameObject effectGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effect, owner.gameObject);
            if (null != effectGo) {
                // The search is centered on the spawned effect, not on the owner.
                HKSpriteL target = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByTransformWithOne(effectGo.transform, 3, 180, owner, HKSpriteDefine.HKSpritePower.Enemy);
                if (null != target) {
                    HKAttackParams hkAttackParams = PackageAttackParams(owner, target);
                    CallInjuredFunction(hkAttackParams);
                }
            }
        }, -1, 0.1f, handle);
    }

    public override void AttackEndEvent() {
        base.AttackEndEvent();
        if (!subAttackStartMark) return;
        if (subAttackEndMark) return;
        subAttackEndMark = true;
        handle.Cancel();
    }

    public override void SpellEnd() {
        base.SpellEnd();
        if (handle != null)
            handle.Cancel();
    }
}
