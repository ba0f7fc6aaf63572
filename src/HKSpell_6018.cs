/*
 * Marks a target spot with a looping warning effect when the spell starts, then at the attack key
 * frame replaces it with twelve staggered impacts scattered around that spot, each damaging
 * enemies near it. SpellStart sets the shared anchor targetGo and warnEffect, and AttackKeyFrame
 * reads both, so it must run after SpellStart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKSpell_6018 : HKSpellDataL
{
    GameObject warnEffect;
    GameObject targetGo;
    public HKSpell_6018(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }
    public override void SpellStart()
    {
        base.SpellStart();

        HKEffectDataBase effectWarnData = new HKEffectDataBase()
        {
            path = "FX/CH/CH_M052/FX_CH_M052_Skill_Gaungci_Loop",
            IsRelativelyCoordinate = true
        };

        // The found enemy may be null, dead or lack a transform; each of those cases falls back to
        // a point 5 units along the caster's facing.
        HKSpriteL target = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByTransformWithOne(owner.HKTransform, 10, 180f, owner, HKSpriteDefine.HKSpritePower.Enemy);
        targetGo = new GameObject();
        if (null == target || null == target.HKTransform || target.IsDead())
        {
            targetGo.transform.position = owner.HKTransform.position + owner.HKTransform.rotation * new Vector3(0, 0, 5);
        }
        else
        {
            targetGo.transform.position = target.HKTransform.position;
        }

        
        warnEffect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectWarnData, targetGo);
    }

    public override void AttackKeyFrame()
    {
        HKEffectDataBase effectEndData = new HKEffectDataBase()
        {
            path = "FX/CH/CH_M052/FX_CH_M052_Skill_Gaungci_End",
            IsRelativelyCoordinate = true
        };
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(warnEffect);

        // Burst i spawns at 0.1 + 0.1·i s, so from 0.1 to 1.2 s, and checks damage 0.2 s later.
        // The last check, at 1.4 s, comes before targetGo is destroyed at 2 s.
        for (float i = 0; i < 12; i++)
        {
            float delayTime = 0.1f + i * 0.1f;
            vp_Timer.In(delayTime, delegate ()
            {
                
                GameObject go = new GameObject();
                go.transform.position = targetGo.transform.position + targetGo.transform.rotation * new Vector3(UnityEngine.Random.Range(-3f, 3f), 0, UnityEngine.Random.Range(-3f, 3f));
                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectEndData, go);
                
                vp_Timer.In(0.2f, delegate ()
                {
                    // The search covers radius 2 around this burst's point; an enemy near several
                    // points is hit once per point.
                    List<HKSpriteL> sprits = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(go.transform, range: 2f, angle: 180f, owner: owner, powerOwner: HKSpriteDefine.HKSpritePower.Enemy);
                    foreach (HKSpriteL _target in sprits)
                    {

                        HKAttackParams _params = PackageAttackParams(owner, _target);
                        CallInjuredFunction(_params);
                    }

                    GameObject.Destroy(go);

                }, null);


            }, null);
        }
        
        vp_Timer.In(2f, delegate ()
        {

            GameObject.Destroy(targetGo);

        }, null);
    }

    //技能结束
    public override void SpellEnd()
    {
        base.SpellEnd();
    }
}
