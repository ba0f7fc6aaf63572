/*
 * Serializable audio config types. HKAudioDataBase holds per-sound settings: a name, a delay in
 * seconds, a volume that defaults to 1 and an enable flag. HKAudioLocalConfig is a
 * ScriptableObject listing sound names with their asset paths.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;

[Serializable]
public class HKAudioDataBase
{
    public string name;                //配置中的名字
    public float delay;                //延迟时间.秒为单位.
    public float vol = 1.0f;              //声音的大小,比如考虑到创建的音乐会比较大.可以配置一个更小值

	public bool IsEnable = true;                //是否启动
}

/// <summary>
/// 本地音效资源配置类，用于管理打包成aseetBundle的音效资源。
/// </summary>
public class HKAudioLocalConfig : ScriptableObject
{
    /// <summary>
    /// Each entry pairs a sound name with the path used to load it.
    /// </summary>
    public System.Collections.Generic.List<HKAudioLocalItem> Datas = new System.Collections.Generic.List<HKAudioLocalItem>();
}

[System.Serializable]
public class HKAudioLocalItem
{
    public string auidoName;
    public string audioPath;
}
