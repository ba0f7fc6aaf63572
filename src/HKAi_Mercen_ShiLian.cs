/*
 * Controls a mercenary in the trial area as a group node. The first tick, while the node is still
 * in Wait, adds an HKAi_SpritePVP sub-node and switches to Active. Later ticks run the radar
 * perception and then the sub-nodes. Nothing runs while the mercenary is busy, and the sub-nodes
 * are skipped while it idles with only that one sub-node and no target.
 */
using UnityEngine;
/*
	created:	2018/5/31
	created:	31:5:2018   14:12
	filename: 	D:/Solnoro/Main/Projects/Scripts/Solnoro_Ai/Node/GroupNode/HKAi_Mercen_ShiLian.cs
	file path:	D:/Solnoro/Main/Projects/Scripts/Solnoro_Ai/Node/GroupNode
	file base:	HKAi_Mercen_ShiLian
	file ext:	cs
	
	purpose:	试炼之地的佣兵
*/

public class HKAi_Mercen_ShiLian : HKAiGroupNode
{
    private Vector3 myCenter = Vector3.zero;
    public HKAi_Mercen_ShiLian(HKSpriteL _spriteMonsterL, Vector3 _center) : base(_spriteMonsterL)
    {
        myCenter = _center;
    }

    public override string GetName()
    {
        return "试炼之地佣兵";
    }

    public override NodeState Process()
    {

        //首先是创建和监测

        //添加节点：Ai_PVP
        if (currentNodeState == NodeState.Wait)
        {
            AddSubNode(new HKAi_SpritePVP(ownerL));
            currentNodeState = NodeState.Active;

            return currentNodeState;
        }
        //只有怪物死亡或者 待机时才会有后续执行
        if (!ownerL.IsRunOrIdle())
        {
            return NodeState.Active;
        }
        // The radar perception is processed directly here each tick, before any sub-node runs.
        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.雷达).Process();
        if (GetSubsCount() == 1 && ownerL.IsIdle() && ownerL.Behavior.targetSpriteL == null)
        {

            return NodeState.Active;
        }
        // With more than one sub-node their result is ignored and the node stays Active; with
        // exactly one, its result is passed up.
        if (GetSubsCount() > 1)
        {
            base.Process();
            return NodeState.Active;
        }
        return base.Process();
    }
}
