using System;
using System.Collections.Generic;
using UnityEngine;

//场景光照数据配置  HKAsset/HKSceneLightSetting
[Serializable]
public class HKSceneLightSetting : ScriptableObject
{
    /// <summary>
    /// 场景光照数据
    /// </summary>
    public List<SceneLightInfo> sceneLightInfos = new List<SceneLightInfo>();
}
