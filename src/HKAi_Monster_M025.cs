/*
 * Runs a boss with three spells that Enter installs and caches by id. On each ready frame, Process
 * casts 5048 if the target is within its attack distance. Otherwise it turns toward the target and
 * casts 5047, whose completion sets needMove. While needMove is set, the next idle frame starts a
 * random run forward or backward, and needMove clears 2 seconds later.
 */
using UnityEngine;


/// <summary>
/// 奎罗Ai
/// </summary>
public class HKAi_Monster_M025:HKAiGroupNode
{
    private HKSpellDataL Spell_5047 = null;
    private HKSpellDataL Spell_5048 = null;
    private HKSpellDataL Spell_5050 = null;


    /// <summary>
    /// 走动状态
    /// </summary>
    private bool needMove = false;

    public HKAi_Monster_M025(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {

    }

    public override string GetName()
    {
        return "奎罗奎特BOSS";
    }
    public override void Enter()
    {
        base.Enter();

        // All spells are unloaded first so that only the three spells below are installed
        // afterwards.
        ownerL.UnloadAllSpell();
        // 技能1
        ownerL.LearnAndInstallByid(5047, 1);
        // 技能2
        ownerL.LearnAndInstallByid(5048, 1);
        // 技能6
        ownerL.LearnAndInstallByid(5050, 1);

        // Caching the spells right after installing them lets Process use them without looking
        // them up each frame.
        Spell_5047 = ownerL.InstalledWithIdSpells[5047];
        Spell_5048 = ownerL.InstalledWithIdSpells[5048];
        Spell_5050 = ownerL.InstalledWithIdSpells[5050];

    }

    public override NodeState Process()
    {
        if (!ownerL.IsRunOrIdle())
        {
            return NodeState.Active;
        }
        if (needMove)
        {
            // Acting only when idle means the random step and its 2-second timer start once. Once
            // the sprite is running, this branch just returns.
            if (ownerL.IsIdle())
            {
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2f, () =>
                {
                    needMove = false;
                });
                if (Random.Range(0f, 1f) > 0.5f)
                    ownerL.Run();
                else
                    ownerL.RunBack(0.5f);
            }
            return NodeState.Active;
        }


        // The radar runs only outside the move phase, so the target is refreshed only when the
        // boss is free to attack.
        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.雷达).Process();
        // Wait until the radar has left a target before attacking or turning towards it.
        if (ownerL.Behavior.targetSpriteL == null)
        {
            return NodeState.Active;
        }
        // 当玩家在2技能的攻击距离内时，释放2技能
        if (ownerL.Behavior.toTargetDostamce < Spell_5048.Data.spell_attack_distance)
        {
            ownerL.Behavior.CastSpell(Spell_5048);
            return NodeState.Active;
        }

        ownerL.Behavior.Rotate(ownerL.Behavior.targetSpriteL.HKTransform, 0.1f);
        ownerL.Behavior.CastSpell(Spell_5047, () =>
        {
            needMove = true;
        });


        return NodeState.Active;
    }
}
