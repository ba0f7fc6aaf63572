/*
 * Melee area spell: key frames are counted from zero at each SpellStart. Every key frame hits each
 * enemy found around the owner's transform with radius 5 and angle 180. Only the third key frame
 * adds knockback forces of 10 and a 0.3-second hit-back at speed 20.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 毕卡索 流星球弹 
/// </summary>
public class HKSpell_1005 : HKSpellDataL
{
    public HKSpell_1005(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }
    public HKSpell_1005(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {
    }

    private int keyFrameIndex;

    float attackRadius = 5.0f;
    float attackAngle = 180;
    public override void SpellStart()
    {
        base.SpellStart();

        this.keyFrameIndex = 0;
    }
    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();
        HKDebug.Log("关键帧攻击 1005");

        // Raised before use, so the first key frame is 1; with four key frames, 1, 2 and 4 deal
        // plain hits and 3 deals the knockback.
        keyFrameIndex++;

        List<HKSpriteL> findSpriteLs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(this.owner.HKTransform, 2, this.attackRadius, this.attackAngle, this.owner, HKSpriteDefine.HKSpritePower.Enemy);
        // A null or empty result skips this key frame's damage; null entries are skipped one by
        // one below.
        if (findSpriteLs != null && findSpriteLs.Count > 0)
        {
            foreach (HKSpriteL spriteL in findSpriteLs)
            {
                if (null == spriteL)
                {
                    continue;
                }

                HKAttackParams _attackParams = PackageAttackParams(owner, spriteL);

                if (keyFrameIndex == 3)
                {
                    _attackParams.spellHitInfo = new HitForceInfo 
                    { 
                        hitBackForce = 10f, 
                        hitDownForce = 10f,
                        hitForce = 10f,
                    };
                    _attackParams.hitBackDuration = 0.3f;
                    _attackParams.hitBackSpeed = 20f;
                }

                CallInjuredFunction(_attackParams);
            }
        }
    }
}
