/*
 * Runs a boss with a Normal state and a KuangBao1 state. Enter installs 5110 and 5107 and
 * registers a health event at 0.5 that adds 5109 and 5111 and switches to KuangBao1. Process waits
 * while the sprite is busy, runs the radar and returns if there is no target. Otherwise it
 * recomputes the distance to the target and dispatches to the handler for the current state. Both
 * handlers split at a distance of 5.
 */
using UnityEngine;


/// <summary>
/// 电池狂人
/// </summary>
public class HKAi_Monster_M036_JY:HKAiGroupNode
{
    enum MonsterState
    {
        Normal,
        KuangBao1,
        KuangBao2
    }

    private MonsterState currentState;
    public HKAi_Monster_M036_JY(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }
    public override void Enter()
    {
        base.Enter();

        // Checked after base.Enter; the spells are reset only if the node state is still Idle at
        // that point.
        if (currentNodeState == NodeState.Idle)
        {
            ownerL.UnloadAllSpell();
            ownerL.LearnAndInstallByid(5110, 1);
            ownerL.LearnAndInstallByid(5107, 1);
        }

        currentState = MonsterState.Normal;

        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值).AddEvent(0.5f, () =>
        {
            ownerL.LearnAndInstallByid(5109, 1);
            ownerL.LearnAndInstallByid(5111, 1);
            currentState = MonsterState.KuangBao1;
        });
    }
    public override NodeState Process()
    {
        if (!ownerL.IsRunOrIdle())
        {
            return NodeState.Active;
        }
        ownerL.Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.雷达).Process();
        if (ownerL.Behavior.targetSpriteL == null)
        {
            return NodeState.Active;
        }

        if (ownerL.Behavior.targetSpriteL != null)
        {
            // Recomputed each frame from both transforms, so the 5-unit thresholds below compare
            // against current positions.
            ownerL.Behavior.toTargetDostamce = Vector3.Distance(ownerL.HKTransform.position, ownerL.Behavior.targetSpriteL.HKTransform.position);
        }

        if (currentState == MonsterState.Normal)
        {
            Normal();
        }

        if (currentState == MonsterState.KuangBao1)
        {
            Lv2Proc();
        }
        return NodeState.Active;
    }


    void Normal()
    {
        // Example: at 7 it casts 5107, at 3 it casts 5110, and at exactly 5.0 both comparisons
        // fail, so it runs toward the target.
        if (ownerL.Behavior.toTargetDostamce > 5)
        {
            var spell = ownerL.InstalledWithIdSpells[5107];
            // Each cast happens only if the id lookup returns a spell.
            if (spell != null)
            {
                ownerL.Behavior.Rotate(ownerL.Behavior.targetSpriteL.HKTransform, 0.1f);
                ownerL.Behavior.CastSpell(spell);
            }
        }
        else if (ownerL.Behavior.toTargetDostamce < 5)
        {
            var spell = ownerL.InstalledWithIdSpells[5110];
            if (spell != null)
            {
                ownerL.Behavior.Rotate(ownerL.Behavior.targetSpriteL.HKTransform, 0.1f);
                ownerL.Behavior.CastSpell(spell);
            }
        }
        else
        {
            ownerL.Run();
            ownerL.Behavior.Rotate(ownerL.Behavior.targetSpriteL.HKTransform, 0.1f);
        }
    }
    /// <summary>
    /// 狂暴1级逻辑
    /// </summary>
    void Lv2Proc()
    {
        // In KuangBao1, 5109 replaces 5107 beyond 5 units. At exactly 5 this handler does nothing
        // that frame.
        if (ownerL.Behavior.toTargetDostamce > 5)
        {
            var spell = ownerL.InstalledWithIdSpells[5109];
            if (spell != null)
            {
                ownerL.Behavior.Rotate(ownerL.Behavior.targetSpriteL.HKTransform, 0.1f);
                ownerL.Behavior.CastSpell(spell);
            }
        }
        else if (ownerL.Behavior.toTargetDostamce < 5)
        {
            var spell = ownerL.InstalledWithIdSpells[5110];
            if (spell != null)
            {
                ownerL.Behavior.Rotate(ownerL.Behavior.targetSpriteL.HKTransform, 0.1f);
                ownerL.Behavior.CastSpell(spell);
            }
        }
    }
}
