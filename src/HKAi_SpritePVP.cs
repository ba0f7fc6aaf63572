/*
 * Drives a sprite's automatic fight one decision at a time. When the target is missing or dead,
 * Process drops queued sub-nodes and looks for the nearest enemy. Otherwise, while the owner is
 * running or idle and base.Process reports no sub-node still active, it queues either a move
 * toward the target or a normal attack. The move ends when its distance predicate meets the attack
 * range, and the next Process then queues an attack.
 */
using UnityEngine;

/// <summary>
/// 组合：精灵pvp
/// Automatic fighting for any sprite (mercenaries, copies of players): takes the nearest enemy,
/// runs to it while outside attack range and attacks it inside.
/// </summary>
public class HKAi_SpritePVP : HKAiGroupNode
{
    public HKAi_SpritePVP(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }

    public override string GetName()
    {
        return HKAINODENAMES.SpritePVP;
    }

    public override void Enter()
    {
        base.Enter();
        currentNodeState = NodeState.Active;
    }

    public override NodeState Process()
    {
        HKAi_Behavior behavior = ownerL.Behavior;
        HKSpriteL target = behavior.targetSpriteL;
        if (target == null || target.HKTransform == null || target.IsDead())
        {
            RemoveAllSubNodes();
            // The new target is searched within 200 units and is only acted on from the next
            // Process; with none found the owner goes idle.
            behavior.targetSpriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByTransformWithOne(ownerL.HKTransform, 200f, 180f, ownerL, HKSpriteDefine.HKSpritePower.Enemy);
            if (behavior.targetSpriteL == null && !ownerL.IsIdle())
            {
                ownerL.Idle();
            }
            return NodeState.Active;
        }
        // While the owner is in any other state, such as attacking or being hit, no new decision
        // is made.
        if (!ownerL.IsRunOrIdle())
        {
            return NodeState.Active;
        }
        if (base.Process() == NodeState.Active)
        {
            return NodeState.Active;
        }
        behavior.toTargetDostamce = Vector3.Distance(ownerL.HKTransform.position, target.HKTransform.position);
        // A positive behaviour attack_radios overrides the sprite's attack_radius. Example:
        // attack_radios 0 and radius 3 gives range 3, so a target at 5 gets a move and a target at
        // 2 gets an attack.
        float range = behavior.attack_radios > 0 ? behavior.attack_radios : ownerL.Data.attack_radius;
        if (behavior.toTargetDostamce > range)
        {
            AddSubNode(new HKAi_MoveToTarget(ownerL, target.HKTransform, _distance => _distance <= range));
        }
        else
        {
            AddSubNode(new HKAi_NormalAttack(ownerL));
        }
        return NodeState.Active;
    }
}
