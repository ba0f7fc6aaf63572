/*
 * Attacks from where the monster stands. On each tick, among ready melee or spell attacks in
 * InstalledWithActionNameHashSpells, it picks the one with the longest range and tracks the
 * shortest-range spell that reaches the target. If a longest-range spell exists, the monster turns
 * toward the target and casts it when the cached toTargetDostamce is under its range. Process
 * always returns Active; only the cast callback moves currentNodeState to Completion.
 */
using System;
using UnityEngine;
/*
	created:	2018/5/25
	created:	25:5:2018   12:22
	file ext:	cs
	
	purpose:	【行为树节点】战斗
*/

public class HKAi_StaticBattle : HKAiNode
{
    /// <summary>
    /// shortestRangeSpell persists across calls and is never reset, so later ticks compare against
    /// earlier picks; longestRangeSpell is chosen afresh on every tick.
    /// </summary>
    HKSpellDataL shortestRangeSpell;
    HKSpellDataL longestRangeSpell;
    float LastAttackTime = 0;
    public HKAi_StaticBattle(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }

    public override string GetName()
    {
        return "节点：原地攻击";
    }

    public override void Enter()
    {
        currentNodeState = NodeState.Active;
        base.Enter();
    }

    public override NodeState Process()
    {
        longestRangeSpell = null;
        foreach (var pair in ownerL.InstalledWithActionNameHashSpells.Values)
        {
            var _seelData = pair.Data;

            //判断是否为攻击的技能
        
            if (!_seelData.SpellTypeList.Contains((int)CharacterSpellType.CST_MELEE) && !_seelData.SpellTypeList.Contains((int)CharacterSpellType.CST_SPELL))
                continue;

            // Attacks still cooling down (cdRts > 0) are not considered for either pick.
            if (pair.cdRts > 0) continue;

            if (longestRangeSpell != null)
            {
                // longestRangeSpell keeps the ready attack with the longest range.
                if (longestRangeSpell.Data.spell_attack_distance < _seelData.spell_attack_distance)
                {
                    longestRangeSpell = pair;
                }
            }
            else
            {

                longestRangeSpell = pair;
            }

            // toTargetDostamce is read, not computed here, so it holds whatever distance the
            // behaviour last stored.
            if (ownerL.Behavior.toTargetDostamce <= _seelData.spell_attack_distance)
            {
                if (shortestRangeSpell == null)
                {
                    shortestRangeSpell = pair;
                    continue;
                }
                //放离玩家最近的技能
                if (shortestRangeSpell.Data.spell_attack_distance > _seelData.spell_attack_distance)
                {
                    shortestRangeSpell = pair;
                }
            }

        }

        if (ownerL != null && longestRangeSpell != null)
        {
            // targetSpriteL is used without a check, so a target must be set whenever a ready
            // attack exists.
            ownerL.Behavior.Rotate(ownerL.Behavior.targetSpriteL.HKTransform, 0.1f);
            //如果攻击距离，下发是较大的技能。继续

            if (ownerL.Behavior.toTargetDostamce < longestRangeSpell.Data.spell_attack_distance)
            {
                // The comparison is strict: at distance 5, a range-5 spell is not cast.
                ownerL.Behavior.CastSpell(longestRangeSpell, () =>
                {
                    currentNodeState = NodeState.Completion;
                });
            }

        }

        // A Completion set by the callback stays in currentNodeState, but this return value is
        // still Active.
        return NodeState.Active;
    }
}
