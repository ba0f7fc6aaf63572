/*
 * Holds per-instance runtime data for branch instances and two small grouping types used to page
 * them. BranchInstanceData pairs a map id with its stage config id, and loads the instance model
 * and stage config lazily the first time each is read. It derives remaining entries from the VIP
 * table.
 */
using UnityEngine;
using System.Collections.Generic;
namespace HKBranchInstanceDefine
{
    public class BranchInstanceData
    {
        public int MapID;
        public int GuanQiaId;
        private HKInstanceConfig config;
        private HKInstanceModel model;
        public int HasEnterTimes;
        public int HasQuickAttackNum;
        public BranchInstanceData(int _InstaceId, int _GuanQiaId)
        {
            MapID = _InstaceId;
            GuanQiaId = _GuanQiaId;
        }

        /// <summary>
        /// Loaded once by MapID and cached. A null lookup result is retried on the next access.
        /// </summary>
        public HKInstanceModel InstanceModel
        {
            get
            {
                if (model == null)
                {
                    model = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(MapID);
                }
                return model;
            }
        }

        public HKInstanceConfig GuanQiaModel
        {
            get
            {
                if (config == null)
                {
                    config = HKSingletonMonoBehaviour<HKInstanceConfigManager>.GetInstance().GetDataById(GuanQiaId);
                }
                return config;
            }
        }
        /// <summary>
        /// Each normal entry and each quick attack uses one allowance, e.g. VIP allowance 5 with 2
        /// entries and 1 quick attack leaves 2. The result goes negative if the recorded counts
        /// exceed the allowance.
        /// </summary>
        public int SurplusEnterTimes
        {
            get
            {
                return CanEnterTimes - (HasEnterTimes+HasQuickAttackNum);
            }
        }
        /// <summary>
        /// Re-read on every access from the VIP row for the hero's current VIP level, so it follows
        /// VIP changes without any cache.
        /// </summary>
        public int CanEnterTimes
        {
            get
            {
                return HKSingletonMonoBehaviour<HKVipDataManager>.GetInstance().GetVipModelByLevel((int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.VipLevel).count_mrzf;
            }
        }
    }
    public class UICardPage
    {
        /// <summary>
        /// MinLevel and MaxLevel span the grade_limit_low values of the instances listed in Ids.
        /// </summary>
        public int MinLevel;
        public int MaxLevel;
        public List<int> Ids = new List<int>();
    }
    public class UISortUnit
    {
        public int lv;
        public int NormalId;
        public int HardId;
    }
}
