using System.Linq;
using UnityEngine;

/// <summary>
/// 组合：普通攻击
/// One attack on the behaviour's target: a ready skill in range first, else a normal attack whose
/// range reaches, after running to a target out of every spell's reach. Completes when the cast
/// ends; with nothing to cast, or during public_cd, it completes at once.
/// </summary>
public class HKAi_NormalAttack : HKAiNode
{
    private bool isCasting;
    private float castTime;

    public HKAi_NormalAttack(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }

    public override string GetName()
    {
        return HKAINODENAMES.NormalAttack;
    }

    public override NodeState Process()
    {
        if (isCasting)
        {
            // A chain that ends without calling back leaves the owner idle: that also ends the node.
            if (currentNodeState == NodeState.Active && Time.time - castTime > 0.5f && ownerL.IsRunOrIdle())
            {
                return NodeState.Completion;
            }
            return currentNodeState;
        }
        HKAi_Behavior behavior = ownerL.Behavior;
        if (behavior.targetSpriteL == null || behavior.targetSpriteL.HKTransform == null || behavior.targetSpriteL.IsDead())
        {
            return NodeState.Failed;
        }
        if (!behavior.CanAttack())
        {
            if (!ownerL.IsIdle())
            {
                ownerL.Idle();
            }
            return NodeState.Completion;
        }
        behavior.toTargetDostamce = Vector3.Distance(ownerL.HKTransform.position, behavior.targetSpriteL.HKTransform.position);
        HKSpellDataL spell = behavior.getReadySpell();
        if (spell == null)
        {
            foreach (HKSpellDataL item in ownerL.InstalledWithActionNameHashSpells.Values)
            {
                if (item.cdRts > 0 || behavior.toTargetDostamce > item.Data.spell_attack_distance)
                {
                    continue;
                }
                if (item.Data.IsNormalAttack || item.Data.combo_index < 0)
                {
                    spell = item;
                    break;
                }
            }
        }
        if (spell == null)
        {
            // Out of every spell's reach it runs to the target first (the combination's approach); with no spell, nothing to cast.
            if (ownerL.InstalledWithActionNameHashSpells.Count > 0 && !ownerL.InstalledWithActionNameHashSpells.Values.Any(item => behavior.toTargetDostamce <= item.Data.spell_attack_distance))
            {
                behavior.Rotate(behavior.targetSpriteL.HKTransform);
                if (!ownerL.IsRun())
                {
                    ownerL.Run();
                }
                return NodeState.Active;
            }
            return NodeState.Completion;
        }
        behavior.Rotate(behavior.targetSpriteL.HKTransform);
        isCasting = true;
        castTime = Time.time;
        currentNodeState = NodeState.Active;
        behavior.CastSpell(spell, () =>
        {
            currentNodeState = NodeState.Completion;
        });
        return currentNodeState;
    }
}
