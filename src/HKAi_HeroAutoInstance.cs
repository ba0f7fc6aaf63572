/*
 * Drives the player's hero during automatic fighting as a group node. Enter adds at most one
 * evasive or BKG spell to the behaviour's ResistanceSkills. It also hooks the hit-count perception
 * so that, at the threshold of 3 hits, the hero faces its target and casts a random resistance
 * skill. Process runs a chain of guards: the MonsterAi flag, the joystick being stopped, the
 * auto-fight scene, and the run-or-idle state. It then hands off to the waypoint routine outside
 * rifts, or the rift routine inside them. Both routines let the current sub-nodes run and, once
 * these stop reporting Active, queue one HKAi_FightToPos to the next waypoint or to the hero's own
 * position.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
/********************************************************************
	created:	2018/11/9
	created:	9:11:2018   10:18
	filename: 	e:/Main/Projects/Scripts/Solnoro_Ai/Node/GroupNode/HKAi_HeroAutoInstance.cs
	file path:	e:/Main/Projects/Scripts/Solnoro_Ai/Node/GroupNode
	file base:	HKAi_HeroAutoInstance
	file ext:	cs
	
	purpose:	自动副本
*********************************************************************/

public class HKAi_HeroAutoInstance : HKAiGroupNode
{
    public HKAi_HeroAutoInstance(HKSpriteL _heroL) : base(_heroL)
    {
    }

    public override string GetName()
    {
        return "主角自动战斗";
    }

    public override void Enter()
    {
        foreach (var i in ownerL.InstalledWithIdSpells.Values)
        {
            if (i.Data.SpellTypeList.Contains((int)CharacterSpellType.CST_EVASIVE) || i.Data.SpellTypeList.Contains((int)CharacterSpellType.CST_BKG))
            {
                ownerL.Behavior.ResistanceSkills.Add(i);
                // The break ends the scan at the first match, so this loop adds at most one spell
                // per Enter.
                break;
            }
        }

        //感知一个事件用于自动躲避物理技能
        //增加感知:检测受击次数
        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.被攻击次数)
            .AddEvent(3, () =>
            {
                // The list is empty when no evasive or BKG spell was found, and the index below
                // would then be out of range.
                if (ownerL.Behavior.ResistanceSkills.Count == 0)
                {
                    return;
                }
                // The integer overload of Random.Range excludes its upper bound, so with 3 skills
                // randomPos is 0, 1 or 2.
                int randomPos = UnityEngine.Random.Range(0, ownerL.Behavior.ResistanceSkills.Count);
                HKSpellDataL l_data = ownerL.Behavior.ResistanceSkills[randomPos];
                if (l_data != null)
                {
                    ownerL.Behavior.RotateToTarget();
                    ownerL.Behavior.CastSpell(l_data, null);
                }
            });
        base.Enter();
    }

    public override NodeState Process()
    {
        if (!HKAi_Behavior.MonsterAi)
        {
            return NodeState.Active;
        }
        if (!HKJoystickListener.isStopAnimation)
        {
            // While isStopAnimation is false, the auto-fight target is cleared and nothing else
            // happens this tick.
            ownerL.Behavior.targetSpriteL = null;
            return NodeState.Active;
        }
        if (!CommonTools.IsInAutoFightScene())
        {
            // Outside an auto-fight scene, the behaviour's sub-nodes are cleared but this node
            // stays Active.
            ownerL.Behavior.RemoveAllSubNodes();
            return NodeState.Active;
        }
        //只有怪物死亡或者 待机时才会有后续执行
        if (!ownerL.IsRunOrIdle())
        {
            return NodeState.Active;
        }
        if (!CommonTools.IsInRift())
        {
            return ExecuteSignleInstance();
        }
        return ExecuteRiftScene();
    }
    /// <summary>
    /// 闯关的自动行为
    /// </summary>
    /// <returns></returns>
    private NodeState ExecuteSignleInstance()
    {


        // With no next waypoint, the hero fights in place: once the sub-nodes finish, a FightToPos
        // to its current position is queued.
        if (HKGuanQiaPlay.Instance.NextWayPoint == null)
        {
            //跑到中间
            NodeState _result = base.Process();
            if (_result != NodeState.Active)
            {
                this.RemoveAllSubNodes();
                AddSubNode(new HKAi_FightToPos(ownerL, ownerL.HKTransform.position, () =>
                {

                }));
            }
            return NodeState.Active;

        }

        // Sub-nodes that are still Active are left alone; the next waypoint is targeted only after
        // they finish.
        if (base.Process() == NodeState.Active)
        {
            return NodeState.Active;
        }


        // Removing first leaves the new FightToPos as the only queued sub-node.
        RemoveAllSubNodes();
        AddSubNode(new HKAi_FightToPos(ownerL, HKGuanQiaPlay.Instance.NextWayPoint.position, () =>
        {

        }));


        return NodeState.Active;
    }

    /// <summary>
    /// 红石关卡 随机行为
    /// </summary>
    /// <returns></returns>
    private NodeState ExecuteRiftScene()
    {
        // Same refill as the no-waypoint case, so in a rift the hero keeps fighting around
        // wherever it stands.
        NodeState _result = base.Process();
        if (_result != NodeState.Active)
        {
            this.RemoveAllSubNodes();
            AddSubNode(new HKAi_FightToPos(ownerL, ownerL.HKTransform.position, () =>
            {

            }));
        }
        return NodeState.Active;
    }

}
