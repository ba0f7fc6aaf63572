/*
 * Holds every instance definition by id and answers the lookups used by the chapter and unlock
 * logic. Loading tries the config loader first and a Resources asset second, keeps the first row
 * for a repeated id and never clears, which is why ReLoadAllData clears before loading. Queries
 * scan all models, so results follow dictionary enumeration order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKInstanceModelManager : HKSingletonMonoBehaviour<HKInstanceModelManager>
{
    /// <summary>
    /// HKInstanceModel.instance_type values.
    /// </summary>
    public enum InstanceType
    {
        BranchInstance = 2, //支线副本
        SmallMap = 3,       //小地图副本(与主线 1 一样计星、可扫荡)
    }

    public Dictionary<int, HKInstanceModel> instanceModels = new Dictionary<int, HKInstanceModel>();

    public void ReLoadAllData()
    {
        this.instanceModels.Clear();
        this.LoadAllData(delegate
        {
            HKDebug.Log("重新加载关卡数据完成", "g", "HKDEBUG");
        });
    }

    public void LoadAllData(Action _action)
    {
        if (string.IsNullOrEmpty("DataBaseTables/instance_model"))
        {
            return;
        }
        HKTableInstanceModel hktableInstanceModel = (HKTableInstanceModel)HKResLoad.GetInstance().LoadConfig("instance_model");
        if (hktableInstanceModel == null)
        {
            hktableInstanceModel = Resources.Load<HKTableInstanceModel>("DataBaseTables/instance_model");
        }
        if (hktableInstanceModel.Datas.Count > 0)
        {
            foreach (HKInstanceModel hkinstanceModel in hktableInstanceModel.Datas)
            {
                if (!this.instanceModels.ContainsKey(hkinstanceModel.id))
                {
                    this.instanceModels.Add(hkinstanceModel.id, hkinstanceModel);
                }
            }
        }
        if (_action != null)
        {
            _action();
        }
    }

    /// <summary>
    /// An unknown id logs an error and returns null. HKChapterDataManager relies on that null to
    /// drop updates for ids the table no longer has.
    /// </summary>
    public HKInstanceModel GetInstanceModelById(int _id)
    {
        HKInstanceModel result;
        if (this.instanceModels.TryGetValue(_id, out result))
        {
            return this.instanceModels[_id];
        }
        Debug.LogError("id =" + _id + " 冤有头债有主,张三干的，去吧少年！Ps:(instance_model删除据点id，服务器还记录着玩家有此id数据，但是本地找不到)");
        return null;
    }

    /// <summary>
    /// Returns null when _id itself is unknown. Otherwise returns a possibly empty list of the
    /// models whose unlock_instance_model_ids string names _id.
    /// </summary>
    public List<HKInstanceModel> UnlockInstanceByModelId(int _id)
    {
        List<HKInstanceModel> result = null;
        HKInstanceModel instanceModelById = this.GetInstanceModelById(_id);
        if (instanceModelById == null)
        {
            return result;
        }
        result = new List<HKInstanceModel>();
        foreach (HKInstanceModel hkinstanceModel in this.instanceModels.Values)
        {
            // Matches the id only as a whole number, so id 1 does not match a string holding 12 or 21.
            if (hkinstanceModel.unlock_instance_model_ids != null && HKInstanceModelManager.ContainsWholeId(hkinstanceModel.unlock_instance_model_ids, _id.ToString()))
            {
                result.Add(hkinstanceModel);
            }
        }
        return result;
    }

    /// <summary>
    /// Any non-digit counts as a boundary, so commas, spaces or other separators all work. Example:
    /// searching "12,1" for "1", the hit at index 0 is followed by '2' and rejected. The next
    /// search from index 1 finds index 3, which is preceded by ',' and sits at the end, so the
    /// result is true.
    /// </summary>
    private static bool ContainsWholeId(string _ids, string _id)
    {
        int index = _ids.IndexOf(_id, StringComparison.Ordinal);
        while (index >= 0)
        {
            int end = index + _id.Length;
            if ((index == 0 || !char.IsDigit(_ids[index - 1])) && (end == _ids.Length || !char.IsDigit(_ids[end])))
            {
                return true;
            }
            index = _ids.IndexOf(_id, index + 1, StringComparison.Ordinal);
        }
        return false;
    }

    /// <summary>
    /// Returns main-line models (instance_type 1) of one chapter and difficulty, or an empty list
    /// when none match.
    /// </summary>
    public List<HKInstanceModel> GetInstanceModelListById(int _chapterId, int _difficulty)
    {
        List<HKInstanceModel> list = new List<HKInstanceModel>();
        foreach (HKInstanceModel hkinstanceModel in this.instanceModels.Values)
        {
            if (hkinstanceModel.chapter_id == _chapterId && hkinstanceModel.difficulty == _difficulty && hkinstanceModel.instance_type == 1)
            {
                list.Add(hkinstanceModel);
            }
        }
        return list;
    }

    /// <summary>
    /// Returns the highest chapter id across models of every type, or 0 when no models are loaded.
    /// </summary>
    public int MaxChapterId()
    {
        int maxChapterId = 0;
        foreach (HKInstanceModel hkinstanceModel in this.instanceModels.Values)
        {
            if (maxChapterId < hkinstanceModel.chapter_id)
            {
                maxChapterId = hkinstanceModel.chapter_id;
            }
        }
        return maxChapterId;
    }
}
