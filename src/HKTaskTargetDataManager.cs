/*
 * Holds the current task-target display state in public fields and parses a target's extra reward
 * string into groups by quality.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务目标数据
/// </summary>
public class HKTaskTargetDataManager : HKSingletonMonoBehaviour<HKTaskTargetDataManager>
{
    public bool m_showTaskTarget;
    public bool m_closeTaskTarget;
    

    public string m_rewards;
    public bool m_canGetReward;

    public bool m_showProgress;
    public int m_countTargetValue;
    public int m_currentTargetValue;

    public string m_targetDes;
    public string m_simplerTargetDes;

    /// <summary>
    /// 任务目标完成后的额外奖励的物品
    /// </summary>
    public Dictionary<int, List<KeyValuePair<int, int>>> m_addGoods = new Dictionary<int, List<KeyValuePair<int, int>>>();

    /// <summary>
    /// Rebuilds m_addGoods from ';'-separated entries of the form id#count#quality, grouped by
    /// quality. For example "101#5#2;102#1#2;201#3#1" gives key 2 → [(101,5),(102,1)] and key 1 →
    /// [(201,3)], keeping entry order within each group. A null or empty string leaves the
    /// dictionary empty. Each entry needs three integer fields, or int.Parse or the array index
    /// throws and later entries are not read.
    /// </summary>
    public void AnalysisData(string _addGoods)
    {
        m_addGoods.Clear();

        string addGoods = _addGoods;
        if (!string.IsNullOrEmpty(addGoods))
        {
            string[] addGoodsArr = addGoods.Split(';');
            for (int i = 0; i < addGoodsArr.Length; i++)
            {
                string[] itemInfoArr = addGoodsArr[i].Split('#');//解析数据格式为：【id#数量#品质类型】
                int itemQuality = int.Parse(itemInfoArr[2]);
                List<KeyValuePair<int, int>> perTypeAddList;
                if (m_addGoods.TryGetValue(itemQuality, out perTypeAddList))
                {
                    KeyValuePair<int, int> addItem = new KeyValuePair<int, int>(int.Parse(itemInfoArr[0]), int.Parse(itemInfoArr[1]));
                    perTypeAddList.Add(addItem);
                }
                else
                {
                    perTypeAddList = new List<KeyValuePair<int, int>>();
                    KeyValuePair<int, int> addItem = new KeyValuePair<int, int>(int.Parse(itemInfoArr[0]), int.Parse(itemInfoArr[1]));
                    perTypeAddList.Add(addItem);
                    m_addGoods.Add(itemQuality, perTypeAddList);
                }
            }
        }

    }
}
