/*
 * Frost field spell: SpellStart puts an effect on every living enemy found in a wide search. A
 * timer starting 1.2 seconds later hurts enemies within 5 of each effect four times, 0.6 seconds
 * apart, and the effect list is emptied at 4 seconds.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 巫妖 寒冰结界 
/// </summary>
public class HKSpell_7019 : HKSpellDataL
{
    public HKSpell_7019(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }
    public HKSpell_7019(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {
    }
    /// <summary>
    /// Shared by the damage timer and the clearing timer; it is not emptied at SpellStart, only 4
    /// seconds later.
    /// </summary>
    private List<GameObject> effects = new List<GameObject>();
    public override void SpellStart()
    {
        base.SpellStart();
        HKEffectDataBase AreaDisableMagicEffect = new HKEffectDataBase
        {
            path = "FX/CH/CH_M050/FX_CH_M050_Skill_Guangsha_End",
            IsRelativelyCoordinate = true,
            worldRotationZero = true,
        };

        List<HKSpriteL> spriteLs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(Owner.HKTransform, 100, 180, Owner, HKSpriteDefine.HKSpritePower.Enemy);

        foreach (var sprit in spriteLs)
        {
            if (null == sprit || null == sprit.HKTransform || sprit.IsDead())
                continue;
            var go = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(AreaDisableMagicEffect, sprit.gameObject);

            effects.Add(go);
        }
        // Ticks at 1.2, 1.8, 2.4 and 3.0 seconds, all before the list is cleared at 4 seconds.
        vp_Timer.In(1.2f, () => {
            if (effects != null && effects.Count > 0)
            {
                foreach (var subGo in effects)
                {
                    // Enemies are not merged across effects, so one inside two overlapping zones
                    // is hit once per zone on each tick.
                    List<HKSpriteL> spriteLs2 = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(subGo.transform, 5, 180, Owner, HKSpriteDefine.HKSpritePower.Enemy);
                    foreach (var sprit in spriteLs2)
                    {
                        HKAttackParams attackParams = PackageAttackParams(owner, sprit);
                        // Writes into the spellHitInfo that PackageAttackParams produced, removing
                        // the knockdown force; the hit neither turns nor pushes the target.
                        attackParams.spellHitInfo.hitDownForce = 0;
                        attackParams.isRotationToSource = false;
                        attackParams.hitBackSpeed = 0f;
                        CallInjuredFunction(attackParams);
                    }
                }
            }

        }, 4, 0.6f);

        vp_Timer.In(4f, () => {

            effects.Clear();

        });

    }

    public override void SpellEnd()
    {
        base.SpellEnd();


    }
}
