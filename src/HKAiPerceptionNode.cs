/*
 * Base for perception nodes that map a key object to an action, keeping at most one action per
 * key; the dictionary is created on the first AddEvent.
 */
using System;
using System.Collections.Generic;

public class HKAiPerceptionNode : HKAiNode
	{
	
	public enum PerceptionType
	{
		生命值,
		回避,
		仇恨,
		距离,
		被攻击次数,
		雷达
	}
	
	///当此单元进入连续判断后，默认只做第一次转移判断只到转移成功为止
	public bool IsAutoRefresh = false;

	public Dictionary<object,System.Action> perceptionActions;

		public HKAiPerceptionNode (HKSpriteL _spriteMonsterL) : base (_spriteMonsterL)
		{
		}

	public virtual bool AddEvent(object _t, System.Action _action)
	{
		if (perceptionActions == null)
		{
			perceptionActions = new Dictionary<object, Action>();
		}

		// A repeated key is logged and rejected with false, leaving the first action registered.
		if (perceptionActions.ContainsKey(_t))
		{
			HKDebug.Error(GetName()+"事件中有重复添加的参数", "HKDEBUG");
			return false;
		}

		perceptionActions.Add(_t, _action);
		return true;
	}

    public void ClearAction()
    {
        if (perceptionActions != null)
        {
            perceptionActions.Clear();
        }
    }
}
