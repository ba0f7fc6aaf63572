/*
 * Implements a hidden charge. SpellStart attaches an effect to the owner and keeps its GameObject.
 * On the key frame the caster may first turn toward a nearby enemy. HideAndExecute then hides the
 * meshes, adds the Banlock disable action, and moves the owner forward for 3 s at speed 2.
 * Meanwhile a repeating timer damages one enemy near the stored effect, and the move's callback
 * shows the owner again and removes Banlock.
 */
using UnityEngine;

public class HKSpell_5045: HKSpellDataL {

    private GameObject effectGo;

    public HKSpell_5045(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }

    public override void SpellStart() {
        base.SpellStart();
        HKEffectDataBase effect = new HKEffectDataBase();
        effect.path = "FX/CH/CH_M017/FX_CH_M017_Skill_Feiya";
        effect.IsRelativelyCoordinate = true;
        effect.relativelybindLocalAngle = true;
        // HideAndExecute centers its damage search on this object, so SpellStart must have run
        // before the key frame.
        effectGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effect, owner.gameObject);
    }

    public override void AttackKeyFrame() {
        base.AttackKeyFrame();
        HKSpriteL spriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByTransformWithOne(owner.HKTransform, 8, 180, owner, HKSpriteDefine.HKSpritePower.Enemy);
        if (null != spriteL && !owner.IsDisableRotate()) {
            // If an enemy is within 8 units, the caster turns toward it over 0.1 s before the
            // hide. Under a turn ban (each cast sets one) the turn would skip its callback, so the
            // caster hides at once instead.
            owner.RotateToTargetByTransform(spriteL.HKTransform, 0.1f, () => {
                // 隐身动作
                HideAndExecute();
            });
        } else {
            HideAndExecute();
        }
    }

    private void HideAndExecute() {
        owner.ShowOrHideByMeshRender(false, 1);
        owner.collider.enabled = true;
        // Banlock is removed only in the move's completion callback.
        owner.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
        vp_Timer.In(1.0f, () => {
            // Unlike the other searches, this one passes 45 instead of 180 with range 8. It
            // returns at most one enemy per tick.
            HKSpriteL spriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByTransformWithOne(effectGo.transform, 8, 45, owner, HKSpriteDefine.HKSpritePower.Enemy);
            if (null != spriteL) {
                HKAttackParams hkAttackParams = PackageAttackParams(owner, spriteL);
                CallInjuredFunction(hkAttackParams);
            }
        }, 7, 0.2f);
        HKToolsUtil.MoveByTime(owner.gameObject, 3.0f, 2f, owner.HKTransform.forward, true, () => {
            owner.ShowOrHideByMeshRender(true);
            owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
        });
    }
}
