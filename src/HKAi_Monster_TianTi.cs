/*
 * Wraps the shared PVP node for a ladder battle unit. On entry it turns toward lookPoint and adds
 * HKAi_SpritePVP, then each tick it runs that child only while HKLadderManager.isStart is set.
 */
using UnityEngine;

/// <summary>
/// 天梯(竞技场)战斗单位的AI, 佣兵、玩家和变身共用: 出生时转向对方核心, 之后自动寻找最近的敌人战斗
/// (对方核心在其单位全部阵亡前带 Banlock, 不会被选中). HKLadderManager.isStart 为 false 时(倒计时前,
/// 战斗结束后)不行动.
/// </summary>
public class HKAi_Monster_TianTi : HKAiGroupNode
{
    private Vector3 lookPoint;

    public HKAi_Monster_TianTi(HKSpriteL _spriteL, Vector3 _lookPoint) : base(_spriteL)
    {
        lookPoint = _lookPoint;
    }

    public override string GetName()
    {
        return "天梯战斗单位AI";
    }

    public override void Enter()
    {
        base.Enter();
        ownerL.Behavior.Rotate(lookPoint);
        AddSubNode(new HKAi_SpritePVP(ownerL));
        currentNodeState = NodeState.Active;
    }

    public override NodeState Process()
    {
        if (!HKLadderManager.isStart)
        {
            return NodeState.Active;
        }
        // The child's result is ignored and Active is returned in every case, so this node never
        // ends on its own.
        base.Process();
        return NodeState.Active;
    }
}
