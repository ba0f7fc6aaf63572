/*
 * Builds an id-keyed cache of bullet configuration rows from a loaded table and serves lookups
 * from it. LoadAllBulletData must run before GetBulletModelById can return anything.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class HKBulletDataManager : HKSingletonMonoBehaviour<HKBulletDataManager>
{
    public delegate void LoadBulletDataFinishHandle();
    public LoadBulletDataFinishHandle loadBulletDataEvent;
    public readonly Dictionary<int, HKBulletData> bulletModels = new Dictionary<int, HKBulletData>();

    public void LoadAllBulletData(Action _loadBulletDataFinish)
    {
        if (string.IsNullOrEmpty("DataBaseTables/bullet"))
        {
            return;
        }

        // Clearing first makes a reload replace the previous rows instead of merging with them.
        bulletModels.Clear();

        HKTableBulletModel table = (HKTableBulletModel)HKResLoad.GetInstance().LoadConfig("bullet");
        if(table == null)
        {
            // Falls back to the table asset under Resources when the config loader returns
            // nothing.
            table = Resources.Load<HKTableBulletModel>("DataBaseTables/bullet");
        }

        if (null == table)
        {
            HKDebug.Error("加载子弹列表失败！", "HKDEBUG");
            // On failure the cache stays empty and the finish callback is not invoked.
            return;
        }

        foreach (var item in table.Datas)
        {
            if (item == null)
            {
                continue;
            }
            // Null rows are skipped, and for a repeated id the first row in table order is kept.
            if (!bulletModels.ContainsKey(item.id))
            {
                bulletModels.Add(item.id, item);
            }
        }
        if (_loadBulletDataFinish != null)
        {
            _loadBulletDataFinish();
        }
    }

    // 获取一条子弹数据
    public HKBulletData GetBulletModelById(int _bulletTemplateId)
    {
        // Returns null for an unknown id, so callers must check the result.
        HKBulletData bulletModel;
        if (bulletModels.TryGetValue(_bulletTemplateId, out bulletModel))
        {
            return bulletModel;
        }
        return null;
    }
}
