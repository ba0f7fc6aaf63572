/*
 * Loads the guide-explain table into a list and finds rows by id with a linear search.
 * GetGuidExpModelList hands out the live list, so a caller's changes affect later lookups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKGuideExplainModelDataManager : HKSingletonMonoBehaviour<HKGuideExplainModelDataManager>
{
    private List<Table_GuideExplainModel> m_guideExplainModelList = new List<Table_GuideExplainModel>();
    /// <summary>
    /// 得到当前指导对话框的数据表
    /// </summary>
    /// <returns></returns>
    public List<Table_GuideExplainModel> GetGuidExpModelList()
    {
        return m_guideExplainModelList;
    }
    public void LoadAllData(Action _onLoad)
    {
        if (string.IsNullOrEmpty("DataBaseTables/guide_explain"))
        {
            return;
        }

        HKTableGuideExplainModel _tableGuideExplainModel = (HKTableGuideExplainModel)HKResLoad.GetInstance().LoadConfig("guide_explain");

        if (_tableGuideExplainModel == null)
        {
            // If this fallback also returns null, the loop below throws NullReferenceException
            // before _onLoad.
            _tableGuideExplainModel = Resources.Load<HKTableGuideExplainModel>("DataBaseTables/guide_explain");
        }

        // Appends without clearing first, so a second LoadAllData duplicates every row. Lookups
        // still return the first match.
        foreach (Table_GuideExplainModel item in _tableGuideExplainModel.Datas)
        {
            m_guideExplainModelList.Add(item);
        }
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    /// <summary>
    /// Returns the first row whose id matches, or null if none does.
    /// </summary>
    public Table_GuideExplainModel GeTableGuideExplainModel(int _id)
    {
        Table_GuideExplainModel _guideExplainModel = null;
        for (int i = 0; i < m_guideExplainModelList.Count; i++)
        {
            _guideExplainModel = m_guideExplainModelList[i];
            if (_guideExplainModel.id== _id)
            {
                return _guideExplainModel;
            }
        }
        return null;
    }
}
