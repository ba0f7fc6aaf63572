/*
 * Base class for buffs applied to a sprite. Execute records the owner, plays the buff's Birth
 * stage effects and sounds, plays its Duration effects when data.time_type is 3, and shows the
 * buff icon. Delete plays the Dead stage and destroys the tracked Birth and Duration objects.
 * Stage data is looked up in HKBuffDataManager by data.id, so that table must be loaded first.
 * isDisableAction blocks nothing here; subclasses override it, together with Execute and Delete,
 * to add their own control over the sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using static HKSpriteDefine;
using static HKBuffDefine;

public class ServerBackBaseBuff
{
    public HKBuffData data;
    /// <summary>
    /// One object per stage is kept here; further effects of a stage go to extraEffects.
    /// </summary>
    public Dictionary<HKBuffStage, GameObject> effectsGameobjects = new Dictionary<HKBuffStage, GameObject>();
    /// <summary>
    /// Holds every Birth or Duration effect object beyond the first of its stage, so Delete can
    /// destroy these too.
    /// </summary>
    private List<GameObject> extraEffects = new List<GameObject>();
    public HKSpriteL owner;

    //客战回合制引入
    /// <summary>
    /// buff以回合计算  服务器启用
    /// </summary>
    public long liveTime;
    public float recordTime;

    public ServerBackBaseBuff(HKBuffData _buffData)
    {
        data = _buffData;
    }


    /// <summary>
    /// Queried for each action; the base buff never disables any.
    /// </summary>
    public virtual bool isDisableAction(HKDisableAction action)
    {
        return false;
    }

    /// <summary>
    /// 执行buff影响的action
    /// </summary>
    public virtual void Execute(HKSpriteL _spriteL)
    {
        owner = _spriteL;
        // Tracking is cleared without destroying anything. Delete must therefore run before the
        // same object is executed again, or the objects from the earlier run are no longer
        // tracked.
        effectsGameobjects.Clear();
        extraEffects.Clear();
        PlayBuffBirthInfo(_spriteL);
        // The icon is shown only when the owner has a UI.
        if (owner.ui != null)
        {
            owner.ui.ShowBuffImg(data);
        }
        HKDebug.Log("服务器" + owner.name + "添加了buff" + data.name_i18n,"g","HKDEBUG");
    }
    /// <summary>
    /// 删除buff影响的action
    /// </summary>
    public virtual void Delete(HKSpriteL _spriteL)
    {
        // Dead-stage effects are spawned but not stored, so the destruction below does not touch
        // them.
        PlayBuffDeadInfo(_spriteL);

        GameObject birthEffect = null;
        if (effectsGameobjects.TryGetValue(HKBuffStage.Birth, out birthEffect))
        {
            GameObject.Destroy(birthEffect);
        }

        GameObject durationEffect = null;
        if (effectsGameobjects.TryGetValue(HKBuffStage.Duration, out durationEffect))
        {
            GameObject.Destroy(durationEffect);
        }
        foreach (GameObject extra in extraEffects)
        {
            GameObject.Destroy(extra);
        }
        extraEffects.Clear();
    }
    /// <summary>
    /// 执行特效和颜色变化
    /// </summary>
    public virtual void PlayBuffBirthInfo(HKSpriteL _spriteL)
    {
        // Birth effects are attached to the sprite's GameObject, and a null result from
        // HKEffectManager is not tracked.
        List<BuffEffectStage> listEffectStage = HKSingletonMonoBehaviour<HKBuffDataManager>.GetInstance().GetBuffLocalEffectDataById(data.id);
        if (listEffectStage != null && listEffectStage.Count > 0)
        {
            foreach (BuffEffectStage item in listEffectStage)
            {
                if (item == null || item.buffStage != HKBuffStage.Birth) continue;
                foreach (HKEffectDataBase effect in item.effectList)
                {
                    if (effect == null) continue;
                    GameObject results =  HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effect, _spriteL.gameObject);
                    if (null != results)
                    {
                        // A second non-null Birth effect for the same buff goes to extraEffects.
                        if (effectsGameobjects.ContainsKey(HKBuffStage.Birth)) extraEffects.Add(results);
                        else effectsGameobjects.Add(HKBuffStage.Birth, results);
                    }
                }
            }
        }
        List<BuffAudioStage> listAudioStage = HKSingletonMonoBehaviour<HKBuffDataManager>.GetInstance().GetBuffLocalAudioDataById(data.id);
        if (listAudioStage != null && listAudioStage.Count > 0)
        {
            foreach (BuffAudioStage item in listAudioStage)
            {
                if (item == null || item.buffStage != HKBuffStage.Birth) continue;
                // Birth sounds play at each entry's own volume, not a fixed one.
                foreach (HKAudioDataBase audio in item.buffSounds)
                {
                    HKAudio.Play(audio.name, audio.vol);
                }
            }
        }

        if (listEffectStage != null && listEffectStage.Count > 0)
        {
            // Duration effects are spawned here only when time_type equals 3.
            if (data.time_type == 3)
            {
                foreach (BuffEffectStage item in listEffectStage)
                {
                    if (item == null || item.buffStage != HKBuffStage.Duration) continue;
                    foreach (HKEffectDataBase effect in item.effectList)
                    {
                        if (effect == null) continue;
                        GameObject results = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effect, _spriteL.gameObject);
                        if (null != results)
                        {
                            // HKBuffSetWordPostion is attached to each duration effect before it
                            // is stored.
                            results.AddComponent<HKBuffSetWordPostion>();
                            if (effectsGameobjects.ContainsKey(HKBuffStage.Duration)) extraEffects.Add(results);
                            else effectsGameobjects.Add(HKBuffStage.Duration, results);
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// 销毁特效
    /// </summary>
    /// <param name="_spriteL"></param>
    public virtual void PlayBuffDeadInfo(HKSpriteL _spriteL)
    {
        List<BuffEffectStage> listEffectStage = HKSingletonMonoBehaviour<HKBuffDataManager>.GetInstance().GetBuffLocalEffectDataById(data.id);
        if (listEffectStage != null && listEffectStage.Count > 0)
        {
            foreach (BuffEffectStage item in listEffectStage)
            {
                if (item == null || item.buffStage != HKBuffStage.Dead) continue;
                foreach (HKEffectDataBase effect in item.effectList)
                {
                    if (effect == null) continue;
                    HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effect, _spriteL.gameObject);
                }
            }
        }


        // Dead sounds, like Birth sounds, use each entry's own volume.
        List<BuffAudioStage> listAudioStage = HKSingletonMonoBehaviour<HKBuffDataManager>.GetInstance().GetBuffLocalAudioDataById(data.id);
        if (listAudioStage != null && listAudioStage.Count > 0)
        {
            foreach (BuffAudioStage item in listAudioStage)
            {
                if (item == null || item.buffStage != HKBuffStage.Dead) continue;
                foreach (HKAudioDataBase audio in item.buffSounds)
                {
                    HKAudio.Play(audio.name, audio.vol);
                }
            }
        }
    }
}
