using System;
using UnityEngine;

/// <summary>
/// 节点：移动到坐标
/// Runs the owner to a point. With _isChase the radar runs each tick and a target found breaks the
/// move (breakAction); on arrival finishAction runs. With _isAddTargetRange the owner counts as
/// arrived once the point is inside its attack radius.
/// </summary>
public class HKAi_MoveToPos : HKAiNode
{
    private Vector3 targetPos;
    private bool isAddTargetRange;
    private bool isChase;
    private Action breakAction;
    private Action finishAction;
    private const float StopDistance = 1.5f;

    public HKAi_MoveToPos(HKSpriteL _spriteMonsterL, Vector3 _targetPos, bool _isAddTargetRange = false, bool _isChase = false, Action _breakAction = null, Action _finishAction = null) : base(_spriteMonsterL)
    {
        targetPos = _targetPos;
        isAddTargetRange = _isAddTargetRange;
        isChase = _isChase;
        breakAction = _breakAction;
        finishAction = _finishAction;
    }

    public override string GetName()
    {
        return HKAINODENAMES.MoveToPos;
    }

    public override NodeState Process()
    {
        if (ownerL == null || ownerL.HKTransform == null)
        {
            return NodeState.Failed;
        }
        if (isChase)
        {
            ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.雷达).Process();
            if (ownerL.Behavior.targetSpriteL != null)
            {
                ownerL.Idle();
                if (breakAction != null)
                {
                    breakAction();
                }
                return NodeState.Completion;
            }
        }
        Vector3 pos = targetPos;
        pos.y = ownerL.HKTransform.position.y;
        float stop = StopDistance;
        if (isAddTargetRange && ownerL.Behavior.attack_radios > stop)
        {
            stop = ownerL.Behavior.attack_radios;
        }
        if (Vector3.Distance(ownerL.HKTransform.position, pos) <= stop)
        {
            ownerL.Idle();
            if (finishAction != null)
            {
                finishAction();
            }
            return NodeState.Completion;
        }
        // Waits while an action (spell, hit) is playing.
        if (!ownerL.IsRunOrIdle())
        {
            return NodeState.Active;
        }
        ownerL.Behavior.Rotate(pos);
        if (!ownerL.IsRun())
        {
            ownerL.Run();
        }
        return NodeState.Active;
    }
}
