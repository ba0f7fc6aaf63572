/*
 * Base for buffs applied to a sprite. Execute binds owner and caster, resets effect tracking and
 * spawns the birth effects and sounds. It also stamps the start and update times with Time.time,
 * copies the duration from data and shows the buff icon; time_type 2 deletes the buff at once. The
 * timing helpers measure against those stamps, and Delete plays dead-stage effects and despawns
 * the tracked ones. Buff_1004 to Buff_1006 store their stat change so their Delete can undo it.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKBuffL
{
    /// <summary>
    /// Configuration read here and in subclasses: id, parmams, continued_time, interval_time,
    /// time_type and name_i18n.
    /// </summary>
    public HKBuffData data;
    public HKSpriteL owner;
    public HKSpriteL caster;
    public float liveTime;
    public float startTime;
    public float lastUpdateTime;
    //是否为强制消除buff（如18-1技能的消除buff）
    protected bool isForceStopBuff = false;
    /// <summary>
    /// Tracks one effect per stage, Birth and Duration. Further effects for a stage go to
    /// extraEffects, and Delete despawns both.
    /// </summary>
    public Dictionary<HKBuffDefine.HKBuffStage, GameObject> effectsGameobjects = new Dictionary<HKBuffDefine.HKBuffStage, GameObject>();
    private List<GameObject> extraEffects = new List<GameObject>();
    public int dam;

    public HKBuffL(HKBuffData _buffData)
    {
        data = _buffData;
    }

    /// <summary>
    /// The default allows every action; Buff_1007 overrides it to block actions.
    /// </summary>
    public virtual bool isDisableAction(HKSpriteDefine.HKDisableAction action)
    {
        return false;
    }

    //这个函数添加buf属性，显示特效
    public virtual void Execute(HKSpriteL _spriteL, HKSpriteL _caster)
    {
        owner = _spriteL;
        caster = _caster;
        // Tracking is reset before new effects spawn, so a repeated Execute forgets earlier
        // effects rather than despawning them.
        effectsGameobjects.Clear();
        extraEffects.Clear();
        PlayBuffBirthInfo(_spriteL, _caster);
        lastUpdateTime = Time.time;
        startTime = lastUpdateTime;
        liveTime = data.continued_time;

        if (owner.ui != null)
        {
            owner.ui.ShowBuffImg(data);
        }
        // For an instant buff, Delete runs inside Execute and despawns what birth just spawned;
        // the log line still runs afterwards.
        if (data.time_type == 2)
        {
            Delete(owner);
        }
        HKDebug.Log("" + owner.name + "添加了buff" + data.name_i18n, "g");
    }

    /// <summary>
    /// 是否到了Buff结束时间
    /// </summary>
    public bool isArriveTime(float now)
    {
        // The comparison is strict: with startTime 10 and liveTime 5, now 15 is false and 15.1 is
        // true.
        return (now - startTime) > liveTime;
    }

    /// <summary>
    /// 是否经过了间隔
    /// </summary>
    public bool isPastInterval(float now)
    {
        // The same strict rule applies against interval_time, measured from the last BuffUpdate or
        // from Execute.
        return (now - lastUpdateTime) > data.interval_time;
    }

    /// <summary>
    /// 获取剩余时间
    /// </summary>
    public float getSurplusTime(float now)
    {
        // Never negative: startTime 10, liveTime 5 and now 12 give 3, and any time past the end
        // gives 0.
        if (isArriveTime(now))
        {
            return 0;
        }
        return liveTime - (now - startTime);
    }

    public virtual void BuffUpdate(float now)
    {
        // Overrides call this to restart the interval that isPastInterval measures.
        lastUpdateTime = now;
    }

    public virtual void Delete(HKSpriteL _spriteL)
    {
        // Dead-stage effects are spawned but not tracked, so only birth, duration and extra
        // effects are despawned here.
        PlayBuffDeadInfo(_spriteL);
        if (effectsGameobjects.ContainsKey(HKBuffDefine.HKBuffStage.Birth))
        {
            HKEffectManager.GetInstance().SafeDespawnEffect(effectsGameobjects[HKBuffDefine.HKBuffStage.Birth]);
        }
        if (effectsGameobjects.ContainsKey(HKBuffDefine.HKBuffStage.Duration))
        {
            HKEffectManager.GetInstance().SafeDespawnEffect(effectsGameobjects[HKBuffDefine.HKBuffStage.Duration]);
        }
        foreach (GameObject extra in extraEffects)
        {
            HKEffectManager.GetInstance().SafeDespawnEffect(extra);
        }
        extraEffects.Clear();
    }

    public virtual void ForceStopBuff()
    {
        isForceStopBuff = true;
    }

    public virtual void PlayBuffBirthInfo(HKSpriteL _spriteL, HKSpriteL _caster)
    {
        // Effect and sound stage lists are looked up by data.id; a null or empty list just skips
        // that part.
        List<BuffEffectStage> buffEffectStages = HKBuffDataManager.GetInstance().GetBuffLocalEffectDataById(data.id);
        if (buffEffectStages != null && buffEffectStages.Count > 0)
        {
            foreach (BuffEffectStage item in buffEffectStages)
            {
                if (item == null || item.buffStage != HKBuffDefine.HKBuffStage.Birth)
                {
                    continue;
                }
                foreach (HKEffectDataBase effectData in item.effectList)
                {
                    if (effectData == null)
                    {
                        continue;
                    }
                    GameObject effect = HKEffectManager.GetInstance().HKExecuteEffect(effectData, _spriteL.gameObject);
                    if (null != effect)
                    {
                        // Only one effect per stage fits the dictionary; further birth effects
                        // are kept in the extra list.
                        if (effectsGameobjects.ContainsKey(HKBuffDefine.HKBuffStage.Birth))
                        {
                            extraEffects.Add(effect);
                        }
                        else
                        {
                            effectsGameobjects.Add(HKBuffDefine.HKBuffStage.Birth, effect);
                        }
                    }
                }
            }
        }

        List<BuffAudioStage> buffAudioStages = HKBuffDataManager.GetInstance().GetBuffLocalAudioDataById(data.id);
        if (buffAudioStages != null && buffAudioStages.Count > 0)
        {
            foreach (BuffAudioStage item in buffAudioStages)
            {
                if (item == null || item.buffStage != HKBuffDefine.HKBuffStage.Birth)
                {
                    continue;
                }
                foreach (HKAudioDataBase audioData in item.buffSounds)
                {

                    // Sounds use the name-and-volume overload, so any delay in the entry is not
                    // applied here.
                    HKAudio.Play(audioData.name, audioData.vol);
                }
            }
        }
        if (buffEffectStages != null && buffEffectStages.Count > 0)
        {
            // Only time_type 3 spawns duration-stage effects, and it spawns them at birth.
            if (data.time_type == 3)
            {
                foreach (BuffEffectStage item in buffEffectStages)
                {
                    if (item == null || item.buffStage != HKBuffDefine.HKBuffStage.Duration)
                    {
                        continue;
                    }
                    foreach (HKEffectDataBase effectData in item.effectList)
                    {
                        if (effectData == null)
                        {
                            continue;
                        }
                        GameObject effect = HKEffectManager.GetInstance().HKExecuteEffect(effectData, _spriteL.gameObject);
                        if (null != effect)
                        {
                            // Pins the effect's world rotation to zero every frame.
                            effect.AddComponent<HKBuffSetWordPostion>();
                            if (effectsGameobjects.ContainsKey(HKBuffDefine.HKBuffStage.Duration))
                            {
                                extraEffects.Add(effect);
                            }
                            else
                            {
                                effectsGameobjects.Add(HKBuffDefine.HKBuffStage.Duration, effect);
                            }
                        }
                    }
                }
            }
        }
    }

    public virtual void PlayBuffDeadInfo(HKSpriteL _spriteL)
    {
        List<BuffEffectStage> buffEffectStages = HKBuffDataManager.GetInstance().GetBuffLocalEffectDataById(data.id);
        if (buffEffectStages != null && buffEffectStages.Count > 0)
        {
            foreach (BuffEffectStage item in buffEffectStages)
            {
                if (item == null || item.buffStage != HKBuffDefine.HKBuffStage.Dead)
                {
                    continue;
                }
                foreach (HKEffectDataBase effectData in item.effectList)
                {
                    if (effectData == null)
                    {
                        continue;
                    }
                    // The spawned object is not kept, so Delete cannot despawn it.
                    HKEffectManager.GetInstance().HKExecuteEffect(effectData, _spriteL.gameObject);
                }
            }
        }

        List<BuffAudioStage> buffAudioStages = HKBuffDataManager.GetInstance().GetBuffLocalAudioDataById(data.id);
        if (buffAudioStages != null && buffAudioStages.Count > 0)
        {
            foreach (BuffAudioStage item in buffAudioStages)
            {
                if (item == null || item.buffStage != HKBuffDefine.HKBuffStage.Dead)
                {
                    continue;
                }
                foreach (HKAudioDataBase audioData in item.buffSounds)
                {
                    HKAudio.Play(audioData.name, audioData.vol);
                }
            }
        }
    }
}
