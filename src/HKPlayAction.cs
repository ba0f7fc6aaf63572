/*
 * Wraps one Animator and plays named states on layer 0. PlayActionByName is the shared path for
 * hit, death, birth, knock-down, attacks and block-hit; the IsUnableForcePlayAction flag and a
 * null animator both silence it. GetUpAction, BlockLoop and TransitionActionByName bypass that
 * flag, so they still drive the animator while the flag is on.
 */
using UnityEngine;

public class HKPlayAction
{
    private readonly Animator   animator;
    private bool                isUnableForcePlayAction;

    public HKPlayAction(Animator _animator)
    {
        this.animator = _animator;
    }

    /// <summary>
    /// 是否禁止所有的action播放，用于那些倒地后不能被其他动作控制的玩家
    /// </summary>
    public bool IsUnableForcePlayAction
    {
        set
        { 
            this.isUnableForcePlayAction = value;
        }
        get
        {
            return this.isUnableForcePlayAction;
        }
    }

    public void HitAction(bool _isApplyRootMontion = true)
    {
        PlayActionByName("STATE_INJURED.hit_01");
    }

    public void DeadAction()
    {
        PlayActionByName("STATE_DEAD.dead", 0.1f);
    }

    public void BirthAction()
    {
        PlayActionByName("STATE_BIRTH.birth");
    }

    public void HitDownAction()
    {
        PlayActionByName("STATE_INJURED.hitdown");
    }

    public void GetUpAction()
    {
        if (null != this.animator)
        {
            // Uses a trigger parameter, not a named state, so IsUnableForcePlayAction does not
            // block getting up.
            this.animator.SetTrigger("P_GETUP_TRI");
        }
    }

    public void AttackByIndex(int _index, float _transitionDuration = 0.0f)
    {
        string actionName = null;

        // An index outside ATTACK_NAMES is ignored silently. Example: with 3 names, indices 0 to 2
        // play and 3 or -1 returns.
        if (_index < 0 || _index >= HKAnimationDefine.HKAnimatorNames.ATTACK_NAMES.Length)
        {
            return;
        }

        actionName = HKAnimationDefine.HKAnimatorNames.ATTACK_NAMES[_index];
        PlayActionByName(actionName);
    }

    public void BlockLoop()
    {
        if (null != this.animator)
        {
            this.animator.CrossFade("STATE_BLOCK.block_loop", 0.1f);
        }
    }

    public void BlockHit()
    {
        PlayActionByName("STATE_BLOCK.block_hit");
    }

    /// <summary>
    /// A duration of 0 or less jumps straight to the start of the state with Play at normalized
    /// time 0; a positive duration cross-fades over that time. For example, DeadAction passes 0.1
    /// and blends, while HitAction passes nothing and snaps.
    /// </summary>
    public void PlayActionByName(string _actionName, float _duraction = 0f)
    {
        if (string.IsNullOrEmpty(_actionName))
        {
            HKDebug.LogOrange("动作名字为空，无法播放动作", "HKDEBUG");
            return;
        }

        if (null != this.animator && false == IsUnableForcePlayAction)
        {
            if (_duraction <= 0f)
            {
                this.animator.Play(_actionName, 0, 0);
            }
            else
            {
                this.animator.CrossFade(_actionName, _duraction, 0);
            }
        }
    }

    public void TransitionActionByName(string _parasmName, bool _on = true)
    {
        if (null != this.animator)
        {
            // Sets a bool parameter, so state changes come from the controller's transitions; it
            // ignores IsUnableForcePlayAction.
            this.animator.SetBool(_parasmName, _on);
        }
    }
}
