/*
 * Keeps AI nodes as a stack on a List: PushNode appends, frontNode reads the last element and
 * PopNode removes it, so the most recent push is the front.
 */
using System.Collections.Generic;
using System.Linq;

public class HKAiNodeList
{
	readonly List<HKAiNode> subNodes = new List<HKAiNode>();

    public int Count
    {
        get
        {
            return subNodes.Count;
        }
    }

    /// <summary>
    /// 链表是否为空     
    /// </summary>
    public bool Empty()
    {
        return subNodes.Count==0;
    }

	public HKAiNode frontNode
	{
		get
		{
			// Enumerable.Last throws on an empty list, so callers check Empty first.
			return subNodes.Last();
		}
	}

    /// <summary>
    /// 添加一个节点
    /// </summary>
    /// <param name="_node">Node.</param>
	public void PushNode(HKAiNode _node)
	{
		subNodes.Add(_node);
	}

    /// <summary>
    /// 移除最后一个节点
    /// </summary>
    public void PopNode()
    {
        if (subNodes.Count > 0)
        {
            subNodes.Remove(subNodes.Last());
        }
    }
    
    public void PrintList(string _title)
    {
         foreach (var node in subNodes)
        {
            node.PrintTree(_title);
        }
    }
}
