/*
 * Runs a boss in three levels held in lv; 生命值 perception callbacks registered on the first tick
 * change the level. Each tick refreshes the target through the 雷达 node and lets queued sub-nodes
 * run. Level logic only runs when base.Process reports neither Active nor Failed. Level 1 summons
 * minions at "dundi" traps when the last batch is gone, repositions with skill 5011 when the
 * target is within 2 units, and otherwise picks skill 5012 or a random move. Level 2 repeats 5012
 * on its cooldown and repositions through a hit-count event. Level 3 queues a brave-battle node
 * after a close-up and shape change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKAi_Monster_4006 : HKAiGroupNode
{
	/// <summary>
	/// Holds every monster spawned by Summon4001, including the 4005 one; Proc1 removes one null
	/// entry per check and summons again only when the list is empty.
	/// </summary>
	private List<HKSpriteMonsterL> childs_4001 = new List<HKSpriteMonsterL>();

	private int childs_4005;

	/// <summary>
	/// Current level: 1 at start, set to 2 by ToLv2 and to 3 by ToLv3.
	/// </summary>
	private int lv = 1;

	/// <summary>
	/// Shared timer for Proc1's summon interval and Proc2's skill interval; each spawn and each
	/// 5012 queued in Proc2 resets it.
	/// </summary>
	private float lastSummonTime;

	/// <summary>
	/// Index of the next "dundi" reposition trap, cycling through 0–3; index 4 is the center and is
	/// read separately.
	/// </summary>
	private int lv2posIndex;

	private HKSpellDataL skill;

	public HKAi_Monster_4006(HKSpriteMonsterL _spriteMonsterL) : base(_spriteMonsterL)
	{
	}

	public override string GetName()
	{
		return "AI逻辑：嘿咻祭祀_4006";
	}

	public override HKAiNode.NodeState Process()
	{
		// Init runs on the first tick, and that same tick continues into the level logic.
		if (this.currentNodeState == HKAiNode.NodeState.Idle)
		{
			this.Init();
		}
		// Once hp is 0 or below, the behavior is disabled and no further AI runs.
		if (this.ownerL.Data.hp <= 0)
		{
			this.ownerL.Behavior.Enable = false;
			return this.currentNodeState;
		}
		this.ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.雷达).Process();
		if (!this.ownerL.IsRunOrIdle())
		{
			return HKAiNode.NodeState.Active;
		}
		// Queued sub-nodes take priority; new decisions are made only when the group reports a
		// state other than Active or Failed.
		HKAiNode.NodeState nodeState = base.Process();
		if (nodeState == HKAiNode.NodeState.Active || nodeState == HKAiNode.NodeState.Failed)
		{
			return HKAiNode.NodeState.Active;
		}
		switch (this.lv)
		{
		case 1:
			this.Proc1();
			break;
		case 2:
			this.Proc2();
			break;
		case 3:
			this.Proc3();
			break;
		}
		this.currentNodeState = HKAiNode.NodeState.Active;
		return HKAiNode.NodeState.Active;
	}

	private void Proc3()
	{
	}

	private void Proc2()
	{
		if (this.skill == null)
		{
			// Spell 5012 is looked up once, through the action-name map, and cached in skill.
			foreach (KeyValuePair<int, HKSpellDataL> current in this.ownerL.InstalledWithActionNameHashSpells)
			{
				if (current.Value.Data.id == 5012)
				{
					this.skill = current.Value;
				}
			}
		}
		// Queues 5012 whenever more than RunTimeCD seconds have passed since lastSummonTime; e.g.
		// with RunTimeCD 8 and lastSummonTime 100, the next one is queued on the first tick after
		// 108.
		if (Time.time - this.lastSummonTime > this.skill.RunTimeCD)
		{
			base.AddSubNode(new HKAi_PlaySkill(this.ownerL, 5012));
			this.lastSummonTime = Time.time;
		}
	}

	private void Proc1()
	{
		// Summoning waits until public_cd seconds from the monster data have passed since
		// lastSummonTime, and then only if no tracked minion remains.
		if (Time.time - this.lastSummonTime > (float)((HKMonsterData)this.ownerL.Data).public_cd)
		{
			this.childs_4001.Remove(null);
			if (this.childs_4001.Count == 0)
			{
				this.Summon4001();
				return;
			}
		}
		if (this.ownerL.IsRunOrIdle())
		{
			float distance = Vector3.Distance(this.ownerL.HKTransform.position, this.ownerL.Behavior.targetSpriteL.HKTransform.position);
			if (distance <= 2f)
			{
				// Advances before the lookup: from 0 the order is 1, 2, 3, 0, 1, so the first
				// reposition goes to dundi 1.
				this.lv2posIndex++;
				if (this.lv2posIndex >= 4)
				{
					this.lv2posIndex = 0;
				}
				HKTrapItem trap = HKGuanQiaPlay.Instance.GetTrap("dundi", this.lv2posIndex);
				if (trap == null)
				{
					HKDebug.Log("嘿咻祭祀的瞬移坐标没有在关卡编辑器里配置.", "g", "HKDEBUG");
					return;
				}
				Vector3 toPos = new Vector3(trap.transform.position.x, trap.transform.position.y, trap.transform.position.z);
				base.AddSubNode(new HKAi_SkillToPos(this.ownerL, 5011, toPos));
				return;
			}
		}
		if (this.ownerL.IsRunOrIdle())
		{
			float chance = UnityEngine.Random.Range(0f, 1f);
			// A roll above 0.7 (about 30%) queues skill 5012; otherwise a move to one position
			// from GetPosInRange around the owner is queued.
			if (chance > 0.7f)
			{
				base.AddSubNode(new HKAi_PlaySkill(this.ownerL, 5012));
			}
			else
			{
				List<Vector3> posInRange = HKFindTools.GetPosInRange(this.ownerL.HKTransform.position, 6f, 1f, 1);
				base.AddSubNode(new HKAi_MoveToPos(this.ownerL, posInRange[0]));
			}
		}
	}

	private void Init()
	{
		// Thresholds 0.8 and 0.3 switch levels; the 0.5 callback only logs.
		this.ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值).AddEvent(0.8f, new Action(this.ToLv2));
		this.ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值).AddEvent(0.3f, new Action(this.ToLv3));
		this.ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值).AddEvent(0.5f, delegate
		{
			HKDebug.Log("boss被眩晕了！", "y", "AI");
		});
		this.currentNodeState = HKAiNode.NodeState.Active;
		// The target is fixed to the hero here, and Proc1 reads the target's position directly.
		this.ownerL.Behavior.targetSpriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
		this.lastSummonTime = Time.time;
	}

	private void ToLv2()
	{
		if (this.ownerL.Data.hp <= 0)
		{
			return;
		}
		HKDebug.LogBlue("进入了2阶段", "AI");
		this.lv = 2;
		// Clearing sub-nodes drops any queued level-1 move or reposition before the level-2 intro
		// is queued.
		base.RemoveAllSubNodes();
		if (HKGuanQiaPlay.Instance == null || HKGuanQiaPlay.Instance.data == null)
		{
			HKDebug.Error("关卡没初始化.", "HKDEBUG");
			return;
		}
		HKTrapItem centerPos = HKGuanQiaPlay.Instance.GetTrap("dundi", 4);
		if (centerPos == null)
		{
			HKDebug.Error("嘿咻祭祀中心点没有在关卡编辑器中设置", "HKDEBUG");
			return;
		}
		// Queued in order: skill 5010, a camera close-up that quits at once, then a 5011 move to
		// the center trap dundi 4.
		base.AddSubNode(new HKAi_PlaySkill(this.ownerL, 5010));
		base.AddSubNode(new HKAi_Function(this.ownerL, "特写", delegate(Action quit)
		{
			Transform transform = this.ownerL.transform.FindChild("Rig_Point_Top");
			HKTrapItem trap = HKGuanQiaPlay.Instance.GetTrap("dundi", 3);
			this.ownerL.Behavior.Rotate(trap.transform.position, 0.5f);
			HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().FoCus(transform, new Vector3(-3f, -1f, 3f), Vector3.zero, 2f, 1f, 1f, false);
			quit();
		}, delegate(Action quit)
		{
		}));
		base.AddSubNode(new HKAi_SkillToPos(this.ownerL, 5011, centerPos.transform.position));
		// Hit-count actions are cleared first, so only the threshold-7 event below is left on that
		// node.
		this.ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.被攻击次数).ClearAction();
		this.ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.被攻击次数).AddEvent(7, delegate
		{
			// When it fires, queued nodes are dropped, and the boss moves to the next dundi trap,
			// casts 5010 there, then moves back to dundi 4.
			base.RemoveAllSubNodes();
			this.lv2posIndex++;
			if (this.lv2posIndex >= 4)
			{
				this.lv2posIndex = 0;
			}
			HKTrapItem trap = HKGuanQiaPlay.Instance.GetTrap("dundi", this.lv2posIndex);
			if (trap == null)
			{
				HKDebug.Log("嘿咻祭祀的瞬移坐标没有在关卡编辑器里配置.", "g", "HKDEBUG");
				return;
			}
			Vector3 toPos = new Vector3(trap.transform.position.x, trap.transform.position.y, trap.transform.position.z);
			base.AddSubNode(new HKAi_SkillToPos(this.ownerL, 5011, toPos));
			base.AddSubNode(new HKAi_PlaySkill(this.ownerL, 5010));
			centerPos = HKGuanQiaPlay.Instance.GetTrap("dundi", 4);
			toPos = new Vector3(centerPos.transform.position.x, centerPos.transform.position.y, centerPos.transform.position.z);
			base.AddSubNode(new HKAi_SkillToPos(this.ownerL, 5011, toPos));
		});
	}

	private void ToLv3()
	{
		if (this.ownerL.Data.hp <= 0)
		{
			return;
		}
		this.lv = 3;
		HKDebug.LogBlue("进入了三阶段", "AI");
		// boss is the owner cast to HKMonster_4006; the close-up calls SetNewSkill and ShapeChange
		// on it one second in.
		HKMonster_4006 boss = this.ownerL as HKMonster_4006;
		base.RemoveAllSubNodes();
		// Clearing the hit-count actions stops the level-2 threshold-7 repositioning.
		this.ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.被攻击次数).ClearAction();
		base.AddSubNode(new HKAi_BraveBattle(this.ownerL));
		base.AddSubNode(new HKAi_Function(this.ownerL, "特写", delegate(Action quit)
		{
			Transform transform = this.ownerL.transform.FindChild("Rig_Point_Top");
			HKTrapItem trap = HKGuanQiaPlay.Instance.GetTrap("dundi", 3);
			this.ownerL.Behavior.Rotate(trap.transform.position, 0.5f);
			HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().FoCus(transform, new Vector3(-3f, -1f, 3f), Vector3.zero, 2f, 1f, 1f, false);
			HKMonster_4006 _tempBoss = boss;
			HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1f, delegate
			{
				_tempBoss.SetNewSkill();
				_tempBoss.ShapeChange();
			});
			// The close-up sub-node quits after three seconds, after the shape change at the
			// one-second mark.
			HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(3f, delegate
			{
				quit();
			});
		}, delegate(Action quit)
		{
		}));
		HKTrapItem centerTrap = HKGuanQiaPlay.Instance.GetTrap("dundi", 4);
		if (centerTrap == null)
		{
			HKDebug.Error("嘿咻祭祀中心点没有在关卡编辑器中设置", "HKDEBUG");
			return;
		}
		base.AddSubNode(new HKAi_SkillToPos(this.ownerL, 5011, centerTrap.transform.position));
	}

	private void Summon4005()
	{
		this.ownerL.ActionPlayAction.PlayActionByName(HKAnimationDefine.HKAnimatorNames.ATTACK_NAMES[5], 0f);
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1.5f, delegate
		{
			List<Vector3> posInRange = HKFindTools.GetPosInRange(this.ownerL.HKTransform.position, 5f, 2f, 1);
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(4005, posInRange[0], Vector3.zero, -1, true);
			this.childs_4005++;
			this.lastSummonTime = Time.time;
		});
	}

	private void Summon4001()
	{
		this.ownerL.ActionPlayAction.PlayActionByName(HKAnimationDefine.HKAnimatorNames.ATTACK_NAMES[5], 0f);
		// Spawns happen 1.5 s after the animation starts, and lastSummonTime is reset when the
		// monsters appear, not when the summon begins.
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1.5f, delegate
		{
			for (int i = 0; i < 3; i++)
			{
				Vector3 position = HKGuanQiaPlay.Instance.GetTrap("dundi", i).transform.position;
				Vector3 spawnPos = new Vector3(position.x, position.y + 0.2f, position.z);
				HKSpriteMonsterL monster = null;
				// Trap index 2 gets a 4005 monster; indices 0 and 1 get 4001.
				if (i == 2)
				{
					monster = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(4005, spawnPos, Vector3.zero, -1, true);
				}
				else
				{
					monster = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(4001, spawnPos, Vector3.zero, -1, true);
				}
				// Each spawn is set to full hp and given its own HKAi_Behavior, which is entered
				// right away.
				monster.Data.hp = monster.Data.hp_max;
				monster.Behavior = new HKAi_Behavior(monster);
				monster.Behavior.Enter();
				this.childs_4001.Add(monster);
				this.lastSummonTime = Time.time;
			}
		});
	}
}
