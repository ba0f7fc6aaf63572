/*
 * Top-level combat node. Each tick it runs the radar perception, waits while there is no target or
 * the owner is busy, and otherwise lets its current child run. When the children yield anything
 * but Active, it picks a new child from the owner's flags and distance to the target. It never
 * returns Completion itself. Init, run from Enter or the first Process, sorts the installed spells
 * and sets minAttackDistance.
 */
using System;
using UnityEngine;

/// <summary>
/// 战斗行为控制
/// </summary>
public class HKAi_BattleBehavior : HKAiGroupNode
{
	private int DropCount;
	enum AttackType
	{
		Move,
		Battle,
		Runaway
	}

	public HKAi_BattleBehavior(HKSpriteL _spriteMonsterL):base(_spriteMonsterL)
	{
		

	}

	public override string GetName()
	{
		return HKAINODENAMES.Battle;
	}

    	/// <summary>
	/// 进入逻辑
	/// </summary>
	public override void Enter()
	{
        Init();
		base.Enter();
        currentNodeState = HKAiNode.NodeState.Active;
    }


    public override HKAiNode.NodeState Process()
    {
        // Covers a node pushed without Enter having been called, so Init still runs on its first
        // tick.
        if (currentNodeState == HKAiNode.NodeState.Idle)
        {
            Init();
            base.Enter();
            currentNodeState = HKAiNode.NodeState.Active;
        }
        
        //雷达检索目标
        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.雷达).Process();

        if (ownerL.Behavior.targetSpriteL == null || ownerL.Behavior.targetSpriteL.HKTransform == null)
        {
            return HKAiNode.NodeState.Active;
        }
        // Children are not advanced while the owner is doing anything besides running or idling.
        if (!ownerL.IsRunOrIdle())
        {
            return HKAiNode.NodeState.Active;
        }

        HKAiNode.NodeState re = base.Process();
        if (re == HKAiNode.NodeState.Active)
        {
            return re;
        }

        // A dead or lost target drops every child and idles the owner; the radar runs again next
        // tick.
        if (ownerL.Behavior.targetSpriteL == null || ownerL.Behavior.targetSpriteL.Data.hp <= 0)
        {
			if (!ownerL.IsIdle())
			{
				ownerL.Idle();	
			}
            RemoveAllSubNodes();
            return HKAiNode.NodeState.Active;
        }

        //如果有战斗意识,弹回逻辑
        if (!ownerL.Behavior.isStay)
        {
					float attact_radius = 0;  
					if(ownerL is HKSpriteMonsterL)
					{
								attact_radius = ((HKMonsterData)ownerL.Data).attack_radius;				
					}
					else if(ownerL is HKMercenL)
					{
								attact_radius = ((HKMercenModel)ownerL.Data).attack_radius;
					}

					
					if(attact_radius == 0)
					{
								HKDebug.Error("出现了未知错误，并不影响运行，但最好联系程序");
					}

            // With attack_radius 3, a distance of 3 moves in; at 2.5 a non-remote owner lingers
            // and a remote one turns and attacks.
            if (ownerL.Behavior.toTargetDostamce >= attact_radius)
            {
                AddSubNode(new HKAi_MoveToTarget(ownerL, ownerL.Behavior.targetSpriteL.HKTransform));
            }
            else if ( !ownerL.Behavior.isRomoto)
            {
                AddSubNode(new HKAi_Linger(ownerL));
            }
            		
			else if(ownerL.Behavior.isRomoto)
			{
				ownerL.Behavior.Rotate (ownerL.Behavior.targetSpriteL.HKTransform, 0.1f);
				AddSubNode(new HKAi_NormalAttack(ownerL));
			}
        }
        else
        {
			 AddSubNode(new HKAi_StaticBattle(ownerL));
        }


        return HKAiNode.NodeState.Active;
    }

	private void DistributionNode()
	{
		

	}

    private void Init()
    {
        // If key 1 is already registered on that perception node, AddEvent rejects this handler
        // and logs an error.
        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.被攻击次数).AddEvent(1, () =>
        {
            //被攻击一次，返回常规移动或攻击优先级上
            RemoveAllSubNodes();
        });

        foreach (var item in ownerL.InstalledWithIdSpells.Values)
        {
            // The checks are ordered, so a spell listing both 2 and 0 only joins ResistanceSkills
            // and never lowers minAttackDistance.
            if (item.Data.SpellTypeList.Contains(2))
            {
                //抵抗技能
                ownerL.Behavior.ResistanceSkills.Add(item);
            }
            else if (item.Data.SpellTypeList.Contains(6))
            {
                //添加血技能
                ownerL.Behavior.AddHpSkillList.Add(item);
            }
            else if (item.Data.SpellTypeList.Contains(0))
            {
                if (item.Data.spell_attack_distance < ownerL.Behavior.minAttackDistance)
                {
                    ownerL.Behavior.minAttackDistance = item.Data.spell_attack_distance;
                }
            }
        }
        //添加血的目标
        ownerL.Behavior.AddHpTargetList.Clear();
        ownerL.Behavior.AddHpTargetList.Add(ownerL);
        // Starting from 5, spell distances 1.5 and 3 lower minAttackDistance to 1.5, which this
        // floor raises to 2.
        if (ownerL.Behavior.minAttackDistance < 2)
        {
            ownerL.Behavior.minAttackDistance = 2;
        }
    }
}
