/*
 * Defines a bullet that damages each opposing sprite it touches. Under spell 1018 it pierces,
 * hitting any one sprite at most once per Execute; under other spells it is destroyed on its first
 * opposing hit. The owning spell's frameIndex picks the knockback strength.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HKBullet_5030 : HKBulletL
{
    /// <summary>
    /// LocalIds already damaged in this flight, cleared at the start of each Execute.
    /// </summary>
    List<string> attackSprites = new List<string>();
    HKSpell_1018 spell_1018Owner;
    
    public HKBullet_5030(HKBulletData _data, HKSpellBaseDataL _bulletOwnerSpellDataL, HKSpriteL _owner = null) : base(_data, _bulletOwnerSpellDataL, _owner)
    {
    }
    public override void Execute(AttackParamsBullet _attackParamsBullet)
    {
        attackSprites.Clear();
        if (bulletOwnerSpellL!=null)
        {
            // A safe cast, which yields null if the owning spell is not HKSpell_1018. The
            // knockback below reads this field.
            spell_1018Owner=bulletOwnerSpellL as HKSpell_1018;
        }
        base.Execute(_attackParamsBullet);
    }
    public override void BulletCollider(HKSpriteL _targetSprite, int _targetIndex)
    {
        if (null == _targetSprite || null == _targetSprite.HKTransform)
        {
            return;
        }
        // A sprite already in the list is skipped, so a piercing bullet damages it only once.
        if (attackSprites.Contains(_targetSprite.LocalId))
        {
            return;
        }

        HKDebug.Log("碰撞到的对象 = " + _targetSprite.gameObject.name + "_targetIndex = " + _targetIndex);

        //记录碰撞对象

        if (_targetSprite.power != owner.power)
        {
            //技能触发伤害结算     
            if (bulletOwnerSpellL != null)
            {
                HKAttackParams hkAtkParams = bulletOwnerSpellL.PackageAttackParams(owner, _targetSprite);
                if (data.hurtEffectDataBases.Count > 0)
                {
                    hkAtkParams.hitEffectDatas = data.hurtEffectDataBases;
                }
                if (data.hurtAudioDataBases.Count > 0)
                {
                    hkAtkParams.hitAudioDatas = data.hurtAudioDataBases;
                }

                // Damage is dealt only while the owner and its transform exist.
                if (null != owner && null != owner.HKTransform)
                {
                    hkAtkParams.hitDirection = owner.HKTransform.forward;
                    // frameIndex 1 gives knockback speed 5 for 0.2 seconds and frameIndex 2 gives
                    // 10 for 0.3 seconds; any other value or spell type keeps the packaged values.
                    if (spell_1018Owner != null && spell_1018Owner.frameIndex == 1)
                    {
                        hkAtkParams.hitBackSpeed = 5;
                        hkAtkParams.hitBackDuration=0.2f;
                    }
                    else if (spell_1018Owner != null && spell_1018Owner.frameIndex == 2)
                    {
                        hkAtkParams.hitBackSpeed = 10;
                        hkAtkParams.hitBackDuration=0.3f;
                    }
                    bulletOwnerSpellL.CallInjuredFunction(hkAtkParams);
                }

            }
            if (bulletOwnerSpellL != null)
            {
                // Only spell id 1018 records the target and keeps flying.
                if (bulletOwnerSpellL.Data.id == 1018)
                {
                    attackSprites.Add(_targetSprite.LocalId);
                }
                else
                {
                    GameObject.Destroy(bulletGameObject);
                }
            }
            
        }

    }
}
