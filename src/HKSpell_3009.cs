/*
 * On the attack key frame, hits enemies around the owner three times: first at 0.3 s, then every
 * 0.2 s, with a search distance that grows each time. On the third hit, each target also gets buff
 * 1007, and any HKSpell_5071 it is casting is stopped. SpellEnd cancels remaining hits through the
 * shared handle.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKSpell_3009 : HKSpellDataL
{
    vp_Timer.Handle handle = new vp_Timer.Handle();
    public HKSpell_3009(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_3009(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
    }

    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();
        // The lambda captures this local, so it counts across runs: search distances are 3.5, 4.5
        // and 5.5.
        var attackCount = 0;
        vp_Timer.In(0.3f,()=> {
            attackCount += 1;
            List<HKSpriteL> hitSprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(Owner.HKTransform, 2.5f + attackCount,
                180, Owner, HKSpriteDefine.HKSpritePower.Enemy);
            foreach (HKSpriteL hitSprite in hitSprites)
            {
                if(null == hitSprite || null == hitSprite.HKTransform)
                {
                    continue;
                }
                //撒下符纸
                if(attackCount >= 3)
                {
                    // Buff 1007, with arguments 30 and 0, is added only on the third run, when
                    // attackCount reaches 3.
                    hitSprite.AddBuff(1007, 30, 0);
                    if(hitSprite.CurrentSpellDataL is HKSpell_5071)
                    {
                        //结束部下聚力
                        var spell = hitSprite.CurrentSpellDataL as HKSpell_5071;
                        spell.SpellStop();
                    }
                }
                HKAttackParams attackParams = PackageAttackParams(owner, hitSprite);
                // The hit direction points from the owner to the target in world space,
                // normalized, including any height difference.
                attackParams.hitDirection = (hitSprite.HKTransform.position - Owner.HKTransform.position).normalized;
                CallInjuredFunction(attackParams);
                HKDebug.LogOrange(hitSprite.IsDisableAction(HKSpriteDefine.HKDisableAction.Run));
            }
        },3,0.2f,handle);
        
    }

    public override void SpellEnd()
    {
        base.SpellEnd();
        // Cancelling here drops any runs still pending when the spell ends early.
        handle.Cancel();
    }
}
