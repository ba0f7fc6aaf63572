/*
 * Defines the data asset that Init searches. It holds one list of trap configs per scene, each
 * keyed by the scene's asset path.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class HKSceneTrapTable:ScriptableObject {
    public List<HKSceneTrapList> TapLists = new List<HKSceneTrapList>();

}

[System.Serializable]
public class HKSceneTrapList {
    public string SceneName;
    public List<HKSceneTrapConfig> TrapConfigs = new List<HKSceneTrapConfig>();
}

[System.Serializable]
public class HKSceneTrapConfig {
    /// <summary>
    /// Compared with the names of HKGearConfig objects to decide which gears this entry sets up.
    /// </summary>
    public string GroupName;
    [HideInInspector]
    public SceneTrapDefine.TargetType mTargetType;//标记触发对象
    [HideInInspector]
    public string OtherParams;
    public List<BoxColiiderUnit> BoxoColiiderUnits = new List<BoxColiiderUnit>();//设置BoxCollider的目标物体
    [HideInInspector]
    public List<int> GroupGear = new List<int>();
    [SerializeField]
    public List<SceneTrapParamUnit> SceneTrapParamUnits = new List<SceneTrapParamUnit>();

    [HideInInspector]
    public SceneTrapDefine.TrapTypes TrapType = SceneTrapDefine.TrapTypes.Trigger;

    [HideInInspector]
    public List<string> DynamicParams = new List<string>();


}
