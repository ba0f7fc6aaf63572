/*
 * Walks a monster through waypoints around HKScene_ShiLianZhiDi.shenfu, pausing between legs. When
 * the list is empty, it asks HKFindTools for 5 reachable positions and moves to them one at a time
 * by adding an HKAi_MoveToPos sub-node to the owner's behavior. currentNodeState doubles as the
 * pause switch: MoveToPostion sets it to Idle, and the next Process records the time and switches
 * it to Active, so the next leg waits 3 seconds. While HKShiLianManager reports bossBirth, the
 * monster just idles.
 */
using System.Collections.Generic;
using UnityEngine;


public class HKAi_Monster_M022:HKAiNode
{

    private float lastIdelTime = 0;
    private Vector3 currPostion = Vector3.zero;
    private bool isFrist = true;
    private List<Vector3> postion = new List<Vector3>();

    public HKAi_Monster_M022(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }


    public override string GetName()
    {
        return "试炼之地的珍宝龙怪物AI";
    }

    public override void Enter()
    {
        base.Enter();
    }
    public override NodeState Process()
    {
        if(this.currentNodeState == NodeState.Idle)
        {
            this.lastIdelTime = Time.time;
            currentNodeState = NodeState.Active;
            return currentNodeState;
        }
        if (HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().bossBirth)
        {
            this.ownerL.Idle();
            return NodeState.Active;
        }
        // isFrist lets the very first leg start without the 3-second wait.
        if (this.isFrist == false && Time.time - this.lastIdelTime < 3f) return NodeState.Active;
        this.isFrist = false;
        if (this.postion.Count == 0)
        {
            HKFindTools.GetPosInRangeBySpriteMove(HKScene_ShiLianZhiDi.shenfu.HKTransform.position, 22f, 5f, 5, delegate (List<Vector3> poese)
            {
                this.postion = poese;
                this.MoveToPostion();
            });
          
        }
        else
        {
            this.MoveToPostion();
        }

        return NodeState.Idle;
    }
    private void MoveToPostion()
    {
        // Takes and removes the first waypoint, so it needs a non-empty list. For example, with 5
        // points this gives 5 legs before a new batch is requested.
        currPostion = postion[0];
        postion.RemoveAt(0);
        currentNodeState = NodeState.Idle;
        this.ownerL.Behavior.Rotate(this.currPostion, 0.1f);
        this.ownerL.Behavior.AddSubNode(new HKAi_MoveToPos(this.ownerL, this.currPostion));
    }
}
