/*
 * Replaces the default hit for the first two attack key frames of each cast with a frontal sweep,
 * then defers to the base behavior. count numbers the key frames and is reset to 0 at both the
 * start and the end of the spell.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSpell_6028 : HKSpellDataL
{
    int count;
    public HKSpell_6028(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }
    public override void SpellStart()
    {
        base.SpellStart();
        count = 0;
        
    }
    

    public override void AttackKeyFrame()
    {
        // Trace: calls with count 0 and 1 use the 3.5-range, 120-degree sweep. The third call sees
        // count 2 and runs base.AttackKeyFrame, as does every later one.
        if (count < 2)
        {
            List<HKSpriteL> sprits = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(tansform: owner.HKTransform, range: 3.5f, angle: 120f, owner: owner, powerOwner: HKSpriteDefine.HKSpritePower.Enemy);
            if (sprits != null && sprits.Count > 0)
            {
                foreach (HKSpriteL target in sprits)
                {
                    if (null == target || null == target.HKTransform || target.IsDead())
                    {
                        continue;
                    }
                    HKAttackParams _params = PackageAttackParams(owner, target);
                    _params.hitDirection = owner.HKTransform.forward;
                    CallInjuredFunction(_params);
                    
                }
            }
        }
        else {
            base.AttackKeyFrame();
        }
        count++;

    }
    

    //技能结束
    public override void SpellEnd()
    {
        base.SpellEnd();
        count = 0;
    }
}
