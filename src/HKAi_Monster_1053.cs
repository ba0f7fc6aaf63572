/*
 * Scripts monster 1053 as a single node. The first tick unloads all spells, installs 5108, 5109,
 * 5110 and 5111, and registers a health event at 0.5 that swaps 5109 for 5107. Each later tick
 * runs the radar perception and arms spell 5111 whenever health has fallen by another tenth. Once
 * the monster is running or idle with a target, it turns to the target and does one of three
 * things. It casts the armed spell, closes in while outside attack_radius, or casts the first
 * ready spell in the order 5109, 5107, 5110, 5108.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/********************************************************************
	created:	2018/8/27 17:07:24
	file base:	HKAi_Monster_1053
	file ext:	cs
	
	purpose:	【节点：】 1053 自定义AI
*********************************************************************/
public class HKAi_Monster_1053 : HKAiNode
{
    /// <summary>
    /// Holds spell 5111 while a cast is pending; it is set by the health-drop check and cleared
    /// right after casting.
    /// </summary>
    HKSpellDataL 践踏;
    /// <summary>
    /// Health fraction at the last trigger, starting at 1 for full health.
    /// </summary>
    private float LastHpRadio = 1f;
    public HKAi_Monster_1053(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }

    public override string GetName()
    {
        return "怪物：1053";
    }

    public override NodeState Process()
    {

        //首选判定 技能是否是第一使用
        if (currentNodeState == NodeState.Wait)
        {
            ownerL.UnloadAllSpell();
            ownerL.LearnAndInstallByid(5108, 1);
            ownerL.LearnAndInstallByid(5109, 1);
            ownerL.LearnAndInstallByid(5110, 1);
            ownerL.LearnAndInstallByid(5111, 1);

            ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值).AddEvent(0.5f, () =>
            {
                ownerL.UnloadAllSpell();
                ownerL.LearnAndInstallByid(5108, 1);
                ownerL.LearnAndInstallByid(5107, 1);
                ownerL.LearnAndInstallByid(5110, 1);
                ownerL.LearnAndInstallByid(5111, 1);
            });
            currentNodeState = NodeState.Active;

            return currentNodeState;
        }
        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.雷达).Process();

        //判断段血释放技能（没破掉前不能释放任何技能）
        float hpRadio = (float)(int)ownerL.Data.hp / (int)ownerL.Data.hp_max;
        // Triggers on each further drop of at least 0.1. For example, from 1.0, health 0.88 arms
        // the spell and stores 0.88, and the next trigger needs another drop of 0.1.
        if (LastHpRadio - hpRadio >= 0.1f)
        {
            // 5111 is installed in both spell sets, so this lookup finds it after the first tick.
            践踏 = ownerL.InstalledWithIdSpells[5111];
            LastHpRadio = hpRadio;
        }

        //只有怪物死亡或者 待机时才会有后续执行
        if (!ownerL.IsRunOrIdle())
        {
            return NodeState.Active;
        }

        // Wait until the radar has left a target before turning towards it.
        if (ownerL.Behavior.targetSpriteL == null)
        {
            return NodeState.Active;
        }
        ownerL.Behavior.Rotate(ownerL.Behavior.targetSpriteL.HKTransform, 0.1f);
        ownerL.Behavior.toTargetDostamce = Vector3.Distance(ownerL.HKTransform.position, ownerL.Behavior.targetSpriteL.HKTransform.position);
        // The armed spell takes priority over the range check and is cast at any distance.
        if (践踏 != null)
        {
            ownerL.Behavior.CastSpell(践踏);
            践踏 = null;
            return NodeState.Active;
        }

        // attack_radius is read through a cast to HKMonsterData, so Data must be of that type.
        if (ownerL.Behavior.toTargetDostamce > ((HKMonsterData)ownerL.Data).attack_radius)
        {
            ownerL.Behavior.Rotate(ownerL.Behavior.targetSpriteL.HKTransform, 0.1f);
            if (ownerL.IsIdle())
            {
                ownerL.Run();
            }
            return NodeState.Active;

        }
        //释放技能
        if (CastSpell(5109))
        {
            return NodeState.Active;
        }
        if (CastSpell(5107))
        {
            return NodeState.Active;
        }
        if (CastSpell(5110))
        {
            return NodeState.Active;
        }
        if (CastSpell(5108))
        {
            return NodeState.Active;
        }
        return NodeState.Active;
    }
    //对某个技能Id 释放他
    private bool CastSpell(int _id)
    {
        // Returns true only when the spell is installed and its cdRts is 0 or less, so the caller
        // can move on to the next id.
        if (!ownerL.InstalledWithIdSpells.ContainsKey(_id))
        {
            return false;
        }
        HKSpellDataL l_spelll = ownerL.InstalledWithIdSpells[_id];
        if (l_spelll != null && l_spelll.cdRts <= 0)
        {
            ownerL.Behavior.CastSpell(l_spelll, null);
            return true;
        }
        return false;
    }
}
