/*
 * Loads one UTest_SpriteDataList asset from Resources at Path and indexes its models by id as a
 * string. GetData builds the same kind of key and casts the stored model to the requested type.
 * LoadData must run before GetData returns anything.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 怪物数据的管理器
/// </summary>
public class UTest_SpriteDataManager : HKDataManagerInterface
{
    private string path;

    private Dictionary<string, HKDataModelInterface> datas =
        new Dictionary<string, HKDataModelInterface>();

    public string Path
    {
        get { return this.path; }
        set { this.path = value; }
    }

    public Dictionary<string, HKDataModelInterface> Datas
    {
        get { return this.datas; }
        // The setter ignores its value, so the dictionary instance never changes.
        set { return; }
    }

    public T GetData<T>(int _id, int _level = -1) where T : HKDataModelInterface
    {
        StringBuilder key = new StringBuilder();
        key.Append(_id);
        // Key format: GetData(1001) looks up "1001", GetData(1001, 3) looks up "1001_3". LoadData
        // stores keys by id only, so a lookup with a level finds nothing among loaded models.
        if (_level != -1)
        {
            key.Append("_");
            key.Append(_level);
        }

        HKDataModelInterface data = null;
        if (this.Datas.TryGetValue(key.ToString(), out data))
        {
            // Throws InvalidCastException when the stored model is not a T.
            return (T) this.Datas[key.ToString()];
        }

        return default(T);
    }

    /// <summary>
    /// 加载
    /// </summary>
    public void LoadData()
    {
        if (string.IsNullOrEmpty(Path))
        {
            return;
        }

        HKDebug.Log("=========================开始加载 " + Path + "=============================", "g", "HKDEBUG");
        // A missing asset makes this null, and then nothing is loaded.
        UTest_SpriteDataList daLoader = Resources.Load<UTest_SpriteDataList>(Path);
        if (null != daLoader)
        {
            foreach (UTest_SpriteData data in daLoader.datas)
            {
                if (data != null)
                {
                    // A later entry with the same id overwrites the earlier one.
                    this.Datas[data.id + ""] = data;
                    HKDebug.Log("     [" + data.id + "]    model = " + data, "g", "HKDEBUG");
                }
            }
        }

        HKDebug.Log("=========================结束加载 " + Path + "=============================", "g", "HKDEBUG");
    }
}
