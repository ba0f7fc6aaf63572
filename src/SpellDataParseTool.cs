/*
 * Serializable wrappers that hold lists of effect and audio entries; each list starts as an empty
 * list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class HKEffectList
{
    public List<HKEffectDataBase> effectDatas = new List<HKEffectDataBase>();
}
[Serializable]
public class HKAudioList
{
    public List<HKAudioDataBase> audioDatas = new List<HKAudioDataBase>();
}
