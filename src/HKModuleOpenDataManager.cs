/*
 * Tracks which feature modules are locked for the role. Init rebuilds the locked and hidden lists
 * from the server's comma-separated open ids, checked against the module table. SetModuleOpen
 * unlocks a module at runtime and can queue its opening effect. IsOpen treats any module not in
 * the locked list as open, so everything reads as open until Init has run.
 */
using System.Collections.Generic;

/// <summary>
/// 角色的功能模块开启状态: 未开启列表, 等待播放开启效果的列表
/// </summary>
public class HKModuleOpenDataManager : HKSingletonMonoBehaviour<HKModuleOpenDataManager>
{
    //是否播放模块开启效果
    public static bool IsShowOpenEffect = false;

    //未开启的模块
    public List<HKModuleDefine.moduleType> lockModuleList = new List<HKModuleDefine.moduleType>();

    //刚开启, 等待播放开启效果的模块
    public List<HKModuleDefine.moduleType> waitShowEffectList = new List<HKModuleDefine.moduleType>();

    //暂不开放的模块(开启等级100及以上), 不显示也不开启
    public List<HKModuleDefine.moduleType> invisibleList = new List<HKModuleDefine.moduleType>();

    /// <summary>
    /// 服务器下发已开启的模块id, 以逗号分隔; 表中其余模块为未开启
    /// </summary>
    public void Init(string _openIds)
    {
        // For example, "1, 2,x" gives {1, 2}: each piece is trimmed, and pieces that are not
        // numbers are dropped.
        HashSet<int> openIds = new HashSet<int>();
        if (!string.IsNullOrEmpty(_openIds))
        {
            foreach (string id in _openIds.Split(','))
            {
                int value;
                if (int.TryParse(id.Trim(), out value))
                {
                    openIds.Add(value);
                }
            }
        }
        lockModuleList.Clear();
        invisibleList.Clear();
        //已开启但还在等待播放开启效果的模块保留
        waitShowEffectList.RemoveAll(type => !openIds.Contains((int)type));
        foreach (var pair in HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().Data)
        {
            // A hidden module is also added to the locked list below if its id is not among the
            // open ids; the two lists are not exclusive.
            if (pair.Value.unlock_level >= 100)
            {
                invisibleList.Add(pair.Key);
            }
            if (!openIds.Contains((int)pair.Key))
            {
                lockModuleList.Add(pair.Key);
            }
        }
    }

    public List<HKModuleDefine.moduleType> GetLockModuleList()
    {
        // Returns the live list itself, so changes made by the caller alter this manager's state.
        return lockModuleList;
    }

    /// <summary>
    /// 模块开启; _showEffect 为真时加入等待播放开启效果的列表
    /// </summary>
    public void SetModuleOpen(HKModuleDefine.moduleType _type, bool _showEffect)
    {
        // Removing a module that is not locked does nothing. The effect queue still never holds
        // duplicates.
        lockModuleList.Remove(_type);
        if (_showEffect && !waitShowEffectList.Contains(_type))
        {
            waitShowEffectList.Add(_type);
        }
    }

    /// <summary>
    /// 模块是否已开启; _showTip 为真且未开启时弹出解锁提示
    /// </summary>
    public bool IsOpen(HKModuleDefine.moduleType _type, bool _showTip = false)
    {
        // Module types that are absent from the module table are never locked, so they always
        // report open.
        if (!lockModuleList.Contains(_type))
        {
            return true;
        }
        if (_showTip)
        {
            // The tip window is opened only when the module is locked; the result is still false
            // whether or not the window opens.
            HKModuleLockTipWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKModuleLockTipWindow>(HKUIDefine.WindowType.ModuleLockTipWindow, false);
            if (window != null)
            {
                window.SetData(_type);
            }
        }
        return false;
    }
}
