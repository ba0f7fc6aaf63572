/*
 * Serializable asset holding the runtime list of scene entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HKRuntimeSceneInfo : ScriptableObject
{
    public List<HKSceneInfoItem> runTimeScenInfos = new List<HKSceneInfoItem>();
}
