/*
 * Runs a boss that chains spells by editing the NextSpellDic of installed spell data. Enter
 * installs 5103 and 5105; the health event at 0.5 adds 5106 and sets lv to 2. At lv 1, it casts
 * 5103 within 4 units and otherwise turns and runs toward the target. After the phase change,
 * Process alternates between lv 2 and lv 3. lv 2 casts 5106, and lv 3 casts either 5103 or 5105 at
 * random within 5 units. Each step runs only when the sprite is running or idle.
 */
using UnityEngine;



/// <summary>
/// 电池狂人
/// </summary>
public class HKAi_Monster_M037:HKAiGroupNode
{
    int lv = 1;

    public HKAi_Monster_M037(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }

    public override string GetName()
    {
        return "电池狂人BOSSAI";
    }
    public override void Enter()
    {
        base.Enter();
        ownerL.installedWithActionNameHashSpells.Clear();
        // 学习技能w1
        ownerL.LearnAndInstallByid(5103, 1);
        
        // 学习技能s2
        ownerL.LearnAndInstallByid(5105, 1);
        // This leaves 5105 as the only entry in 5103's NextSpellDic and empties 5105's, so the
        // chain from 5103 ends at 5105.
        ownerL.InstalledWithIdSpells[5103].Data.NextSpellDic.Clear();
        ownerL.InstalledWithIdSpells[5103].Data.NextSpellDic.Add(5105, 1);
        ownerL.InstalledWithIdSpells[5105].Data.NextSpellDic.Clear();
        lv = 1;

        // 当生命值低于50%时，learn技能，install技能
        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值).AddEvent(0.5f, () =>
        {
            lv = 2;
            ownerL.LearnAndInstallByid(5106, 1);
            ownerL.InstalledWithIdSpells[5106].Data.NextSpellDic.Clear();
            // Makes 5103 the only entry in 5106's NextSpellDic.
            ownerL.InstalledWithIdSpells[5106].Data.NextSpellDic.Add(5103, 1);
        });
    }

    public override NodeState Process()
    {

        if (!ownerL.IsRunOrIdle())
        {
            return NodeState.Active;
        }
        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.雷达).Process();

        // 当lockTarget死亡时，停止运行
        if (ownerL.Behavior.targetSpriteL == null)
        {
            // When the target is lost, a running boss is stopped so it does not keep moving.
            if (ownerL.IsRun())
            {
                ownerL.Idle();
            }

            return NodeState.Active;
        }

        if (lv == 1)
        {
            // 当玩家在>4m时，跑到怪物1技能所需距离内
            if (ownerL.Behavior.toTargetDostamce < 4)
            {
                ownerL.Behavior.CastSpell(ownerL.InstalledWithIdSpells[5103]);
            }
            else
            {
                ownerL.Behavior.Rotate(ownerL.Behavior.targetSpriteL.HKTransform, 0.1f);
                ownerL.Run();
            }

            return NodeState.Active;
        }
        if (lv == 2)
        {
            ownerL.Behavior.CastSpell(ownerL.InstalledWithIdSpells[5106]);
            lv = 3;
            return NodeState.Active;
        }
        if (lv == 3)
        {
            if (ownerL.Behavior.toTargetDostamce < 5)
            {
                // A roll above 0.5 casts 5103; anything else, including exactly 0.5, casts 5105.
                if (Random.Range(0f, 1f) > 0.5f)
                {
                    ownerL.Behavior.CastSpell(ownerL.InstalledWithIdSpells[5103]);
                }
                else
                {
                    ownerL.Behavior.CastSpell(ownerL.InstalledWithIdSpells[5105]);
                }
            }
            // lv returns to 2 even when the target is out of range, so the next ready frame casts
            // 5106 again.
            lv = 2;
            return NodeState.Active;
        }

        return base.Process();
    }
}
