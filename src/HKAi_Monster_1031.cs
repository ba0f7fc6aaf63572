/*
 * Gives monster 1031 a final skill at low health. Enter adds an HKAi_BattleBehavior and a health
 * perception event at 0.1 that only raises needBang. After that, on each tick where the monster is
 * running or idle, Process removes the behaviour and learns spell 5118. It then adds the Banlock
 * disable action and casts the spell.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/********************************************************************
	created:	2018/8/27 17:07:20
	file base:	HKAi_Monster_1031
	file ext:	cs
	
	purpose:	【节点：】 1031 自定义AI
*********************************************************************/
public class HKAi_Monster_1031 : HKAiGroupNode
{
    private HKSpellDataL Spell_5118;
    private bool needBang = false;

    public HKAi_Monster_1031(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }

    public override void Enter()
    {
        base.Enter();
        AddSubNode(new HKAi_BattleBehavior(ownerL));
        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值).AddEvent(0.1f, () =>
        {
            needBang = true;
        });
    }

    public override NodeState Process()
    {
        //只有怪物死亡或者 待机时才会有后续执行
        if (!ownerL.IsRunOrIdle())
        {
            return NodeState.Active;
        }
        // Until the health event fires, the battle behaviour sub-node does all the work.
        if (!needBang)
        {
            return base.Process();
        }
        // needBang stays true, so this branch runs again on every later tick where the monster is
        // running or idle.
        RemoveAllSubNodes();

        ownerL.LearnAndInstallByid(5118, 1);
        foreach (var bbd in ownerL.InstalledWithActionNameHashSpells.Values)
        {
            if (bbd.Data.id == 5118)
            {
                Spell_5118 = bbd;
            }
        }
        // The cast is skipped when 5118 is not found after learning; the node still reports
        // Active.
        if (Spell_5118 != null && ownerL.Behavior != null)
        {
            ownerL.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
            ownerL.Behavior.CastSpell(Spell_5118, () =>
            {
            });
        }
        return NodeState.Active;
    }
}
