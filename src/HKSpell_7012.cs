/*
 * At the attack key frame, drops fifteen effects 0.2 s apart in front of the caster and damages
 * enemies within 3 of each effect 2.2 s after it spawns. Each drop makes its own anchor object,
 * which is destroyed after its damage check. The caster's transform is read per drop, so later
 * drops follow its movement and facing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKSpell_7012 : HKSpellDataL
{
    private float warningTime = 1f;
    private List<GameObject> targetGos = new List<GameObject>();
    public HKSpell_7012(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }
    public override void SpellStart()
    {
        base.SpellStart();
        targetGos.Clear();
    }

    public override void AttackKeyFrame()
    {
        HKEffectDataBase effectData = new HKEffectDataBase()
        {
            path = "FX/CH/CH_M055/FX_CH_M055_Skill_Binglian",
            IsRelativelyCoordinate = true,

        };

        // Zero delay with 15 repeats at 0.2 s gives drops at 0, 0.2, … 2.8 s, with the last damage
        // check at 2.8 + 2.2 = 5.0 s.
        vp_Timer.In(0f, delegate
        {
            GameObject targetGo = new GameObject();
            Vector3 offV = new Vector3(UnityEngine.Random.Range(-7f, 7f), 0f, UnityEngine.Random.Range(-7f, 7f));
            // Anchor point: 19.3 up and 20 forward from the caster, plus a random offset of up to
            // 7 on x and z rotated into the caster's frame.
            targetGo.transform.position = Owner.HKTransform.position + Owner.HKTransform.up * 19.3f + Owner.HKTransform.forward * 20 + Owner.HKTransform.rotation * offV;

            GameObject effectGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectData, targetGo);
            vp_Timer.In(0f, delegate
            {

                vp_Timer.In(2.2f, delegate ()
                {
                    //伤害判定
                    List<HKSpriteL> targets = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(effectGo.transform, 3f, 180f, owner: Owner, powerOwner: HKSpriteDefine.HKSpritePower.Enemy);
                    if (targets != null)
                    {
                        foreach (HKSpriteL target in targets)
                        {
                            if (null == target)
                            {
                                continue;
                            }
                            HKAttackParams _params = PackageAttackParams(owner, target);
                            _params.spellHitInfo = new HitForceInfo()
                            {
                                hitForce = 10,
                                hitBackForce = 10
                            };
                            _params.shakeScreenParams = new Vector4(0.012f, 0.012f, 0.012f, 0.012f);
                            // The knockback direction points from the caster to each target, with
                            // hitForce and hitBackForce both set to 10.
                            _params.hitDirection = (target.HKTransform.position - Owner.HKTransform.position).normalized;
                            CallInjuredFunction(_params);
                        }
                    }
                    GameObject.Destroy(targetGo);

                }, null);

            }, null);
            

        }, 15, 0.2f);
    }

    //技能结束
    public override void SpellEnd()
    {
        base.SpellEnd();
    }
}
