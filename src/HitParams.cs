using UnityEngine;
using System;

/// <summary>
/// Movement applied to a struck target. The speed and duration given are the target's.
/// </summary>
[Serializable]
public class IHitParams
{
    /// <summary>
    /// 移动速度
    /// </summary>
    public float speed;
    /// <summary>
    /// 持续时间
    /// </summary>
    public float duration;
    /// <summary>
    /// 移动方向
    /// </summary>
    public HKSpellDefine.SpellHitDirection direction;

    public HKSpellDefine.HitMoveType hitMoveTyp;
}
/// <summary>
/// These default forces apply whenever a field is not set from data.
/// </summary>
[Serializable]
public class HitForceInfo
{
    /// <summary>
    /// 击退力
    /// </summary>
    public float hitForce = 10;
    /// <summary>
    /// 击飞力
    /// </summary>
    public float hitBackForce = 10;
    /// <summary>
    /// 击倒力
    /// </summary>
    public float hitDownForce = 9f;
}
