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
    /// skillId persists across calls and is never reset, so later ticks compare against
    /// earlier picks; maxId is chosen afresh on every tick.
    /// </summary>
    HKSpellDataL skillId;
    HKSpellDataL maxId;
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

    /// <summary>
    /// Always returns Active; the Completion set in the cast callback is not what this method
    /// reports.
    /// </summary>
    public override NodeState Process()
    {
        maxId = null;
        foreach (var pair in ownerL.InstalledWithActionNameHashSpells.Values)
        {
            var _seelData = pair.Data;

            //判断是否为攻击的技能
        
            if (!_seelData.SpellTypeList.Contains((int)CharacterSpellType.CST_MELEE) && !_seelData.SpellTypeList.Contains((int)CharacterSpellType.CST_SPELL))
                continue;

            // Spells still on cooldown are skipped for both choices.
            if (pair.cdRts > 0) continue;

            if (maxId != null)
            {
                // maxId keeps the ready attack with the longest range.
                if (maxId.Data.spell_attack_distance < _seelData.spell_attack_distance)
                {
                    maxId = pair;
                }
            }
            else
            {

                maxId = pair;
            }

            if (ownerL.Behavior.toTargetDostamce <= _seelData.spell_attack_distance)
            {
                if (skillId == null)
                {
                    skillId = pair;
                    continue;
                }
                //放离玩家最近的技能
                if (skillId.Data.spell_attack_distance > _seelData.spell_attack_distance)
                {
                    skillId = pair;
                }
            }

        }

        if (ownerL != null && maxId != null)
        {
            ownerL.Behavior.Rotate(ownerL.Behavior.targetSpriteL.HKTransform, 0.1f);
            //如果攻击距离，下发是较大的技能。继续

            if (ownerL.Behavior.toTargetDostamce < maxId.Data.spell_attack_distance)
            {
                ownerL.Behavior.CastSpell(maxId, () =>
                {
                    currentNodeState = NodeState.Completion;
                });
            }

        }

        return NodeState.Active;
    }
}
