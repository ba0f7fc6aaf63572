/// <summary>
/// Halves the target's move speed and animator speed. Execute records the target and its current
/// speeds, each BuffUpdate writes half of those saved values, and Delete writes the saved values
/// back.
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
        // The factor is fixed at 0.5, and params are not read.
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
                // Without an animator, the saved animator speed stays at its default of 1.
                oldAnimatorSpeed = target.HKAnimator.speed;
            }
        }
    }

    public override void BuffUpdate(float now) {
        base.BuffUpdate(now);
        // Each update sets the speed to the factor times the speed saved at Execute, so it stays
        // halved until Delete.
        if(null != target && isExecute)
        {
            target.Data.move_speed = oldMoveSpeed * slowK;
            if(null != target.HKAnimator)
            {
                target.HKAnimator.speed = oldAnimatorSpeed * slowK;
            }
        }
    }

    public override void Delete(HKSpriteL _spriteL) {
        base.Delete(_spriteL);
        // Clearing isExecute stops any later BuffUpdate from applying the slow again.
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
