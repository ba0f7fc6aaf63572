//==========================
// 物品强化等级静态数据管理器
//==========================
using System.Collections.Generic;
using UnityEngine;
using LitJson;
/// <summary>
/// Singleton that maps an item grade to six strengthen limits, one per quality from e up to s.
/// </summary>
public class HKItemStrengthenGradeLimitDataManager : HKSingletonMonoBehaviour<HKItemStrengthenGradeLimitDataManager>
{
    private readonly Dictionary<int, ItemStrengthenGradeLimitDataBase> dataModels = new Dictionary<int, ItemStrengthenGradeLimitDataBase>();

    #region 加载
    /// <param name="_onLoad">创建空对象之后就立刻回调</param>
    public void LoadAllData(System.Action _onLoad)
    {
        if (string.IsNullOrEmpty("item_strengthen_grade_limit.json"))
        {
            HKDebug.Log("强化等级数据路径为NULL", "g", "HKDEBUG");
            return;
        }
        // As in the other JSON managers, a missing asset returns without calling _onLoad.
        TextAsset txtasset = HKResLoad.GetInstance().Load("item_strengthen_grade_limit.json", false, AssetBundleType.json) as TextAsset;
        if (null == txtasset)
        {
            HKDebug.Error("Resources下读取文本数据失败", "HKDEBUG");
            return;
        }
        string tmpContent = txtasset.text;
        JsonData tmpData = JsonMapper.ToObject(tmpContent);
        JsonData tmpRecordSet = tmpData["RECORDS"];
        for (int i = 0; i < tmpRecordSet.Count; i++)
        {
            JsonData data = tmpRecordSet[i];
            if (data == null) continue;
            ItemStrengthenGradeLimitDataBase model = new ItemStrengthenGradeLimitDataBase();
            model.item_grade = (int)data["item_grade"];
            model.grade_e_limit = (int)data["grade_e_limit"];
            model.grade_d_limit = (int)data["grade_d_limit"];
            model.grade_c_limit = (int)data["grade_c_limit"];
            model.grade_b_limit = (int)data["grade_b_limit"];
            model.grade_a_limit = (int)data["grade_a_limit"];
            model.grade_s_limit = (int)data["grade_s_limit"];
            // item_grade must be unique here. A repeated value makes Add throw rather than being
            // skipped.
            dataModels.Add(model.item_grade, model);
        }
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    #endregion


    #region 获取物品强化，升级所需经验值


    /// <summary>
    /// 根据物品等级获取强化等级上限数据
    /// </summary>
    /// <param name="_itemGrade">等级</param>
    /// <returns></returns>
    public ItemStrengthenGradeLimitDataBase GetDataById(int _itemGrade)
    {
        ItemStrengthenGradeLimitDataBase data;

        if (!dataModels.TryGetValue(_itemGrade, out data))
        {
            HKDebug.Log("[HK:<r>]找不到id为=" + _itemGrade + "的物品强化等级数据", "g", "HKDEBUG");
        }
        return data;
    }
    public int GetGradeExpByIdAndItemGrade(int _itemLevel, short _itemgrade)
    {
        ItemStrengthenGradeLimitDataBase data = GetDataById(_itemLevel);
        if (data == null) return 0;
        // Maps quality 1 to 6 onto the e, d, c, b, a and s limit columns. For example, quality 5
        // on item grade 40 returns grade_a_limit of row 40. An unknown item grade, or a quality
        // outside 1 to 6, gives 0.
        switch (_itemgrade)
        {
            case 1:
                return data.grade_e_limit;
            case 2:
                return data.grade_d_limit;
            case 3:
                return data.grade_c_limit;
            case 4:
                return data.grade_b_limit;
            case 5:
                return data.grade_a_limit;
            case 6:
                return data.grade_s_limit;
            default:
                return 0;

        }
    }

    #endregion


}
