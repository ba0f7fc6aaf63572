/// <summary>
/// Stun effect. Execute sets P_STUN_END to false and starts the stun action. isDisableAction blocks
/// running, potions, casting and turning for the buff's lifetime. Delete sets the flag to true.
/// </summary>
public class Buff_1503 : HKBuffL {
    public Buff_1503(HKBuffData _buffData) : base(_buffData) {
    }
    public override void Execute(HKSpriteL _spriteL, HKSpriteL _caster) {
        base.Execute(_spriteL, _caster);
        // The animator flag and the stun action both depend on the sprite having an action player.
        if (null != _spriteL.ActionPlayAction) {
            if (null != _spriteL.HKAnimator) {
                _spriteL.HKAnimator.SetBool("P_STUN_END", false);
            }
            _spriteL.ActionPlayAction.PlayActionByName("STATE_DEBUFF.stun", 0);
        }
    }

    public override bool isDisableAction(HKSpriteDefine.HKDisableAction action) {
        switch (action) {
            case HKSpriteDefine.HKDisableAction.Run://奔跑
                {
                    return true;
                }
            case HKSpriteDefine.HKDisableAction.MEDICINE://吃药
                {
                    return true;
                }
            case HKSpriteDefine.HKDisableAction.SPELL://施法
                {
                    return true;
                }
            case HKSpriteDefine.HKDisableAction.ROTATE://转向
                {
                    return true;
                }
            // Any action not listed above returns false and stays allowed.
            default:
                {
                    return false;
                }
        }
    }
    public override void Delete(HKSpriteL _spriteL) {
        base.Delete(_spriteL);
        // Delete skips the flag when the sprite or its animator is null.
        if (null != _spriteL && null != _spriteL.HKAnimator) {
            _spriteL.HKAnimator.SetBool("P_STUN_END", true);
        }
    }
}
