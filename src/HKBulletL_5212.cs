/*
 * Defines a bullet that runs the base collision handling and then adds buff 1001, with argument
 * 16, to the target.
 */
using UnityEngine;

/// <summary>
/// 玛娜轮盘的伤害子弹
/// </summary>
public class HKBulletL_5212 : HKBulletL
{

    public HKBulletL_5212(HKBulletData _data, HKSpellBaseDataL _bulletOwnerSpellDataL,  HKSpriteL _owner = null) : base(_data, _bulletOwnerSpellDataL, _owner)
    {
       

    }

    public override void BulletCollider(HKSpriteL _targetSprite, int _targetIndex)
    {
        base.BulletCollider(_targetSprite, _targetIndex);

        // Targets of the owner's own power or of Neutrality get no buff.
        if (_targetSprite.power != owner.power && _targetSprite.power != HKSpriteDefine.HKSpritePower.Neutrality)
        {
            _targetSprite.AddBuff(1001, 16);
        }
        
    }

}
