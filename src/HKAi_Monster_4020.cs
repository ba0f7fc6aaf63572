/*
 * Runs a boss that waits until it is idle, casts spell 5050 toward "chuansongmen" trap 0, and
 * registers a 生命值 callback at 0.5 that hands the fight to a battle sub-node. Until then each tick
 * refreshes the target through 雷达 and casts 5048 when in its range, otherwise 5047. The 5047
 * callback sets needMove, and the next idle tick then either runs or turns and casts 5050.
 * needMove is cleared two seconds later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKAi_Monster_4020 : HKAiGroupNode
{
	private List<HKSpriteMonsterL> childs_4001 = new List<HKSpriteMonsterL>();

	private int ProcIndex;

	private HKSpellDataL Spell_5047;

	private HKSpellDataL Spell_5048;

	private HKSpellDataL Spell_5049;

	private HKSpellDataL Spell_5050;

	/// <summary>
	/// Set by the 5047 cast callback; while it is true, normal targeting is skipped.
	/// </summary>
	private bool needMove;

	public HKAi_Monster_4020(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
	{
	}

	public override string GetName()
	{
		return "AI逻辑：冶炼法师梅罗奎特_4020";
	}

	public override void Enter()
	{
		// Spell handles are cached by id from the installed spells; an id that is not installed
		// leaves its field null.
		foreach (HKSpellDataL current in this.ownerL.InstalledWithActionNameHashSpells.Values)
		{
			switch (current.Data.id)
			{
			case 5047:
				this.Spell_5047 = current;
				break;
			case 5048:
				this.Spell_5048 = current;
				break;
			case 5049:
				this.Spell_5049 = current;
				break;
			case 5050:
				this.Spell_5050 = current;
				break;
			}
		}
		base.Enter();
	}

	public override HKAiNode.NodeState Process()
	{
		if (this.currentNodeState == HKAiNode.NodeState.Idle)
		{
			// The setup waits until the owner is idle; until then the state stays Idle and this
			// check repeats each tick.
			if (this.ownerL.IsIdle())
			{
				HKTrapItem trap = HKGuanQiaPlay.Instance.GetTrap("chuansongmen", 0);
				if (trap == null)
				{
					HKDebug.Error("4020的瞬移坐标没有在关卡编辑器里配置.", "HKDEBUG");
					// Returns Failed with the state still Idle, so the setup is tried again on the
					// next tick.
					return HKAiNode.NodeState.Failed;
				}
				// toPos is set only when PlaySpell returns a spell.
				HKSpellDataL spell = this.ownerL.PlaySpell(5050, 0f);
				if (spell != null)
				{
					((HKSpell_5050)spell).toPos = trap.transform.position;
				}
				this.currentNodeState = HKAiNode.NodeState.Active;
				this.ProcIndex = 1;
				this.ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值).AddEvent(0.5f, new Action(this.ToPoc2));
			}
			return this.currentNodeState;
		}
		// ProcIndex reaches 2 through ToPoc2; from then on only the sub-nodes are ticked.
		if (this.ProcIndex >= 2)
		{
			this.Proc2();
			return HKAiNode.NodeState.Active;
		}
		if (!this.ownerL.IsRunOrIdle())
		{
			return HKAiNode.NodeState.Active;
		}
		if (this.needMove)
		{
			if (this.ownerL.IsIdle())
			{
				// Each idle tick while needMove is true schedules its own 2 s reset.
				HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2f, delegate
				{
					this.needMove = false;
				});
				// Equal odds of running or, after a 0.1 s turn toward the target, casting 5050.
				if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
				{
					this.ownerL.Run();
				}
				else
				{
					this.ownerL.Behavior.Rotate(this.ownerL.Behavior.targetSpriteL.HKTransform, 0.1f);
					HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.1f, delegate
					{
						this.ownerL.Behavior.CastSpell(this.Spell_5050, null);
					});
				}
			}
			return HKAiNode.NodeState.Active;
		}
		this.ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.雷达).Process();
		if (this.ownerL.Behavior.targetSpriteL == null)
		{
			return HKAiNode.NodeState.Active;
		}
		// Strictly closer than 5048's attack distance; at exactly that distance 5047 is cast
		// instead.
		if (this.ownerL.Behavior.toTargetDostamce < this.Spell_5048.Data.spell_attack_distance)
		{
			this.ownerL.Behavior.CastSpell(this.Spell_5048, null);
			return HKAiNode.NodeState.Active;
		}
		this.ownerL.Behavior.CastSpell(this.Spell_5047, delegate
		{
			this.needMove = true;
		});
		return HKAiNode.NodeState.Active;
	}

	private void ToPoc2()
	{
		this.ProcIndex++;
		this.AddSubNode(new HKAi_BattleBehavior(this.ownerL));
	}

	private void Proc1()
	{
		if (!this.ownerL.IsIdle())
		{
			return;
		}
		if (this.ownerL.Behavior.toTargetDostamce < this.Spell_5048.Data.spell_attack_distance && this.Spell_5048.cdRts <= 0f)
		{
			this.ownerL.Behavior.CastSpell(this.Spell_5048, null);
			return;
		}
		if (this.Spell_5047.cdRts <= 0f)
		{
			this.ownerL.Behavior.Rotate(this.ownerL.Behavior.targetSpriteL.HKTransform, 0.1f);
			this.ownerL.Behavior.CastSpell(this.Spell_5047, null);
			return;
		}
	}

	private void Proc2()
	{
		base.Process();
	}
}
