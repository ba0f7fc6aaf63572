//扫荡.

using UnityEngine;
using System.Collections.Generic;
using HKNetCore;

/// <summary>
/// Handles a sweep result that may hold several runs. It stores one reward record per run in the
/// chapter data manager's reward dictionary, keyed by run index.
/// </summary>
public class C101110_QuickAttack_Back
{
    public static void parseData()
    {
        HKDebug.Log("扫荡返回。。。", "g");


        // The header is a short dungeon id, a byte sweep count and a byte run count. Each run then
        // brings a byte index, int exp, int gold, a byte item count and that many pairs of int id
        // and short amount.
        int instanceId = HKNetWorkMessageBack.ReadShort();
        int quickAttackNum = HKNetWorkMessageBack.ReadByte();
        int number = HKNetWorkMessageBack.ReadByte();

        int index = 0;
        int experience = 0;
        int money = 0;
        int itemNum = 0;
        int itemId = 0;
        int itemCount = 0;

        for (int i = 0; i < number; i++)
        {
            index = HKNetWorkMessageBack.ReadByte();
            experience = HKNetWorkMessageBack.ReadInt();
            money = HKNetWorkMessageBack.ReadInt();
            itemNum = HKNetWorkMessageBack.ReadByte();
            HKInstanceQuickAttackReward info = new HKInstanceQuickAttackReward();
            info.m_attackIndex = index;
            info.m_instanceId = instanceId;
            info.m_enterNum = quickAttackNum;
            info.m_coinCount = money;
            info.m_expCount = experience;
            info.m_itemCount = itemNum;

            // Worked example: an item count of 3 where one id is the money kind leaves m_itemCount
            // at 2 and two entries in m_itemIdList, so the two agree.
            for (int j = 0; j < itemNum; j++)
            {
                itemId = HKNetWorkMessageBack.ReadInt();
                itemCount = HKNetWorkMessageBack.ReadShort();
				//判断物品类型为非道具.则不显示.
				HKItemDataBase itemModel = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(itemId);
				// Only items known locally and not of the money kind are listed; others reduce the
				// shown count.
				if (itemModel != null && itemModel.kind != HKItemDefine.ItemKind.ItemKind_moneny)
				{
					KeyValuePair<int, int> reward = new KeyValuePair<int, int>(itemId, itemCount);
					info.m_itemIdList.Add(reward);
				} else {
					info.m_itemCount --;
				}
            }
            // The dictionary is not cleared first here. Entries from earlier results stay unless
            // cleared elsewhere, as the single-run handler does.
            HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().m_quickAttackRewardDic.Add(index, info);
        }
        HKFuBenItemData data = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().GetFuBenDatById(instanceId);
        // enterNum takes the sweep count from the header, the same value stored in each record's
        // m_enterNum.
        data.enterNum = quickAttackNum; 

		//扫荡可以到- 2次/3次 比如可以进入1次，扫荡1次，进入的id还会是1， 广播一下.
		HKEventSystem.getInstance().broadcastEvent(1107, null);
    }
}
