/*
 * Collects each rift team member's loading state and passes the map and a monster id to
 * ChangeLordLoadingState. When every member reports done, it also calls LordLoadingDoneAll.
 */
using System.Collections.Generic;

using UnityEngine;

public class C_104014_RiftTeamPlayerLord_Back
{
    public static void parseData()
    {
        int playerCount = HKNetCore.HKNetWorkMessageBack.ReadByte();
        Dictionary<int, bool> dic = new Dictionary<int, bool>();
        int playerId = 0;
        bool playerIsLoadingDone = false;
        //是否所有人都已经加载完成
        bool isAllLoadingDone = playerCount > 0;
        for (int i = 0; i < playerCount; i++)
        {
			playerId = HKNetCore.HKNetWorkMessageBack.ReadInt();
			playerIsLoadingDone = HKNetCore.HKNetWorkMessageBack.ReadBool();
            if (isAllLoadingDone && !playerIsLoadingDone)
            {
                isAllLoadingDone = false;
            }
            // Dictionary.Add throws if the same player id appears twice.
            dic.Add(playerId, playerIsLoadingDone);
        }

        int monId = HKNetCore.HKNetWorkMessageBack.ReadInt();
        HKDebug.Log(string.Format("-104014:num:{0},isAllLoadingDone:{1}", playerCount, isAllLoadingDone), "g");
        // The state change is applied before LordLoadingDoneAll is called.
        HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().ChangeLordLoadingState(dic , monId);
        if (isAllLoadingDone)
        {
            HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().LordLoadingDoneAll();
        }

    }
}
