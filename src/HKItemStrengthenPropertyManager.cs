//==========================
// 装备强化额外属性静态管理器
//==========================
using System.Collections.Generic;
using UnityEngine;
using LitJson;
/// <summary>
/// Singleton of strengthening bonus rows keyed by equipment position, item level and strengthen
/// grade.
/// </summary>
public class HKItemStrengthenPropertyManager : HKSingletonMonoBehaviour<HKItemStrengthenPropertyManager>
{
    private readonly Dictionary<string, HKItemStrengthenPropertyDataBase> dataModels = new Dictionary<string, HKItemStrengthenPropertyDataBase>();

    #region 加载
    /// <param name="_onLoad">创建空对象之后就立刻回调</param>
    public void LoadAllData(System.Action _onLoad)
    {
        if (string.IsNullOrEmpty("item_strengthen_stage_property.json"))
        {
            HKDebug.Log("角色强化时额外增加的属性NULL", "g", "HKDEBUG");
            return;
        }
        TextAsset txtasset = HKResLoad.GetInstance().Load("item_strengthen_stage_property.json", false, AssetBundleType.json) as TextAsset;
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
            HKItemStrengthenPropertyDataBase model = new HKItemStrengthenPropertyDataBase();
            model.item_position = (int)data["item_position"];
            model.item_level = (int)data["item_level"];
            model.strengthen_grade = (int)data["strengthen_grade"];
            // Each quality from e to s has a property type read from its *_add_type column and a
            // value read from its *_add_show_value column.
            model.e_property = (int)data["e_add_type"];
            model.e_value = (int)data["e_add_show_value"];
            model.d_property = (int)data["d_add_type"];
            model.d_value = (int)data["d_add_show_value"];
            model.c_property = (int)data["c_add_type"];
            model.c_value = (int)data["c_add_show_value"];
            model.b_property = (int)data["b_add_type"];
            model.b_value = (int)data["b_add_show_value"];
            model.a_property = (int)data["a_add_type"];
            model.a_value = (int)data["a_add_show_value"];
            model.s_property = (int)data["s_add_type"];
            model.s_value = (int)data["s_add_show_value"];

            // The key joins the three numbers with underscores: position 3, level 40 and grade 5
            // give "3_40_5". A repeated combination makes Add throw.
            dataModels.Add(model.item_position + "_" + model.item_level + "_" + model.strengthen_grade, model);
        }
        if (_onLoad != null)
        {
            _onLoad();
        }
    }
    #endregion

    #region 获取属性
    /// <summary>
    /// 根据装备部位、物品等级和强化等级获取数据
    /// </summary>
    /// <param name="equip_postion"></param>
    /// <param name="item_level"></param>
    /// <param name="strengthen_grade"></param>
    /// <returns></returns>
    public HKItemStrengthenPropertyDataBase GetDataByPostionLevelGrade(int equip_postion, int item_level, int strengthen_grade)
    {
        // Builds the key the same way as loading, so the arguments must come in the order
        // position, level, grade. A miss returns null without logging.
        string key = equip_postion + "_" + item_level + "_" + strengthen_grade;
        HKItemStrengthenPropertyDataBase data;
        dataModels.TryGetValue(key, out data);
        return data;
    }
    #endregion


}
