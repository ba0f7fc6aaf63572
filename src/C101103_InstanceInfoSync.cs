/*
 * Rebuilds the dungeon list from a full sync. The chapter data is cleared first, then each record
 * updates the open flag, grade, entry count and display state. Records whose model has
 * instance_type 2 also create or update an entry in the side-dungeon table, holding entry and
 * sweep counts. CheckBranch runs after every record whose model is found.
 */
using UnityEngine;
using HKNetCore;

public class C101103_InstanceInfoSync
{
	public static void parseData ()
	{
        HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().ClearData();
		//副本信息同步.
		short instanceSize = HKNetWorkMessageBack.ReadShort ();
		// Each record has six fields: a short id, then bytes for cleared flag, display state,
		// grade, entry count and sweep count. All six are read before the model lookup, so a
		// skipped record still consumes its bytes.
		for (int i = 0; i < instanceSize; i++) {
			//副本信息.
			int id = HKNetWorkMessageBack.ReadShort ();
            //是否通关.
			int isHave = HKNetWorkMessageBack.ReadByte ();
            //显示状态.
            int state = HKNetWorkMessageBack.ReadByte();
            int grade = HKNetWorkMessageBack.ReadByte();
			int enterTimes = HKNetWorkMessageBack.ReadByte ();
            int quickAttackNum = HKNetWorkMessageBack.ReadByte();

            // Only 1 counts as open; any other byte becomes false.
            bool hasOpen = isHave == 1 ? true : false;
            HKDebug.LogBlue("101103 已解锁副本id = " + id + " 是否通关 " + hasOpen + " 评星 " + grade +
                " 进入次数 " + enterTimes + " 已快速通关次数 " + quickAttackNum);

            HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().UpdateFunBenData(id, hasOpen, grade, enterTimes);
            HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().UpdateShowState(id, state);
            HKInstanceModel instanceModel = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(id);
            // An unknown dungeon id skips only its own side-dungeon handling; the rest of the records are still read.
            if (instanceModel == null)
            {
                continue;
            }
            if (instanceModel.instance_type == 2)  //支线副本
            {
                // New side dungeons are built with the model's defence config id. Existing ones
                // keep their object and only have both counts overwritten.
                if (!HKSingletonMonoBehaviour<HKBranchInstanceManager>.GetInstance().Datas.ContainsKey(id))
                {
                    HKBranchInstanceDefine.BranchInstanceData data = new HKBranchInstanceDefine.BranchInstanceData(id, instanceModel.defence_instance_config_id);
                    data.HasEnterTimes = enterTimes;
                    data.HasQuickAttackNum = quickAttackNum;
                    HKSingletonMonoBehaviour<HKBranchInstanceManager>.GetInstance().Datas.Add(id, data);
                }
                else
                {
                    HKBranchInstanceDefine.BranchInstanceData data = HKSingletonMonoBehaviour<HKBranchInstanceManager>.GetInstance().Datas[id];
                    data.HasEnterTimes = enterTimes;
                    data.HasQuickAttackNum = quickAttackNum;
                }
            }
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckBranch();
		}
	}
}
