/*
 * Spell that, on each attack key frame, drops 40 strikes one every 0.1 s at random points in a box
 * around the owner, aligned with the owner's facing. Each strike spawns an effect on a temporary
 * GameObject. 0.3 s later it hits enemies within 2 of the effect, adds buff 1007 for 20, destroys
 * the temporary object and plays a sound. New strikes stop once the owner is gone or dead, but
 * strikes already placed still resolve.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// CH_Bing_Bing_7   寒冰箭    1041
public class HKSpell_1041 : HKSpellDataL
{
    public HKSpell_1041(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_1041(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
    }

    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();
        // Built once per key frame and reused for all 40 strikes.
        HKEffectDataBase jianEffectData = new HKEffectDataBase()
        {
            path = "FX/CH/CH_Holy_Ice/FX_CH_Holy_Ice_Skill_Bingyu_End",
            IsRelativelyCoordinate = true,
            worldRotationZero = true,
        };
        vp_Timer.In(0, delegate()
        {
            if (null == Owner || null == Owner.HKTransform || Owner.IsDead())
            {
                return;
            }

            GameObject targetGo = new GameObject();
            // Offsets span x in [-4, 4] and z in [-2, 6], so the box reaches further ahead than
            // behind. For example (1, 0, 5) becomes a point 5 units in front of the owner and 1 to
            // its right once rotated by the owner's rotation.
            Vector3 randomPosition = new Vector3(UnityEngine.Random.Range(-4f, 4f), 0, UnityEngine.Random.Range(-2f, 6f));
            targetGo.transform.position = Owner.HKTransform.position + Owner.HKTransform.rotation * randomPosition;
            GameObject effectGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance()
                .HKExecuteEffect(jianEffectData, targetGo);

            // Each strike has its own delay and captures its own targetGo and effectGo, so
            // overlapping strikes do not share state.
            vp_Timer.In(0.3f, delegate()
            {
                List<HKSpriteL> sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance()
                    .FindSpritesByTransform(effectGo.transform, 2f, 180,
                        Owner,
                        HKSpriteDefine.HKSpritePower.Enemy);
                if (null != sprites)
                {
                    foreach (HKSpriteL sprite in sprites)
                    {
                        if (null == sprite || null == sprite.HKTransform || sprite.IsDead())
                        {
                            continue;
                        }

                        sprite.AddBuff(1007, 20);

                        HKAttackParams attackParams = PackageAttackParams(owner, sprite);
                        attackParams.spellHitInfo = new HitForceInfo() {hitForce = 10f};
                        attackParams.shakeScreenParams = new Vector4(0.012f, 0.012f, 0.012f, 0.012f);
                        CallInjuredFunction(attackParams);
                    }
                }

                // The temporary anchor lives only for this strike's 0.3 s.
                Destroy(targetGo);
                HKAudio.Play("Sound_at_Spell_1041_2", 0.5f);
            });
        }, 40, 0.1f);
    }

    public override void SpellEnd()
    {
        base.SpellEnd();
    }
}
