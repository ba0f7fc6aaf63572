using UnityEngine;

/// <summary>
/// 佣兵行为: a friendly mercenary fights its target and otherwise follows FollowSpriteL (its
/// player by default). An active (主动攻击) mercenary looks for targets with the radar; a passive
/// (被动攻击) one takes the monster that last hit it.
/// </summary>
public class HKAi_MercenBehavior : HKAiGroupNode
{
    /// <summary>
    /// Beyond this distance from the one it follows, the mercenary runs back.
    /// </summary>
    private const float FollowDistance = 3f;

    public HKAi_MercenBehavior(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }

    public override string GetName()
    {
        return "组合：佣兵行为";
    }

    public override void Enter()
    {
        HKMercenL mercen = ownerL as HKMercenL;
        if (ownerL.Behavior.FollowSpriteL == null && mercen != null)
        {
            ownerL.Behavior.FollowSpriteL = mercen.MyPlayerL;
        }
        base.Enter();
        currentNodeState = NodeState.Active;
    }

    public override NodeState Process()
    {
        HKAi_Behavior behavior = ownerL.Behavior;
        HKMercenL mercen = ownerL as HKMercenL;
        if (mercen != null && mercen.mBehaviorType == HKMercenL.BehaviorType.被动攻击)
        {
            HKSpriteL attacker = mercen.OwnerLastAttckMonsterL;
            if (behavior.targetSpriteL == null && attacker != null && !attacker.IsDead())
            {
                behavior.Hatred.ChangeTarget(attacker);
            }
        }
        else
        {
            behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.雷达).Process();
        }
        if (!ownerL.IsRunOrIdle())
        {
            return NodeState.Active;
        }
        if (base.Process() == NodeState.Active)
        {
            return NodeState.Active;
        }
        HKSpriteL target = behavior.targetSpriteL;
        if (target != null && target.HKTransform != null && !target.IsDead())
        {
            behavior.toTargetDostamce = Vector3.Distance(ownerL.HKTransform.position, target.HKTransform.position);
            if (behavior.toTargetDostamce >= behavior.attack_radios)
            {
                AddSubNode(new HKAi_MoveToTarget(ownerL, target.HKTransform));
            }
            else
            {
                AddSubNode(new HKAi_NormalAttack(ownerL));
            }
            return NodeState.Active;
        }
        HKSpriteL follow = behavior.FollowSpriteL;
        if (follow != null && follow.HKTransform != null
            && Vector3.Distance(ownerL.HKTransform.position, follow.HKTransform.position) > FollowDistance)
        {
            AddSubNode(new HKAi_FllowTarget(ownerL, follow.HKTransform));
        }
        else if (!ownerL.IsIdle())
        {
            ownerL.Idle();
        }
        return NodeState.Active;
    }
}
