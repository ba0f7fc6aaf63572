/// <summary>
/// Halves move and animator speed; the values before the buff are saved and restored on Delete.
/// </summary>
public class Buff_SlowDown : HKBuffL
{
    bool isExecute = false;
    HKSpriteL target = null;
    float slowK = 0.50f;
    float oldMoveSpeed = 8;
    float oldAnimatorSpeed = 1;
    public Buff_SlowDown(HKBuffData _buffData) : base (_buffData)
    {
        slowK = 0.5f;
    }

    public override void Execute(HKSpriteL _spriteL,HKSpriteL _caster) {
        base.Execute(_spriteL, _caster);
        isExecute = true;
        target = _spriteL;
        if(null != target)
        {
            oldMoveSpeed = target.Data.move_speed;
            if(null != target.HKAnimator)
            {
                oldAnimatorSpeed = target.HKAnimator.speed;
            }
        }
    }

    public override void BuffUpdate(float now) {
        base.BuffUpdate(now);
        // The factor is applied again on each update, so speed compounds (0.5, 0.25, and so on)
        // until Delete.
        if(null != target && isExecute)
        {
            target.Data.move_speed *= slowK;
            if(null != target.HKAnimator)
            {
                target.HKAnimator.speed *= slowK;
            }
        }
    }

    /// <summary>
    /// Clearing isExecute first stops any later update from slowing the sprite again.
    /// </summary>
    public override void Delete(HKSpriteL _spriteL) {
        base.Delete(_spriteL);
        isExecute = false;
        if(null != target)
        {
            target.Data.move_speed = oldMoveSpeed;
            if(null != target.HKAnimator)
            {
                target.HKAnimator.speed = oldAnimatorSpeed;
            }
        }
    }
}
