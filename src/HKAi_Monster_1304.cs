/*
 * Runs a two-phase fight for the owning monster. In phase one the owner has rotation disabled and
 * casts spell 5144 each time its cooldown runs out, snapping back to BornPos before each cast. A
 * 生命值 perception callback at 0.5 swaps in spells 5112–5115, casts 5115, adds a battle sub-node and
 * re-enables rotation. Two seconds later that callback's delayed actions trigger trap 8 and hand
 * control to the sub-node.
 */
using UnityEngine;

public class HKAi_Monster_1304 : HKAiGroupNode
{
	private int lv;

	private HKSpellDataL Spell_5144;

	private Vector3 BornPos = new Vector3(69.759f, 0.03691608f, 83.554f);

	public HKAi_Monster_1304(HKSpriteMonsterL _spriteMonsterL) : base(_spriteMonsterL)
	{
	}

	public override string GetName()
	{
		return "AI逻辑：C3S1_2火龙";
	}

	public override void Enter()
	{
		base.Enter();
		// Registered before the phase-one spell setup; when it fires, its UnloadAllSpell also
		// removes 5144.
		base.ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值).AddEvent(0.5f, delegate
		{
			base.ownerL.UnloadAllSpell();
			base.ownerL.LearnAndInstallByid(5112, 1);
			base.ownerL.LearnAndInstallByid(5113, 1);
			base.ownerL.LearnAndInstallByid(5114, 1);
			base.ownerL.LearnAndInstallByid(5115, 1);
			this.lv = 2;
			base.ownerL.Behavior.CastSpell(base.ownerL.InstalledWithIdSpells[5115], null);
			base.AddSubNode(new HKAi_BattleBehavior(base.ownerL));
			HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2f, delegate
			{
				HKGuanQiaPlay.LordTrap(8);
			});
			HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2f, delegate
			{
				// lv is 2 for these two seconds, during which Process only returns Active, so the
				// battle sub-node starts ticking at lv 3.
				this.lv = 3;
			});
			base.ownerL.RemoveDisableAction(HKSpriteStateDisableActionDefine.disableRotate);
		});
		base.ownerL.UnloadAllSpell();
		base.ownerL.LearnAndInstallByid(5144, 1);
		this.Spell_5144 = base.ownerL.InstalledWithIdSpells[5144];
		base.ownerL.AddDisableAction(HKSpriteStateDisableActionDefine.disableRotate);
		base.ownerL.Idle();
		this.lv = 1;
	}

	public override HKAiNode.NodeState Process()
	{
		if (this.lv == 1)
		{
			// Phase one waits while the owner is busy; once the owner is running or idle, the
			// cooldown check decides whether to cast.
			if (!base.ownerL.IsRunOrIdle())
			{
				return HKAiNode.NodeState.Active;
			}
			if (this.Spell_5144.cdRts <= 0f)
			{
				base.ownerL.transform.position = this.BornPos;
				base.ownerL.Behavior.CastSpell(this.Spell_5144, null);
			}
		}
		if (this.lv == 3)
		{
			return base.Process();
		}
		return HKAiNode.NodeState.Active;
	}
}
