/*
 * The key frame adds nothing beyond the base. Hits come only through AttackSprite, to which a
 * caller passes each target, and AutoFindTarget returns null instead of a target.
 */
using UnityEngine;

/// <summary>
/// 毕卡索 晴日绚阳
/// </summary>
public class HKSpell_1015 : HKSpellDataL
{
    public HKSpell_1015(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }

    GameObject effectGameObject;
    public override void SpellStart()
    {
        base.SpellStart();
    }

    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();
    }
    public override HKSpriteL AutoFindTarget()
    {
        return null;
    }
    /// <summary>
    /// Returns early for a missing or dead target or a missing owner, then hits with forces of 10,
    /// a 0.3-second hit-back at speed 20 and no screen shake.
    /// </summary>
    public void AttackSprite(HKSpriteL _spriteL)
    {
        if (null == _spriteL || null == _spriteL.HKTransform || _spriteL.IsDead())
            return;

        if (null == owner || null == owner.HKTransform)
            return;

        HKAttackParams _attackParams = PackageAttackParams(owner, _spriteL);
        _attackParams.spellHitInfo = new HitForceInfo 
        { 
            hitDownForce = 10f,
            hitBackForce = 10f, 
            hitForce = 10f,
        };
        _attackParams.hitBackDuration = 0.3f;
        _attackParams.hitBackSpeed = 20f;
        _attackParams.IsShakeScreen = false;

        CallInjuredFunction(_attackParams);
    }

}
