/*
 * Runs child AI nodes as a stack, processing the newest child each tick. When a child completes or
 * fails, it is finished and popped, and the child beneath it resumes. AddSubNode pushes and enters
 * a child, Process drives the top one, and RemoveAllSubNodes unwinds the whole stack. The group
 * reports Active while a completed child still sits above others. It reports Completion once the
 * stack is empty or its only child completes.
 */
using System;
using System.Linq;
using UnityEngine;

public class HKAiGroupNode : HKAiNode 
{
	private readonly HKAiNodeList subNodes = new HKAiNodeList();

    public HKAiGroupNode(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
		
    }

	public override HKAiNode.NodeState Process()
	{
        return SubProcess();
	}

    public override void Finish()
    {
        base.Finish();
    }


    /// <summary>
    /// 添加子节点
    /// </summary>
    /// <param name="_node">Node.</param>
    public void AddSubNode(HKAiNode _node)
    {
		if (HKAi_Behavior.isDebug)
		{
			HKDebug.LogOrange(ownerL.Data.m_name_i18n + "【" + GetName() + "】添加节点:【" + _node.GetName() + "】,当前节点数：" + subNodes.Count, "AI");
		}
		
		subNodes.PushNode(_node);
		_node.Enter();
	}


	private HKAiNode.NodeState SubProcess()
	{
		while (!subNodes.Empty() && ((subNodes.frontNode.IsCompletion || subNodes.frontNode.HasFailure)))
		{
			subNodes.frontNode.Finish();
			subNodes.PopNode();
		}
		if (!subNodes.Empty())
		{
			var state = subNodes.frontNode.Process();
			if (subNodes.frontNode.currentNodeState != state)
			{
				subNodes.frontNode.currentNodeState = state;
			}
			// With [A, B] and B just completed, this returns Active so the caller keeps ticking; B
			// is popped and A is processed on the next call.
			if (state == NodeState.Completion && subNodes.Count > 1)
			{
				return NodeState.Active;
			}
            return subNodes.frontNode.currentNodeState;
		}
		return NodeState.Completion;
	}

	 
	/// <summary>
	/// 清除所有子节点
	/// </summary>
    public void RemoveAllSubNodes()
    {
        if (subNodes.Empty())
        {
            return;
        }
        var activeNode = subNodes.frontNode;
        while (!subNodes.Empty())
        {
            activeNode = subNodes.frontNode;
            if(!activeNode.IsCompletion)
            {
                activeNode.Finish();
            }
            subNodes.PopNode();
        }
    }

	public int GetSubsCount()
	{
		return subNodes.Count;
	}


    public override void PrintTree(string _title="")
    {
        _title += ":" + GetName();
			subNodes.PrintList(_title);

    }
}
