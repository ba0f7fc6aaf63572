/*
 * Wraps two callbacks as an AI node. enterAction runs on the first Process call and procAction on
 * each later one, and both receive Quit, which marks the node Completed.
 */
using System;

public class HKAi_Function : HKAiNode
{
    Action<Action> enterAction;
    Action<Action> procAction;
    string name = "万能节点";
    public HKAi_Function(HKSpriteL _spriteMonsterL, string _functionName, Action<Action> _enterAction, Action<Action> _procAction) : base(_spriteMonsterL)
    {
        name = _functionName;
        enterAction = _enterAction;
        procAction = _procAction;
    }
    public override string GetName()
    {
        return "万能节点";
    }
    void Quit()
    {
        currentNodeState = HKAiNode.NodeState.Completion;
    }
    public override NodeState Process()
    {
        // If enterAction calls Quit synchronously, the first call returns Completion; otherwise
        // the node becomes Active.
        if (currentNodeState == NodeState.Invalid)
        {
            if (enterAction != null)
                enterAction(Quit);
            if (currentNodeState != NodeState.Completion)
                currentNodeState = HKAiNode.NodeState.Active;
            return currentNodeState;
        }


        if (procAction != null)
            procAction(Quit);

        return base.Process();
    }

}
