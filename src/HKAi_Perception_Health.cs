using System;
using System.Collections.Generic;

/// <summary>
/// 感知:生命值
/// Keys are hp ratios (0..1). Each time the owner is hurt, every action whose ratio the owner's
/// hp has fallen to or below runs, once, in the order added.
/// </summary>
public class HKAi_Perception_Health : HKAiPerceptionNode
{
    private readonly List<object> doneKeys = new List<object>();

    public HKAi_Perception_Health(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }

    public override string GetName()
    {
        return "感知:" + PerceptionType.生命值;
    }

    public override NodeState Process()
    {
        if (ownerL == null || perceptionActions == null || perceptionActions.Count == 0 || (int)ownerL.Data.hp_max <= 0)
        {
            return NodeState.Active;
        }
        float hpRadio = (float)(int)ownerL.Data.hp / (int)ownerL.Data.hp_max;
        List<Action> actions = new List<Action>();
        foreach (KeyValuePair<object, Action> info in perceptionActions)
        {
            if (!doneKeys.Contains(info.Key) && hpRadio <= (float)info.Key)
            {
                doneKeys.Add(info.Key);
                actions.Add(info.Value);
            }
        }
        // Run after the loop: an action may add new events to this node.
        foreach (Action action in actions)
        {
            if (action != null)
            {
                action();
            }
        }
        return base.Process();
    }

    /// <summary>
    /// Keys must be floats, since Process casts them to float.
    /// </summary>
    public override bool AddEvent(object _t, Action _action)
    {
        if (_t is float)
        {
            return base.AddEvent(_t, _action);
        }
        HKDebug.Error(GetName() + "接收到了错误的参数，请确定为浮点型.", "HKDEBUG");
        return false;
    }
}
