/*
 * Loads the guide evaluation table into guideEvaluateModels, keyed by id. It then maps a rate
 * value to the evaluation whose min–max band of the given type contains it. A value outside every
 * band of that type falls back to the lowest or the highest band.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKGuideEvaluateDataManager : HKSingletonMonoBehaviour<HKGuideEvaluateDataManager>
{

    public Dictionary<int, GuideEvaluateModel> guideEvaluateModels;

    public void LoadAllData(System.Action _onLoad)
    {

        string _tableName = "DataBaseTables/guide_evaluate";

        if (string.IsNullOrEmpty(_tableName))
            return;

        // Reuses the dictionary, so a reload drops all earlier entries first.
        if (guideEvaluateModels == null)
            guideEvaluateModels = new Dictionary<int, GuideEvaluateModel>();
        else
            guideEvaluateModels.Clear();

        // The config loader is tried first and Resources is the fallback. If both give nothing,
        // the method returns with the dictionary empty and never calls _onLoad.
        HKTableGuideEvaluateModel tableGuideEvaluateModel = HKResLoad.GetInstance().LoadConfig("guide_evaluate") as HKTableGuideEvaluateModel;

        if (tableGuideEvaluateModel == null)
        {
            HKTableGuideEvaluateModel model = Resources.Load<HKTableGuideEvaluateModel>(_tableName);

            if (null == model)
                return;
            tableGuideEvaluateModel = model;
        }

        foreach (GuideEvaluateModel evaluateModel in tableGuideEvaluateModel.Datas)
        {
            // When rows share an id, the first one is kept.
            if (!guideEvaluateModels.ContainsKey(evaluateModel.id))
                guideEvaluateModels.Add(evaluateModel.id, evaluateModel);
        }

        if (_onLoad != null)
            _onLoad();
    }

    /// <summary>
    /// 获取当前数值所属的评价
    /// </summary>
    /// <param name="_rateValue"></param>
    /// <param name="_type"></param>
    /// <returns></returns>
    public GuideEvaluateModel GetGuideEvaluateModelByRateValue(int _rateValue, int _type)
    {
        GuideEvaluateModel recordGuide = null;
        //最小的数据
        GuideEvaluateModel minGuide = null;
        //最大的数据
        GuideEvaluateModel maxGuide = null;

        // Values above 100 are clamped to 100, but there is no lower clamp, so negative values
        // pass through.
        int value = _rateValue > 100 ? 100 : _rateValue;

        foreach (GuideEvaluateModel guide in guideEvaluateModels.Values)
        {
            if (guide.type == _type)
            {
                // Both bounds are inclusive. If bands overlap, the first match in dictionary
                // enumeration order wins.
                if (value >= guide.min && value <= guide.max)
                {
                    recordGuide = guide;
                    break;
                }
                else
                {
                    // Only bands that do not contain the value are tracked here: the one with the
                    // smallest min and the one with the largest max.
                    if (minGuide == null)
                    {
                        minGuide = guide;
                        maxGuide = guide;
                    }
                    else
                    {
                        if (minGuide.min > guide.min)
                        {
                            minGuide = guide;
                        }
                        if (maxGuide.max < guide.max)
                        {
                            maxGuide = guide;
                        }
                    }
                }
            }
        }

        if (recordGuide == null)
        {
            // Example with type bands 0–59 and 60–100: -5 returns the 0–59 band, and 150 is
            // clamped to 100 and matches 60–100. With bands 0–50 and 60–100, the value 55 is
            // neither below the lowest min nor above the highest max, so the result is null.
            if (minGuide != null && value < minGuide.min)
            {
                recordGuide = minGuide;
            }
            else if (maxGuide != null && value > maxGuide.max)
            {
                recordGuide = maxGuide;
            }

        }
        return recordGuide;
    }
}
