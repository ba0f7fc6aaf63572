/*
 * Moves the owner toward a position and fights whatever the 雷达 perception finds on the way, using
 * a two-state machine. In Moveing, a found target switches to Fighting with a normal-attack child.
 * Otherwise it runs the existing move child, completes within 2 units of TargetPos, or installs a
 * fresh HKAi_MoveToPos. In Fighting, the attack runs while a target remains, and the node
 * completes once none is left.
 */
using UnityEngine;
using System;
public class HKAi_FightToPos : HKAiGroupNode
{


    private MyState mState = MyState.Moveing;

    Vector3 TargetPos;
    Action FinishAction;
    public HKAi_FightToPos(HKSpriteL _spriteMonsterL, Vector3 _targetPos, Action _finishAction) : base(_spriteMonsterL)
    {
        TargetPos = _targetPos;
        FinishAction = _finishAction;
    }
    public override string GetName()
    {
        return "组队：战术移动(A过去)";
    }
    public override HKAiNode.NodeState Process()
    {
        // No decision is made until the owner is running or idle.
        if (!ownerL.IsRunOrIdle())
        {
            return HKAiNode.NodeState.Active;
        }
        if (mState == MyState.Moveing)
        {
            ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.雷达).Process();
            if (ownerL.Behavior.targetSpriteL != null)
            {
                ToFight();
                return HKAiNode.NodeState.Active;
            }
            var subNodeState = base.Process();
            if (subNodeState == HKAiNode.NodeState.Active)
            {
                return HKAiNode.NodeState.Active;
            }

            // Example: at 1.5 units from TargetPos the node completes without adding another move
            // child.
            if (Vector3.Distance(TargetPos, ownerL.HKTransform.position) < 2)
            {
                return HKAiNode.NodeState.Completion;
            }
            RemoveAllSubNodes();
            // The first delegate enters the fight state; the second marks this node Completed and
            // calls Finish.
            AddSubNode(new HKAi_MoveToPos(ownerL, TargetPos, true, true, delegate ()
             {
                 ToFight();
             }, delegate ()
             {
                 currentNodeState = NodeState.Completion;
                 Finish();
             }));



        }
        else if (mState == MyState.Fighting)
        {
            ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.雷达).Process();
            if (ownerL.Behavior.targetSpriteL != null)
            {
                var subNodeState = base.Process();
                // ToMove only changes the state; the next Moveing tick rebuilds the move child.
                if (subNodeState != HKAiNode.NodeState.Active)
                {
                    ToMove();
                }
                return HKAiNode.NodeState.Active;
            }
            return HKAiNode.NodeState.Completion;
        }


        return HKAiNode.NodeState.Active;
    }
    void ToFight()
    {
        Log("进战斗");
        // Clearing the children drops any move node so that only the attack runs.
        RemoveAllSubNodes();
        AddSubNode(new HKAi_NormalAttack(ownerL));
        mState = MyState.Fighting;
    }
    void ToMove()
    {
        Log("进移动");
        mState = MyState.Moveing;
    }
    enum MyState
    {
        Moveing,
        Fighting,

    }
}
