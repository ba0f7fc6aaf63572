/*
 * Holds trial-mode state for three difficulty levels and the counters derived from it. The
 * constructor creates one ShiLianUnit each for Easy, Normal and Hard and selects Easy, so
 * currentLvData and currentLvModel always follow CurrentLv. Several properties are not stored
 * here. The fighting mercenaries, the VIP purchase limit and the level table row are read from
 * singleton managers on each access. Assigning HasBuytimes also refreshes the tips in the main
 * city.
 */
using System.Collections.Generic;
using UnityEngine;
using HKShiLianDefine;
namespace HKShiLianDefine
{
    public class ShiLianData
    {
        public Dictionary<ShiLianLv, ShiLianUnit> LvData;
        public ShiLianData()
        {
            // Only these three keys exist, so LvData[CurrentLv] throws KeyNotFoundException for
            // any other ShiLianLv value.
            Dictionary<ShiLianLv, ShiLianUnit> _lvData = new Dictionary<ShiLianLv, ShiLianUnit>();
            _lvData.Add(ShiLianLv.Easy, new ShiLianUnit());
            _lvData.Add(ShiLianLv.Normal, new ShiLianUnit());
            _lvData.Add(ShiLianLv.Hard, new ShiLianUnit());
            LvData = _lvData;
            CurrentLv = ShiLianLv.Easy;
        }

        /// <summary>
        /// 当前出战雇佣兵
        /// </summary>
        public Dictionary<int, int> FightingMercens
        {
            get
            {
                return HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_shilianIndexDic;
            }
        }
        public bool HasMercen
        {
            get
            {
                // The result is true if any mercenary slot value is non-zero. An empty dictionary
                // gives false, and the loop checks every entry without stopping early.
                bool _has = false;
                foreach (var temp in FightingMercens.Values)
                {
                    if (temp != 0)
                    {
                        _has = true;
                    }
                }
                return _has;
            }
        }

        #region
        public int CanBuyTimes
        {
            get
            {
                // Remaining purchases are the VIP limit minus purchases made, for example 5 − 2 =
                // 3. The result is not clamped, so it can go negative.
                return HKSingletonMonoBehaviour<HKVIPDataController>.GetInstance().CurrentModel.count_shilian - HasBuytimes;
            }
        }
       private int hasBuytimes;
        /// <summary>
        /// 已购买挑战次数
        /// </summary>
        /// <value>The has buy times.</value>
         public int HasBuytimes
         {
              get{
               return hasBuytimes;
           }
             set
             {
                 // The value is stored before ShilianShowTips runs, so the tips see the new count.
                 // Every assignment triggers the refresh, even when the value does not change.
                 hasBuytimes = value;
                 HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ShilianShowTips();
             }
         }
        /// <summary>
        /// 当前选中等级
        /// </summary>
        public ShiLianLv CurrentLv;
        public UIState uiState;
        /// <summary>
        /// 当前选中等级数据
        /// </summary>
        public ShiLianUnit currentLvData
        {
            get
            {
                   return LvData[CurrentLv];
            }
        }
		public Table_ShilianModel currentLvModel {
			get {
				// The selected level's enum value, cast to int, is used as the table id.
				return HKSingletonMonoBehaviour<HKShiLianModelManager>.GetInstance().GetShiLianModelById((int)CurrentLv);
			}
		}
        /// <summary>
        /// 剩余可突破次数
        /// </summary>
        /// <value>The enter times.</value>
        public int EnterTimes
        {
            get
            {
                // Free entries left are the daily free count minus entries used. The result is not
                // clamped at zero.
                return HKGameParam.shilian_day_free_Enter_count - HasEnterTimes;
            }
        }
        /// <summary>
        /// 已进入次数
        /// </summary>
        /// <value>The has enter times.</value>
        public int HasEnterTimes;
        public int RemainingClearNum;
        public int ClearCost;
        public string currentLvTitle
        {
            get
            {
                // Each of the three levels maps to its bracketed display title, and any other
                // value gives an empty string.
                switch (CurrentLv)
                {
                    case ShiLianLv.Easy:
                        return "【普通】";
                    case ShiLianLv.Normal:
                        return "【精英】";
                    case ShiLianLv.Hard:
                        return "【英雄】";
                    default:
                        return string.Empty;
                }
            }
        }
    #endregion
    }

    /// <summary>
    /// Per-difficulty progress values, one instance per ShiLianLv key in LvData.
    /// </summary>
    public class ShiLianUnit
    {
        /// <summary>
        /// 最大锁妖塔层
        /// </summary>
        public int MaxRecord;
        /// <summary>
        /// 当前关卡
        /// </summary>
        public int GuanQiaId;
        public int Exp;

    }
}
