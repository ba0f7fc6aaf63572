/*
 * Poison field spell: the start effect plays on the owner. The key frame replaces the base one: it
 * puts an end effect on every enemy in a wide search, then hurts enemies near those effects eight
 * times. A repeating timer fires first after 0.8 seconds, then every 0.5 seconds. Each tick merges
 * the enemies near all effects into one list, so each is hit once per tick.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 影魔 魔毒
/// </summary>
public class HKSpell_7013 : HKSpellDataL
{
    public HKSpell_7013(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }
    public HKSpell_7013(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {
    }
    public override void SpellStart()
    {
        base.SpellStart();
    }

    // 关键帧是启动效果
   public override void StartEffectExecute()
    {
        // Overrides the base start effect without calling it; only this effect plays, placed
        // relative to the owner, including its local angle.
        List<HKEffectDataBase> effectDataBases = new List<HKEffectDataBase>();
        HKEffectDataBase effectDataBase = new HKEffectDataBase 
        { 
            path = "FX/CH/CH_M033/FX_CH_M033_Skill_Duyu_Start",
            IsRelativelyCoordinate = true,
            relativelybindLocalAngle = true,
        };

        effectDataBases.Add(effectDataBase);
        ExecuteEffect(effectDataBases, owner.gameObject);
    }

    // 执行伤害
    public override void AttackKeyFrame()
    {
        // base.AttackKeyFrame is not called here.
        ExecuteHurt();
    }

    public void ExecuteHurt()
    {
        HKDebug.Log("播放毒域的爆炸！！！");
        HKEffectDataBase AreaDisableMagicEffect = new HKEffectDataBase
        {
            path = "FX/CH/CH_M033/FX_CH_M033_Skill_Duyu_End",
            IsRelativelyCoordinate = true,
            worldRotationZero = true,
        };

        // No enemies found means no effects and no damage.
        List<HKSpriteL> spriteLs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(Owner.HKTransform, 100, 180, Owner, HKSpriteDefine.HKSpritePower.Enemy);

        if (null == spriteLs || spriteLs.Count <= 0)
        {
            return;
        }

        var allDuyuGameObjects = new List<GameObject>();
        foreach (var sprit in spriteLs)
        {
            // Later ticks search around these effect objects, not around the enemies they were
            // placed on.
            GameObject go = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(AreaDisableMagicEffect, sprit.gameObject); 
            allDuyuGameObjects.Add(go);
        }

        // Ticks at 0.8, 1.3, 1.8 and so on up to 4.3 seconds after the key frame, eight in all.
        vp_Timer.In(0.8f, () => 
        {
            var hurtSprites = new List<HKSpriteL>();
            foreach (var duyuGo in allDuyuGameObjects)
            {
                List<HKSpriteL> spriteLs2 = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(duyuGo.transform, 3, 180, owner, HKSpriteDefine.HKSpritePower.Enemy);
                foreach (var spr in spriteLs2)
                {
                    // An enemy inside two overlapping zones is added once, so it takes one hit per
                    // tick.
                    if (hurtSprites.Contains(spr))
                        continue;

                    hurtSprites.Add(spr);
                }
            }

            HKDebug.Log("hurt go count = " + hurtSprites.Count);
            foreach (var spr in hurtSprites)
            {
                if (null == spr)
                    continue;

                HKAttackParams attackParams = PackageAttackParams(owner, spr);
                // These hits neither turn the target toward the owner nor push it back.
                attackParams.isRotationToSource = false;
                attackParams.hitBackSpeed = 0f;
                CallInjuredFunction(attackParams);    
            }
            

        }, 8, 0.5f);

    }
    public override void SpellEnd()
    {
        base.SpellEnd();

    }
}
