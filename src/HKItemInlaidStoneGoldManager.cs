//==========================
// 物品镶嵌宝石等级静态数据管理器
//==========================
using System.Collections.Generic;
using UnityEngine;
using LitJson;
/// <summary>
/// Singleton that maps a stone grade to the hole1 to hole6 values of one JSON row. LoadAllData
/// fills it and GetDataById reads it.
/// </summary>
public class HKItemInlaidStoneGoldManager : HKSingletonMonoBehaviour<HKItemInlaidStoneGoldManager>
{
    private readonly Dictionary<int, HKItemInlaidStoneGoldDataBase> dataModels = new Dictionary<int, HKItemInlaidStoneGoldDataBase>();

    #region 加载
    /// <param name="_onLoad">创建空对象之后就立刻回调</param>
    public void LoadAllData(System.Action _onLoad)
    {
        if (string.IsNullOrEmpty("item_inlaid_stone_gold.json"))
        {
            HKDebug.Log("强化等级数据路径为NULL", "g", "HKDEBUG");
            return;
        }
        // If the JSON asset cannot be loaded, the method returns before the callback, so _onLoad
        // never fires on that path.
        TextAsset txtasset = HKResLoad.GetInstance().Load("item_inlaid_stone_gold.json", false, AssetBundleType.json) as TextAsset;
        if (null == txtasset)
        {
            HKDebug.Error("Resources下读取文本数据失败", "HKDEBUG");
            return;
        }
        string tmpContent = txtasset.text;
        JsonData tmpData = JsonMapper.ToObject(tmpContent);
        // Rows come from the RECORDS array, and each row needs every listed field as an integer.
        // stone_grade must be unique, because Dictionary.Add throws on a repeated key.
        JsonData tmpRecordSet = tmpData["RECORDS"];
        for (int i = 0; i < tmpRecordSet.Count; i++)
        {
            JsonData data = tmpRecordSet[i];
            if (data == null) continue;
            HKItemInlaidStoneGoldDataBase model = new HKItemInlaidStoneGoldDataBase();
            model.stone_grade = (int)data["stone_grade"];
            model.hole1 = (int)data["hole1"];
            model.hole2 = (int)data["hole2"];
            model.hole3 = (int)data["hole3"];
            model.hole4 = (int)data["hole4"];
            model.hole5 = (int)data["hole5"];
            model.hole6 = (int)data["hole6"];
            dataModels.Add(model.stone_grade, model);
        }
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    #endregion


    #region 获取宝石镶嵌数据


    /// <summary>
    /// 根据宝石等级获取数据
    /// </summary>
    /// <param name="_itemGrade">等级</param>
    /// <returns></returns>
    public HKItemInlaidStoneGoldDataBase GetDataById(int _itemGrade)
    {
        HKItemInlaidStoneGoldDataBase data;

        // A missing grade is logged, and null comes back through the out variable.
        if (!dataModels.TryGetValue(_itemGrade, out data))
        {
            HKDebug.Log("[HK:<r>]找不到id为=" + _itemGrade + "的物品强化等级数据", "g", "HKDEBUG");
        }
        return data;
    }


    #endregion


}
