/*
 * Loads the guide recommendation table into guideRecommendModels, keyed by id. Recommendations can
 * then be fetched by id or by an exact pairing of level and type.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKGuideRecommendDataManager : HKSingletonMonoBehaviour<HKGuideRecommendDataManager>
{
    public Dictionary<int, GuideRecommendModel> guideRecommendModels;

    public void LoadAllData(System.Action _onLoad)
    {

        string _tableName = "DataBaseTables/guide_recommend";

        if (string.IsNullOrEmpty(_tableName))
            return;

        if (guideRecommendModels == null)
            guideRecommendModels = new Dictionary<int, GuideRecommendModel>();
        else
            guideRecommendModels.Clear();

        // If neither the config loader nor Resources returns a table, the method returns without
        // calling _onLoad.
        HKTableGuideRecommendModel tableGuideRecommendModel = HKResLoad.GetInstance().LoadConfig("guide_recommend") as HKTableGuideRecommendModel;

        if (tableGuideRecommendModel == null)
        {
            HKTableGuideRecommendModel model = Resources.Load<HKTableGuideRecommendModel>(_tableName);

            if (null == model)
                return;
            tableGuideRecommendModel = model;
        }

        foreach (GuideRecommendModel guideRecommendModel in tableGuideRecommendModel.Datas)
        {
            // When rows share an id, the first one is kept.
            if (!guideRecommendModels.ContainsKey(guideRecommendModel.id))
                guideRecommendModels.Add(guideRecommendModel.id, guideRecommendModel);
        }

        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    /// <summary>
    /// 获取推荐模型
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public GuideRecommendModel GetRecommendModelById(int _id)
    {
        GuideRecommendModel model;
        // On a miss, TryGetValue sets model to its type's default, and that default is what gets
        // returned.
        if (guideRecommendModels.TryGetValue(_id, out model))
        {
            return model;
        }
        return model;
    }

    /// <summary>
    /// 获取当前职业和等级下合适的推荐
    /// </summary>
    /// <param name="_level"></param>
    /// <param name="_type"></param>
    /// <returns></returns>
    public GuideRecommendModel GetRecommendModelByType(int _level, int _type)
    {
        GuideRecommendModel model = null;
        // The loop does not break, so when several rows match both type and level, the last one
        // enumerated is returned. The result is null when none match.
        foreach (GuideRecommendModel recommend in guideRecommendModels.Values)
        {
            if (recommend.type == _type && recommend.level == _level)
            {
                model = recommend;
            }
        }
        return model;
    }
}
