/*
 * Fires this trap as a moving projectile: every AttackSpanTime seconds Update calls PlayTrap,
 * which plays the first unit, waits ShootDeley, then plays the second unit if there are exactly
 * two and opens the attack phase for FlyTime seconds. During that phase Update moves the transform
 * by FlyDirector each second and OnTriggerEnter hits each object once through mAction. When the
 * phase ends the trap jumps back to its saved start position and its hit list is cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AOE机关《 周期性喷射》
/// </summary>
public class HKSceneTrap_RepeatedlyShoot : HKSceneTrapBase
{
    /// <summary>
    /// 能否开始攻击
    /// </summary>
    private bool isCanAttack;

    /// <summary>
    /// 上次攻击时间
    /// </summary>
    private float LastAttackTime;

    /// <summary>
    /// 机关参数
    /// </summary>
    private MyParam mParam;

    /// <summary>
    /// 喷射初始位置
    /// </summary>
    private Vector3 oldPos;

    /// <summary>
    /// 已经攻击的对象
    /// </summary>
    private readonly List<GameObject> hasAttack = new List<GameObject>();

    /// <summary>
    /// 已经造成伤害的记录
    /// </summary>
    public List<GameObject> HasAttackObjects = new List<GameObject>();

    [SerializeField]
    private class MyParam
    {
        /// <summary>
        /// 攻击间隔
        /// </summary>
        public double AttackSpanTime = 5;

        /// <summary>
        /// 喷射方向
        /// </summary>
        public string FlyDirector = Vector3.zero.ToString();

        /// <summary>
        /// 飞行时间
        /// </summary>
        public double FlyTime = 1;

        /// <summary>
        /// 喷射延迟时间
        /// </summary>
        public double ShootDeley = 1;
    }

    #region 接口实现
    /// <summary>
    /// 机关播放
    /// </summary>
    public override void Play()
    {
        Enable = true;
        base.Play();
    }

    /// <summary>
    /// 播放喷射机关
    /// </summary>
    public void PlayTrap()
    {
        if (MSceneTrapParamUnits.Count > 0)
        {
            PlayUnit(MSceneTrapParamUnits[0]);
        }
        // The start position is captured at the first shot, so later shots restart from the same
        // spot. A trap sitting exactly at the world origin re-reads it each time.
        if (oldPos == Vector3.zero)
        {
            oldPos = transform.position;
        }

        Delay(() =>
        {
            if (MSceneTrapParamUnits.Count == 2)
            {
                PlayUnit(MSceneTrapParamUnits[1]);

            }
            isCanAttack = true;

            // This delay is nested inside the first, so FlyTime counts from the start of the
            // attack phase. With ShootDeley 1 and FlyTime 1, the flight runs from one to two
            // seconds after each cycle starts.
            Delay(() =>
            {
                isCanAttack = false;
                transform.position = oldPos;
                // Emptying the list lets the same objects be hit again on the next flight.
                HasAttackObjects.Clear();
            }, (float)mParam.FlyTime);
        }, (float)mParam.ShootDeley);
    }

    private void Update()
    {
        if (!Enable)
        {
            return;
        }
        // Play does not parse the parameters, so they are read here on the first enabled frame.
        if (mParam == null)
        {
            mParam = LitJson.JsonMapper.ToObject<MyParam>(OtherParam);
        }

        // LastAttackTime starts at 0, so the first shot comes once Time.time passes AttackSpanTime
        // (5 s by default).
        if (Time.time - LastAttackTime > mParam.AttackSpanTime)
        {
            PlayTrap();
            LastAttackTime = Time.time;
        }
        if (isCanAttack)
        {
            // FlyDirector is parsed on every frame and scaled by deltaTime, so it is a speed in
            // units per second. A direction of (0,0,2) moves the trap 2 units over a one-second
            // flight.
            transform.transform.Translate(StringToVector3(mParam.FlyDirector)*Time.deltaTime);
        }
    }
    #endregion

    #region unity原生事件
    private void OnTriggerEnter(Collider _collider)
    {
        if (mAction == null)
        {
            return;
        }

        if (isCanAttack)
        {
            // Each object takes at most one hit per flight.
            if (HasAttackObjects.Contains(_collider.gameObject))
            {
                return;
            }
            HasAttackObjects.Add(_collider.gameObject);
            mAction(_collider.gameObject, () =>
            {
            });
        }
    }
    #endregion
}
