using UnityEngine;

/// <summary>
/// 存储机关数据
/// </summary>
public class HKTrapSetting : MonoBehaviour
{
    /// <summary>
    /// 机关ID
    /// </summary>
    public int TrapID;

    /// <summary>
    /// Scene object this trap ID belongs to.
    /// </summary>
    public GameObject TrapInstance;
}
