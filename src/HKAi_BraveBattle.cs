/*
 * Makes the owner fight the hero. The first Process sets the hero as target; after that, an Active
 * child runs to completion. Otherwise the node moves toward the target beyond attack_radius, or
 * starts a normal attack once public_cd has passed. Owner data must be HKMonsterData.
 */
using UnityEngine;
public class HKAi_BraveBattle : HKAiGroupNode
{
    /// <summary>
    /// This node's own cooldown clock, separate from HKAi_Behavior's lastAttackTime.
    /// </summary>
    float LastAttackTime;
    public HKAi_BraveBattle(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {

    }
    public override string GetName()
    {
        return "组队:勇敢战斗";
    }
    public override HKAiNode.NodeState Process()
    {
        if (currentNodeState == NodeState.Invalid)
        {
            if (HKAi_Behavior.isDebug)
            {
                HKDebug.LogBlue("临时代码获取目标", "AI");
            }
            ownerL.Behavior.targetSpriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
            currentNodeState = HKAiNode.NodeState.Active;
        }

        // With the target missing or dead, the node stays Active and does nothing.
        if (ownerL.Behavior.targetSpriteL == null || ownerL.Behavior.targetSpriteL.Data.hp <= 0)
        {
            return HKAiNode.NodeState.Active;
        }
        var subNodeState = base.Process();

        if (subNodeState == HKAiNode.NodeState.Active)
        {
            return HKAiNode.NodeState.Active;
        }
        // Waits while the owner is in any state other than running or idle.
        if (!ownerL.IsRunOrIdle())
        {
            return HKAiNode.NodeState.Active;
        }



        float distance = Vector3.Distance(ownerL.HKTransform.position, ownerL.Behavior.targetSpriteL.HKTransform.position);

        // Example: with attack_radius 3, a distance of 5 replaces the children with a move node. A
        // distance of 2 adds a normal attack once public_cd has elapsed, and before that the owner
        // idles.
        if (distance > (ownerL.Data as HKMonsterData).attack_radius)
        {
            RemoveAllSubNodes();
            AddSubNode(new HKAi_MoveToTarget(ownerL, ownerL.Behavior.targetSpriteL.HKTransform));

        }
        else
        {
            if (Time.time - LastAttackTime < (ownerL.Data as HKMonsterData).public_cd)
            {
                ownerL.Idle();
                return HKAiNode.NodeState.Active;
            }
            AddSubNode(new HKAi_NormalAttack(ownerL));
            LastAttackTime = Time.time;
        }
        return HKAiNode.NodeState.Active;
    }
}
