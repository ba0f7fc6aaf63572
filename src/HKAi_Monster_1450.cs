/*
 * Casts the first installed spell whose attack distance covers the current target, checked only
 * while the owner is idle. It clears the target when no spell reaches it, and also in the cast
 * callback.
 */
using UnityEngine;

public class HKAi_Monster_1450 : HKAiGroupNode
{
	public HKAi_Monster_1450(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
	{
		base.ownerL = _spriteMonsterL;
	}

	public override string GetName()
	{
		return "法师冰龙的AI";
	}

	public override HKAiNode.NodeState Process()
	{
		if (!base.ownerL.IsIdle())
		{
			return HKAiNode.NodeState.Active;
		}
		base.ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.雷达).Process();
		if (base.ownerL.Behavior.targetSpriteL != null)
		{
			// The iteration order of InstalledWithIdSpells decides which in-range spell is cast.
			foreach (HKSpellDataL current in base.ownerL.InstalledWithIdSpells.Values)
			{
				if (current != null && base.ownerL.Behavior.toTargetDostamce <= current.Data.spell_attack_distance)
				{
					base.ownerL.Behavior.RotateToTarget();
					base.ownerL.Behavior.CastSpell(current, delegate
					{
						base.ownerL.Behavior.targetSpriteL = null;
					});
					return HKAiNode.NodeState.Active;
				}
			}
			base.ownerL.Behavior.targetSpriteL = null;
		}
		return HKAiNode.NodeState.Active;
	}
}
