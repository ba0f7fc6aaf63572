/// <summary>
/// Params "damage#slowPercent" give a per-hit damage and a speed multiplier. Execute scales move
/// speed and animator speed down and deals one hit. Each BuffUpdate deals another hit while the
/// owner is alive. Delete restores the saved move speed and sets animator speed to 1.
/// </summary>
public class Buff_1014 : HKBuffL {
    int damHP;
    float slowDownSpeed;
    float oldMoveSpeed;
    public Buff_1014(HKBuffData _buffData) : base(_buffData) {
        string parmams = _buffData.parmams;
        if (string.IsNullOrEmpty(parmams))
            return;
        var parArr = parmams.Split('#');
        if (parArr.Length >= 2)
        {
            int.TryParse(parArr[0], out damHP);

            int tempSlowdown;
            if (int.TryParse(parArr[1], out tempSlowdown))
            {
                // Example: "10#40" gives damage 10 and a multiplier of 0.6. If params are missing
                // or unparsable, the multiplier stays 0 and move speed becomes 0.
                slowDownSpeed = tempSlowdown * 0.01f;
                slowDownSpeed = 1 - slowDownSpeed;
            }
        }
    }

    public override void Execute(HKSpriteL _spriteL, HKSpriteL _caster) {
        base.Execute(_spriteL, _caster);
        if (null == _spriteL)
            return;
        float ms = (float)owner.Data.move_speed;
        // This saves the owner's speed, and Delete writes it onto _spriteL.
        oldMoveSpeed = ms;
        _spriteL.Data.move_speed = ms * slowDownSpeed;
        // Animator speed is multiplied from its current value, not set.
        _spriteL.HKAnimator.speed *= slowDownSpeed;
        HKDebug.Log("speed = " + _spriteL.Data.move_speed);
        _spriteL.ForceUpdateRunSpeed(_spriteL.Data.move_speed);
        _spriteL.SpriteBuffInjured(this, damHP);
    }

    public override void BuffUpdate(float now) {
        base.BuffUpdate(now);

        if (owner.IsDead())
        {
            return;
        }

        if (null != owner)
        {
            owner.SpriteBuffInjured(this, damHP);
        }
    }

    public override void Delete(HKSpriteL _spriteL) {
        base.Delete(_spriteL);
        _spriteL.Data.move_speed = oldMoveSpeed;
        _spriteL.HKAnimator.speed = 1f;
        _spriteL.ForceUpdateRunSpeed(_spriteL.Data.move_speed);
    }
}
