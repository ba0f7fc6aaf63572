/*
 * Keeps a lookup from WindowType to WindowModel, built from the HKUIWindowesPathTable asset.
 * LoadAllData first asks HKResLoad for the config by name and falls back to Resources.Load at
 * UIWindowPath, then rebuilds Datas. getModelByType triggers that load lazily whenever Datas is
 * empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HKUIWindowDataManager : HKSingletonMonoBehaviour<HKUIWindowDataManager>
{
    private const string UIWindowPath = "DataBaseTables/HKUIWindowesPathTable";

    public Dictionary<HKUIDefine.WindowType, WindowModel> Datas = new Dictionary<HKUIDefine.WindowType, WindowModel>();

    public void LoadAllData(Action _onLoad = null)
    {
        if (string.IsNullOrEmpty(UIWindowPath))
        {
            HKDebug.Log("窗口数据为空");
            return;
        }
        HKUIWindowesPathTable table = (HKUIWindowesPathTable)HKResLoad.GetInstance().LoadConfig("HKUIWindowesPathTable");
        if (null == table)
        {
            table = Resources.Load<HKUIWindowesPathTable>(UIWindowPath);
        }
        if (null == table)
        {
            HKDebug.Error("找不到窗口数据表");
            return;
        }

        // Datas is cleared only after a table is found, so a failed load keeps any earlier
        // entries. The early returns above also skip _onLoad.
        Datas.Clear();

        //初始化界面路径数据
        if (null != table && table.Datas.Count > 0)
        {
            for (int i = 0; i < table.Datas.Count; i++)
            {
                WindowModel item = table.Datas[i];
                if (item == null)
                {
                    continue;
                }

                // Null rows are skipped, and when a WindowType repeats, the first row wins.
                if (!Datas.ContainsKey(item.WindowType))
                {
                    Datas.Add(item.WindowType, item);
                }
            }
        }
        if (null != _onLoad) { _onLoad(); }
    }

    public WindowModel getModelByType(HKUIDefine.WindowType _type)
    {
        if (Datas.Count == 0)
        {
            // A table with no rows leaves Datas empty, so every later lookup reloads it.
            LoadAllData(null);
        }
        if (Datas.ContainsKey(_type))
        {
            return Datas[_type];
        }
        // A type missing from the table returns null.
        return null;
    }

}

[System.Serializable]
public class WindowModel : HKDataModelInterface
{
    public HKUIDefine.WindowType WindowType = HKUIDefine.WindowType.None;
    public HKUIDefine.RootType RootType = HKUIDefine.RootType.CommonUI;
    public String Path;
    public bool LifeByScene = false;
    public bool IsDefault = false;

    /// <summary>
    /// ASSIST_KEY is the only working key on this model: it converts to and from the integer value
    /// of WindowType. LUID, PRIMARY_KEY and CompatibleLocalFiled all throw NotSupportedException.
    /// </summary>
    public int ASSIST_KEY
    {
        set
        {
            WindowType = (HKUIDefine.WindowType)value;
        }
        get
        {
            return (int)WindowType;
        }
    }

    public string LUID
    {
        set
        {
            throw new System.NotSupportedException();
        }
        get
        {
            throw new System.NotSupportedException();
        }
    }

    public int PRIMARY_KEY
    {
        set
        {
            throw new System.NotSupportedException();
        }
        get
        {
            throw new System.NotSupportedException();
        }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        throw new System.NotSupportedException();
    }
}
