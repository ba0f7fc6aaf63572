using UnityEngine;

/// <summary>
/// 组合：徘徊
/// For a melee owner already inside its attack radius: attacks when public_cd allows; otherwise
/// backs off (ai type 4) when closer than minAttackDistance, or sidesteps (ai type 5); with
/// neither it waits idle. Completes when its child does.
/// </summary>
public class HKAi_Linger : HKAiGroupNode
{
    public HKAi_Linger(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }

    public override string GetName()
    {
        return HKAINODENAMES.Linger;
    }

    public override void Enter()
    {
        HKAi_Behavior behavior = ownerL.Behavior;
        if (behavior.CanAttack())
        {
            AddSubNode(new HKAi_NormalAttack(ownerL));
        }
        else if (behavior.isBack && behavior.toTargetDostamce < behavior.minAttackDistance)
        {
            AddSubNode(new HKAi_Back(ownerL));
        }
        else if (behavior.isLinger)
        {
            AddSubNode(new HKAi_Translation(ownerL, Random.Range(0, 2) == 0));
        }
        else if (!ownerL.IsIdle())
        {
            ownerL.Idle();
        }
        base.Enter();
        currentNodeState = NodeState.Active;
    }

    public override NodeState Process()
    {
        if (ownerL.Behavior.targetSpriteL == null || ownerL.Behavior.targetSpriteL.HKTransform == null)
        {
            RemoveAllSubNodes();
            return NodeState.Failed;
        }
        return base.Process();
    }
}
