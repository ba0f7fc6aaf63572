//==========================
// 角色物品升级静态数据管理器
//==========================
using System.Collections.Generic;
using UnityEngine;
using LitJson;
/// <summary>
/// Singleton of strengthening experience rows keyed by item grade and strengthen grade. Each row
/// carries one experience value per quality.
/// </summary>
public class HKItemStrengthenUpGradeDataManager : HKSingletonMonoBehaviour<HKItemStrengthenUpGradeDataManager>
{
    private readonly Dictionary<string, HKItemStrengthenUpGradeDataBase> dataModels = new Dictionary<string, HKItemStrengthenUpGradeDataBase>();

    #region 加载
    /// <param name="_onLoad">创建空对象之后就立刻回调</param>
    public void LoadAllData(System.Action _onLoad)
    {
        if (string.IsNullOrEmpty("item_strengthen_upgrade.json"))
        {
            HKDebug.Log("强化等级数据路径为NULL", "g", "HKDEBUG");
            return;
        }
        TextAsset txtasset = HKResLoad.GetInstance().Load("item_strengthen_upgrade.json", false, AssetBundleType.json) as TextAsset;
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
            HKItemStrengthenUpGradeDataBase model = new HKItemStrengthenUpGradeDataBase();
            model.item_grade = (int)data["item_grade"];
            model.strengthen_grade = (int)data["strengthen_grade"];
            model.grade_e_exp = (int)data["grade_e_exp"];
            model.grade_d_exp = (int)data["grade_d_exp"];
            model.grade_c_exp = (int)data["grade_c_exp"];
            model.grade_b_exp = (int)data["grade_b_exp"];
            model.grade_a_exp = (int)data["grade_a_exp"];
            model.grade_s_exp = (int)data["grade_s_exp"];
            // The key is the item grade and the strengthen grade joined by an underscore, such as
            // "40_7". Unlike the other JSON managers, a repeated key is logged and the first row
            // is kept instead of throwing.
            string key = model.item_grade + "_" + model.strengthen_grade;
            if (!dataModels.ContainsKey(key))
            {
                dataModels.Add(model.item_grade + "_" + model.strengthen_grade, model);
            }
            else
            {
                HKDebug.Log("重复数据 = " + key, "g", "HKDEBUG");
            }
        }
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    #endregion


    #region 获取物品强化，升级所需经验值


    /// <summary>
    /// 根据物品等级和强化等级获取数据
    /// </summary>
    /// <param name="_level"></param>
    /// <param name="_strengthenLevel"></param>
    /// <returns></returns>
    public HKItemStrengthenUpGradeDataBase GetDataByLevel(int _level, int _strengthenLevel)
    {
        HKItemStrengthenUpGradeDataBase data;

        string key = _level + "_" + _strengthenLevel;
        // A miss is logged, and null is returned.
        if (!dataModels.TryGetValue(key, out data))
        {
            HKDebug.Log("[HK:<r>]找不到id为=" + _level + "_" + _strengthenLevel + "的物品强化等级数据", "g", "HKDEBUG");
        }
        return data;
    }
    public int GetGradeExpByLevelAndStrengthLevel(int _level, int _strengthenLevel, short _quality)
    {
        HKItemStrengthenUpGradeDataBase data = GetDataByLevel(_level, _strengthenLevel);
        if (data == null) return 0;
        // Quality 1 to 6 selects grade_e_exp up to grade_s_exp. For level 40, strengthen grade 7
        // and quality 6, it returns grade_s_exp of row "40_7". A missing row, or a quality outside
        // 1 to 6, gives 0.
        switch (_quality)
        {
            case 1:
                return data.grade_e_exp;
            case 2:
                return data.grade_d_exp;
            case 3:
                return data.grade_c_exp;
            case 4:
                return data.grade_b_exp;
            case 5:
                return data.grade_a_exp;
            case 6:
                return data.grade_s_exp;
            default:
                return 0;

        }
    }

    #endregion


}
