/*
 * Runs a two-phase boss. In phase one (lv 1) it has spells 5054 and 5055 and delegates to an
 * HKAi_BattleBehavior sub-node. The health event at 0.5 removes the sub-nodes, plays a head-bound
 * effect, reinstalls the spells with 5053 added, caches all three and sets lv to 2. In phase two,
 * Process runs the radar and then Lv2, a small state machine. From Idle it picks a spell by
 * distance; after 5054 completes it moves to Shoot1 and then fires 5053 twice, chained through
 * completion callbacks, before returning to Idle.
 */
using UnityEngine;


public class HKAi_Monster_M026:HKAiGroupNode
{
    enum Lv2State
    {
        Idle,
        Shoot1,
        Shoot2,
    }

    private int lv = 0;
    private HKSpellDataL Spell_5055 = null;
    private HKSpellDataL Spell_5053 = null;
    private HKSpellDataL Spell_5054 = null;
    /// <summary>
    /// Defaults to Idle, the first enum member, so phase two starts by choosing a spell by
    /// distance.
    /// </summary>
    private Lv2State Lv2state;

    public HKAi_Monster_M026(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {

    }
    public override void Enter()
    {
        base.Enter();
        ownerL.installedWithActionNameHashSpells.Clear();
        ownerL.LearnAndInstallByid(5054, 1);
        ownerL.LearnAndInstallByid(5055, 1);

        // Set before the health callback is registered; lv is 1 until the callback runs.
        lv = 1;
        AddSubNode(new HKAi_BattleBehavior(ownerL));

        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值).AddEvent(0.5f,()=> {
            RemoveAllSubNodes();
            lv = 2;

            HKEffectDataBase effectData = new HKEffectDataBase()
            {
                path = "FX/CH/CH_M026/FX_CH_M026_Idle2",
                bindName = "Bip01 Head",
                effectBindPosType = EffectBindPosType.BindName,

            };
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectData,ownerL.gameObject);
            // 当前乌鸦形状下技能
            ownerL.installedWithActionNameHashSpells.Clear();
            ownerL.LearnAndInstallByid(5054, 1);
            ownerL.LearnAndInstallByid(5055, 1);
            ownerL.LearnAndInstallByid(5053, 1);

            foreach (var item in ownerL.InstalledWithActionNameHashSpells.Values)
            {
                if (item.Data.id == 5054)
                {
                    Spell_5054 = item;
                }
                if (item.Data.id == 5055)
                {
                    Spell_5055 = item;
                }
                if (item.Data.id == 5053)
                {
                    Spell_5053 = item;
                }
            }

        });

    }
    public override NodeState Process()
    {
        // Every step, including both phases, waits until the sprite is running or idle, so each
        // cast starts after the previous action has finished.
        if (!ownerL.IsRunOrIdle())
        {
            return NodeState.Active;
        }
        if (lv == 1)
        {
            var res = base.Process();
            return NodeState.Active;
        }
        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.雷达).Process();
        Lv2();
        return NodeState.Active;
    }

    /// <summary>
    ///  2级处理逻辑
    /// </summary>
    void Lv2()
    {
        if(Lv2state == Lv2State.Idle)
        {
            // 当距离<5时，释放3技能
            if (ownerL.Behavior.toTargetDostamce <= Spell_5055.Data.spell_attack_distance)
            {
                ownerL.Behavior.CastSpell(Spell_5055);
            }
            // 当距离> 5m时，释放4技能
            else if (ownerL.Behavior.toTargetDostamce <= Spell_5054.Data.spell_attack_distance)
            {
                ownerL.Behavior.CastSpell(Spell_5054, delegate { Lv2state = Lv2State.Shoot1; });
            }
            // 当距离 > 15m时，跑台到玩家附近
            else if (ownerL.Behavior.targetSpriteL != null)
            {
                ownerL.Behavior.Rotate(ownerL.Behavior.targetSpriteL.HKTransform, 1);
                ownerL.Run();
            }
        }
      
        else if(Lv2state == Lv2State.Shoot1)
        {
            // Each completion callback advances the state, so the second 5053 shot starts only
            // after the first one finishes.
            ownerL.Behavior.CastSpell(Spell_5053, delegate { Lv2state = Lv2State.Shoot2; });

        }
        // This is a separate if rather than else-if, so the Shoot2 check also runs on a frame that
        // began in Shoot1.
        if (Lv2state == Lv2State.Shoot2)
        {
            ownerL.Behavior.CastSpell(Spell_5053,delegate { Lv2state = Lv2State.Idle; });

        }
     

    }
}
