/*
 * Lock buff. Execute records the owner's animator speed and sets it to zero. While the buff is
 * live, isDisableAction reports Run, MEDICINE, SPELL and ANIMATOR as blocked. Delete restores the
 * speed and removes the stage effects before the base cleanup.
 */
using UnityEngine;

/**
 * 1000消除，珍珠缎带，锁定状态效果
 */
public class Buff_1007 : HKBuffL
{
    private float oldAnimatorSpeed;

    public Buff_1007(HKBuffData _buffData) : base(_buffData) { }

    public override void Execute(HKSpriteL _spriteL, HKSpriteL _caster)
    {
        // 继承父类的逻辑
        base.Execute(_spriteL, _caster);
        oldAnimatorSpeed = _spriteL.HKAnimator.speed;
        _spriteL.HKAnimator.speed = 0;
    }

    /// <summary>
    /// Any action not listed falls to the default and stays allowed.
    /// </summary>
    public override bool isDisableAction(HKSpriteDefine.HKDisableAction action)
    {
        switch (action)
        {
            case HKSpriteDefine.HKDisableAction.Run:
                return true;

            case HKSpriteDefine.HKDisableAction.MEDICINE:
                return true;

            case HKSpriteDefine.HKDisableAction.SPELL:
                return true;

            case HKSpriteDefine.HKDisableAction.ANIMATOR:
                return true;

            default:
                return false;
        }
    }

    public override void Delete(HKSpriteL _spriteL)
    {
        // If the recorded speed was zero, for example an owner already frozen when locked, the
        // animator speed is left untouched on removal.
        if (oldAnimatorSpeed != 0)
        {
            _spriteL.HKAnimator.speed = oldAnimatorSpeed;
        }
        PlayBuffDeadInfo(_spriteL);

        if (effectsGameobjects.ContainsKey(HKBuffDefine.HKBuffStage.Birth))
        {
            HKEffectManager.GetInstance().SafeDespawnEffect(effectsGameobjects[HKBuffDefine.HKBuffStage.Birth]);
        }
        if (effectsGameobjects.ContainsKey(HKBuffDefine.HKBuffStage.Duration))
        {
            HKEffectManager.GetInstance().SafeDespawnEffect(effectsGameobjects[HKBuffDefine.HKBuffStage.Duration]);
        }

        base.Delete(_spriteL);
    }

    public override void PlayBuffDeadInfo(HKSpriteL _spriteL)
    {
        base.PlayBuffDeadInfo(_spriteL);
    }
}
