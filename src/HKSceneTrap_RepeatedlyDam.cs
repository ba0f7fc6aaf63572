/*
 * Runs a periodic damage zone: once enabled, Update starts a cycle every AttackSpan seconds by
 * playing every configured unit and scheduling, through Delay, a damage window that opens after
 * DamStart and closes after DamEnd, both counted from the cycle start. While the window is open,
 * each object tracked in sprites is hit through mAction on first contact and again whenever more
 * than DamSpan seconds have passed since its last hit. The trigger handlers keep sprites current.
 * Parameters come from the OtherParam JSON, read in Play or on demand in Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 机关《 周期性伤害区域》
/// </summary>
public class HKSceneTrap_RepeatedlyDam : HKSceneTrapBase
{
    /// <summary>
    /// 能否开始攻击
    /// </summary>
    private bool CanDam;

    /// <summary>
    /// 上次攻击时间
    /// </summary>
    private float LastAttackTime;

    /// <summary>
    /// 机关参数
    /// </summary>
    private MyParam mParam;

    /// <summary>
    /// 已经造成伤害的记录
    /// </summary>
    private Dictionary<GameObject, float> hasAttackDictionary = new Dictionary<GameObject, float>();

    /// <summary>
    /// 区域内的对象
    /// </summary>
    private List<GameObject> sprites = new List<GameObject>();

    [Serializable]
    private class MyParam
    {
        /// <summary>
        /// 等待伤害时间
        /// </summary>
        public double DamStart;

        /// <summary>
        /// 攻击间隔
        /// </summary>
        public double AttackSpan = 5;

        /// <summary>
        /// 伤害间隔时间
        /// </summary>
        public double DamSpan = 1;

        /// <summary>
        /// 伤害结束时间
        /// </summary>
        public double DamEnd = 0.5;
    }

    #region 接口实现
    /// <summary>
    /// 机关播放
    /// </summary>
    public override void Play() 
    {
        mParam = LitJson.JsonMapper.ToObject<MyParam>(OtherParam);
        Enable = true;
    }

    private void Update() 
    {
        if (!Enable)
        {
            return;
        }
        if (Enable && CanDam)
        {
            // Destroyed objects compare equal to null under Unity's operator, so dropping them
            // first keeps sprite.gameObject from throwing below.
            sprites.RemoveAll(s => s == null);
            foreach (var sprite in sprites)
            {
                // The dictionary holds each object's last hit time. It is emptied whenever a
                // window opens, so every object inside is hit at once at the start of each window.
                if (hasAttackDictionary.ContainsKey(sprite.gameObject))
                {
                    // With DamSpan 1 and a last hit at 10.0, the next hit lands on the first frame
                    // after 11.0, for example at 11.05.
                    if (Time.time - hasAttackDictionary[sprite.gameObject] > mParam.DamSpan)
                    {
                        mAction(sprite.gameObject, () => 
                        {
                        });
                        hasAttackDictionary[sprite.gameObject] = Time.time;
                    }
                }
                else
                {
                    mAction(sprite.gameObject, () => 
                    {
                    });
                    hasAttackDictionary.Add(sprite.gameObject, Time.time);
                }
            }
        }
        // CanDam is only set by a callback scheduled after mParam was non-null, so the block above
        // can read mParam. This check covers frames before Play and a parse that gives nothing.
        if (mParam == null)
        {
            mParam = LitJson.JsonMapper.ToObject<MyParam>(OtherParam);
        }

        //参数空，终止当前update
        if (mParam == null)
        {
            return;
        }
        //距离上次攻击的时间小于攻击间隔则不到时间，跳出当前update
        if (Time.time - LastAttackTime < mParam.AttackSpan)
        {
            return;
        }
        //重置上次攻击时间
        LastAttackTime = Time.time;
        //播放Units
        foreach (SceneTrapParamUnit unit in MSceneTrapParamUnits)
        {
            // LastAttackTime starts at 0, so the first cycle runs once Time.time reaches
            // AttackSpan. With the defaults (AttackSpan 5, DamStart 0, DamEnd 0.5), the window is
            // open from each cycle start for half a second.
            PlayUnit(unit);
        }
        //延迟伤害
        Delay(() =>
        {
            CanDam = true;
            // Clearing here lets objects hit near the end of the previous window be hit again
            // right away.
            hasAttackDictionary.Clear();
        }, (float)mParam.DamStart);
        //伤害结束
        Delay(() =>
        {
            CanDam = false;
        }, (float)mParam.DamEnd);
    }

    /// <summary>
    /// 进入触发
    /// </summary>
    /// <param name="from">触发来源</param>
    public override void OnHKTriggerEnter(GameObject from, Collider _collider = null)
    {
        GameObject sprite = GetGameObject(_collider);
        if (sprite == null)
        {
            return;
        }
        // Listing each object once keeps it from being hit twice in the same frame.
        if (!sprites.Contains(sprite))
        {
            sprites.Add(sprite);
        }
    }

    /// <summary>
    /// 退出触发
    /// </summary>
    /// <param name="from">触发来源</param>
    public override void OnHKTriggerExit(GameObject from, Collider _collider = null)
    {
        GameObject sprite = GetGameObject(_collider);
        if (sprite == null)
        {
            return;
        }
        if (sprites.Contains(sprite))
        {
            sprites.Remove(sprite);
        }
    }
    #endregion

    #region unity原生事件
    /// <summary>
    /// Forwards to the HK handler with this trap as the source, so physics contacts and HK-raised
    /// contacts share one path.
    /// </summary>
    private void OnTriggerEnter(Collider _collider)
    {
        HKDebug.Log(_collider.gameObject.name + "从" + gameObject.name + "进来了", "g", "HKDEBUG");
        OnHKTriggerEnter(gameObject, _collider);
    }

    private void OnTriggerExit(Collider _collider)
    {
        HKDebug.Log(_collider.gameObject.name + "从" + gameObject.name + "出去了", "g", "HKDEBUG");
        OnHKTriggerExit(gameObject, _collider);
    }
    #endregion
}
