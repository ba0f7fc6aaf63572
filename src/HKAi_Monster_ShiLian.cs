/*
 * Drives a trial-ground monster each tick. With no live target, or while the boss is being born,
 * it drops its sub-nodes and idles. Otherwise it waits out any playing action and any running
 * child, then adds one child: a move that ends inside range, or a normal attack after facing the
 * target.
 */
using UnityEngine;

/// <summary>
/// 试炼之地普通怪物的AI: 目标就是 Behavior.targetSpriteL 上的神符, 跑到攻击范围内后一直攻击它;
/// 神符没有了就原地待机. boss 出生时(HKShiLianManager.bossBirth)和珍宝龙一样待机.
/// </summary>
public class HKAi_Monster_ShiLian : HKAiGroupNode
{
    public HKAi_Monster_ShiLian(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }

    public override string GetName()
    {
        return "试炼之地怪物AI";
    }

    public override void Enter()
    {
        base.Enter();
        currentNodeState = NodeState.Active;
    }

    public override NodeState Process()
    {
        HKSpriteL target = ownerL.Behavior.targetSpriteL;
        if (target == null || target.HKTransform == null || target.IsDead()
            || HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().bossBirth)
        {
            RemoveAllSubNodes();
            if (!ownerL.IsIdle())
            {
                ownerL.Idle();
            }
            return NodeState.Active;
        }
        if (!ownerL.IsRunOrIdle())
        {
            return NodeState.Active;
        }
        if (base.Process() == NodeState.Active)
        {
            return NodeState.Active;
        }
        ownerL.Behavior.toTargetDostamce = Vector3.Distance(ownerL.HKTransform.position, target.HKTransform.position);
        // A positive behaviour radius wins; otherwise the data's attack_radius is used. Example: 0
        // and 2.5 give 2.5.
        float range = ownerL.Behavior.attack_radios > 0 ? ownerL.Behavior.attack_radios : ownerL.Data.attack_radius;
        if (ownerL.Behavior.toTargetDostamce > range)
        {
            // The check above uses > range while arrival uses <= range, so a distance exactly
            // equal to range goes straight to attack.
            AddSubNode(new HKAi_MoveToTarget(ownerL, target.HKTransform, _distance => _distance <= range));
        }
        else
        {
            ownerL.Behavior.Rotate(target.HKTransform);
            AddSubNode(new HKAi_NormalAttack(ownerL));
        }
        return NodeState.Active;
    }
}
