/*
 * Runs the owner toward a transform, turning to face it before and after the distance check. In
 * the default mode it fails once the owner stops running and completes inside 3 units. With
 * AlwaysFllowTarget it never completes on its own: it idles inside 3 units and starts running
 * again from idle when farther out.
 */
using UnityEngine;
public class HKAi_FllowTarget : HKAiNode
{

    Transform target;
    bool AlwaysFllowTarget;
    public HKAi_FllowTarget(HKSpriteL _spriteMonsterL, Transform _targetTransform, bool _isAlwaysFllow = false) : base(_spriteMonsterL)
    {
        target = _targetTransform;
        AlwaysFllowTarget = _isAlwaysFllow;
    }
    public override string GetName()
    {
        return "组合：靠近玩家目标";
    }
    public override HKAiNode.NodeState Process()
    {
        if (target == null)
        {
            return HKAiNode.NodeState.Failed;
        }
        if (currentNodeState == NodeState.Invalid)
        {
            // The run starts only on the first call.
            ownerL.Run();
            currentNodeState = HKAiNode.NodeState.Active;
        }
        ownerL.Behavior.Rotate(target);
        // In the default mode, anything that stops the run ends this node as Failed.
        if (!ownerL.IsRun() && !AlwaysFllowTarget)
        {
            return HKAiNode.NodeState.Failed;
        }
        if (target == null)
        {
            return HKAiNode.NodeState.Failed;
        }
        float distance = Vector3.Distance(target.position, ownerL.HKTransform.position);
        // Example: at 2.5 units the default mode completes, while the always mode idles and keeps
        // the node alive.
        if (distance < 3)
        {
            if (!AlwaysFllowTarget)
            {
                return HKAiNode.NodeState.Completion;
            }
            else
            {
                ownerL.Idle();
            }
        }
        else
        {
            if (AlwaysFllowTarget && ownerL.IsIdle())
            {
                ownerL.Run();
            }
        }
        ownerL.Behavior.Rotate(target);
        return base.Process();
    }
}
