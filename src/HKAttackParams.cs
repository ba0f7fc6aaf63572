using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一次命中的攻击参数：由技能 PackageAttackParams 打包，交给目标 SpriteInjured 结算
/// 受击者按其中的力度、方向、特效、音效、震屏做出受击表现
/// </summary>
public class HKAttackParams
{
    /// <summary>
    /// 攻击者
    /// </summary>
    public HKSpriteL source;
    /// <summary>
    /// 被攻击者
    /// </summary>
    public HKSpriteL target;
    /// <summary>
    /// 造成这次攻击的技能
    /// </summary>
    public HKSpellBaseDataL spellL;
    /// <summary>
    /// 伤害
    /// </summary>
    public HKDamage.DamHandle dam;
    /// <summary>
    /// 击退、击飞、击倒力
    /// </summary>
    public HitForceInfo spellHitInfo;
    /// <summary>
    /// 受击方向
    /// </summary>
    public Vector3 hitDirection;
    /// <summary>
    /// 击退速度与时间
    /// </summary>
    public float hitBackSpeed;
    public float hitBackDuration;
    /// <summary>
    /// 震屏参数 x,y,z 幅度 w 时间
    /// </summary>
    public Vector4 shakeScreenParams;
    public bool IsShakeScreen = true;
    /// <summary>
    /// 受击者是否转向攻击者
    /// </summary>
    public bool isRotationToSource = true;
    /// <summary>
    /// 指定的受击动作，为空时按受击力度选择
    /// </summary>
    public string actionName;
    /// <summary>
    /// 受击特效与音效
    /// </summary>
    public List<HKEffectDataBase> hitEffectDatas;
    public List<HKAudioDataBase> hitAudioDatas;
    /// <summary>
    /// 命中后攻击者回复的血量(吸血)
    /// </summary>
    public int addHP;
}
