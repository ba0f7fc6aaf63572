/*
 * At spell start, plays one effect on the caster and takes its child named baza2. From 0.7 s, it
 * hits enemies around that child four times at 0.5 s intervals: 0.7, 1.2, 1.7 and 2.2 s.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKSpell_6025 : HKSpellDataL
{
    public HKSpell_6025(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }
    public override void SpellStart()
    {
        base.SpellStart();
        HKEffectDataBase effecData = new HKEffectDataBase()
        {
            path = "FX/CH/CH_M063/FX_CH_M063_Skill_Hanguang_End",
            effectBindPosType = EffectBindPosType.None,
        };
        GameObject effectGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effecData, owner.gameObject);
        effectGo = HKFindTools.FindChildByName(effectGo.transform, "baza2");
        vp_Timer.In(0.7f, delegate ()
        {
            // The child's position is read at each tick, so the hit circle of radius 5.5 follows
            // the child wherever the effect has moved it.
            List<HKSpriteL> sprits = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(effectGo.transform, 5.5f, 180f, owner: owner, powerOwner: HKSpriteDefine.HKSpritePower.Enemy);
            foreach (HKSpriteL _target in sprits)
            {
                if (null == _target || null == _target.HKTransform || _target.IsDead())
                {
                    continue;
                }
                HKAttackParams _params = PackageAttackParams(owner, _target);
                // Each hit clears the knockdown force and pushes the target at speed 4 for 0.2 s
                // along the caster's current facing.
                _params.spellHitInfo.hitDownForce = 0f;
                _params.hitBackSpeed = 4f;
                _params.hitBackDuration = 0.2f;
                _params.isRotationToSource = true;
                _params.hitDirection = owner.HKTransform.forward;
                CallInjuredFunction(_params);
            }

            

        }, 4, 0.5f);

    }

    //技能结束
    public override void SpellEnd()
    {
        base.SpellEnd();
    }
}
