/*
 * At the attack key frame, places an end effect on every living enemy found around the caster and,
 * 1.1 s later, damages enemies within 3.5 of each of those effects. The effect objects are kept in
 * targetGos, which SpellStart and SpellEnd empty; the timer reads the list when it fires, not when
 * it is scheduled.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKSpell_6024 : HKSpellDataL
{
    private List<GameObject> targetGos = new List<GameObject>();
    public HKSpell_6024(HKSpellDataBase _data, HKSpriteL _owner)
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
            path = "FX/CH/CH_M032/FX_CH_M032_Skill_Shawo_End",
            IsRelativelyCoordinate = true,
            
        };

        // Range 100 and angle 180 sweep a wide area around the caster; dead or transform-less
        // results are skipped below.
        List<HKSpriteL> sprits = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(owner.HKTransform, 100f, 180f, owner: owner, powerOwner: HKSpriteDefine.HKSpritePower.Enemy);
        foreach (HKSpriteL _target in sprits)
        {
            if(null == _target || null == _target.HKTransform || _target.IsDead())
            {
                continue;
            }

            //虚拟目标
            targetGos.Add(HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectData, _target.gameObject));
            
            
        }

        vp_Timer.In(1.1f, delegate ()
        {

            foreach (GameObject targetGo in targetGos)
            {
                // Entries that compare equal to null, which in Unity includes destroyed objects,
                // are skipped.
                if (null == targetGo)
                {
                    continue;
                }

                List<HKSpriteL> sprits2 = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(targetGo.transform, 3.5f, 180f, owner: owner, powerOwner: HKSpriteDefine.HKSpritePower.Enemy);
                // An enemy within 3.5 of several effects is damaged once per effect.
                foreach (HKSpriteL _target in sprits2)
                {

                    HKAttackParams _params = PackageAttackParams(owner, _target);
                    _params.isRotationToSource = false;
                    CallInjuredFunction(_params);
                }
            }
            
        }, null);

         
    }

    //技能结束
    public override void SpellEnd()
    {
        base.SpellEnd();
        targetGos.Clear();
    }

    
}
