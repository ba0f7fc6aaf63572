/*
 * Two buff classes built on ServerBackBaseBuff. ServerBuff_1007 stops the sprite's run speed at
 * once, freezes its animator after 0.3 s and restores the animator speed on Delete;
 * ServerBuff_1011 only swaps a running animation for standing. Each performs its own Execute steps
 * before the base Execute plays effects, and each reports through isDisableAction which actions
 * the sprite may not take while the buff is active.
 */
using UnityEngine;
using static HKSpriteDefine;

/// <summary>
/// 冰冻
/// </summary>
public class ServerBuff_1007 : ServerBackBaseBuff
{
    /// <summary>
    /// Set by Delete and read by the delayed freeze in Execute; each Execute resets it to false.
    /// </summary>
    private bool m_Removed;
    public ServerBuff_1007(HKBuffData _buffData) : base(_buffData)
    {

    }
    public override void Execute(HKSpriteL _spriteL)
    {
        HKDebug.Log("服务器通知冰冻BUFF执行","g","HKDEBUG");
        // A sprite in the run state is first switched to the hit animation before being frozen.
        if (_spriteL.HKAnimator.GetCurrentAnimatorStateInfo(0).IsName("STATE_RUN.run"))
        {
            _spriteL.ActionPlayAction.PlayActionByName("STATE_INJURED.hit_01", 0.0f);
        }
        // The callback captures _spriteL and does nothing if Delete has already reset the speed
        // within those 0.3 s.
        m_Removed = false;
        vp_Timer.In(0.3f, () => {
            if (!m_Removed)
                _spriteL.HKAnimator.speed = 0;
        });
        _spriteL.ForceUpdateRunSpeed(0);
        base.Execute(_spriteL);
    }

    /// <summary>
    /// Blocks running, medicine, spells, animation and rotation while frozen.
    /// </summary>
    public override bool isDisableAction(HKDisableAction action)
    {
        switch (action)
        {
            case HKDisableAction.Run:
            case HKDisableAction.MEDICINE:
            case HKDisableAction.SPELL:
            case HKDisableAction.ANIMATOR:
            case HKDisableAction.ROTATE:
                return true;
            default:
                return false;
        }
    }
    public override void Delete(HKSpriteL _spriteL)
    {
        base.Delete(_spriteL);
        // Base cleanup runs first; the flag then stops any pending freeze before speed returns to
        // 1.
        m_Removed = true;
        _spriteL.HKAnimator.speed = 1;
        HKDebug.Log("服务器通知冰冻BUFF解除","g","HKDEBUG");
    }
}

/// <summary>
/// 封禁-普通攻击类型
/// </summary>
public class ServerBuff_1011 : ServerBackBaseBuff
{
    public ServerBuff_1011(HKBuffData _buffData) : base(_buffData)
    {

    }
    public override void Execute(HKSpriteL _spriteL)
    {
        if (_spriteL.HKAnimator.GetCurrentAnimatorStateInfo(0).IsName("STATE_RUN.run"))
        {
            _spriteL.ActionPlayAction.PlayActionByName("STATE_IDLE.stand", 0.0f);
        }
        base.Execute(_spriteL);
    }

    /// <summary>
    /// Unlike 1007, animation and rotation stay allowed; only running, medicine and spells are
    /// blocked.
    /// </summary>
    public override bool isDisableAction(HKDisableAction action)
    {
        switch (action)
        {
            case HKDisableAction.Run:
            case HKDisableAction.MEDICINE:
            case HKDisableAction.SPELL:
                return true;
            default:
                return false;
        }
    }
}
