using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Presentation settings for one sprite: head portrait, facing on hit, and effect and audio lists
/// per event.
/// </summary>
[Serializable]
public class HKSpriteLocalItem
{
    /// <summary>
    /// 玩家和怪物头顶上的头像
    /// </summary>
    public string avator;

    /// <summary>
    /// 是否受击方向看向源点
    /// </summary>
    public bool hurtLookAtSource = true;

    /// <summary>
    /// 当前精灵持有的出生特效名称数组
    /// </summary>
    public List<HKEffectDataBase> birthEffects = new List<HKEffectDataBase>();

    /// <summary>
    /// 当前精灵持有的受击特效名称数组
    /// </summary>
    public List<HKEffectDataBase> hitEffects = new List<HKEffectDataBase>();

    /// <summary>
    /// 当前精灵持有的死亡特效名称数组
    /// </summary>
    public List<HKEffectDataBase> deadEffects = new List<HKEffectDataBase>();

    /// <summary>
    /// 当前精灵持有的出生音效名称数组
    /// </summary>
    public List<HKAudioDataBase> birthAudioDatas = new List<HKAudioDataBase>();

    /// <summary>
    /// 当前精灵持有的受击音效名称数组
    /// </summary>
    public List<HKAudioDataBase> hitAudioDatas = new List<HKAudioDataBase>();

    /// <summary>
    /// 当前精灵持有的死亡音效名称数组
    /// </summary>
    public List<HKAudioDataBase> deadAudioDatas = new List<HKAudioDataBase>();
}
