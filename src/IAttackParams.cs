using UnityEngine;
using System;
using static HKSpellDefine;

/// <summary>
/// Buff fields are shared by every attack kind below. buffId and buffLevel only take part when
/// isAddBuff is set.
/// </summary>
[Serializable]
public class IAttackParams
{
    /// <summary>
    /// 附加BUFF
    /// </summary>
    public bool isAddBuff;
    /// <summary>
    /// Buff
    /// </summary>
    public int buffId;
    /// <summary>
    /// BUFF等级
    /// </summary>
    public int buffLevel;
}
[Serializable]
public class AttackParamsPhysics : IAttackParams
{
    /// <summary>
    /// 攻击次数
    /// </summary>
    public int attackNumber = 1;
    /// <summary>
    /// 攻击击倒次数
    /// </summary>
    public int attackDownNumber = -1;
}
[Serializable]
public class AttackParamsKeyFrame : IAttackParams
{
    /// <summary>
    /// 重置特技动作的横坐标位移值
    /// 这个值由动画关键字标记，寄生在动画参数里
    /// </summary>
    public string keyFrameBindName;

    /// <summary>
    /// Chooses which of distance, angle, length and width describe the hit area.
    /// </summary>
    public AttackRangeType attackRangeType;
    /// <summary>
    /// 攻击距离
    /// </summary>
    public float attackDistance;
    /// <summary>
    /// 攻击角度
    /// </summary>
    public float attackAngle;
    public float attackLength;
    public float attackWidth;
    /// <summary>
    /// 是否自动选择目标
    /// </summary>
    public bool IsAutoTarget = true;
}
[Serializable]
public class AttackParamsBullet:IAttackParams
{
    /// <summary>
    /// 子弹ID
    /// </summary>
    public int bulletId;

    /// <summary>
    /// 子弹初始偏移
    /// </summary>
    public Vector3 bulletBirthOffset;

    /// <summary>
    /// 延迟发射
    /// </summary>
    public float delayTime;
    /// <summary>
    /// 子弹绑定的节点名
    /// </summary>
    public string birthBindName;

    /// <summary>
    /// 子弹角度
    /// </summary>
    public float angle;
    /// <summary>
    /// 是否始终指向目标
    /// </summary>
    public bool rotationTarget;
    /// <summary>
    /// 是否子弹穿透
    /// </summary>
    public bool penetrate;
    /// <summary>
    /// 子弹飞行类型
    /// </summary>
    public HKBulletMove.BulletFlyType bulletFlyType;

    /// <summary>
    /// 攻击范围的类型
    /// </summary>
    public AttackRangeType attackRangeType;
    /// <summary>
    /// 攻击距离
    /// </summary>
    public float attackDistance;
    /// <summary>
    /// 攻击角度
    /// </summary>
    public float attackAngle;
    /// <summary>
    /// 攻击宽度
    /// </summary>
    public float attackWidth;

    /// <summary>
    /// 贝塞尔曲线是否随机轨迹
    /// </summary>
    public bool isRandomBezier=false;
    /// <summary>
    /// 贝塞尔曲线是否被攻击目标决定
    /// </summary>
    public bool isRandomTarget = false;
    /// <summary>
    /// 贝塞尔随机角度
    /// </summary>
    public float bezierAngle = 0;
    /// <summary>
    /// 贝塞尔第一节点噪音
    /// </summary>
    public float bezierPeak1;
    /// <summary>
    /// 贝塞尔第二节点噪音
    /// </summary>
    public float bezierPeak2 = 0.5f;
    /// <summary>
    /// 贝塞尔曲线的高度
    /// </summary>
    public float bezierHeight = 2f;
    /// <summary>
    /// 持续对目标发射子弹的次数
    /// </summary>
    public int attackCount;
    /// <summary>
    /// 是否范围伤害
    /// </summary>
    public bool isSplashDamage;
    /// <summary>
    /// 范围伤害半径
    /// </summary>
    public float splashDamageRadius;

}
/// <summary>
/// Parameters for a spawner attack: which child to make and a cap on how many.
/// </summary>
[Serializable]
public class AttackParamsMother : IAttackParams
{
    public int childId;
    public int subMaxNumber;
}
[Serializable]
public class AttackParamsInterval : IAttackParams
{
    /// <summary>
    /// 攻击间隔时间
    /// </summary>
    public float intervalTime = 0.15f;

    /// <summary>
    /// Only the CustomTime value makes CustomTimeType return true.
    /// </summary>
    public SpellIntervalTimeType intervalTimeType;

    public float durationTime;
    /// <summary>
    /// 是否是范围伤害
    /// </summary>
    public bool isRangeHurt = true;
    /// <summary>
    /// 最大伤害目标个数
    /// </summary>
    public int maxHurtNumber = -1;
    /// <summary>
    /// 击倒伤害目标个数
    /// </summary>
    public int hitdownHurtNumber = -1;

    public AttackRangeType attackRangeType;
    /// <summary>
    /// 攻击距离
    /// </summary>
    public float attackDistance;
    /// <summary>
    /// 攻击角度
    /// </summary>
    public float attackAngle;
    public float attackLength;
    public float attackWidth;
    /// <summary>
    /// 获取目标的参考(绑点)
    /// 比如冲锋攻击
    /// 怪物有洗脑打法，如果针对自己做伤害，会导致主人发出攻击的怪物伤害自己
    /// </summary>
    public string hurtCenterName = string.Empty;

    /// <summary>
    /// 是否自动选择目标
    /// </summary>
    public bool IsAutoTarget = true;

    /// <summary>
    /// Lets callers test for the CustomTime setting without comparing the enum themselves.
    /// </summary>
    public bool CustomTimeType() { return intervalTimeType == SpellIntervalTimeType.CustomTime; }
}
/// <summary>
/// Stands alone rather than deriving from IAttackParams, so it carries no buff fields. The defaults
/// give a small shake lasting 0.08 seconds.
/// </summary>
[Serializable]
public class AttackParamsShakeScreen
{
    /// <summary>
    /// 是否只有受击次触发
    /// </summary>
    public bool HitTrigger;
    /// <summary>
    /// x轴抖动
    /// </summary>
    public float x = 0.08f;
    /// <summary>
    /// y轴抖动
    /// </summary>
    public float y = 0.12f;
    /// <summary>
    /// z轴抖动
    /// </summary>
    public float z = 0.08f;
    /// <summary>
    /// 抖动持续时间
    /// </summary>
    public float duration = 0.08f;
}
