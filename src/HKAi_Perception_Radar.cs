using UnityEngine;

/// <summary>
/// 感知:雷达
/// Keeps the behaviour's target: a dead, hidden or vanished target is dropped, and with none the
/// nearest enemy within RadarRange is taken through the hatred system. Also refreshes
/// toTargetDostamce.
/// </summary>
public class HKAi_Perception_Radar : HKAiPerceptionNode
{
    /// <summary>
    /// 索敌半径 (no table field holds it).
    /// </summary>
    public const float RadarRange = 15f;

    public HKAi_Perception_Radar(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }

    public override string GetName()
    {
        return "感知:" + PerceptionType.雷达;
    }

    public override NodeState Process()
    {
        if (ownerL == null || ownerL.HKTransform == null || ownerL.Behavior == null)
        {
            return NodeState.Active;
        }
        HKAi_Behavior behavior = ownerL.Behavior;
        HKSpriteL target = behavior.targetSpriteL;
        if (target != null && (target.HKTransform == null || target.IsDead() || !target.isShow))
        {
            behavior.Hatred.ChangeTarget(null);
            target = null;
        }
        if (target == null)
        {
            target = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByTransformWithOne(ownerL.HKTransform, RadarRange, 180f, ownerL, HKSpriteDefine.HKSpritePower.Enemy);
            if (target != null)
            {
                Log("雷达发现目标:" + target.Data.m_name_i18n);
                behavior.Hatred.ChangeTarget(target);
            }
        }
        if (target != null)
        {
            behavior.toTargetDostamce = Vector3.Distance(ownerL.HKTransform.position, target.HKTransform.position);
        }
        return base.Process();
    }
}
