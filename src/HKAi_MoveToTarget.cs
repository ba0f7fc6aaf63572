using System;
using UnityEngine;

/// <summary>
/// 组合：靠近玩家目标
/// Runs the owner toward a moving target. It completes when _isArrive returns true for the current
/// distance, or, without it, once inside the owner's attack radius; a lost target fails it.
/// </summary>
public class HKAi_MoveToTarget : HKAiNode
{
    private Transform target;
    private Func<float, bool> isArrive;

    public HKAi_MoveToTarget(HKSpriteL _spriteMonsterL, Transform _target, Func<float, bool> _isArrive = null) : base(_spriteMonsterL)
    {
        target = _target;
        isArrive = _isArrive;
    }

    public override string GetName()
    {
        return HKAINODENAMES.MoveToHero;
    }

    public override NodeState Process()
    {
        if (target == null || ownerL == null || ownerL.HKTransform == null)
        {
            return NodeState.Failed;
        }
        float distance = Vector3.Distance(ownerL.HKTransform.position, target.position);
        ownerL.Behavior.toTargetDostamce = distance;
        bool arrived = isArrive != null ? isArrive(distance) : distance < ownerL.Behavior.attack_radios;
        if (arrived)
        {
            if (ownerL.IsRun())
            {
                ownerL.Idle();
            }
            return NodeState.Completion;
        }
        if (!ownerL.IsRunOrIdle())
        {
            return NodeState.Active;
        }
        ownerL.Behavior.Rotate(target);
        if (!ownerL.IsRun())
        {
            ownerL.Run();
        }
        return NodeState.Active;
    }
}
