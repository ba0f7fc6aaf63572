/*
 * Runs a two-phase boss. Phase one runs the battle sub-node with 5132 and 5133, where 5133's
 * NextSpellDic holds only 5132. The health event at 0.5 removes the sub-nodes, reinstalls 5134,
 * 5133 and 5135, caches them and sets Lv to 2. In phase two, each ready frame randomly chooses
 * whether 5133 or 5134 follows 5135. It then picks a spot near the target, stores it in the toPos
 * of the HKSpell_5135 instance and casts 5135. The cast's completion sets hasMove, which blocks
 * Process for 1.5 seconds.
 */
using UnityEngine;


/// <summary>
/// 电神Ai
/// </summary>
public class HKAi_Monster_M038:HKAiGroupNode
{
    // 1普通，2狂暴
    int Lv = 0;
    /// <summary>
    /// 走动中，走动中只能走动，不能做其他的事情，避免给玩家反应时间
    /// </summary>
    private bool hasMove = false;
    // 血量降低后，获得的技能
    private HKSpellDataL Spell_5134 = null;
    private HKSpellDataL Spell_5133 = null;
    private HKSpellDataL Spell_5135 = null;
    private float FindTime = 0;
    public HKAi_Monster_M038(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }

    public override string GetName()
    {
        return "电神";
    }
    public override void Enter()
    {
        // Spells and the health callback are set up before base.Enter, which is called at the end
        // of this method.
        ownerL.UnloadAllSpell();
        // 未触发狂暴技能
        ownerL.LearnAndInstallByid(5132, 1);
        ownerL.LearnAndInstallByid(5133, 1);
        Lv = 1;
        // 强制加上释放
        ownerL.InstalledWithIdSpells[5133].Data.NextSpellDic.Clear();
        ownerL.InstalledWithIdSpells[5133].Data.NextSpellDic.Add(5132, 1);

        AddSubNode(new HKAi_BattleBehavior(ownerL));


        // 当生命值低于50%时，
        // learn技能，install技能
        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值).AddEvent(0.5f, () =>
        {
            RemoveAllSubNodes();
            ownerL.UnloadAllSpell();
            // 当前电神的技能
            ownerL.LearnAndInstallByid(5134, 1);
            ownerL.LearnAndInstallByid(5133, 1);
            ownerL.LearnAndInstallByid(5135, 1);

            foreach (var item in ownerL.InstalledWithActionNameHashSpells.Values)
            {
                if (item.Data.id == 5134)
                {
                    Spell_5134 = item;
                }
                if (item.Data.id == 5133)
                {
                    Spell_5133 = item;
                }
                if (item.Data.id == 5135)
                {
                    Spell_5135 = item;
                }
            }

            Lv = 2;
        });

        base.Enter();
    }
    public override NodeState Process()
    {
        // Any Lv other than 2 hands the whole frame to the group node and its battle sub-node.
        if (Lv != 2)
        {
            return base.Process();
        }


        if (!ownerL.IsRunOrIdle())
        {
            return NodeState.Active;
        }

        if (hasMove)
        {
            return NodeState.Active;
        }
        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.雷达).Process();

        // 当lockTarget死亡时，停止运行
        if (ownerL.Behavior.targetSpriteL == null)
        {
            return NodeState.Active;
        }

        // 如果调整走动方向
        if (Random.Range(0f, 1f) > 0.5f)
        {
            // Rewriting 5135's NextSpellDic on each decision picks the spell that follows it. A
            // roll above 0.5 gives 5133; otherwise it gives 5134.
            ownerL.InstalledWithIdSpells[5135].Data.NextSpellDic.Clear();
            ownerL.InstalledWithIdSpells[5135].Data.NextSpellDic.Add(5133, 1);
        }
        else
        {
            ownerL.InstalledWithIdSpells[5135].Data.NextSpellDic.Clear();
            ownerL.InstalledWithIdSpells[5135].Data.NextSpellDic.Add(5134, 1);
        }
        // Uses the overload that returns the list directly and takes the first entry, so it needs
        // at least one position.
        var posese = HKFindTools.GetPosInRangeBySpriteMove(ownerL.Behavior.targetSpriteL.HKTransform.position, 5, 2, 1);
        var pos = posese[0];
        pos.y += 0.2f;
        (Spell_5135 as HKSpell_5135).toPos = pos;
        ownerL.Behavior.CastSpell(Spell_5135, () =>
        {
            hasMove = true;
            // hasMove is set only when 5135 completes, and clears 1.5 seconds later.
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1.5f, () =>
            {
                hasMove = false;
            });
        });
        return NodeState.Active;
    }
}
