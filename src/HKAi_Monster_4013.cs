/*
 * Runs a boss whose level (1–3) picks which minion wave is summoned and at what interval, while an
 * HKAi_BattleBehavior sub-node does the fighting with the installed spells. Enter registers 生命值
 * callbacks at 0.8 and 0.5 that switch level, rebuild the spell set and its follow-up chain, and
 * replace the battle sub-node. Each tick runs the level's summon check before ticking the
 * sub-nodes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKAi_Monster_4013 : HKAiGroupNode
{
	/// <summary>
	/// 1, 2 or 3; picks which ProcN runs each tick.
	/// </summary>
	private int Level = 1;

	/// <summary>
	/// Starts at 0, so the first level-1 wave comes on the first tick after Time.time passes 10 s.
	/// </summary>
	private float LastSummonTime;

	/// <summary>
	/// Tracks the current wave; ToProc2 and ToProc3 clear it so the next level's wave can spawn
	/// once its interval elapses.
	/// </summary>
	private readonly List<HKSpriteMonsterL> child = new List<HKSpriteMonsterL>();

	public HKAi_Monster_4013(HKSpriteMonsterL spriteMonsterL) : base(spriteMonsterL)
	{
	}

	public override void Enter()
	{
		this.ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值).AddEvent(0.8f, new Action(this.ToProc2));
		this.ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值).AddEvent(0.5f, new Action(this.ToProc3));
		this.AddSubNode(new HKAi_BattleBehavior(this.ownerL));
		// ToProc1 installs the level-1 spells after the battle sub-node is added.
		this.ToProc1();
		base.Enter();
	}

	public override HKAiNode.NodeState Process()
	{
		switch (this.Level)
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
		HKAiNode.NodeState nodeState = base.Process();
		if (nodeState == HKAiNode.NodeState.Active)
		{
			return HKAiNode.NodeState.Active;
		}
		return this.currentNodeState;
	}

	private void Proc1()
	{
		if (Time.time - this.LastSummonTime > 10f)
		{
			// Removes one null entry per check; a new wave needs the list to be empty.
			this.child.Remove(null);
			if (this.child.Count == 0)
			{
				// Level 1 spawns 2 of monster 4014 after 10 s, level 2 spawns 4 of 4010 after 20
				// s, and level 3 spawns 3 of 4011 after 30 s.
				this.Summon(4014, 2);
			}
		}
	}

	private void Proc2()
	{
		if (Time.time - this.LastSummonTime > 20f)
		{
			this.child.Remove(null);
			if (this.child.Count == 0)
			{
				this.Summon(4010, 4);
			}
		}
	}

	private void Proc3()
	{
		if (Time.time - this.LastSummonTime > 30f)
		{
			this.child.Remove(null);
			if (this.child.Count == 0)
			{
				this.Summon(4011, 3);
			}
		}
	}

	private void ToProc1()
	{
		this.Level = 1;
		this.ownerL.InstalledWithActionNameHashSpells.Clear();
		this.ownerL.InstallSpellDataById(5024);
		this.ownerL.InstallSpellDataById(5025);
		foreach (KeyValuePair<int, HKSpellDataL> current in this.ownerL.InstalledWithActionNameHashSpells)
		{
			if (current.Value.Data.id == 5024)
			{
				// Clearing NextSpellDic removes any follow-up spell from 5024 and 5025.
				current.Value.Data.NextSpellDic.Clear();
			}
			if (current.Value.Data.id == 5025)
			{
				current.Value.Data.NextSpellDic.Clear();
			}
		}
	}

	private void ToProc2()
	{
		this.Level = 2;
		this.child.Clear();
		// Level 2 keeps the existing spells and adds 5032, whose only follow-up is set to 5024.
		this.ownerL.InstallSpellDataById(5032);
		foreach (KeyValuePair<int, HKSpellDataL> current in this.ownerL.InstalledWithActionNameHashSpells)
		{
			if (current.Value.Data.id == 5024)
			{
				current.Value.Data.NextSpellDic.Clear();
			}
			if (current.Value.Data.id == 5025)
			{
				current.Value.Data.NextSpellDic.Clear();
			}
			if (current.Value.Data.id == 5032)
			{
				current.Value.Data.NextSpellDic.Clear();
				current.Value.Data.NextSpellDic.Add(5024, 0f);
			}
		}
		// The battle sub-node is replaced by a fresh one after the spell set changes.
		this.RemoveAllSubNodes();
		this.AddSubNode(new HKAi_BattleBehavior(this.ownerL));
	}

	private void ToProc3()
	{
		this.Level = 3;
		this.child.Clear();
		// Level 3 replaces the whole set, and the follow-ups become 5032 to 5027 to 5026.
		this.ownerL.InstalledWithActionNameHashSpells.Clear();
		this.ownerL.InstallSpellDataById(5024);
		this.ownerL.InstallSpellDataById(5026);
		this.ownerL.InstallSpellDataById(5027);
		this.ownerL.InstallSpellDataById(5032);
		foreach (KeyValuePair<int, HKSpellDataL> current in this.ownerL.InstalledWithActionNameHashSpells)
		{
			if (current.Value.Data.id == 5032)
			{
				current.Value.Data.NextSpellDic.Clear();
				current.Value.Data.NextSpellDic.Add(5027, 0f);
			}
			if (current.Value.Data.id == 5027)
			{
				current.Value.Data.NextSpellDic.Clear();
				current.Value.Data.NextSpellDic.Add(5026, 0f);
			}
		}
		this.RemoveAllSubNodes();
		this.AddSubNode(new HKAi_BattleBehavior(this.ownerL));
	}

	private void Summon(int id, int num)
	{
		for (int i = 1; i <= num; i++)
		{
			// The timer resets on every pass of the loop, including passes whose trap is missing.
			this.LastSummonTime = Time.time;
			// Spawn points are "zhaohuan" traps 1 to num; a missing trap skips that spawn, so a
			// wave can be smaller than num.
			if (!(HKGuanQiaPlay.Instance.GetTrap("zhaohuan", i) == null))
			{
				Vector3 position = HKGuanQiaPlay.Instance.GetTrap("zhaohuan", i).transform.position;
				Vector3 spawnPos = new Vector3(position.x, position.y + 0.2f, position.z);
				HKSpriteMonsterL monster = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(id, spawnPos, Vector3.zero, -1, true);
				monster.Behavior = new HKAi_Behavior(monster);
				monster.Behavior.Enter();
				this.child.Add(monster);
			}
		}
	}
}
