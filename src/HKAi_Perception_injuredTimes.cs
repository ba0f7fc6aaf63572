/********************************************************************
	created:	2018/12/25
	created:	25:12:2018   11:48
	filename: 	D:/Game/Main/Projects/Scripts/Solnoro_Ai/Perception/HKAi_Perception_injuredTimes.cs
	file path:	D:/Game/Main/Projects/Scripts/Solnoro_Ai/Perception
	file base:	HKAi_Perception_injuredTimes
	file ext:	cs
	
	purpose:	被击多少次:在一定时间内
*********************************************************************/
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Perception node that counts hits within a time window. Each Process call counts as one hit, and
/// an event keyed by an int threshold fires once the count reaches it within that window.
/// </summary>
public class HKAi_Perception_injuredTimes : HKAiPerceptionNode
{
    //被击次数
    private int injuredTimes=0;
    //被击时间
    private float lastAttackTime;
    //被击时间测量
    private static int injuredTimeSpan=2;
    /// <summary>
    /// Events already fired in the current run of hits; this is cleared when a new run starts, so
    /// each threshold event fires at most once per run.
    /// </summary>
    private readonly List<Action> hasAction = new List<Action>();
    public HKAi_Perception_injuredTimes(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {

    }

    public override string GetName()
    {
        return "感知:" + PerceptionType.被攻击次数;
    }

    /// <summary>
    /// True for 2 seconds after the last recorded hit.
    /// </summary>
    public bool hasInjureding
    {
        get
        {
            return Time.time - lastAttackTime < injuredTimeSpan;
        }
    }

    public override NodeState Process()
    {
        if (ownerL == null)
        {
            return NodeState.Active;
        }

        //如果 没有事件 返回
        if (perceptionActions == null || perceptionActions.Count == 0)
            return NodeState.Active;

        // A hit more than 2 seconds after the previous one restarts the count at 1. For example,
        // hits at 0.0, 1.5 and 3.0 s count 1, 2 and 3, while a fourth hit at 5.5 s resets the
        // count to 1.
        if (Time.time - lastAttackTime > injuredTimeSpan)
        {
            injuredTimes = 1;
            hasAction.Clear();
        }
        else
        {
            injuredTimes += 1;
        }
        lastAttackTime = Time.time;
        ownerL.Log(ownerL.Data.m_name_i18n + "被打了");
        //做出判定
        Action arErtemis = null;
        // Events are scanned in enumeration order and the scan stops at the first match, so at
        // most one fires per hit. A key of -1 matches on every hit; other keys match once the
        // count reaches them, if they have not fired in this run.
        foreach (KeyValuePair<object, Action> info in perceptionActions)
        {
            var injuredTime = (int)info.Key;
            if (hasAction.Contains(info.Value) && injuredTime!=-1)
            {
                //无视不处理
            }
            else
            {
                if (injuredTime == -1)
                {
                    arErtemis = info.Value;
                    break;
                }
                if (injuredTimes >= injuredTime)
                {
                    arErtemis = info.Value;
                    break;
                }
            }
        }

        if (arErtemis != null)
        {
            arErtemis();
            // Recorded so this threshold is skipped on later hits until the count resets.
            hasAction.Add(arErtemis);
        }

        return base.Process();
    }

    public override bool AddEvent(object _t, Action _action)
    {
        //检查参数值
        if (_t is int)
        {
            return base.AddEvent(_t, _action);
        }
        HKDebug.Error(this.GetName() + "接收到了错误的参数，请确定为整数型型.", "HKDEBUG");

        return false;
    }
}
