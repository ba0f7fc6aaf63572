/*
 * Runs a boss in phases tracked by Lv. Enter installs spells 5043, 5044 and 5046 and adds a
 * battle-behavior sub-node. It also registers a callback at 0.5 on the health perception node,
 * which reinstalls spells including 5045, caches that spell in Spell_5045 and sets Lv to 2. Until
 * then, Process only runs the radar and the base group node. After that, Process cycles Lv through
 * 2, 3, 4, 3 and back to 2, with 3-second delayed callbacks moving it on.
 */
using UnityEngine;

/// <summary>
/// 嗜血乌鸦ai
/// </summary>
public class HKAi_Monster_M017:HKAiGroupNode
{
    /// <summary>
    /// Starts at 0 and becomes 2 only inside the health callback, so the values 3 and 4 appear only
    /// after the phase change.
    /// </summary>
    private int Lv = 0;
    // 血量降低后，获得的技能
    private HKSpellDataL Spell_5045 = null;
    public HKAi_Monster_M017(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {

    }

    public override string GetName()
    {
        return "嗜血乌鸦BOSSAI";
    }
    public override void Enter()
    {
        base.Enter();
        ownerL.installedWithActionNameHashSpells.Clear();
        // 学习1技能
        ownerL.LearnAndInstallByid(5043, 1);
        // 学习7技能
        ownerL.LearnAndInstallByid(5044, 1);
        // 学习9技能
        ownerL.LearnAndInstallByid(5046, 1);
        AddSubNode(new HKAi_BattleBehavior(ownerL));

        // 当生命值低于50%时，learn10技能，install10技能
        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值).AddEvent(0.5f, () =>
        {
            // 当前乌鸦形状下技能
            ownerL.installedWithActionNameHashSpells.Clear();
            ownerL.LearnAndInstallByid(5044, 1);
            ownerL.LearnAndInstallByid(5046, 1);
            ownerL.LearnAndInstallByid(5045, 1);

            // Finds the spell instance for id 5045 among the installed spells. If several entries
            // match, the last one wins; if none match, Spell_5045 stays null.
            foreach (var item in ownerL.InstalledWithActionNameHashSpells.Values)
            {
                if (item.Data.id == 5045)
                {
                    Spell_5045 = item;
                }
            }

            Lv = 2;
        });
    }

    public override NodeState Process()
    {
        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.雷达).Process();
        if (Lv == 2)
        {
            // While the sprite is doing anything other than running or idling, phase two holds
            // here without changing Lv.
            if (!ownerL.IsRunOrIdle())
            {
                return NodeState.Active;
            }
            // 当锁定到玩家时
            if (ownerL.Behavior.targetSpriteL != null)
            {
                // Only the 4 to 8 band triggers repositioning. At distance 6 it turns toward the
                // target, steps forward or back, and sets Lv to 3, which becomes 4 three seconds
                // later. At distances 3 or 9 the base group node handles the frame instead.
                if (ownerL.Behavior.toTargetDostamce > 4 && ownerL.Behavior.toTargetDostamce < 8)
                {
                    ownerL.Behavior.Rotate(ownerL.Behavior.targetSpriteL.HKTransform, 0.5f);
                    // 50%随机的前进和后退                    
                    if (Random.Range(0f, 1f) > 0.5f)
                        ownerL.Run();
                    else
                        ownerL.RunBack(0.5f);
                    Lv = 3;
                    HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(3, () =>
                    {
                        Lv = 4;
                    });
                }
                else
                {
                    base.Process();
                }


                return NodeState.Active;
            }
        }
        // Lv 3 is a pure wait state that lasts until a delayed callback changes it.
        if (Lv == 3)
        {
            return NodeState.Active;
        }
        if (Lv == 4)
        {
            // Lv is set to 3 before the cast, so the following frames wait. The 3-second return to
            // Lv 2 below is scheduled on every frame that reaches this branch.
            if (ownerL.IsRunOrIdle())
            {
                Lv = 3;
                ownerL.Behavior.CastSpell(Spell_5045, () =>
                {
                });
            }


            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(3, () =>
            {
                Lv = 2;
            });
            return NodeState.Active;
        }

        // Also reached at Lv 2 when no target is locked, because the Lv 3 and Lv 4 checks above do
        // not match.
        base.Process();
        return NodeState.Active;
    }
}
