using UnityEngine;

/// <summary>
/// 机关编辑器
/// </summary>
public class HKTrapItem : MonoBehaviour
{
    /// <summary>
    /// 编辑器用
    /// </summary>
    public string GroupName;
    /// <summary>
    /// 机关ID
    /// </summary>
    public int id;
   
    private void Start()
    {
        HKGuanQiaPlay.Instance.Regist(this);
    }
}
