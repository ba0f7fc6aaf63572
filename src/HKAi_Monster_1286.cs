/*
 * Drives a staged encounter for the owning monster as a state machine. Process ticks the machine,
 * and callbacks advance it. mInit swaps in spells 5100 and 5102, casts 5102 and, half a second
 * later, calls LordQun(12). A "QunClear" callback for group 12 then moves lv1Fighting to lv2 and
 * lv2Fighting to lv3. In lv3 the fight passes to sub-nodes once the owner reaches the "Move" trap,
 * and lv4, set by perception events, replays the wave start with group 11 before going back to
 * lv3Fighting.
 */
using UnityEngine;

public class HKAi_Monster_1286 : HKAiGroupNode
{
	private enum MyState
	{
		lv1Fighting,
		lv2,
		lv2Fighting,
		lv3,
		lv3Fighting,
		lv4
	}

	/// <summary>
	/// Current stage; only Process reads it, while mInit, the QunClear callback, lv2, lv3, lv4 and
	/// the perception callbacks write it.
	/// </summary>
	private HKAi_Monster_1286.MyState mState;

	private HKSpellDataL Spell_5100;

	private HKSpellDataL Spell_5102;

	public HKAi_Monster_1286(HKSpriteMonsterL _spriteMonsterL) : base(_spriteMonsterL)
	{
	}

	public override HKAiNode.NodeState Process()
	{
		// While the owner is neither running nor idle, the tick does nothing and the stage is
		// held.
		if (!base.ownerL.IsRunOrIdle())
		{
			return this.currentNodeState;
		}
		// The first tick only initializes; stage logic begins on the following tick.
		if (this.currentNodeState == HKAiNode.NodeState.Idle)
		{
			this.mInit();
			this.currentNodeState = HKAiNode.NodeState.Active;
			return this.currentNodeState;
		}
		switch (this.mState)
		{
		case HKAi_Monster_1286.MyState.lv1Fighting:
			this.lv1Fighting();
			break;
		case HKAi_Monster_1286.MyState.lv2:
			this.lv2();
			break;
		// lv2Fighting reuses the lv1Fighting routine; only the stage value differs, which lets the
		// QunClear callback tell which transition to take.
		case HKAi_Monster_1286.MyState.lv2Fighting:
			this.lv1Fighting();
			break;
		case HKAi_Monster_1286.MyState.lv3:
			this.lv3();
			break;
		case HKAi_Monster_1286.MyState.lv3Fighting:
			this.lv3Fighting();
			break;
		case HKAi_Monster_1286.MyState.lv4:
			this.lv4();
			break;
		}
		return HKAiNode.NodeState.Active;
	}

	private void mInit()
	{
		base.ownerL.UnloadAllSpell();
		base.ownerL.LearnAndInstallByid(5100, 1);
		base.ownerL.LearnAndInstallByid(5102, 1);
		// The indexer lookups rely on the two installs just above having put 5100 and 5102 into
		// InstalledWithIdSpells.
		this.Spell_5100 = base.ownerL.InstalledWithIdSpells[5100];
		this.Spell_5102 = base.ownerL.InstalledWithIdSpells[5102];
		base.ownerL.Behavior.CastSpell(this.Spell_5102, delegate
		{
		});
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, delegate
		{
			HKGuanQiaPlay.LordQun(12);
		});
		this.mState = HKAi_Monster_1286.MyState.lv1Fighting;
		// Registered here; a clear of group 12 advances lv1Fighting to lv2 and lv2Fighting to lv3,
		// and is ignored in any other stage.
		HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().RegistTrapCallback("QunClear", delegate(int o)
		{
			if (o == 12)
			{
				if (this.mState == HKAi_Monster_1286.MyState.lv1Fighting)
				{
					this.mState = HKAi_Monster_1286.MyState.lv2;
				}
				else if (this.mState == HKAi_Monster_1286.MyState.lv2Fighting)
				{
					this.mState = HKAi_Monster_1286.MyState.lv3;
				}
			}
		});
	}

	private void lv1Fighting()
	{
		// Refreshes the target through the 雷达 perception node each tick before turning toward it
		// and casting 5100.
		base.ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.雷达).Process();
		base.ownerL.Behavior.RotateToTarget();
		base.ownerL.Behavior.CastSpell(this.Spell_5100, null);
	}

	private void lv2()
	{
		base.ownerL.Behavior.CastSpell(this.Spell_5102, delegate
		{
		});
		HKGuanQiaPlay.LordTrap(22);
		// The stage changes at once, so lv2 runs on a single tick even though the group spawn
		// comes 0.5 s later.
		this.mState = HKAi_Monster_1286.MyState.lv2Fighting;
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, delegate
		{
			HKGuanQiaPlay.LordQun(12);
		});
	}

	private void lv3()
	{
		// Without a "Move" trap at index 0 the stage stays lv3, so the lookup and the error repeat
		// every tick.
		HKTrapItem trap = HKGuanQiaPlay.Instance.GetTrap("Move", 0);
		if (trap != null)
		{
			HKGuanQiaPlay.LordTrap(23);
			// On arrival the spells are replaced with 5099, 5101 and 5102 and a battle sub-node is
			// added; both perception callbacks, at 0.6 and 0.2, route to lv4.
			base.AddSubNode(new HKAi_MoveToPos(base.ownerL, trap.transform.position, true, false, null, delegate
			{
				base.ownerL.UnloadAllSpell();
				base.ownerL.LearnAndInstallByid(5099, 1);
				base.ownerL.LearnAndInstallByid(5101, 1);
				base.ownerL.LearnAndInstallByid(5102, 1);
				base.AddSubNode(new HKAi_BattleBehavior(base.ownerL));
				base.ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值).AddEvent(0.6f, delegate
				{
					this.mState = HKAi_Monster_1286.MyState.lv4;
				});
				base.ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值).AddEvent(0.2f, delegate
				{
					this.mState = HKAi_Monster_1286.MyState.lv4;
				});
			}));
			// Set before the move finishes, so from the next tick lv3Fighting ticks the sub-node
			// group, starting with the move.
			this.mState = HKAi_Monster_1286.MyState.lv3Fighting;
		}
		else
		{
			HKDebug.Error("没有找到Move_0的机关", "HKDEBUG");
		}
	}

	private void lv3Fighting()
	{
		base.Process();
	}

	private void lv4()
	{
		base.ownerL.Behavior.CastSpell(this.Spell_5102, delegate
		{
		});
		HKGuanQiaPlay.LordTrap(22);
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, delegate
		{
			HKGuanQiaPlay.LordQun(11);
		});
		// Returning to lv3Fighting keeps the sub-nodes ticking after the lv4 one-shot actions.
		this.mState = HKAi_Monster_1286.MyState.lv3Fighting;
	}
}
