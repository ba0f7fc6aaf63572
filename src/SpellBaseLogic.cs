/*
 * Holds four int callbacks for a spell action stage and a base attack logic bound to its parent
 * spell data, whose virtual stage hooks do nothing until a subclass overrides them.
 */
using UnityEngine;
using System;

public class HKSpellActionStage
{
    public Action<int> startAction;
    public Action<int> endAction;
    public Action<int> a3Action;
    public Action<int> a2StartAction;

    /// <summary>
    /// The fourth callback is optional and stays null when omitted.
    /// </summary>
    public HKSpellActionStage(Action<int> _start, Action<int> _end, Action<int> _a3Action, Action<int> _a2StartAction = null)
    {
        startAction = _start;
        endAction = _end;
        a3Action = _a3Action;
        a2StartAction = _a2StartAction;
    }
}

public class HKSpellAttackBaseLogic
{
    public HKSpellBaseDataL parent;

    public HKSpellAttackBaseLogic(HKSpellBaseDataL _parent)
    {
        parent = _parent;
    }

    public virtual void SpllStartNode()
    {
        
    }

    //普通攻击开始判定触发
    public virtual void AttackStartNode()
    {

    }

    public virtual void AttackEndNode()
    {

    }

    /// <summary>
    /// 关键帧
    /// </summary>
    public virtual void KeyFrameNode()
    {
    }

    public virtual void SpellEndNode()
    {

    }
}
