/*
 * Runs one damage window per Play call: Play plays every parameter unit and schedules Enable on at
 * DamStart and off at DamStart + DamEnd. The trigger callbacks track every object inside together
 * with the time it was last hit; they are also fed by this object's own Unity trigger messages.
 * Update damages each tracked object through mAction whenever more than DamSpan seconds have
 * passed since its last hit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///     按照自定义的时间间隔多次攻击，第一次攻击在伤害开始，最后一次攻击在伤害结束。
///     DamStart是蓄力时间，是指机关触发后多少秒后开始第一次攻击。
///     DamSpan是攻击间隔时间，如果玩家呆在范围内伤害持续的时间。
///     DamEnd是攻击持续时间
/// </summary>
public class HKSceneTrap_OnceDam : HKSceneTrapBase
{
    [Serializable]
    private class MyParam
    {
        public double DamStart;
        public double DamSpan = 1; //两次攻击的间隔时间
        public double DamEnd = 0.5; //攻击持续时间
    }

    private MyParam mParam;
    private float LastAttackTime; //攻击的间隔时间
    private Dictionary<GameObject, float> hasAttackDictionary = new Dictionary<GameObject, float>(); //已经受到攻击的对象

    public override void Play()
    {
        mParam = LitJson.JsonMapper.ToObject<MyParam>(OtherParam);
        // DamStart counts from this Play call and DamEnd from DamStart, so the damage window is
        // DamStart to DamStart + DamEnd; with the defaults of 0 and 0.5 that is 0 to 0.5 s.
        LastAttackTime = Time.time;

        foreach (var one in MSceneTrapParamUnits)
        {
            PlayUnit(one);
        }
        //开始攻击
        Delay(() =>
        {
            Enable = true;
        }, (float)mParam.DamStart);

        //攻击结束
        Delay(() =>
        {
            Enable = false;
        }, (float)(mParam.DamStart + mParam.DamEnd));
    }

    public override void OnHKTriggerEnter(GameObject from, Collider _collider = null)
    {
        if (hasAttackDictionary.ContainsKey(_collider.gameObject))
        {
            return;
        }
        // A new object starts at time 0, so it is hit on the first enabled frame as long as game
        // time exceeds DamSpan. No layer filter is applied.
        hasAttackDictionary.Add(_collider.gameObject, 0);
    }

    public override void OnHKTriggerExit(GameObject from, Collider _collider = null)
    {
        if (hasAttackDictionary.ContainsKey(_collider.gameObject))
        {
            hasAttackDictionary.Remove(_collider.gameObject);
        }
    }

    /// <summary>
    /// Unity trigger messages for this object's own collider go to the same handlers, with this
    /// object as the source.
    /// </summary>
    private void OnTriggerEnter(Collider _collider)
    {
        OnHKTriggerEnter(gameObject, _collider);
    }

    private void OnTriggerExit(Collider _collider)
    {
        OnHKTriggerExit(gameObject, _collider);
    }

    private void Update()
    {
        if (!Enable)
        {
            return;
        }
        List<GameObject> tarveGos = new List<GameObject>();
        foreach (GameObject go in hasAttackDictionary.Keys)
        {
            if (go == null)
            {
                continue;
            }
            // With the defaults, a DamSpan of 1 and a 0.5 s window, each object is hit at most
            // once per Play.
            if (Time.time - hasAttackDictionary[go] > mParam.DamSpan)
            {
                mAction(go, () =>
                {
                    
                });
                tarveGos.Add(go);
            }
        }

        // Timestamps are written after the loop because setting a value while enumerating Keys
        // would invalidate the enumerator.
        foreach (GameObject go in tarveGos)
        {
            hasAttackDictionary[go] = Time.time;
        }
    }
}
