/*
 * Holds state for choosing and editing dynamic trap entries: the source table, lists keyed by
 * name, the trap names, a selected index that starts at -1, the current item and a MyState value.
 * TrapItem pairs a trap name with its instance and config.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 用测试
/// </summary>
public class HKDynamicTrapSetting : MonoBehaviour
{
    public HKSceneTrapTable table;

    /// <summary>
    /// 所有动态前缀的配置
    /// </summary>
    [HideInInspector]
    public HKSceneTrapList Config;

    public Dictionary<string, HKSceneTrapList> tableDictionary = new Dictionary<string, HKSceneTrapList>();
    public List<string> TrapNames = new List<string>();
    public string ShowInfo = string.Empty;

    public int selectedIndex = -1;

    public TrapItem currentItem;
    public MyState mState;

    public enum MyState
    {
        None,
        WaitingSelect,//等待选择
        Editing,//编辑中
        Error//错误
    }

    public class TrapItem
    {
        public string TrapName;
        public GameObject Trap;
        public HKSceneTrapConfig config;
    }
}
