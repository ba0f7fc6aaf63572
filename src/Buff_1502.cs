/// <summary>
/// Stun effect. Execute clears P_STUN_END and plays the stun action. While the buff is active,
/// isDisableAction reports running, potions, casting and turning as blocked. Delete sets P_STUN_END
/// to true again.
/// </summary>
public class Buff_1502 : HKBuffL
{
    public Buff_1502(HKBuffData _buffData) : base (_buffData)
    {

    }
    public override void Execute(HKSpriteL _spriteL, HKSpriteL _caster) {
        base.Execute(_spriteL, _caster);
        // If there is no action player, the animator flag is left unchanged and no stun action
        // plays.
        if(null != _spriteL.ActionPlayAction)
        {
            if(null != _spriteL.HKAnimator)
            {
                _spriteL.HKAnimator.SetBool("P_STUN_END",false);
            }
            _spriteL.ActionPlayAction.PlayActionByName("STATE_DEBUFF.stun",0);
        }
    }

    public override bool isDisableAction(HKSpriteDefine.HKDisableAction action) {
        switch(action)
        {
            case HKSpriteDefine.HKDisableAction.Run:            ///<奔跑
            {
                return true;
            }
            case HKSpriteDefine.HKDisableAction.MEDICINE:       ///<吃药
            {
                return true;
            }
            case HKSpriteDefine.HKDisableAction.SPELL:          ///<施法
            {
                return true;
            }
            case HKSpriteDefine.HKDisableAction.ROTATE:         ///<转向
            {
                return true;
            }
            // Unlisted actions, such as injury or buffs, are not blocked.
            default:
            {
                return false;
            }
        }
    }
    public override void Delete(HKSpriteL _spriteL) {
        base.Delete(_spriteL);
        // Both the sprite and its animator are null-checked before the flag is set.
        if( null != _spriteL && null != _spriteL.HKAnimator)
        {
            _spriteL.HKAnimator.SetBool("P_STUN_END",true);
        }
    }
}
