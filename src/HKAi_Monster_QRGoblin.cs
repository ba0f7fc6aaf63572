using UnityEngine;

/// <summary>
/// 组合：奎罗米特哥布林逃跑 (QRTrigger_GoblinRunaway 刷出的哥布林)
/// Never attacks: it keeps running between the board tiles (0..19, the tiles it spawns on). Each
/// time it arrives it picks the next tile, the farthest from the hero among a few random ones.
/// </summary>
public class HKAi_Monster_QRGoblin : HKAiGroupNode
{
    //每次挑选目标格子时随机取的格子数
    private const int CandidateNum = 3;

    public HKAi_Monster_QRGoblin(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }

    public override string GetName()
    {
        return "组合：哥布林逃跑";
    }

    public override void Enter()
    {
        base.Enter();
        currentNodeState = NodeState.Active;
    }

    public override NodeState Process()
    {
        if (ownerL == null || ownerL.HKTransform == null || ownerL.IsDead())
        {
            return NodeState.Failed;
        }
        // Still running to the last chosen tile.
        if (base.Process() == NodeState.Active)
        {
            return NodeState.Active;
        }
        Vector3 pos;
        if (GetFleePos(out pos))
        {
            AddSubNode(new HKAi_MoveToPos(ownerL, pos));
        }
        return NodeState.Active;
    }

    /// <summary>
    /// 随机取几个格子, 选离主角最远的一个; 没有主角时取第一个
    /// </summary>
    private bool GetFleePos(out Vector3 _pos)
    {
        _pos = Vector3.zero;
        bool found = false;
        float best = -1f;
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        for (int i = 0; i < CandidateNum; i++)
        {
            QueRomitTrap trap = HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().GetTrap(Random.Range(0, 20));
            if (trap == null)
            {
                continue;
            }
            Vector3 tilePos = trap.transform.position;
            float distance = (hero == null || hero.HKTransform == null) ? 0f : Vector3.Distance(hero.HKTransform.position, tilePos);
            if (distance > best)
            {
                best = distance;
                _pos = tilePos;
                found = true;
            }
        }
        return found;
    }
}
