/*
 * Implements a vanish-and-strike. SpellStart plays a hide effect on the owner. After 0.5 s it
 * leaves a blurred clone where the owner stood, hides the owner's meshes, turns it by a random
 * yaw, and moves it forward for 0.4 s before showing it again. After a further 0.5 s the clone
 * plays a second effect. The one enemy found within range of the clone is then damaged and given
 * buff 1012, and the clone is destroyed. The hit is therefore centered on where the caster was,
 * not where it went.
 */
using UnityEngine;

public class HKSpell_5036: HKSpellDataL {

    public HKSpell_5036(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }

    public override void SpellStart() {
        base.SpellStart();
        if (null == owner) return;
        HKEffectDataBase effect = new HKEffectDataBase();
        effect.path = "FX/CH/CH_M013/FX_CH_M013_Hide";
        effect.IsRelativelyCoordinate = true;
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effect, owner.gameObject);
        vp_Timer.In(0.5f, () => {
            // The clone is created from the owner's current pose, before the owner is turned and
            // moved away.
            GameObject cloneGo = HKToolsUtil.CreateBlurWithGameobject(owner.HKTransform.gameObject);
            if (null != cloneGo) {
                Animator animator = cloneGo.GetComponent<Animator>();
                // A speed of 1 makes the clone's animator play at normal rate.
                if (null != animator) animator.speed = 1;
                HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ChangeGameobjectShader(cloneGo, HKShaderDefine.HKShaderType.Occlusion, -1);
                owner.ShowOrHideByMeshRender(false, 1);
                owner.collider.enabled = true;
                // The random 0–360 yaw is added to the current heading. forward is read after the
                // rotation, so the dash direction is random.
                float angle = Random.Range(0.0f, 360.0f);
                owner.HKTransform.localEulerAngles = new Vector3(owner.HKTransform.localEulerAngles.x, owner.HKTransform.localEulerAngles.y + angle, owner.HKTransform.localEulerAngles.z);
                HKToolsUtil.MoveByTime(owner.gameObject, 0.4f, 10, owner.HKTransform.forward, true, () => {
                    owner.ShowOrHideByMeshRender(true);
                });
                // This timer counts from the clone's creation, so the damage lands 1.0 s after
                // SpellStart.
                vp_Timer.In(0.5f, () => {
                    HKEffectDataBase effect2 = new HKEffectDataBase();
                    effect2.path = "FX/CH/CH_M013/FX_CH_M013_Skill_Anci";
                    effect2.IsRelativelyCoordinate = true;
                    HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effect2, cloneGo);
                    HKSpriteL target = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByTransformWithOne(cloneGo.transform, 4, 180, owner, HKSpriteDefine.HKSpritePower.Enemy);
                    if (null != target) {
                        HKAttackParams hkAttackParams = PackageAttackParams(owner, target);
                        CallInjuredFunction(hkAttackParams);
                        target.AddBuff(1012);
                    }
                    // The clone is destroyed whether or not an enemy was found.
                    Object.Destroy(cloneGo);
                });
            }
        });
    }

    public override void AttackKeyFrame() {
        base.AttackKeyFrame();
    }

    public override void SpellEnd() {
        base.SpellEnd();
    }
}
