/*
 * Runs a hero's automatic player-versus-player fight as a group node. Enter marks spells with a
 * negative combo_index as normal attacks and lowers minAttackDistance to the shortest melee range
 * seen, with a floor of 2. When an evasive or BKG spell exists, Enter also hooks a 5-hit
 * perception event that casts one at random, and sets spell_link_odds to 1. Process finds and
 * validates a target, then waits while the hero is busy or its sub-nodes are still Active. It may
 * side-step around a target carrying buff 1999. Otherwise it picks one action: the closest-range
 * ready skill in reach, a run toward a target more than 4 units away, or the first normal attack.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
/*
	created:	2018/5/31
	created:	31:5:2018   12:16
	filename: 	D:/Solnoro/Main/Projects/Scripts/Solnoro_Ai/Node/GroupNode/HKAi_HeroPVP.cs
	file path:	D:/Solnoro/Main/Projects/Scripts/Solnoro_Ai/Node/GroupNode
	file base:	HKAi_HeroPVP
	file ext:	cs
	
	purpose:	自动战斗（这是一个官方版本的效果）
	combo 1.2.3 是连招
*/

public class HKAi_HeroPVP : HKAiGroupNode
{
    public HKAi_HeroPVP(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }

    public override string GetName()
    {
        return "组合：英雄pvp";
    }

    public override void Enter()
    {
        //检索英雄的可以释放的技能列表
        foreach (var _sKill in ownerL.InstalledWithIdSpells.Values)
        {
            // Spells with a negative combo_index are later gathered into the normal-attack list in
            // Process, and are not ranked by range there.
            if (_sKill.Data.combo_index < 0)
            {
                _sKill.Data.IsNormalAttack = true;
            }
            //释放/警醒技
            if (_sKill.Data.SpellTypeList.Contains((int)CharacterSpellType.CST_EVASIVE) || _sKill.Data.SpellTypeList.Contains((int)CharacterSpellType.CST_BKG))
            {
                ownerL.Behavior.ResistanceSkills.Add(_sKill);
                // The break ends the whole scan, so melee spells after the first evasive or BKG
                // spell do not lower minAttackDistance.
                break;
            }
            //伤害技
            else if (_sKill.Data.SpellTypeList.Contains((int)CharacterSpellType.CST_MELEE))
            {
                if (_sKill.Data.spell_attack_distance < ownerL.Behavior.minAttackDistance)
                {
                    ownerL.Behavior.minAttackDistance = _sKill.Data.spell_attack_distance;
                }
            }
        }

        // Floor of 2: a melee spell with range 1.5 still leaves minAttackDistance at 2.
        if(ownerL.Behavior.minAttackDistance < 2.0f)
        {
            ownerL.Behavior.minAttackDistance = 2.0f;
        }

        //没有闪避技能 其他的不再获取
        if (ownerL.Behavior.ResistanceSkills.Count == 0)
        {
            // Returning here also skips setting spell_link_odds and calling base.Enter.
            return;
        }
        //感知一个事件用于自动躲避物理技能
        //增加感知:检测受击次数
        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.被攻击次数)
            .AddEvent(5, () =>
        {
            int randomPos = UnityEngine.Random.Range(0, ownerL.Behavior.ResistanceSkills.Count);
            HKSpellDataL l_data = ownerL.Behavior.ResistanceSkills[randomPos];
            if (l_data != null)
            {
                ownerL.Behavior.CastSpell(l_data, null);
            }
        });

                
        ownerL.Data.spell_link_odds = 1f;

        base.Enter();
    }

    public override NodeState Process()
    {
        //如果对象没有找到。寻找附近的敌人
        if (ownerL.Behavior.targetSpriteL == null)
        {

            // The search result is stored only when it is non-null, and the tick ends either way,
            // so fighting starts on a later tick.
            var _targetL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByTransformWithOne(ownerL.transform, 200f, 180f, ownerL, HKSpriteDefine.HKSpritePower.Enemy);
            if (_targetL != null)
            {
                ownerL.Behavior.targetSpriteL = _targetL;
            }
            return NodeState.Active;
        }


        //判定怪物是否还存在
        var _m_chc = ownerL.Behavior.targetSpriteL.GetComponent<CharacterController>();
        // A missing or disabled CharacterController counts as the target being gone, so the target
        // is cleared for a new search on the next tick.
        if (_m_chc == null || _m_chc.enabled == false)
        {
            ownerL.Behavior.targetSpriteL = null;
            return NodeState.Active;
        }
        //如果角色死亡，停止
        if (ownerL.Behavior.targetSpriteL.Data.hp <= 0 || ownerL.Behavior.targetSpriteL.IsDead())
        {
            //待机
            if (!ownerL.IsIdle())
            {
                ownerL.Idle();
            }
            return NodeState.Active;
        }
        //只有怪物死亡或者 待机时才会有后续执行
        if (!ownerL.IsRunOrIdle())
        {
            return NodeState.Active;
        }

        //执行后续节点
        if (base.Process() == NodeState.Active)
        {
            return NodeState.Active;
        }

        // The distance is cached on the behaviour for the spell-range comparisons below.
        ownerL.Behavior.toTargetDostamce = Vector3.Distance(ownerL.HKTransform.position, ownerL.Behavior.targetSpriteL.HKTransform.position);
        //如果对方有眩晕buff
        if (ownerL.Behavior.targetSpriteL.SpriteBuff.getHKBuffL(1999) != null)
        {
            // If the target has buff 1999 and is closer than 5 units, the hero either side-steps
            // (about half the time) or waits; it never attacks on such a tick. If the target is
            // farther away, execution falls through to spell choice without clearing sub-nodes.
            if (ownerL.Behavior.toTargetDostamce < 5.0f)
            {
                //有一半几率侧移动
                var _s = UnityEngine.Random.Range(0f, 1.0f);
                if (_s < 0.5f)
                {

                    // An empty result from GetPosInRange skips the move, and the tick still ends.
                    List<Vector3> l_pos = HKFindTools.GetPosInRange(ownerL.HKTransform.position, 15f, 5f, 1);
                    if (l_pos.Count > 0)
                    {
                        //侧移
                        AddSubNode(new HKAi_MoveToPos(ownerL, l_pos[0]));
                    }
                }
                return NodeState.Active;
            }
        }
        else
        {
            //移除所有子节点
            RemoveAllSubNodes();
        }


        HKSpellDataL ofen = null;//常规攻击

        HKSpellDataL goodSpell = null;

        // Normal attacks are collected in InstalledWithIdSpells order and bypass the cooldown
        // check below.
        List<HKSpellDataL> linkSelllList = new List<HKSpellDataL>();

        //释放技能
        foreach (var hkspell in ownerL.InstalledWithIdSpells.Values)
        {
            var _seelData = hkspell.Data;
            //过滤非本身职业的技能
            if (_seelData.occupation_id != ownerL.Data.occupation)
                continue;
            //判断是否为攻击的技能
            if (!_seelData.SpellTypeList.Contains((int)CharacterSpellType.CST_MELEE) && !_seelData.SpellTypeList.Contains((int)CharacterSpellType.CST_SPELL))
                continue;

            //如果是普通攻击将其放在一个组里面
            if (hkspell.Data.IsNormalAttack)
            {
                linkSelllList.Add(hkspell);

            }
            else
            {
                // Non-normal spells still cooling down (cdRts > 0) are not considered.
                if (hkspell.cdRts > 0)
                    continue;
                //首先设置最大攻击范围技能
                if (ofen != null)
                {
                    if (ofen.Data.spell_attack_distance < _seelData.spell_attack_distance)
                    {
                        ofen = hkspell;
                    }
                }
                else
                {

                    ofen = hkspell;
                }
                // goodSpell ends as the in-range spell with the smallest attack distance. For
                // example, at 3 units, spells with range 4 and 6 both reach, and the range-4 spell
                // wins.
                if (ownerL.Behavior.toTargetDostamce <= _seelData.spell_attack_distance)
                {
                    //最合适的技能（优先释放这个技能）
                    if (goodSpell == null)
                    {
                        goodSpell = hkspell;
                        continue;
                    }
                    //放离玩家最近的技能
                    if (goodSpell.Data.spell_attack_distance > _seelData.spell_attack_distance)
                    {
                        goodSpell = hkspell;
                    }

                }
            }
        }

        if (goodSpell != null)
        {
            ownerL.Behavior.CastSpell(goodSpell, null);
            // cdRts is set to 1 at once so the spell is skipped on later ticks until the vp_Timer
            // puts it back to 0 after RunTimeCD seconds.
            goodSpell.cdRts = 1f;
            vp_Timer.In(goodSpell.RunTimeCD, delegate ()
            {
                goodSpell.cdRts = 0f;
            });
        }
        else if (ownerL.Behavior.toTargetDostamce > 4f)
        {
            ownerL.Behavior.Rotate(ownerL.Behavior.targetSpriteL.HKTransform, .1f);
            if (ownerL.IsIdle())
            {
                ownerL.Run();
            }
        }
        else if (linkSelllList.Count > 0)
        {
            // Only index 0 is cast. When a second normal attack exists, its id is added once to
            // the first one's NextSpellDic with value 0 before the cast.
            for (var i = 0; i < linkSelllList.Count; i++)
            {
                if (i == 0)
                {
                    if (i < linkSelllList.Count - 1)
                    {

                        if (!linkSelllList[i].Data.NextSpellDic.ContainsKey(linkSelllList[i + 1].Data.id))
                        {
                            linkSelllList[i].Data.NextSpellDic.Add(linkSelllList[i + 1].Data.id, 0);
                        }
                    }
                    ownerL.Behavior.CastSpell(linkSelllList[0], null);
                }
            }
        }

        return NodeState.Active;
    }
}
