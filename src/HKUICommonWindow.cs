/*
 * Generic window whose behaviour can come from a hotfix script. Start builds an HKHotFixItem from
 * ScriptName when none is set. Awake, Update, OnEnable and OnDisable each run the same-named
 * method through that item, but only if its methodList has an entry by that name.
 */
using UnityEngine;

public class HKUICommonWindow : HKUIWindowBase
{
    public GameObject[] refObj;

    public string windowFlag;
    /// <summary>
    /// 热更脚本路径
    /// </summary>
    public string ScriptName;
    public HKHotFixItem hotFixItem = null;

    void Start()
    {
        // A hotFixItem that is already assigned is kept, and no item is built when ScriptName is
        // null.
        if (hotFixItem == null && ScriptName != null)
        {
            hotFixItem = new HKHotFixItem(ScriptName, typeof(HKUICommonWindow), this);
        }
    }

    /// <summary>
    /// Awake, and the first OnEnable, run before Start, so these hotfix methods only run if
    /// hotFixItem was set before Start.
    /// </summary>
    private void Awake()
    {
        HKHotFixMethodItem temp_hk = null;
        // TryGetValue only checks that the entry exists; ExecuteMethod is then called with the
        // method name.
        if (hotFixItem != null && hotFixItem.methodList.TryGetValue("Awake", out temp_hk))
        {
            hotFixItem.ExecuteMethod("Awake");
            return;
        }
    }

    private void Update()
    {
        HKHotFixMethodItem temp_hk = null;
        if (hotFixItem != null && hotFixItem.methodList.TryGetValue("Update", out temp_hk))
        {
            hotFixItem.ExecuteMethod("Update");
            return;
        }
    }

    private void OnEnable()
    {
        HKHotFixMethodItem temp_hk = null;
        if (hotFixItem != null && hotFixItem.methodList.TryGetValue("OnEnable", out temp_hk))
        {
            hotFixItem.ExecuteMethod("OnEnable");
            return;
        }
    }

    private void OnDisable()
    {
        HKHotFixMethodItem temp_hk = null;
        if (hotFixItem != null && hotFixItem.methodList.TryGetValue("OnDisable", out temp_hk))
        {
            hotFixItem.ExecuteMethod("OnDisable");
            return;
        }
    }
}
