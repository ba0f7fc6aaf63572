using UnityEngine;

/// <summary>
/// 动态脚本用的配置
/// </summary>
public class HKDynamicConfig : MonoBehaviour {

    /// <summary>
    /// Holds the name of a dynamic script; nothing shown reads it.
    /// </summary>
    public string dynamicScriptName;


}
