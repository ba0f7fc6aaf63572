/*
 * Loads the guide function table into guideFunctionModels, keyed by id. It answers lookups by id,
 * by exact level, and by parent type, with the parent-type results sorted by order. Every lookup
 * needs LoadAllData to have run first, because the dictionary is null until then.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKGuideFunctionDataManager : HKSingletonMonoBehaviour<HKGuideFunctionDataManager>
{
    public Dictionary<int, GuideFunctionModel> guideFunctionModels;

    public void LoadAllData(System.Action _onLoad)
    {

        string _tableName = "DataBaseTables/guide_function";

        if (string.IsNullOrEmpty(_tableName))
            return;

        if (guideFunctionModels == null)
            guideFunctionModels = new Dictionary<int, GuideFunctionModel>();
        else
            guideFunctionModels.Clear();

        // If neither the config loader nor Resources returns a table, the method returns without
        // calling _onLoad.
        HKTableGuideFunctionModel tableGuideFunctionModel = HKResLoad.GetInstance().LoadConfig("guide_function") as HKTableGuideFunctionModel;

        if (tableGuideFunctionModel == null)
        {
            HKTableGuideFunctionModel model = Resources.Load<HKTableGuideFunctionModel>(_tableName);

            if (null == model)
                return;
            tableGuideFunctionModel = model;
        }

        foreach (GuideFunctionModel functionModel in tableGuideFunctionModel.Datas)
        {
            // When rows share an id, the first one is kept.
            if (!guideFunctionModels.ContainsKey(functionModel.id))
                guideFunctionModels.Add(functionModel.id, functionModel);
        }
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    /// <summary>
    /// 获取新功能指引
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public GuideFunctionModel GetFunctionModelById(int _id)
    {
        GuideFunctionModel model;
        // On a miss, TryGetValue sets model to its type's default, and that default is what gets
        // returned.
        if (guideFunctionModels.TryGetValue(_id, out model))
        {
            return model;
        }
        return model;
    }

    /// <summary>
    /// 获取当前等级下的功能
    /// </summary>
    /// <param name="_level"></param>
    /// <returns></returns>
    public List<GuideFunctionModel> GetGuideFunctionModeListByLevel(int _level)
    {
        // Builds a new list on each call. It is empty when no row has the level and follows
        // dictionary enumeration order.
        List<GuideFunctionModel> list = new List<GuideFunctionModel>();
        foreach (GuideFunctionModel model in guideFunctionModels.Values)
        {
            if (model.level == _level)
            {
                list.Add(model);
            }
        }
        return list;
    }

    /// <summary>
    /// 获取当前类型的子功能列表
    /// </summary>
    /// <param name="_type"></param>
    public List<GuideFunctionModel> GetChildFunctionModeListByType(int _type)
    {
        List<GuideFunctionModel> list = new List<GuideFunctionModel>();
        foreach (GuideFunctionModel model in guideFunctionModels.Values)
        {
            if (model.super_type == _type)
            {
                list.Add(model);
            }
        }


        // List.Sort is not stable, so children with equal order values may come back in any
        // relative order.
        list.Sort(
            delegate(GuideFunctionModel s1, GuideFunctionModel s2)
            {
                return s1.order.CompareTo(s2.order);
            }
        );
        return list;
    }

}
