/*
 * Fills the arena reward list once, the first time the panel is enabled. The first row shows the
 * diamonds for the player's current rank; it falls back to 0 when the player has no rank or no
 * reward row covers that rank. Every reward table row in HKJingJiChangDataManager.Datas follows,
 * labeled by its rank or rank range. Because isInit blocks later rebuilds, the first row keeps the
 * rank the player had when the panel first opened.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKUIJingJiChangRewardWindow : MonoBehaviour
{
    public AdvenceListContent Root;
  

    bool isInit;

    /// <summary>
    /// Reused across builds and cleared before each one, so rows never accumulate.
    /// </summary>
    List<object> tempList = new List<object>();

    public void OnEnable()
    {
        if (this.isInit)
            return;
        Init();
        isInit = true;
    }

    public void Init()
    {
        HKJingJiChang1V1Define.RankingData self = HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().ScoreRankOfMySelf();

        int num = 0;

        if (self != null)
        {
            JingJiChangRewardModel pvp1v1RewardModel = HKSingletonMonoBehaviour<HKJingJiChangDataManager>.GetInstance().GetDataByRankingLevel(self.RankingIndex);
            if (pvp1v1RewardModel != null)
            {
                num = pvp1v1RewardModel.diamond;
            }
        }

        tempList.Clear();

        HKUIKeyValueData data = new HKUIKeyValueData();
        data.Key = "当前排名可领取奖励：";
        data.Valaue = num.ToString();
        tempList.Add(data);

        HKUIKeyValueData curData = null;
        // Rows follow the enumeration order of Datas.Values.
        foreach (var item in HKSingletonMonoBehaviour<HKJingJiChangDataManager>.GetInstance().Datas.Values)
        {
            curData = new HKUIKeyValueData();
            // A row covering a single rank shows that number; a range such as min_rank 4 and
            // max_rank 10 shows 4~10.
            if (item.max_rank == item.min_rank)
            {
                curData.Key = string.Format("第{0}名可获得奖励：", item.min_rank);
            }
            else
            {
                curData.Key = string.Format("第{0}名可获得奖励：", item.min_rank + "~"+item.max_rank);
            }
            
            curData.Valaue = item.diamond.ToString();
            tempList.Add(curData);
        }

        foreach (var item in tempList)
        {
            var unit = item as HKUIKeyValueData;
            HKDebug.Log(unit.Key + ":" + unit.Valaue, "g", "HKDEBUG");
        }
        // Each row is logged before the list widget receives it.
        Root.setData(tempList);
    }
}
