/*
 * Handles a single sweep result. It clears the reward dictionary, stores one record under key 1
 * and updates the side dungeon's sweep count if that dungeon is known. It then rechecks side
 * dungeons and broadcasts event 1039.
 */
using UnityEngine;
using System.Collections.Generic;
using HKNetCore;

public class C101114_QuickAttackOfMoRi_Back  {
    public static void parseData()
    {
        HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().m_quickAttackRewardDic.Clear();
        HKInstanceQuickAttackReward info = new HKInstanceQuickAttackReward();
        // Fields arrive in this order: short id, byte sweep count, int exp, int gold, byte item
        // count, then pairs of int id and short amount. Unlike the multi-run handler, every item
        // is kept and m_itemCount is left unset.
        int instanceId = HKNetWorkMessageBack.ReadShort();
        int quickAttackNum = HKNetWorkMessageBack.ReadByte();
        int experience = HKNetWorkMessageBack.ReadInt();
        int coin = HKNetWorkMessageBack.ReadInt();
        int itemNum = HKNetWorkMessageBack.ReadByte();
        int itemId = 0;
        int itemNumber = 0;

        for (int i = 0; i < itemNum; i++)  
        {
            itemId = HKNetWorkMessageBack.ReadInt();
            itemNumber = HKNetWorkMessageBack.ReadShort();
            info.m_itemIdList.Add(new KeyValuePair<int,int>(itemId,itemNumber));
        }
        info.m_instanceId = instanceId;
        info.m_expCount = experience;
        info.m_coinCount = coin;
        info.m_quickAttackNum = quickAttackNum;
        // Because of the earlier Clear, the record under key 1 is the only entry in the
        // dictionary.
        HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().m_quickAttackRewardDic.Add(1, info);

        //支线副本的扫荡次数更新
        if (HKSingletonMonoBehaviour<HKBranchInstanceManager>.GetInstance().Datas.ContainsKey(instanceId))
        {
            HKBranchInstanceDefine.BranchInstanceData data = HKSingletonMonoBehaviour<HKBranchInstanceManager>.GetInstance().Datas[instanceId];
            data.HasQuickAttackNum = quickAttackNum;
        }
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckBranch();
        HKEventSystem.getInstance().broadcastEvent(1039, null);
    }
}
