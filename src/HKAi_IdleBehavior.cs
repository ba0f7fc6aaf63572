/*
 * Once targetSpriteL is set, creates an HKAi_BattleBehavior and ticks it at most about every 0.2
 * seconds, alongside the base node processing.
 */
using System.Collections.Generic;
using UnityEngine;
public class HKAi_IdleBehavior : HKAiNode
{
    private readonly Dictionary<HKAiPerceptionNode.PerceptionType, HKAiPerceptionNode> perceptionNodes = new Dictionary<HKAiPerceptionNode.PerceptionType, HKAiPerceptionNode>();
    public HKSpriteL targetSpriteL;

    
    HKAiNode subNode;
    float nodeTime;

    public HKAi_IdleBehavior(HKSpriteMonsterL _spriteMonsterL) : base(_spriteMonsterL)
    {

    }
    public override string GetName()
    {
        return "节点：默认未装配节点";
    }
    public override HKAiNode.NodeState Process()
    {
        if (ownerL == null)
        {

            return HKAiNode.NodeState.Failed;
        }
        // Created only once, so clearing targetSpriteL later does not remove it.
        if (subNode == null && targetSpriteL != null)
        {
            subNode = new HKAi_BattleBehavior(ownerL);
        }


        foreach (var item in perceptionNodes)
        {
            item.Value.Process();
        }
        nodeTime += Time.deltaTime;
        // Example: at 60 frames per second the total first exceeds 0.2 on the 13th frame.
        // Resetting to zero drops the overshoot.
        if (nodeTime > 0.2f)
        {
            if (subNode != null)
                subNode.Process();
            nodeTime = 0;
        }
        return base.Process();
    }

}
