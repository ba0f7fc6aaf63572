/*
 * Base behaviour for config-driven traps: Init stores the config, registers the trap with
 * HKGuanQiaPlay and, when IsAutoPlay is set, runs Excuted at once. Excuted creates an event
 * instance for each configured trigger and schedules it with vp_Timer, so the triggers fire in
 * config order after their accumulated delays. InitTrap, PlayTrap and StopTrap are empty hooks for
 * subclasses.
 */
using System;
using UnityEngine;

/// <summary>
/// 机关基类
/// </summary>
public class HKTrapBase : MonoBehaviour
{
    /// <summary>
    /// 机关配置
    /// </summary>
    public TrapConfig config;
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="_config">Config.</param>
    public virtual void Init(TrapConfig _config)
    {
        // A null config is only logged, and the trap is then neither registered nor auto-played.
        if (_config != null)
        {
            config = _config;
            HKGuanQiaPlay.RegistTrap(this);
            if (config.IsAutoPlay)
            {
                Excuted(gameObject, _result => { 
                
                });
            }
        }
        else
        {
            HKDebug.Log("[关卡播放:<r>]机关配置为空，请检查配置。", "g", "HKDEBUG");
        }
    }

    /// <summary>
    /// 初始化机关
    /// </summary>
    public virtual void InitTrap()
    { 
    
    }

    /// <summary>
    /// 播放机关
    /// </summary>
    public virtual void PlayTrap()
    {
    }

    /// <summary>
    /// 停止机关
    /// </summary>
    public virtual void StopTrap()
    {
    }

    /// <summary>
    /// 机关执行
    /// </summary>
    /// <param name="callback">Callback.</param>
    public virtual void Excuted(GameObject target, Action<bool> callback)
    {
        float delay = 0;
        float time = Time.time;
        foreach (TrapTriggerConfig _t in config.Triggers)
        {
            NewTriggerBase tri = NewTriggerManage.GetEventInstance(_t.TriggerType, _t.TriggerIndex);
            tri.Params = _t.EventParams;
            tri.DelayTime = _t.DelayTime;
            // Delays add up, so triggers with delays 1, 2 and 0 fire at 1, 3 and 3 seconds.
            delay += _t.DelayTime;
            string Name = gameObject.name;
            vp_Timer.In(delay, () =>
            {
                if (HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().Log_Trigger != null)
                {
                    HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().Log_Trigger(tri, Name);
                }
                // The level variable is checked when each trigger fires, not when it is scheduled.
                // An ExcuteCondition of -1 lets the trigger run whatever the value is, and if the
                // key is absent every trigger runs.
                if (HKGuanQiaPlay.Instance.GuanqiaValue.ContainsKey("机关变量"))
                {
                    HKGuanQiaPlay.Log("机关变量："+ HKGuanQiaPlay.Instance.GuanqiaValue["机关变量"]+"事件："+tri.GetName() + "。机关:" + config.ID + " 变量："+config.ExcuteCondition );
                    if (config.ExcuteCondition != -1 && HKGuanQiaPlay.Instance.GuanqiaValue["机关变量"] != config.ExcuteCondition)
                    {
                        return;
                    }
                }
                tri.Executed(target, callback);
            });
        }
    }
}
